/*
 * Stands in for the Cabinet Web API server: workflow. The engine itself is not rebuilt; items,
 * bundles and trace rows are kept in memory, seeded rules pick a destination by their steps and
 * conditions, and every action adds a trace row. An item's WFMainID and WFItemID are the same
 * number here.
 */
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using Cabinet.Portable.Models.Workflow;
using static Cabinet.Portable.Models.Workflow.Enumerations;
using Status = Cabinet.Portable.Enumerations.Status;
using TraceAction = Cabinet.Portable.Enumerations.TraceAction;

public class RuleCondition
{
    /// <summary>
    /// One of = &lt; &lt;= &gt; &gt;=, compared as numbers when both sides are, else as text.
    /// </summary>
    public string Operator;
    public string Value;
    public int SendToID;
    public WorkflowDestinationType DestinationType;
}

public class RuleStep
{
    public WorkflowStepType StepType;
    public WorkflowVariableType VariableType;
    public string Label;
    public int SendToID;
    public WorkflowDestinationType DestinationType;
    public List<RuleCondition> Conditions = new List<RuleCondition>();
}

public class StoredRule : WorkflowRuleModel
{
    public List<RuleStep> Steps = new List<RuleStep>();
}

public class Group
{
    public int GroupID;
    public List<int> Members = new List<int>();
}

public static class Workflow
{
    static WorkflowModel Item(Call c, int id) => c.Store.WorkItems.FirstOrDefault(w => w.WorkFlowID == id) ?? throw ApiError.NotFound("Workflow item " + id);

    static StoredRule Rule(Call c, int id) => c.Store.Rules.FirstOrDefault(r => r.RuleID == id) ?? throw ApiError.NotFound("Rule " + id);

    static string Name(Store s, int id, bool isGroup) =>
        isGroup ? s.SendTo.FirstOrDefault(x => x.ID == id && x.Type == WorkflowDestinationType.Group)?.UserGroupName : s.Users.FirstOrDefault(u => u.UserID == id)?.Username;

    /// <summary>
    /// The destination a step picks: the first condition the value meets, else the step's own.
    /// </summary>
    static (int, WorkflowDestinationType) Evaluate(RuleStep step, string value)
    {
        foreach (RuleCondition condition in step.Conditions)
        {
            int order = decimal.TryParse(value, out decimal a) && decimal.TryParse(condition.Value, out decimal b) ? a.CompareTo(b) : string.Compare(value, condition.Value, StringComparison.OrdinalIgnoreCase);
            bool met = condition.Operator switch { "<" => order < 0, "<=" => order <= 0, ">" => order > 0, ">=" => order >= 0, _ => order == 0 };
            if (met) return (condition.SendToID, condition.DestinationType);
        }
        if (step.StepType == WorkflowStepType.Variable && step.SendToID == 0) throw new ApiError(500, "No condition of the rule matches " + value);
        return (step.SendToID, step.DestinationType);
    }

    /// <summary>
    /// Routes an item to a user, a group, its originator, or files it back into the cabinet. A
    /// status given is set before the trace row is written, unless the item was filed.
    /// </summary>
    static void MoveTo(Call c, WorkflowModel item, int sendToID, WorkflowDestinationType type, TraceAction action, string remarks, Status? status = null)
    {
        int fromID = item.CurrentID;
        bool fromGroup = item.IsGroup;
        item.FromID = c.User.UserID;
        item.FromUserName = c.User.Username;
        item.FromDateTime = DateTime.Now;
        if (type == WorkflowDestinationType.Cabinet || type == WorkflowDestinationType.Null)
        {
            item.Status = Status.Complete;
        }
        else
        {
            if (type == WorkflowDestinationType.Originator) sendToID = item.OriginalID;
            if (Name(c.Store, sendToID, type == WorkflowDestinationType.Group) == null) throw ApiError.NotFound("Send-to " + sendToID);
            item.CurrentID = item.ToID = sendToID;
            item.IsGroup = type == WorkflowDestinationType.Group;
            item.CurrentUserName = item.ToUserName = Name(c.Store, sendToID, item.IsGroup);
            item.CurrentDateTime = DateTime.Now;
            item.Status = status ?? item.Status;
        }
        Trace(c, item, action, remarks, fromID, fromGroup);
    }

