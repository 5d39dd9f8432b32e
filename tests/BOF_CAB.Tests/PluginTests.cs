/*
 * The plug-in's jobs P1 and P3-P8, driven the way the scanner host example drives it, against
 * the Cabinet server stand-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BofHost;
using Cabinet.Portable;
using Cabinet.Portable.Models.Document;
using Rallanex.Net.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests in this assembly run one at a time because parallelization is disabled. Each instance owns
/// a temporary work folder, removed with its contents in Dispose, and a log writer shared by the
/// host and the adapters.
/// </summary>
public class PluginTests : IClassFixture<CabinetServerFixture>, IDisposable
{
    private readonly string URL;
    /// <summary>
    /// The GUID keeps the folders of separate test instances apart.
    /// </summary>
    private readonly string work = Path.Combine(Path.GetTempPath(), "PluginTests-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter log = new StringWriter();

    public PluginTests(CabinetServerFixture server)
    {
        URL = server.URL;
        Directory.CreateDirectory(work);
    }

    public void Dispose()
    {
        Directory.Delete(work, true);
    }

    /// <summary>
    /// Baseline profile: cabinet 1 and tab Scans, the folder found by matching its Customer index
    /// to the scanned Customer value, and titles built from Invoice then Customer. For example,
    /// Invoice=B-201 and Customer=Globex give the title B-201Globex.
    /// </summary>
    private ConfigData Config()
    {
        return new ConfigData
        {
            cabinetURL = URL, ConnectTo = "CabinetMain", username = "admin", password = "admin123", cabinetID = 1,
            actualTabName = "Scans", folderIndexField = "Customer", cabinetFolderIndex = "Customer", documentName = "<Invoice><Customer>"
        };
    }

    /// <summary>
    /// Produces profile bytes with the plug-in's own SerializeConfiguration, the same bytes
    /// DeserializeObject reads back.
    /// </summary>
    private static byte[] Profile(ConfigData config)
    {
        PluginImplement plugin = new PluginImplement();
        plugin.config = config;
        return plugin.SerializeConfiguration();
    }

    /// <summary>
    /// A batch folder: one folder per document with its PDFs, index.txt and an ABORT marker.
    /// </summary>
    private string Batch(params string[][] documents)
    {
        // Creates one subfolder per document: doc1, doc2 and so on. Lines containing "=" go into
        // index.txt. Names ending in .pdf, and the literal ABORT, become files holding a minimal
        // PDF body. A line such as "1.pdf" has no "=", so it never lands in index.txt.
        string batch = Path.Combine(work, Guid.NewGuid().ToString("N"));
        for (int i = 0; i < documents.Length; i++)
        {
            string folder = Path.Combine(batch, "doc" + (i + 1));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "index.txt"), documents[i].Where(l => l.Contains("=")));
            foreach (string pdf in documents[i].Where(l => l.EndsWith(".pdf") || l == "ABORT"))
            {
                File.WriteAllText(Path.Combine(folder, pdf), "%PDF-1.4\n1 0 obj <</Type /Page>> endobj\n%%EOF\n");
            }
        }
        return batch;
    }

    private List<bool> Scan(ConfigData config, string batch, Adapter adapter)
    {
        // Each call uses a new PluginImplement, so no plug-in state carries over between calls
        // made through this helper.
        return Program.Scan(new PluginImplement(), Profile(config), batch, adapter, log);
    }

    private List<DocumentModel> Documents(int folderID, int tabID = 0)
    {
        // Logs in on its own session and lists cabinet 1 documents in the given folder. The empty
        // "contains" filter matches every title, and tab 0 is the All tab, so the default lists
        // across all tabs.
        string token = new clsSession().LoginAsync(URL, "admin", "admin123", "CabinetMain").Result.Token;
        return new clsDocument().GetDocumentsAsync(URL, token, 1, folderID, "cmd:like:contains:", tabID).Result;
    }

    [Fact]
    public void BatchUploadsIntoTheFolderFoundByTheScannedValue()
    {
        string output = Path.Combine(work, "out");
        string batch = Batch(new[] { "Customer=Globex", "Invoice=B-201", "1.pdf", "2.pdf" }, new[] { "Customer=Globex", "Invoice=B-202", "1.pdf" });
        using (Adapter adapter = new Adapter(output, log))
        {
            // The two documents hold three PDFs, and each PDF becomes its own document titled from
            // its folder's values. That is why B-201Globex appears twice.
            Assert.Equal(new[] { true, true, true, true }, Scan(Config(), batch, adapter));
            Assert.Empty(adapter.Errors);
        }
        // Globex is folder 2 on the server, and tab 1 is Scans, the tab named in Config.
        List<DocumentModel> uploaded = Documents(2, 1);
        Assert.Equal(new[] { "B-201Globex", "B-201Globex", "B-202Globex" }, uploaded.Select(d => d.Title));
        // TempFolder is emptied after each document and removed at batch end.
        Assert.False(Directory.Exists(Path.Combine(output, "TempFolder")));
    }

    [Fact]
    public void AbortedBatchUploadsNothingAndTheNextBatchLands()
    {
        // The same plug-in instance runs both batches, so this checks that an aborted batch leaves
        // nothing that stops the next batch from uploading.
        PluginImplement plugin = new PluginImplement();
        using (Adapter adapter = new Adapter(Path.Combine(work, "out"), log))
        {
            // The results of the aborted batch are not checked. Only the absence of X-1ACME
            // afterwards is.
            Program.Scan(plugin, Profile(Config()), Batch(new[] { "Customer=ACME", "Invoice=X-1", "1.pdf", "ABORT" }), adapter, log);
            Assert.True(Program.Scan(plugin, Profile(Config()), Batch(new[] { "Customer=ACME", "Invoice=X-2", "1.pdf" }), adapter, log).All(r => r));
        }
        List<string> titles = Documents(1, 1).Select(d => d.Title).ToList();
        Assert.DoesNotContain("X-1ACME", titles);
        Assert.Contains("X-2ACME", titles);
    }

    [Fact]
    public void FolderIsFoundAmongMoreThanOnePage()
    {
        string token = new clsSession().LoginAsync(URL, "admin", "admin123", "CabinetMain").Result.Token;
        // Adds sixty folders whose Customer value (index 1) starts with "AAA", so ACME is no
        // longer on the first page of folder results.
        for (int i = 0; i < 60; i++)
        {
            new clsFolder().AddFolderAsync(URL, token, new Cabinet.Portable.Models.FolderCreateEditModel { CabinetID = 1, Indexes = new List<string> { "1|AAA " + i } }).Wait();
        }
        ConfigData config = Config();
        // With createNewFolder on, a failed lookup would add a second ACME folder. The final check
        // that the single ACME folder still has ID 1 shows the existing folder was found.
        config.createNewFolder = true;
        using (Adapter adapter = new Adapter(Path.Combine(work, "out"), log))
        {
            Assert.True(Scan(config, Batch(new[] { "Customer=ACME", "Invoice=P-1", "1.pdf" }), adapter).All(r => r));
        }
        Assert.Equal(1, Assert.Single(new clsFolder().GetFoldersAsync(URL, token, default(System.Threading.CancellationToken), 1, "ACME").Result).FolderID);
    }

    [Fact]
    public void MissingFolderIsCreatedWhenAsked()
    {
        ConfigData config = Config();
        config.createNewFolder = true;
        using (Adapter adapter = new Adapter(Path.Combine(work, "out"), log))
        {
            // Umbrella matches no folder, so with createNewFolder set the plug-in creates one from
            // the scanned values.
            Assert.True(Scan(config, Batch(new[] { "Customer=Umbrella", "Invoice=U-1", "1.pdf" }), adapter).All(r => r));
        }
        string token = new clsSession().LoginAsync(URL, "admin", "admin123", "CabinetMain").Result.Token;
        var folder = Assert.Single(new clsFolder().GetFoldersAsync(URL, token, default(System.Threading.CancellationToken), 1, "Umbrella").Result);
        var values = new clsFolder().GetFolderInfoAsync(URL, token, default(System.Threading.CancellationToken), 1, folder.FolderID).Result.FolderIndexes;
        Assert.Equal("Umbrella", values.Single(i => i.IndexName == "Customer").IndexValue);
        // "Invoice #" carries a "#", so it gets a fresh GUID; the rest stay empty.
        Assert.True(Guid.TryParse(values.Single(i => i.IndexName == "Invoice #").IndexValue, out Guid unused));
        Assert.Equal("", values.Single(i => i.IndexName == "Region").IndexValue);
        // Documents uses tab 0, the All tab, so this finds the upload whatever tab it landed in.
        Assert.Equal("U-1Umbrella", Assert.Single(Documents(folder.FolderID)).Title);
    }

    [Fact]
    public void TabComesFromTheScannedValueWhenManual()
    {
        ConfigData config = Config();
        // With manualTabSelected on, the tab comes from the scanned Tab value instead of
        // actualTabName. The value can be a tab name (Letters) or a tab ID (2), and both documents
        // end up in tab 2.
        config.manualTabSelected = true;
        config.tabIndexField = "Tab";
        using (Adapter adapter = new Adapter(Path.Combine(work, "out"), log))
        {
            Assert.True(Scan(config, Batch(new[] { "Customer=ACME", "Invoice=L-1", "Tab=Letters", "1.pdf" }, new[] { "Customer=ACME", "Invoice=L-2", "Tab=2", "1.pdf" }), adapter).All(r => r));
        }
        Assert.Equal(new[] { "L-1ACME", "L-2ACME" }, Documents(1, 2).Select(d => d.Title));
    }

    [Fact]
    public void FailuresReportTheirCodes()
    {
        using (Adapter adapter = new Adapter(Path.Combine(work, "out"), log))
        {
            // Nobody matches no folder while createNewFolder is off, and the second document has
            // no PDF. The host returns [true, false, false, true], and the adapter records one
            // error per failure, in order.
            List<bool> results = Scan(Config(), Batch(new[] { "Customer=Nobody", "Invoice=N-1", "1.pdf" }, new[] { "Customer=ACME", "Invoice=E-1" }), adapter);
            Assert.Equal(new[] { true, false, false, true }, results);
            Assert.Equal(new uint[] { PluginImplement.GET_FOLDER_ID_FAIL, PluginImplement.NO_PDF_FILES_UPLOAD }, adapter.Errors.Select(e => e.Key));
            Assert.Equal("Can not find folder named Nobody failed", adapter.Errors[0].Value);
        }
    }

    [Fact]
    public void RefusedLoginFailsTheBatch()
    {
        ConfigData config = Config();
        config.password = "wrong";
        using (Adapter adapter = new Adapter(Path.Combine(work, "out"), log))
        {
            PluginImplement plugin = new PluginImplement();
            // Calls BeginProcess directly instead of going through Program.Scan, so its return
            // value and Token can be checked. pAdatper must point at the adapter first, or the
            // errors would not be recorded there.
            plugin.DeserializeObject(Profile(config));
            plugin.pAdatper = adapter.Pointer;
            Assert.False(plugin.BeginProcess(BOFAPI_LEVEL.LEVEL_BATCH, "1", "batch"));
            // The refused login is reported twice as LOGON_FAIL, and no token is kept.
            Assert.Equal(new uint[] { PluginImplement.LOGON_FAIL, PluginImplement.LOGON_FAIL }, adapter.Errors.Select(e => e.Key));
            Assert.Null(plugin.Token);
        }
    }

    [Fact]
    public void SettingsRoundTripAndOtherTypesAreRefused()
    {
        PluginImplement plugin = new PluginImplement();
        // With no config set yet, SerializeConfiguration yields null.
        Assert.Null(plugin.SerializeConfiguration());
        plugin.DeserializeObject(Profile(Config()));
        Assert.Equal("<Invoice><Customer>", plugin.config.documentName);
        Assert.Equal(URL, plugin.config.cabinetURL);

        // Sends a BinaryFormatter payload of another type. The plug-in keeps its previous config
        // for that input, whereas a null input clears the config.
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        MemoryStream other = new MemoryStream();
        formatter.Serialize(other, new List<string> { "not", "settings" });
        plugin.DeserializeObject(other.ToArray());
        Assert.Equal("<Invoice><Customer>", plugin.config.documentName);
        plugin.DeserializeObject(null);
        Assert.Null(plugin.config);
    }

    [Fact]
    public void IdentityFileTypesAndOutputNames()
    {
        PluginImplement plugin = new PluginImplement();
        string name = "", description = "", copyright = "";
        plugin.GetPluginInfo("eng", ref name, ref description, ref copyright);
        Assert.Equal("Cabinet", name);
        uint all = 0, bw = 0, cg = 0, modeAll = 0, modeBW = 0, modeCG = 0;
        Assert.True(plugin.GetSupportedFileTypes(ref all, ref bw, ref cg, ref modeAll, ref modeBW, ref modeCG));
        Assert.Equal(new uint[] { 6, 6, 6, 15, 15, 15 }, new[] { all, bw, cg, modeAll, modeBW, modeCG });

        string output = Path.Combine(work, "names");
        using (Adapter adapter = new Adapter(output, log))
        {
            plugin.pAdatper = adapter.Pointer;
            // ClearIndexKey at document level creates TempFolder under the adapter's output
            // folder, which the file names below point into.
            plugin.ClearIndexKey(BOFAPI_LEVEL.LEVEL_DOCUMENT);
            Assert.True(Directory.Exists(Path.Combine(output, "TempFolder")));
            string path = "";
            // Names are TempFolder, a backslash, a counter and the literal <DEFAULT_EXT>. The
            // counter starts at 0 and AddImageFile advances it, so the next name ends in 1.
            plugin.GetFilePathName(BOFAPI_CHANNEL.BOFAPI_CHANNEL_ALL, ref path);
            Assert.Equal(Path.Combine(output, "TempFolder") + "\\0<DEFAULT_EXT>", path);
            IMAGE_INFO info = new IMAGE_INFO();
            plugin.AddImageFile(path, ref info);
            plugin.GetFilePathName(BOFAPI_CHANNEL.BOFAPI_CHANNEL_ALL, ref path);
            Assert.EndsWith("\\1<DEFAULT_EXT>", path);
            // Ending the batch removes TempFolder.
            Assert.True(plugin.EndProcess(BOFAPI_LEVEL.LEVEL_BATCH));
            Assert.False(Directory.Exists(Path.Combine(output, "TempFolder")));
        }
    }
}
