/*
 * L4 repositories and cabinets, L5 tabs, L6 indexes, L7 managers, L8 folders, and the upload.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cabinet.Portable;
using Cabinet.Portable.Models;
using Xunit;

/// <summary>
/// URL, Login and Upload come from LibraryTest. Each test logs in on its own and works against the
/// fixture's server data.
/// </summary>
public class CabinetTests : LibraryTest
{
    public CabinetTests(CabinetServerFixture server) : base(server) { }

    [Fact]
    public async Task RepositoriesAndTheirCabinets()
    {
        string token = await Login();
        clsCabinet cabinet = new clsCabinet();
        // The server holds exactly one repository, which lists the cabinets Invoices and Contracts
        // in that order. Cabinet 2 is both visible and read-only.
        RepositoryModel repository = Assert.Single(await cabinet.GetRepositoriesAsync(URL, token));
        List<CabinetModel> cabinets = await cabinet.GetCabinetsAsync(URL, token, repository.RepositoryID);
        Assert.Equal(new[] { "Invoices", "Contracts" }, cabinets.Select(c => c.Name));
        Assert.All(cabinets, c => Assert.True(c.CabinetIsVisible));
        CabinetModel contracts = await cabinet.GetCabinetAsync(URL, token, 2);
        Assert.True(contracts.IsReadOnly && contracts.CabinetIsVisible);
    }

    [Fact]
    public async Task TabsStartWithAll()
    {
        // The list starts with All, which carries TabID 0 and the requested cabinet's ID, and then
        // Scans and Letters.
        TabModel[] tabs = await new clsTab().GetTabsAsync(URL, await Login(), 1);
        Assert.Equal(new[] { "All", "Scans", "Letters" }, tabs.Select(t => t.Name));
        Assert.Equal(0, tabs[0].TabID);
        Assert.Equal(1, tabs[0].CabinetID);
    }

    [Fact]
    public async Task IndexesAndPickLists()
    {
        string token = await Login();
        clsIndex index = new clsIndex();
        // The indexes come back in this order, and their positions match the index IDs 1 to 3 used
        // in the "id|value" folder strings below. For example, "3|North" sets Region.
        Assert.Equal(new[] { "Customer", "Invoice #", "Region" }, (await index.GetIndiciesAsync(URL, token, 1)).Select(i => i.Name));
        Assert.Equal(new[] { "North", "South" }, (await index.GetIndexPickFromListAsync(URL, token, 1)).Select(p => p.Value));
    }

    [Fact]
    public async Task ManagersAndExtensions()
    {
        string token = await Login();
        clsManagers managers = new clsManagers();
        Assert.Equal(new[] { 12, 13 }, (await managers.GetManagersAsync(URL, token)).Select(m => m.ManagerID));
        Assert.Equal(2, (await managers.GetExtensionsAsync(URL, token)).Count);
        // Lookup by extension name gives null for an unknown name such as "doc" instead of
        // throwing.
        Assert.Equal(1, (await managers.GetExtensionAsync(URL, token, "PDF")).ExtensionID);
        Assert.Null(await managers.GetExtensionAsync(URL, token, "doc"));
        var names = await managers.GetManagerAndExtensionNamesAsync(URL, token, 13, 2);
        Assert.Equal("Text Viewer", names.ManagerName);
        Assert.Equal("Text File", names.ExtensionName);
    }

    [Fact]
    public async Task FolderSearchPagesAndSorts()
    {
        string token = await Login();
        clsFolder folder = new clsFolder();
        CancellationToken none = CancellationToken.None;
        // The search text matches case-insensitively, so "acm" finds only ACME.
        Assert.Equal("ACME", Assert.Single(await folder.GetFoldersAsync(URL, token, none, 1, "acm")).DefaultFolderName);
        // Page 2 with a page size of 1 holds Globex, so without a sort ACME comes first.
        Assert.Equal("Globex", Assert.Single(await folder.GetFoldersAsync(URL, token, none, 1, "", 2, 1)).DefaultFolderName);
        // "Invoice #_desc" sorts on the Invoice # index in descending order, which puts Globex
        // ahead of ACME.
        Assert.Equal(new[] { "Globex", "ACME" }, (await folder.GetFoldersAsync(URL, token, none, 1, "", 1, 50, -1, "Invoice #_desc")).Select(f => f.DefaultFolderName));
    }

    [Fact]
    public async Task FolderAddEditCopyMove()
    {
        string token = await Login();
        clsFolder folder = new clsFolder();
        CancellationToken none = CancellationToken.None;
        // Only Customer (1) and Invoice # (2) are given, so Region comes back as an empty value.
        FolderCreateEditModel created = new FolderCreateEditModel { CabinetID = 1, SecurityID = 1, Indexes = new List<string> { "1|Initech", "2|C-300" } };
        int id = await folder.AddFolderAsync(URL, token, created);
        Assert.Equal("Initech", (await folder.GetFolderAsync(URL, token, none, 1, id)).DefaultFolderName);
        FolderInfoModel info = await folder.GetFolderInfoAsync(URL, token, none, 1, id);
        Assert.Equal(new[] { "Customer=Initech", "Invoice #=C-300", "Region=" }, info.FolderIndexes.Select(i => i.IndexName + "=" + i.IndexValue));

        // Setting FolderID makes the same model edit the new folder. This time only Region
        // changes.
        created.FolderID = id;
        created.Indexes = new List<string> { "3|North" };
        Assert.True(await folder.EditFolderAsync(URL, token, created));
        Assert.Equal("North", (await folder.GetFolderInfoAsync(URL, token, none, 1, id)).FolderIndexes[2].IndexValue);

        // Copy and move carry values over by index name: only Customer exists in Contracts.
        Assert.True(await folder.CopyFolderAsync(URL, token, 1, id, 2, true, true));
        // The copy lands in cabinet 2 with its Customer value, while the original stays in cabinet
        // 1.
        FolderModel copy = Assert.Single(await folder.GetFoldersAsync(URL, token, none, 2, "Initech"));
        Assert.Equal("Initech", (await folder.GetFolderInfoAsync(URL, token, none, 2, copy.FolderID)).FolderIndexes.Single(i => i.IndexName == "Customer").IndexValue);
        Assert.Single(await folder.GetFoldersAsync(URL, token, none, 1, "Initech"));
        Assert.True(await folder.MoveFolderAsync(URL, token, 1, id, 2));
        // After the move, cabinet 1 has no Initech, and cabinet 2 holds both the copy and the
        // moved folder.
        Assert.Empty(await folder.GetFoldersAsync(URL, token, none, 1, "Initech"));
        Assert.Equal(2, (await folder.GetFoldersAsync(URL, token, none, 2, "Initech")).Count);
    }

    [Fact]
    public async Task FolderClassesAndActionCheck()
    {
        string token = await Login();
        clsFolder folder = new clsFolder();
        Assert.Equal(new[] { "Public", "Confidential" }, (await folder.GetFolderClassesAsync(URL, token, 1)).Select(c => c.SecurityName));
        Assert.True(await folder.FolderActionCheckAsync(URL, token, 1, 1, Enumerations.FolderAction.Edit));
    }

    [Fact]
    public async Task UploadStoresTheDocumentRow()
    {
        string token = await Login();
        // Upload puts the file into folder 1 as a .pdf on the Scans tab.
        int id = await Upload(token, "Invoice A-101");
        var document = await new clsDocument().GetDocumentAsync(URL, token, 1, id);
        Assert.Equal("Invoice A-101", document.Title);
        Assert.Equal("Scans", document.TabName);
        Assert.Equal(".pdf", document.ExtensionName);
        Assert.Equal(1, document.FolderID);
    }
}