    static void Trace(Call c, WorkflowModel item, TraceAction action, string remarks, int sourceID, bool sourceGroup)
    {
        c.Store.Trace.Add(new TraceModel
        {
            ID = c.Store.NewID(), WFMainID = item.WorkFlowID, TypeID = (int)item.Type, CabinetID = item.CabinetID, ItemID = item.Type == WorkFlowType.Folder ? item.FolderID : item.DocumentID,
            StepID = item.RuleStep, SourceID = sourceID, SourceName = Name(c.Store, sourceID, sourceGroup), DestinationID = item.CurrentID, DestinationName = item.CurrentUserName,
            IsGroup = item.IsGroup, ActionID = (int)action, ActionName = action.ToString(), ActionUserID = c.User.UserID, ActionUserName = c.User.Username,
            Subject = item.Title, Remarks = remarks, CreateDateTime = DateTime.Now, Status = (int)item.Status, StatusName = item.Status.ToString()
        });
    }

    /// <summary>
    /// A new item for a document or folder, sitting with the signed-in user until it is moved.
    /// The route adds it to the store only once it is routed, so a refused route leaves none.
    /// </summary>
    static WorkflowModel Start(Call c, RouteItemModel m, WorkFlowType type, string title)
    {
        CabinetModel cabinet = c.Store.Cabinet(m.CabinetID);
        WorkflowModel item = new WorkflowModel
        {
            WorkFlowID = c.Store.NewID(), Type = type, CabinetID = cabinet.CabinetID, CabinetName = cabinet.Name, RepositoryID = cabinet.RepositoryID,
            RepositoryName = cabinet.RepositoryName, Title = title, Notes = m.Notes, RuleID = m.RuleID,
            Status = m.IsPrivateRoute ? Status.RoutedPrivateAccess : Status.RoutedPublicAccess, CreateDateTime = DateTime.Now,
            OriginalID = c.User.UserID, OriginalUserName = c.User.Username, CurrentID = c.User.UserID, CurrentUserName = c.User.Username
        };
        if (type == WorkFlowType.Folder)
        {
            item.FolderID = c.Store.Folder(m.CabinetID, m.ItemID).FolderID;
            item.Title = title ?? c.Store.FolderRow(c.Store.Folder(m.CabinetID, m.ItemID)).DefaultFolderName;
        }
        else if (type == WorkFlowType.Document)
        {
            DocumentModel d = c.Store.Document(m.CabinetID, m.ItemID);
            item.DocumentID = d.DocumentID;
            item.FolderID = d.FolderID;
            item.Title = title ?? d.Title;
            item.Extension = d.ExtensionName;
            item.FileSize = d.FileSize;
        }
        return item;
    }

    /// <summary>
    /// The status after the first touch: a routed item becomes accessed; any other stays as it is.
    /// </summary>
    static Status FirstTouch(Status status) =>
        status == Status.RoutedPrivateAccess ? Status.AccessedEdit : status == Status.RoutedPublicAccess ? Status.AccessedView : status;

    static WorkFlowType ItemType(string itemType) =>
        Enum.TryParse(itemType, true, out WorkFlowType type) && (type == WorkFlowType.Document || type == WorkFlowType.Folder) ? type : throw new ApiError(400, "Unknown ItemType " + itemType);

    static BundleItemModel BundleItem(Call c, WorkflowModel bundle, int cabinetID, int documentID, bool isPrivate)
    {
        DocumentModel d = c.Store.Document(cabinetID, documentID);
        return new BundleItemModel
        {
            ID = c.Store.NewID(), WFMainID = bundle.WorkFlowID, CabinetID = d.CabinetID, CabinetName = c.Store.Cabinet(d.CabinetID).Name, FolderID = d.FolderID, DocumentID = d.DocumentID,
            Title = d.Title, Extension = d.ExtensionName, ExtensionID = d.ExtensionID, DocumentManager = d.ManagerName, RepositoryID = bundle.RepositoryID,
            Status = isPrivate ? Status.RoutedPrivateAccess : Status.RoutedPublicAccess
        };
    }

