/*
 * P2: the configuration dialog CFGUI against the Cabinet server stand-in. WinForms needs a
 * display, so these run under Xvfb; the tests drive the dialog on one shared UI thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cabinet.Portable.Models;
using Rallanex.Net.Plugin;
using Xunit;

/// <summary>
/// Each test receives the address of the CabinetServerFixture's server, which xUnit shares across
/// the tests of this class. It then drives CFGUI inside OnUiThread, so asserts run on the dialog's
/// thread and failures still reach the test runner.
/// </summary>
public class ConfigurationDialogTests : IClassFixture<CabinetServerFixture>
{
    /// <summary>
    /// Copied once per test instance and used as cabinetURL in every ConfigData built here.
    /// </summary>
    private readonly string URL;

    public ConfigurationDialogTests(CabinetServerFixture server)
    {
        URL = server.URL;
    }

    /// <summary>
    /// One UI thread for every dialog test: Mono's WinForms posts await continuations to the
    /// thread that first used them, so that thread has to live on.
    /// </summary>
    private static readonly BlockingCollection<Action> uiWork = StartUiThread();

    /// <summary>
    /// Starts one background STA thread, installs a WindowsFormsSynchronizationContext on it, then
    /// runs queued actions one after another. CompleteAdding is never called, so
    /// GetConsumingEnumerable waits between tests instead of ending the thread. Because the thread
    /// is a background thread, it does not keep the test process alive.
    /// </summary>
    private static BlockingCollection<Action> StartUiThread()
    {
        BlockingCollection<Action> queue = new BlockingCollection<Action>();
        Thread thread = new Thread(() =>
        {
            // Set before any work runs, so that the dialog's awaits resume on this thread rather
            // than on the thread pool.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            foreach (Action work in queue.GetConsumingEnumerable()) work();
        });
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return queue;
    }

    /// <summary>
    /// Queues the test body and blocks the caller until it has run. An exception thrown on the UI
    /// thread is caught there and rethrown here, with the original as InnerException, so xUnit
    /// reports it against the test.
    /// </summary>
    private static void OnUiThread(Action test)
    {
        Exception failure = null;
        ManualResetEvent done = new ManualResetEvent(false);
        uiWork.Add(() =>
        {
            try { test(); } catch (Exception e) { failure = e; } finally { done.Set(); }
        });
        done.WaitOne();
        if (failure != null) throw new Exception(failure.Message, failure);
    }

    /// <summary>
    /// Searches the whole control tree because the second argument is true. An unknown name gives
    /// an empty array, so indexing it throws IndexOutOfRangeException rather than returning null.
    /// </summary>
    private static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Lets the dialog's awaited calls finish.
    /// </summary>
    private static void Until(Func<bool> done)
    {
        // Polls the condition and calls DoEvents between checks, so pending continuations and
        // messages run on this thread. After 20 seconds the assertion fails the test.
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "the dialog did not finish in time");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    private static CFGUI Open(ConfigData config)
    {
        // Show rather than ShowDialog keeps the dialog modeless, so this thread regains control to
        // drive the controls. ShowDialog would block in its own message loop.
        CFGUI dialog = new CFGUI(config, new List<string> { "Customer", "Invoice", "Tab" });
        dialog.Show();
        return dialog;
    }

    [Fact]
    public void LoginChoicesAndOkFillCfgData()
    {
        OnUiThread(() =>
        {
            CFGUI dialog = Open(new ConfigData { cabinetURL = URL, ConnectTo = "CabinetMain", username = "admin", password = "admin123", cabinetListIndex = -1 });
            ComboBox connectTo = Find<ComboBox>(dialog, "Connectto");
            // The dialog fills its connection list asynchronously after Show, so the test waits
            // for both entries before clicking Login.
            Until(() => connectTo.Items.Count == 2);
            Find<Button>(dialog, "Login").PerformClick();
            ComboBox cabinet = Find<ComboBox>(dialog, "Cabinet");
            // A successful login fills the two cabinets and stores the URL, username and a
            // non-empty token in Settings.Default. The "fresh" dialog at the end of this test
            // relies on these stored values.
            Until(() => cabinet.Items.Count == 2);
            Assert.Equal(URL, BOF_CAB.Properties.Settings.Default.CabinetURL);
            Assert.Equal("admin", BOF_CAB.Properties.Settings.Default.Username);
            Assert.NotEqual("", BOF_CAB.Properties.Settings.Default.Token);

            // Choosing a cabinet loads its tabs and its three folder index names. Tabs are listed
            // as Scans then Letters, so index 1 selects Letters.
            cabinet.SelectedIndex = 0;
            ComboBox tab = Find<ComboBox>(dialog, "Tab");
            ComboBox folderIndex = Find<ComboBox>(dialog, "Cabinetfolderindex");
            Until(() => tab.Items.Count > 0 && folderIndex.Items.Count == 3);
            Assert.Equal(new[] { "Scans", "Letters" }, tab.Items.Cast<TabModel>().Select(t => t.Name));
            tab.SelectedIndex = 1;
            folderIndex.Text = "Customer";
            Find<ComboBox>(dialog, "Folderindexfield").Text = "Customer";
            Find<ComboBox>(dialog, "Tabindexfield").Text = "Tab";
            Find<TextBox>(dialog, "Documentname").Text = "<Invoice><Customer>";
            Find<CheckBox>(dialog, "Createnewfolder").Checked = true;
            Find<Button>(dialog, "btnOK").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            ConfigData config = dialog.cfgData;
            // Expected mapping: cabinet list index 0 gives cabinetID 1, and tab list index 1
            // (Letters) gives tabID 2. The password is saved exactly as typed.
            Assert.Equal(new object[] { URL, "CabinetMain", "admin", "admin123", 1, 0, "Letters", 2, 1 },
                new object[] { config.cabinetURL, config.ConnectTo, config.username, config.password, config.cabinetID, config.cabinetListIndex, config.actualTabName, config.tabID, config.tabListIndex });
            Assert.Equal(new object[] { "Customer", "Customer", "Tab", "<Invoice><Customer>", true, false },
                new object[] { config.cabinetFolderIndex, config.folderIndexField, config.tabIndexField, config.documentName, config.createNewFolder, config.manualTabSelected });

            // Opened again with those settings, the dialog restores the cabinet and tab.
            CFGUI again = Open(config);
            // Logging in with the saved config should reselect cabinet 0 and tab 1 from the stored
            // list indexes, so the test waits until the tab selection arrives.
            Find<Button>(again, "Login").PerformClick();
            ComboBox restoredTab = Find<ComboBox>(again, "Tab");
            Until(() => restoredTab.SelectedIndex == 1);
            Assert.Equal(0, Find<ComboBox>(again, "Cabinet").SelectedIndex);
            Assert.Equal("Customer", Find<ComboBox>(again, "Cabinetfolderindex").Text);
            again.Close();

            // A config with no login yet starts from the remembered one.
            CFGUI fresh = Open(new ConfigData());
            Assert.Equal(URL, Find<TextBox>(fresh, "CabinetURL").Text);
            Assert.Equal("admin", Find<TextBox>(fresh, "Username").Text);
            fresh.Close();
        });
    }

    [Fact]
    public void RefusedLoginKeepsTheDialogOpen()
    {
        OnUiThread(() =>
        {
            CFGUI dialog = Open(new ConfigData { cabinetURL = URL, ConnectTo = "CabinetMain", username = "admin", password = "wrong" });
            Label status = Find<Label>(dialog, "lblStatus");
            Find<Button>(dialog, "Login").PerformClick();
            // The refused login is reported in the status label, with text mentioning the
            // password. The cabinet list stays empty.
            Until(() => status.Text.StartsWith("Login failed"));
            Assert.Contains("password", status.Text);
            Assert.True(dialog.Visible);
            Assert.Empty(Find<ComboBox>(dialog, "Cabinet").Items);

            // With the password cleared, the dialog rejects the input before any request and
            // updates the label synchronously, so no Until is needed here.
            Find<TextBox>(dialog, "Password").Text = "";
            Find<Button>(dialog, "Login").PerformClick();
            Assert.StartsWith("Enter the Cabinet URL", status.Text);

            Find<Button>(dialog, "btnCancel").PerformClick();
            Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
        });
    }
}
