/*
 * The plugin's configuration dialog, opened by ShowModalUI. It logs in to the cabinet service,
 * lists the cabinets with their indexes and tabs, and lets the user tie the scan's index fields to
 * the folder lookup, the tab and the document name template. OK copies every choice into cfgData;
 * the last good login is remembered in BOF_CAB Settings. Handlers await the library's calls, so
 * the dialog stays responsive while the service answers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cabinet.Portable;
using Cabinet.Portable.Models;

namespace Rallanex.Net.Plugin
{
    /// <summary>
    /// Configuration dialog; controls are built in code.
    /// </summary>
    public class CFGUI : Form
    {
        /// <summary>
        /// The settings shown on opening and, after OK, the user's choices.
        /// </summary>
        public ConfigData cfgData;

        /// <summary>
        /// Set only by a successful LoginAsync. LoadCabinetAsync sends it with every index and tab
        /// request, so those lists can be filled only after a login in this dialog.
        /// </summary>
        private string Token;
        private TextBox txtCabinetURL = new TextBox();
        private ComboBox cboConnectTo = new ComboBox();
        private TextBox txtUsername = new TextBox();
        private TextBox txtPassword = new TextBox();
        private Button btnLogin = new Button();
        private Label lblStatus = new Label();
        private ComboBox cboCabinet = new ComboBox();
        private ComboBox cboCabinetFolderIndex = new ComboBox();
        private ComboBox cboTab = new ComboBox();
        private ComboBox cboFolderIndexField = new ComboBox();
        private ComboBox cboTabIndexField = new ComboBox();
        private TextBox txtDocumentName = new TextBox();
        private CheckBox chkCreateNewFolder = new CheckBox();
        private CheckBox chkManualTabSelected = new CheckBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        /// <summary>
        /// Layout comes first, then the saved values, and the event handlers are attached last.
        /// Filling the controls from cfg and Settings therefore runs none of the handlers.
        /// </summary>
        public CFGUI(ConfigData cfg, List<string> indexFields)
        {
            cfgData = cfg;

            Text = "Cabinet configuration";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            // This is the running y position. Each AddRow or AddButton moves it down 30, and the
            // status label moves it down 26.
            int top = 12;
            AddRow("Cabinet URL", txtCabinetURL, ref top);
            AddRow("Connect to", cboConnectTo, ref top);
            AddRow("User name", txtUsername, ref top);
            AddRow("Password", txtPassword, ref top);
            txtPassword.UseSystemPasswordChar = true;
            AddButton("Login", btnLogin, ref top);
            // The status label has no caption column. At 416 wide it spans from the left margin to
            // the right edge of the input column (12 + 416 = 428 = 150 + 278).
            lblStatus.Name = "lblStatus";
            lblStatus.SetBounds(12, top, 416, 20);
            Controls.Add(lblStatus);
            top += 26;
            AddRow("Cabinet", cboCabinet, ref top);
            AddRow("Cabinet folder index", cboCabinetFolderIndex, ref top);
            AddRow("Tab", cboTab, ref top);
            AddRow("Folder index field", cboFolderIndexField, ref top);
            AddRow("Tab index field", cboTabIndexField, ref top);
            AddRow("Document name", txtDocumentName, ref top);
            AddButton("Create new folder", chkCreateNewFolder, ref top);
            AddButton("Tab from scanned field", chkManualTabSelected, ref top);
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            // OK and Cancel sit 8 below the last row. The client height of top + 45 holds that
            // gap, the 25-high buttons and a 12 margin (8 + 25 + 12 = 45).
            btnOK.SetBounds(272, top + 8, 75, 25);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.SetBounds(353, top + 8, 75, 25);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            ClientSize = new System.Drawing.Size(440, top + 45);
            // Enter clicks OK, which runs SaveChoices. Escape clicks Cancel, which closes the
            // dialog with DialogResult.Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // Only these two lists are DropDownList, so the user can choose only listed cabinets
            // and tabs. The other combo boxes stay editable, which lets their Text hold saved
            // values before or without a matching list item.
            cboCabinet.DropDownStyle = ComboBoxStyle.DropDownList;
            cboTab.DropDownStyle = ComboBoxStyle.DropDownList;
            // Tab entries are TabModel objects, and each is shown by its Name.
            cboTab.DisplayMember = "Name";
            // Both field lists get the same names in the same order, and a duplicate name in
            // indexFields appears twice in each.
            foreach (string field in indexFields)
            {
                cboFolderIndexField.Items.Add(field);
                cboTabIndexField.Items.Add(field);
            }

            // A config that holds no login yet starts from the last login remembered in Settings.
            if (string.IsNullOrEmpty(cfg.cabinetURL))
            {
                // An empty cabinetURL alone decides this. When it is empty, all four login values
                // come from Settings together, even if cfg holds some of the others.
                txtCabinetURL.Text = BOF_CAB.Properties.Settings.Default.CabinetURL;
                cboConnectTo.Text = BOF_CAB.Properties.Settings.Default.ConnectTo;
                txtUsername.Text = BOF_CAB.Properties.Settings.Default.Username;
                txtPassword.Text = BOF_CAB.Properties.Settings.Default.Password;
            }
            else
            {
                txtCabinetURL.Text = cfg.cabinetURL;
                cboConnectTo.Text = cfg.ConnectTo;
                txtUsername.Text = cfg.username;
                txtPassword.Text = cfg.password;
            }
            // These fields come from cfg in both branches.
            cboCabinetFolderIndex.Text = cfg.cabinetFolderIndex;
            cboFolderIndexField.Text = cfg.folderIndexField;
            cboTabIndexField.Text = cfg.tabIndexField;
            txtDocumentName.Text = cfg.documentName;
            chkCreateNewFolder.Checked = cfg.createNewFolder;
            chkManualTabSelected.Checked = cfg.manualTabSelected;

            // Load lists the databases as the dialog opens, so a saved URL is ready at once. Leave
            // lists them again after the URL box is edited. Each awaited method catches its own
            // exceptions and shows them in lblStatus.
            txtCabinetURL.Leave += async (s, e) => await LoadDatabasesAsync();
            Load += async (s, e) => await LoadDatabasesAsync();
            btnLogin.Click += async (s, e) => await LoginAsync();
            // This also runs when LoginAsync restores a saved cabinet by setting SelectedIndex.
            cboCabinet.SelectedIndexChanged += async (s, e) => await LoadCabinetAsync();
            btnOK.Click += (s, e) => SaveChoices();
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
        }

        /// <summary>
        /// The caption goes in a left label at x 12 and the control at x 150. The control's Name is
        /// the caption without spaces, so "Cabinet folder index" becomes "Cabinetfolderindex".
        /// </summary>
        private void AddRow(string caption, Control control, ref int top)
        {
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(12, top + 3, 135, 20);
            control.Name = caption.Replace(" ", "");
            control.SetBounds(150, top, 278, 22);
            Controls.Add(label);
            Controls.Add(control);
            top += 30;
        }

        /// <summary>
        /// This serves the Login button and both check boxes, which carry their caption as their
        /// own Text. No separate label is added.
        /// </summary>
        private void AddButton(string caption, ButtonBase control, ref int top)
        {
            control.Text = caption;
            control.Name = caption.Replace(" ", "");
            control.SetBounds(150, top, 200, 25);
            Controls.Add(control);
            top += 30;
        }

        /// <summary>
        /// Fills the ConnectTo list with the databases the server at the entered URL offers. The
        /// typed or saved value stays when the server can't be reached.
        /// </summary>
        private async Task LoadDatabasesAsync()
        {
            // The current choice is read before the list is replaced and put back afterwards, so a
            // typed or saved value survives the new list.
            string connectTo = cboConnectTo.Text;
            // A blank URL returns without touching the list or the status.
            if (txtCabinetURL.Text.Trim() == "")
            {
                return;
            }
            try
            {
                DatabaseModel[] databases = await new clsDatabase().GetCabinetDatabasesAsync(txtCabinetURL.Text.Trim());
                cboConnectTo.Items.Clear();
                cboConnectTo.Items.AddRange(databases);
                cboConnectTo.Text = connectTo;
            }
            catch (Exception ex)
            {
                // On failure the old list stays as it was and only the message is shown.
                lblStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Logs in; on success remembers the login in Settings and lists the cabinets of every
        /// repository. A failure shows its reason and leaves the dialog open.
        /// </summary>
        private async Task LoginAsync()
        {
            string url = txtCabinetURL.Text.Trim();
            // All four values are needed before any request is made. The status names every
            // required field.
            if (url == "" || cboConnectTo.Text == "" || txtUsername.Text == "" || txtPassword.Text == "")
            {
                lblStatus.Text = "Enter the Cabinet URL, Connect to, user name and password";
                return;
            }
            try
            {
                SessionModel session = await new clsSession().LoginAsync(url, txtUsername.Text, txtPassword.Text, cboConnectTo.Text, "");
                // A refused login is recognised by the Token value LoginFailed, and Info gives the
                // reason shown. Nothing is saved, and Token keeps any earlier value.
                if (session.Token == "LoginFailed")
                {
                    lblStatus.Text = "Login failed: " + session.Info;
                    return;
                }
                // Settings are overwritten and saved only after a successful login, so the
                // remembered login is the last one that worked.
                Token = session.Token;
                BOF_CAB.Properties.Settings.Default.CabinetURL = url;
                BOF_CAB.Properties.Settings.Default.ConnectTo = cboConnectTo.Text;
                BOF_CAB.Properties.Settings.Default.Username = txtUsername.Text;
                BOF_CAB.Properties.Settings.Default.Password = txtPassword.Text;
                BOF_CAB.Properties.Settings.Default.Token = Token;
                BOF_CAB.Properties.Settings.Default.Save();

                clsCabinet cabinet = new clsCabinet();
                // The list is cleared so a second login doesn't add the cabinets again. It is one
                // flat list across repositories in the order the server returns them. For example,
                // with 2 cabinets in the first repository and 3 in the second, index 3 is the
                // second cabinet of the second repository.
                cboCabinet.Items.Clear();
                // Each repository's cabinets are requested in turn, one awaited call after
                // another.
                foreach (RepositoryModel repository in await cabinet.GetRepositoriesAsync(url, Token))
                {
                    foreach (CabinetModel item in await cabinet.GetCabinetsAsync(url, Token, repository.RepositoryID))
                    {
                        cboCabinet.Items.Add(item);
                    }
                }
                lblStatus.Text = "Logged in";
                // The saved choice is restored when it still fits the list.
                if (cfgData.cabinetListIndex >= 0 && cfgData.cabinetListIndex < cboCabinet.Items.Count)
                {
                    cboCabinet.SelectedIndex = cfgData.cabinetListIndex;
                }
            }
            catch (Exception ex)
            {
                // A failure while listing leaves the cabinets found so far in the list, with the
                // login already saved.
                lblStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Lists the chosen cabinet's indexes and tabs.
        /// </summary>
        private async Task LoadCabinetAsync()
        {
            // Null when nothing is selected, for example after the list is cleared by a new login;
            // the method then does nothing.
            CabinetModel cabinet = cboCabinet.SelectedItem as CabinetModel;
            if (cabinet == null)
            {
                return;
            }
            try
            {
                // The URL is taken from the box as it stands now, not from cfgData.
                string url = txtCabinetURL.Text.Trim();
                // The typed or saved folder index is kept across the refill, as in
                // LoadDatabasesAsync.
                string folderIndex = cboCabinetFolderIndex.Text;
                cboCabinetFolderIndex.Items.Clear();
                foreach (IndiciesModel index in await new clsIndex().GetIndiciesAsync(url, Token, cabinet.CabinetID))
                {
                    cboCabinetFolderIndex.Items.Add(index.Name);
                }
                cboCabinetFolderIndex.Text = folderIndex;
                cboTab.Items.Clear();
                // "All" (TabID 0) is clsTab's own entry for viewing; no document can be filed there.
                cboTab.Items.AddRange(Array.FindAll(await new clsTab().GetTabsAsync(url, Token, cabinet.CabinetID), t => t.TabID != 0));
                // A tab is restored only for the cabinet that was saved, because tabListIndex is a
                // position in that cabinet's list after the TabID 0 entry is removed. For example,
                // with tabs All (0), A and B the list is A, B, and tabListIndex 1 selects B.
                if (cabinet.CabinetID == cfgData.cabinetID && cfgData.tabListIndex >= 0 && cfgData.tabListIndex < cboTab.Items.Count)
                {
                    cboTab.SelectedIndex = cfgData.tabListIndex;
                }
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// The cabinet and tab fields are overwritten only when an item is selected. Pressing OK
        /// without logging in therefore keeps the cabinet and tab already in cfgData, while every
        /// text and check box value is always copied.
        /// </summary>
        private void SaveChoices()
        {
            cfgData.cabinetURL = txtCabinetURL.Text.Trim();
            cfgData.ConnectTo = cboConnectTo.Text;
            cfgData.username = txtUsername.Text;
            cfgData.password = txtPassword.Text;
            CabinetModel cabinet = cboCabinet.SelectedItem as CabinetModel;
            if (cabinet != null)
            {
                cfgData.cabinetID = cabinet.CabinetID;
                cfgData.cabinetListIndex = cboCabinet.SelectedIndex;
            }
            TabModel tab = cboTab.SelectedItem as TabModel;
            if (tab != null)
            {
                cfgData.actualTabName = tab.Name;
                cfgData.tabID = tab.TabID;
                cfgData.tabListIndex = cboTab.SelectedIndex;
            }
            cfgData.cabinetFolderIndex = cboCabinetFolderIndex.Text;
            cfgData.folderIndexField = cboFolderIndexField.Text;
            cfgData.tabIndexField = cboTabIndexField.Text;
            cfgData.manualTabSelected = chkManualTabSelected.Checked;
            cfgData.createNewFolder = chkCreateNewFolder.Checked;
            cfgData.documentName = txtDocumentName.Text;
            // DialogResult is set before Close, so the caller of the modal dialog sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