    static PreProcessRouteRuleModel PreProcess(Call c, StoredRule rule, int step, int wfItemID)
    {
        if (step >= rule.Steps.Count) return new PreProcessRouteRuleModel { RuleID = rule.RuleID, WFItemID = wfItemID, StepType = WorkflowStepType.EndOfRule };
        RuleStep s = rule.Steps[step];
        PreProcessRouteRuleModel model = new PreProcessRouteRuleModel { RuleID = rule.RuleID, WFItemID = wfItemID, StepType = s.StepType, VariableType = s.VariableType, Label = s.Label };
        // A user step offers every send-to entry; the others offer their destinations.
        IEnumerable<(int, WorkflowDestinationType)> choices = s.StepType == WorkflowStepType.User
            ? c.Store.SendTo.Select(x => (x.ID, x.Type))
            : s.Conditions.Select(x => (x.SendToID, x.DestinationType)).Append((s.SendToID, s.DestinationType)).Where(x => x.Item1 != 0 || x.Item2 == WorkflowDestinationType.Cabinet).Distinct();
        model.ChoiceList = choices.Select(x => new Common.WorkflowUserChoice { SendToID = x.Item1, DestinationType = x.Item2 }).ToList();
        return model;
    }

    /// <summary>
    /// A document's trace rows, for the document's information.
    /// </summary>
    public static List<DocumentInfoModel.DocumentTraceModel> DocumentTrace(Store s, DocumentModel d) => s.Trace
        .Where(t => t.CabinetID == d.CabinetID && t.ItemID == d.DocumentID && t.TypeID == (int)WorkFlowType.Document)
        .Select(t => new DocumentInfoModel.DocumentTraceModel
        {
            ID = t.ID, WFMainID = t.WFMainID, TypeID = t.TypeID, CabinetID = t.CabinetID, ItemID = t.ItemID, StepID = t.StepID, SourceID = t.SourceID, SourceName = t.SourceName,
            DestinationID = t.DestinationID, DestinationName = t.DestinationName, ActionID = t.ActionID, ActionName = t.ActionName, ActionUserID = t.ActionUserID,
            ActionUserName = t.ActionUserName, Subject = t.Subject, Remarks = t.Remarks, CreateDateTime = t.CreateDateTime.ToString("s"), Status = t.Status, StatusName = t.StatusName, IsGroup = t.IsGroup
        }).ToList();

