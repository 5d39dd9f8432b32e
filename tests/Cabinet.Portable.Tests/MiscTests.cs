/*
 * L17 favorites, L18 e-mail and shares, L19 logging, L20 search and L21 templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cabinet.Portable;
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Email;
using Cabinet.Portable.Models.Search.SearchModel;
using Cabinet.Portable.Models.Share;
using Xunit;
using Segment = Cabinet.Portable.Models.TemplateModel.DocumentSegments.Segment;

/// <summary>
/// Exercises the favorites, e-mail, sharing, logging, search and template clients against the
/// class's server fixture. Each test logs in first and passes the base URL and the returned token
/// to every client call. Uploads go through the base class helper, so they add to whatever earlier
/// tests in this class left behind. Assertions that take a single result or check a total count
/// therefore rely on no earlier test having added matching favorites, titles or shares.
/// </summary>
public class MiscTests : LibraryTest
{
    public MiscTests(CabinetServerFixture server) : base(server) { }

    [Fact]
    public async Task FavoritesAreAddedListedAndRemoved()
    {
        string admin = await Login();
        clsFavorites favorites = new clsFavorites();
        // The id returned by the add call is the only handle the test keeps; it is compared with
        // the listed favorite and then passed to removal.
        int id = await favorites.AddFavoriteAsync(URL, admin, new FavoriteModel { CabinetID = 1, FolderID = 2 });
        // Assert.Single both checks that exactly one favorite exists and returns it, so the list
        // must start empty for this user.
        FavoriteModel favorite = Assert.Single(await favorites.GetFavoritesAsync(URL, admin));
        Assert.Equal(id, favorite.ID);
        Assert.Equal("Globex", favorite.Name);
        // Removing by id must return true and leave the list empty again, so no favorite is left
        // for later tests.
        Assert.True(await favorites.RemoveFavoriteAsync(URL, admin, id));
        Assert.Empty(await favorites.GetFavoritesAsync(URL, admin));
    }

    [Fact]
    public async Task SharedDocumentReachesTheAddressee()
    {
        string admin = await Login();
        clsEmail email = new clsEmail();
        List<EmailAddressModel> book = await email.GetEmailAddressBookAsync(URL, admin);
        // Assert.Equal compares the two sequences element by element, so the address book must
        // come back in exactly this order.
        Assert.Equal(new[] { "admin@example.test", "jane@example.test" }, book.Select(a => a.Email));
        Assert.Equal("true", await email.SendEmailAsync(URL, admin, "jane@example.test", "Hello", "Hi"));
        // A base URL the server does not serve must surface as an exception rather than a false or
        // empty result; ThrowsAsync demands the exact type Exception, not a subclass.
        await Assert.ThrowsAsync<Exception>(() => email.SendEmailAsync(URL + "/nothere", admin, "jane@example.test", "Hello", "Hi"));

        int id = await Upload(admin, "Shared invoice");
        // The recipient address is written partly in upper case, so finding the item under the
        // addressee's token below means the share matches addresses without regard to case.
        List<ShareSendDocumentsModel> share = new List<ShareSendDocumentsModel> { new ShareSendDocumentsModel { CabinetID = 1, DocumentID = id, EmailTo = "JANE@example.test", EmailSubject = "Invoice", EmailBody = "See attached" } };
        Assert.Equal("true", await new clsShare().SHAREDocumentsAsync(URL, admin, share));
        await Assert.ThrowsAsync<Exception>(() => new clsShare().SHAREDocumentsAsync(URL + "/nothere", admin, share));
        // The share is read back under the addressee's own fresh token, and SharedBy must name the
        // sending user.
        CabinetShareModel item = Assert.Single(await new clsShare().GetShareItemsAsync(URL, await Login("jane", "jane123")));
        Assert.Equal("Shared invoice", item.Title);
        Assert.Equal("admin", item.SharedBy);
    }

    [Fact]
    public async Task LogEntriesAreNumberedInOrder()
    {
        string token = await Login();
        clsLogging logging = new clsLogging();
        // The synchronous overload takes one more argument than the async one; the second entry
        // must get the number directly after the first.
        int first = logging.AddLogEntry(URL, token, "scan", "batch 1", "two documents", "", "BOF");
        Assert.Equal(first + 1, await logging.AddLogEntryAsync(URL, token, "scan", "batch 2", "", ""));
    }

    [Fact]
    public async Task SearchMatchesSortsAndPages()
    {
        string token = await Login();
        await Upload(token, "Search alpha report");
        await Upload(token, "Search beta report");
        await Upload(token, "Other alpha");
        clsSearch search = new clsSearch();
        // StartsWith with lower-case "search" must still match both titles beginning "Search",
        // leave out "Other alpha", and Descending puts beta before alpha.
        SearchInputModel input = new SearchInputModel { CabinetID = 1, SearchValue = "search", SearchBy = Enumerations.SearchBy.StartsWith, SortBy = Enumerations.SortBy.Descending, PageNumber = 1, PageSize = 10 };
        SearchResultsModel found = await search.DoSearchAsync(URL, token, input);
        Assert.Equal(new[] { "Search beta report", "Search alpha report" }, found.Documents.Select(d => d.Title));
        input.SearchValue = "ALPHA";
        input.SearchBy = Enumerations.SearchBy.Contains;
        input.SortBy = Enumerations.SortBy.Ascending;
        input.PageNumber = 2;
        input.PageSize = 1;
        // Contains "ALPHA" matches "Other alpha" and "Search alpha report", so TotalCount is 2
        // across all pages; ascending order puts "Other alpha" first, so page 2 of size 1 holds
        // only "Search alpha report".
        found = await search.DoSearchAsync(URL, token, input);
        Assert.Equal(2, found.TotalCount);
        Assert.Equal("Search alpha report", Assert.Single(found.Documents).Title);
    }

    [Fact]
    public async Task TemplatesAndTheirSegments()
    {
        string token = await Login();
        clsTemplate templates = new clsTemplate();
        // With the flag true the test expects one template and one .pdf extension; with it false,
        // two templates.
        TemplateModel.Document scan = await templates.GetTemplatesAsync(URL, token, 1, true);
        Assert.Equal(1, Assert.Single(scan.Templates).TemplateID);
        Assert.Equal(".pdf", Assert.Single(scan.Extensions).ExtensionName);
        Assert.Equal(2, (await templates.GetTemplatesAsync(URL, token, 1, false)).Templates.Count);
        // The extension overload is given upper-case ".TXT" and must still find template 2.
        Assert.Equal(2, Assert.Single(await templates.GetTemplatesAsync(URL, token, 1, ".TXT")).TemplateID);
        Assert.Equal(2, Assert.Single((await templates.GetTemplatesForImportTabSpecificAsync(URL, token, 2)).Templates).TemplateID);

        // The last argument decides whether the template file comes along: true gives one entry
        // whose base64 content decodes to the PDF text, false gives an empty list.
        TemplateModel.DocumentSegments data = await templates.GetTemplateDataSetAsync(URL, token, 1, 1, 1, 1, "Document", "pdf", true);
        // PrePopulated holds a value for the first two segments and null for the third, in segment
        // order.
        Assert.Equal(new[] { "ACME", "A-100", null }, data.Segments.Select(s => s.PrePopulated));
        Assert.Equal(new[] { "Original", "Copy" }, data.SegmentLists.Select(l => l.SegmentText));
        Assert.Equal("Invoice number", Assert.Single(data.Masks).Name);
        Assert.Equal("%PDF-1.4 invoice template", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(Assert.Single(data.TemplateFileInfo).TemplateDataFile)));
        Assert.Empty((await templates.GetTemplateDataSetAsync(URL, token, 1, 1, 1, 1, "Document", "pdf", false)).TemplateFileInfo);

        // A segment sent without a PrePopulated value gets one filled in from the folder, while
        // one that already has a value keeps it.
        List<Segment> filled = await templates.SetPrePopulatedSegmentValuesAsync(URL, token, 1, 2, 1, 12, new List<Segment> { new Segment { Name = "Customer" }, new Segment { Name = "Subject", PrePopulated = "kept" } });
        Assert.Equal(new[] { "Globex", "kept" }, filled.Select(s => s.PrePopulated));
    }
}
