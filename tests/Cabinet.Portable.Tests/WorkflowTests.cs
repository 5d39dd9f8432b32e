/*
 * L22 workflow lists, L23 routing and L24 actions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cabinet.Portable;
using Cabinet.Portable.Models.Workflow;
using Xunit;
using static Cabinet.Portable.Models.Workflow.Enumerations;
using Status = Cabinet.Portable.Enumerations.Status;
using TraceAction = Cabinet.Portable.Enumerations.TraceAction;

/// <summary>
/// Drives the workflow client through routing to users, rules and bundles, then checks where each
/// item sits, its status and its trace. Each test logs in as the admin and usually the second
/// seeded user, uploads or picks the items to route, and keeps the workflow id returned by the
/// routing call as the key for every later query and action. Lookups filter a user's list by that
/// id, so items left by earlier tests in the class do not disturb them.
/// </summary>
public class WorkflowTests : LibraryTest
{
    public WorkflowTests(CabinetServerFixture server) : base(server) { }

    /// <summary>
    /// xUnit builds a new test class instance for each test, so every test gets its own client; it
    /// holds nothing per test here, since each call gets URL and token explicitly.
    /// </summary>
    private readonly clsWorkflow workflow = new clsWorkflow();

    [Fact]
    public async Task RoutedDocumentSitsWithTheUserAndIsTraced()
    {
        string admin = await Login(), jane = await Login("jane", "jane123");
        int document = await Upload(admin, "Route me");
        // The uploaded document in cabinet 1 is routed to send-to id 2, which the checks below
        // show is the second user; with these flags the item arrives as RoutedPrivateAccess.
        int id = await workflow.RouteViaUserOrGroupAsync(URL, admin, 1, document, "Document", 2, false, "please check", true);
        WorkflowModel item = Assert.Single(await workflow.GetWorkFlowItemsAsync(URL, jane), w => w.WorkFlowID == id);
        Assert.Equal("Route me", item.Title);
        Assert.Equal(Status.RoutedPrivateAccess, item.Status);
        // The listed item's Token is expected to equal the receiving user's session token.
        Assert.Equal(jane, item.Token);
        // Once routed, the item leaves the sender's own list, yet the sender can still read its
        // info and trace by workflow id.
        Assert.DoesNotContain(await workflow.GetWorkFlowItemsAsync(URL, admin), w => w.WorkFlowID == id);
        Assert.Equal("jane", (await workflow.GetWorkFlowItemInfoAsync(URL, admin, id)).CurrentUserName);
        Cabinet.Portable.Models.TraceModel trace = Assert.Single(await workflow.GetTraceAsync(URL, admin, id));
        Assert.Equal("Initiated", trace.ActionName);
        Assert.Equal("jane", trace.DestinationName);
        // The trace can also be fetched by cabinet, item id and item type instead of workflow id,
        // and document info carries the same single Initiated entry.
        Assert.Single(await workflow.GetTraceAsync(URL, admin, 1, document, "Document"));
        Assert.Equal("Initiated", Assert.Single((await new clsDocument().GetDocumentInfoAsync(URL, admin, 1, document)).Trace).ActionName);
    }

    [Fact]
    public async Task ListsOfRulesAndSendTo()
    {
        string token = await Login();
        Assert.Equal(new[] { "Invoice approval", "Free routing" }, (await workflow.GetRulesAsync(URL, token)).Select(r => r.Name));
        // Send-to entries must come back in this order, and the third, Accounts, must be typed as
        // a group rather than a user.
        Assert.Equal(new[] { "admin", "jane", "Accounts" }, (await workflow.GetSendToListAsync(URL, token)).Select(s => s.UserGroupName));
        Assert.Equal(WorkflowDestinationType.Group, (await workflow.GetSendToListAsync(URL, token))[2].Type);
        // The exception list holds only the admin.
        Assert.Equal("admin", Assert.Single(await workflow.GetSendToExceptionListAsync(URL, token)).UserGroupName);
    }

    [Fact]
    public async Task RuleRoutesByValueAndStartsAgainUnderANewRule()
    {
        string admin = await Login(), jane = await Login("jane", "jane123");
        int document = await Upload(admin, "Invoice 500");
        // The value 500 evaluated against rule 1 at start gives destination 2, and preprocessing
        // rule 1 reports a variable step offering send-to ids 2 and 100.
        Assert.Equal(2, await workflow.EvaluateValueForRuleOnStartAsync(URL, admin, 1, 1, 1, document, "500"));
        PreProcessRouteRuleModel start = await workflow.PreProcessRouteRuleAsync(URL, admin, 1);
        Assert.Equal(WorkflowStepType.Variable, start.StepType);
        Assert.Equal(new[] { 2, 100 }, start.ChoiceList.Select(c => c.SendToID));

        // Routing by rule with value 500 puts the item with the second user, whose approve-forward
        // step is fixed; processing it with an empty value moves the item on to the admin.
        int id = await workflow.RouteViaRuleAsync(URL, admin, 1, document, "Document", 1, WorkflowDestinationType.Rule, "500", "", false);
        Assert.Contains(await workflow.GetWorkFlowItemsAsync(URL, jane), w => w.WorkFlowID == id);
        Assert.Equal(WorkflowStepType.Fixed, (await workflow.PreProcessRouteRuleAsync(URL, jane, id, WorkflowActionType.ApproveForward)).StepType);
        Assert.True(await workflow.ProcessRouteRuleAsync(URL, jane, id, "", WorkflowDestinationType.Rule, WorkflowActionType.ApproveForward, TraceAction.Approved));
        Assert.Equal("admin", (await workflow.GetWorkFlowItemInfoAsync(URL, admin, id)).CurrentUserName);
        // A new rule starts the item at its first step again.
        Assert.True(await workflow.SetNewRuleIDForCurrentItemAsync(URL, admin, id, 1));
        // After the reset, the value 50 also evaluates to destination 2, and processing the item
        // again returns it to the second user.
        Assert.Equal(2, await workflow.EvaluateValueForRuleOnMoveAsync(URL, admin, id, "50"));
        Assert.True(await workflow.ProcessRouteRuleAsync(URL, admin, id, "R&D", WorkflowDestinationType.Rule, WorkflowActionType.ApproveForward));
        Assert.Equal("jane", (await workflow.GetWorkFlowItemInfoAsync(URL, admin, id)).CurrentUserName);
    }

    [Fact]
    public async Task HeldReleasedTouchedAndRoutedOnByHand()
    {
        string admin = await Login(), jane = await Login("jane", "jane123");
        // A folder, id 2, is routed here instead of a document, and the receiver sees the folder's
        // name as the item title.
        int id = await workflow.RouteViaUserOrGroupAsync(URL, admin, 1, 2, "Folder", 2, false, "", false);
        Assert.Equal("Globex", (await workflow.GetWorkFlowItemInfoAsync(URL, jane, id)).Title);
        // Holding sets OnHold; releasing must restore RoutedPublicAccess rather than leave the
        // item on hold.
        Assert.True(await workflow.SetHoldStatusAsync(URL, jane, id, true));
        Assert.Equal(Status.OnHold, (await workflow.GetWorkFlowItemInfoAsync(URL, jane, id)).Status);
        Assert.True(await workflow.SetHoldStatusAsync(URL, jane, id, false));
        Assert.Equal(Status.RoutedPublicAccess, (await workflow.GetWorkFlowItemInfoAsync(URL, jane, id)).Status);
        Assert.True(await workflow.SetFirstTouchAsync(URL, jane, id));
        Assert.True(await workflow.SetRemarksAsync(URL, jane, id, "looks fine"));
        // Manual routing to user id 1 sends the item to the admin; the remarks set before are then
        // read back as Notes.
        Assert.True(await workflow.ProcessRouteManualAsync(URL, jane, id, 1, WorkflowDestinationType.User, WorkflowActionType.ApproveForward, TraceAction.Approved));
        WorkflowModel moved = await workflow.GetWorkFlowItemInfoAsync(URL, admin, id);
        Assert.Equal("looks fine", moved.Notes);
        Assert.Equal("admin", moved.CurrentUserName);
    }

    [Fact]
    public async Task RecallWithTheTokenInTheBody()
    {
        string admin = await Login();
        int document = await Upload(admin, "Recall me");
        int id = await workflow.RouteViaUserOrGroupAsync(URL, admin, 1, document, "Document", 2, false, "", false);
        // After the recall the item shows status Recalled, sits with the admin again, and the last
        // trace entry carries the recall remark.
        Assert.True(await workflow.RecallWorkflowItemAsync(URL, admin, id, "sent too early"));
        WorkflowModel item = await workflow.GetWorkFlowItemInfoAsync(URL, admin, id);
        Assert.Equal(Status.Recalled, item.Status);
        Assert.Equal("admin", item.CurrentUserName);
        Assert.Equal("sent too early", (await workflow.GetTraceAsync(URL, admin, id)).Last().Remarks);
    }

    [Fact]
    public async Task BundleItemsComeAndGo()
    {
        string admin = await Login(), jane = await Login("jane", "jane123");
        int a = await Upload(admin, "Bundle a"), b = await Upload(admin, "Bundle b"), c = await Upload(admin, "Bundle c");
        // Each route item names cabinet 1, one uploaded document, its type and recipient id 2; the
        // receiver then sees the bundle under the title passed to RouteBundleAsync.
        List<RouteItemModel> items = new[] { a, b }.Select(d => new RouteItemModel { CabinetID = 1, ItemID = d, ItemType = "Document", ToID = 2 }).ToList();
        int id = await workflow.RouteBundleAsync(URL, admin, items, "Month end");
        Assert.Equal("Month end", Assert.Single(await workflow.GetWorkFlowItemsAsync(URL, jane), w => w.WorkFlowID == id).Title);
        // The receiver adds c and removes a, so the bundle lists b then c; first-touching c must
        // set that entry, index 1, to AccessedEdit.
        Assert.True(await workflow.AddBundleItemAsync(URL, jane, id, 1, c, true));
        Assert.True(await workflow.RemoveBundleItemAsync(URL, jane, id, 1, a));
        Assert.True(await workflow.SetFirstTouchBundleAsync(URL, jane, id, 1, c));
        List<BundleItemModel> bundle = await workflow.GetWorkflowBundleItemsAsync(URL, jane, id);
        Assert.Equal(new[] { "Bundle b", "Bundle c" }, bundle.Select(i => i.Title));
        Assert.Equal(Status.AccessedEdit, bundle[1].Status);
    }
}