    public static void MapRoutes(WebApplication app)
    {
        // --- Lists (L22) ---
        app.Map("GET", "/api/workflow/GetWorkFlowItems", c => c.Store.WorkItems.Where(w => w.Status != Status.Complete
            && (w.IsGroup ? c.Store.Groups.Any(g => g.GroupID == w.CurrentID && g.Members.Contains(c.User.UserID)) : w.CurrentID == c.User.UserID)));
        app.Map("GET", "/api/workflow/GetWorkflowItemInfo", c => Item(c, c.Int("WFMainID")));
        app.Map("GET", "/api/workflow/GetWorkflowBundleItems", c =>
        {
            WorkflowModel bundle = Item(c, c.Int("WFMainID"));
            return c.Store.BundleItems.Where(b => b.WFMainID == bundle.WorkFlowID);
        });
        app.Map("GET", "/api/workflow/GetRules", c => c.Store.Rules.Select(r => new WorkflowRuleModel { RuleID = r.RuleID, Name = r.Name, DoNotDisplay = r.DoNotDisplay }));
        app.Map("GET", "/api/workflow/GetSendToList", c => c.Store.SendTo);
        app.Map("GET", "/api/workflow/GetSendToExceptionList", c => c.Store.SendToExceptions);
        app.Map("GET", "/api/workflow/GetTrace", c =>
        {
            if (c.Q("WFMainID") != null) return c.Store.Trace.Where(t => t.WFMainID == Item(c, c.Int("WFMainID")).WorkFlowID).ToList();
            int type = (int)ItemType(c.Q("Type"));
            return c.Store.Trace.Where(t => t.CabinetID == c.Int("CabinetID") && t.ItemID == c.Int("ItemID") && t.TypeID == type).ToList();
        });

        // --- Routing (L23) ---
        app.Map("POST", "/api/workflow/RouteViaUserOrGroup", c =>
        {
            RouteItemModel m = c.Read<RouteItemModel>();
            WorkflowModel item = Start(c, m, ItemType(m.ItemType), null);
            MoveTo(c, item, m.ToID, m.IsGroup ? WorkflowDestinationType.Group : WorkflowDestinationType.User, TraceAction.Initiated, m.Notes);
            c.Store.WorkItems.Add(item);
            return item.WorkFlowID;
        });
        app.Map("POST", "/api/workflow/RouteViaRule", c =>
        {
            RouteItemModel m = c.Read<RouteItemModel>();
            StoredRule rule = Rule(c, m.RuleID);
            if (rule.Steps.Count == 0) throw new ApiError(500, "Rule " + rule.RuleID + " has no steps");
            WorkflowModel item = Start(c, m, ItemType(m.ItemType), null);
            item.RuleName = rule.Name;
            (int to, WorkflowDestinationType type) = rule.Steps[0].StepType == WorkflowStepType.User
                ? (int.TryParse(m.EvaluateCondition, out int id) ? id : throw new ApiError(400, "EvaluateCondition must name the send-to ID"), m.DestinationType)
                : Evaluate(rule.Steps[0], m.EvaluateCondition ?? "");
            item.RuleStep = 1;
            MoveTo(c, item, to, type, TraceAction.Initiated, m.Notes);
            c.Store.WorkItems.Add(item);
            return item.WorkFlowID;
        });
        app.Map("POST", "/api/workflow/RouteBundle", c =>
        {
            List<RouteItemModel> items = c.Read<List<RouteItemModel>>();
            if (items.Count == 0) throw new ApiError(400, "The bundle is empty");
            WorkflowModel bundle = Start(c, items[0], WorkFlowType.Bundle, c.Q("BundleTitle") ?? "Bundle");
            List<BundleItemModel> documents = items.Select(m => BundleItem(c, bundle, m.CabinetID, m.ItemID, m.IsPrivateRoute)).ToList();
            MoveTo(c, bundle, items[0].ToID, items[0].IsGroup ? WorkflowDestinationType.Group : WorkflowDestinationType.User, TraceAction.Initiated, items[0].Notes);
            c.Store.WorkItems.Add(bundle);
            c.Store.BundleItems.AddRange(documents);
            return bundle.WorkFlowID;
        });
        app.Map("POST", "/api/workflow/BundleItem", c =>
        {
            WorkflowModel bundle = Item(c, c.Int("WFMainID"));
            if (bundle.Type != WorkFlowType.Bundle) throw new ApiError(500, "Workflow item " + bundle.WorkFlowID + " is not a bundle");
            c.Store.BundleItems.Add(BundleItem(c, bundle, c.Int("CabinetID"), c.Int("DocumentID"), c.Bool("IsPrivateAccess")));
            Trace(c, bundle, TraceAction.BundleAddition, "Document " + c.Q("DocumentID"), bundle.CurrentID, bundle.IsGroup);
            return true;
        });
        app.Map("DELETE", "/api/workflow/BundleItem", c =>
        {
            WorkflowModel bundle = Item(c, c.Int("WFMainID"));
            if (c.Store.BundleItems.RemoveAll(b => b.WFMainID == bundle.WorkFlowID && b.CabinetID == c.Int("CabinetID") && b.DocumentID == c.Int("DocumentID")) == 0)
                throw ApiError.NotFound("Bundle document " + c.Q("DocumentID"));
            Trace(c, bundle, TraceAction.BundleDeletion, "Document " + c.Q("DocumentID"), bundle.CurrentID, bundle.IsGroup);
            return true;
        });
        app.Map("POST", "/api/workflow/EvaluateValueForRuleOnStart", c =>
        {
            StoredRule rule = Rule(c, c.Int("RuleID"));
            if (c.Int("DocumentID", 0) != 0) c.Store.Document(c.Int("CabinetID"), c.Int("DocumentID"));
            else c.Store.Folder(c.Int("CabinetID"), c.Int("FolderID"));
            return rule.Steps.Count == 0 ? 0 : Evaluate(rule.Steps[0], c.Q("EvaluateValue") ?? "").Item1;
        });
        app.Map("POST", "/api/workflow/EvaluateValueForRuleOnMove", c =>
        {
            WorkflowModel item = Item(c, c.Int("WFItemID"));
            StoredRule rule = Rule(c, item.RuleID);
            return item.RuleStep >= rule.Steps.Count ? 0 : Evaluate(rule.Steps[item.RuleStep], c.Q("EvaluateValue") ?? "").Item1;
        });
        app.Map("GET", "/api/workflow/PreProcessRouteRule", c =>
        {
            if (c.Q("RuleID") != null) return PreProcess(c, Rule(c, c.Int("RuleID")), 0, 0);
            WorkflowModel item = Item(c, c.Int("WFItemID"));
            return PreProcess(c, Rule(c, item.RuleID), item.RuleStep, item.WorkFlowID);
        });
        app.Map("PUT", "/api/workflow/SetNewRuleIDForCurrentItem", c =>
        {
            WorkflowModel item = Item(c, c.Int("WFItemID"));
            StoredRule rule = Rule(c, c.Int("RuleID"));
            item.RuleID = rule.RuleID;
            item.RuleName = rule.Name;
            item.RuleStep = 0;
            return true;
        });

        // --- Actions (L24) ---
        app.Map("POST", "/api/workflow/ProcessRouteManual", c =>
        {
            WorkflowModel item = Item(c, c.Int("WFItemID"));
            Act(c, item, c.Int("SendToID"), (WorkflowDestinationType)c.Int("SendToType"));
            return true;
        });
        app.Map("POST", "/api/workflow/ProcessRouteRule", c =>
        {
            WorkflowModel item = Item(c, c.Int("WFItemID"));
            StoredRule rule = Rule(c, item.RuleID);
            if (item.RuleStep >= rule.Steps.Count || rule.Steps[item.RuleStep].StepType == WorkflowStepType.EndOfRule)
            {
                Act(c, item, 0, WorkflowDestinationType.Cabinet);
                return true;
            }
            RuleStep step = rule.Steps[item.RuleStep];
            string value = c.Q("SendToIDorConditionValue") ?? "";
            (int to, WorkflowDestinationType type) = step.StepType == WorkflowStepType.Variable ? Evaluate(step, value)
                : step.StepType == WorkflowStepType.User ? (int.TryParse(value, out int id) ? id : throw new ApiError(400, "SendToIDorConditionValue must be a send-to ID"), (WorkflowDestinationType)c.Int("DestinationType"))
                : (step.SendToID, step.DestinationType);
            item.RuleStep++;
            Act(c, item, to, type);
            return true;
        });
        app.Map("POST", "/api/workflow/SetHoldStatus", c =>
        {
            WorkflowModel item = Item(c, c.Int("WFMainID"));
            if (item.Status == Status.OnHold) throw new ApiError(500, "Workflow item " + item.WorkFlowID + " is already on hold");
            c.Store.HeldStatus[item.WorkFlowID] = item.Status;
            item.Status = Status.OnHold;
            Trace(c, item, TraceAction.NotApplicable, "On hold", item.CurrentID, item.IsGroup);
            return true;
        });
        app.Map("DELETE", "/api/workflow/SetHoldStatus", c =>
        {
            WorkflowModel item = Item(c, c.Int("WFMainID"));
            if (item.Status != Status.OnHold) throw new ApiError(500, "Workflow item " + item.WorkFlowID + " is not on hold");
            item.Status = c.Store.HeldStatus[item.WorkFlowID];
            Trace(c, item, TraceAction.NotApplicable, "Released", item.CurrentID, item.IsGroup);
            return true;
        });
        app.Map("POST", "/api/workflow/SetFirstTouch", c =>
        {
            WorkflowModel item = Item(c, c.Int("WFItemID"));
            if (item.IsGroup)
            {
                // The first member to touch a group's item claims it.
                item.IsGroup = false;
                item.CurrentID = c.User.UserID;
                item.CurrentUserName = c.User.Username;
                Trace(c, item, TraceAction.Claimed, "", item.ToID, true);
            }
            item.Status = FirstTouch(item.Status);
            return true;
        });
        app.Map("POST", "/api/workflow/SetFirstTouchBundle", c =>
        {
            BundleItemModel b = c.Store.BundleItems.FirstOrDefault(x => x.WFMainID == Item(c, c.Int("WFItemID")).WorkFlowID && x.CabinetID == c.Int("CabinetID") && x.DocumentID == c.Int("DocumentID"))
                ?? throw ApiError.NotFound("Bundle document " + c.Q("DocumentID"));
            b.Status = FirstTouch(b.Status);
            return true;
        });
        app.Map("POST", "/api/workflow/SetRemarks", c =>
        {
            WorkflowModel item = Item(c, c.Int("WFItemID"));
            item.Notes = c.Read<RemarksModel>().Remarks;
            Trace(c, item, TraceAction.NotApplicable, item.Notes, item.CurrentID, item.IsGroup);
            return true;
        });
        // The token, WFItemID and Remarks come in the JSON body, not in the query.
        app.Map("POST", "/api/workflow/RecallWorkflowItem", c =>
        {
            Newtonsoft.Json.Linq.JObject body = c.Read<Newtonsoft.Json.Linq.JObject>();
            c.User = c.Store.Sessions.GetValueOrDefault((string)body["Token"] ?? "") ?? throw new ApiError(500, "InvalidTokenException");
            WorkflowModel item = Item(c, (int?)body["WFItemID"] ?? throw new ApiError(400, "WFItemID is missing"));
            if (item.OriginalID != c.User.UserID && item.FromID != c.User.UserID) throw new ApiError(500, "Only the sender may recall workflow item " + item.WorkFlowID);
            int fromID = item.CurrentID;
            bool fromGroup = item.IsGroup;
            item.Status = Status.Recalled;
            item.CurrentID = c.User.UserID;
            item.CurrentUserName = c.User.Username;
            item.IsGroup = false;
            Trace(c, item, TraceAction.Recalled, (string)body["Remarks"], fromID, fromGroup);
            return true;
        }, anonymous: true);
    }

    /// <summary>
    /// An action with a numbered WorkflowActionType and TraceAction, as the library sends them.
    /// </summary>
    static void Act(Call c, WorkflowModel item, int sendToID, WorkflowDestinationType type)
    {
        WorkflowActionType action = (WorkflowActionType)c.Int("Action");
        TraceAction trace = (TraceAction)c.Int("TraceAction", 0);
        if (item.Status == Status.OnHold) throw new ApiError(500, "Workflow item " + item.WorkFlowID + " is on hold");
        if (action == WorkflowActionType.ReturnToSender || action == WorkflowActionType.RejectBack || action == WorkflowActionType.RejectToSender)
        {
            sendToID = item.FromID;
            type = WorkflowDestinationType.User;
        }
        else if (action == WorkflowActionType.SendToOriginator || action == WorkflowActionType.RejectToOriginator)
        {
            type = WorkflowDestinationType.Originator;
        }
        else if (action.ToString().Contains("File") || action == WorkflowActionType.SendToCabinet)
        {
            type = WorkflowDestinationType.Cabinet;
        }
        MoveTo(c, item, sendToID, type, trace, item.Notes, action.ToString().StartsWith("Reject") ? Status.Rejected : Status.InProcess);
    }
}
