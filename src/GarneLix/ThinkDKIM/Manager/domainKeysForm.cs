/*
 * Runs the main window that lists every DomainKey in Core.DomainKeys, one row each with domain,
 * selector, certificate expiry, signature algorithm, key size and enabled flag, and keeps the
 * DomainKey object itself in the row's Tag. Menu, context-menu, keyboard and double-click events
 * all go to a small set of handlers. These open the key, export and IIS-restart dialogs, or call
 * Test and Delete on the selected key, then rewrite the affected row through UpdateDomainKeyItem.
 * UpdateStatus is called after keys are added, edited or deleted, and after a successful IIS
 * restart or activation, so the status bar reflects Core's current state. The Help menu opens web
 * pages, runs license activation and posts an update check over HTTP.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;

namespace GarneLix.ThinkDKIM.Manager
{
    public class domainKeysForm : Form
    {
        /// <summary>
        /// Caption shared by every message box raised during the update check, including the error
        /// boxes.
        /// </summary>
        private const string CAPTION_CHECK_UPDATES = "Check for Updates";

        public domainKeysForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the initial rows with the same six values, in the same order, as
        /// UpdateDomainKeyItem and the column headers. A key without a certificate shows "N/A" in
        /// the three certificate columns. The custom format "0 Bits" turns a key size of 2048 into
        /// "2048 Bits".
        /// </summary>
        private void domainKeysForm_Load(object sender, EventArgs e)
        {
            foreach (DomainKey domainKey in Core.DomainKeys)
            {
                var item = new ListViewItem(new string[] { 
                    domainKey.Domain,
                    domainKey.Selector, 
                    domainKey.Certificate == null ? "N/A" : domainKey.Certificate.NotAfter.ToString("dd/MM/yyyy"),
                    domainKey.Certificate == null ? "N/A" : domainKey.Certificate.SignatureAlgorithm.FriendlyName,
                    domainKey.Certificate == null ? "N/A" : domainKey.Certificate.PublicKey.Key.KeySize.ToString("0 Bits"),
                    domainKey.Enabled ? "yes" : "no"});

                // Every other handler casts Tag back to DomainKey to act on the row, so each row
                // must carry its key here.
                item.Tag = domainKey;

                this.listViewDomainKeys.Items.Add(item);
            }

            // Once a license exists, activation is no longer offered; the activation handler
            // disables the same item after a successful activation.
            if (Core.GetLicense() != null)
            {
                toolStripMenuItemActivation.Enabled = false;
            }

            // The designer starts the status label with DisplayStyle None, so it stays blank until
            // this first call.
            UpdateStatus();

            this.Focus();
        }

        /// <summary>
        /// The designer creates the five item-dependent entries in each menu disabled, and they are
        /// enabled only while a row is selected. MultiSelect is off, so at most one row is ever
        /// selected. The New entries are not touched and stay available.
        /// </summary>
        private void listViewDomainKeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            var hasSelectedItems = ((ListView)sender).SelectedItems.Count > 0;

            this.propertiesToolStripMenuItem.Enabled = hasSelectedItems;
            this.exportToolStripMenuItem.Enabled = hasSelectedItems;
            this.testToolStripMenuItem.Enabled = hasSelectedItems;
            this.exportCertificateToolStripMenuItem.Enabled = hasSelectedItems;
            this.deleteToolStripMenuItem.Enabled = hasSelectedItems;

            this.toolStripMenuItemExport.Enabled = hasSelectedItems;
            this.toolStripMenuItemTest.Enabled = hasSelectedItems;
            this.toolStripMenuItemProperties.Enabled = hasSelectedItems;
            this.toolStripMenuItemDelete.Enabled = hasSelectedItems;
            this.toolStripMenuItemExportCertificate.Enabled = hasSelectedItems;
        }

        /// <summary>
        /// The selection is cleared so that, after the dialog, only the new row ends up selected.
        /// </summary>
        private void listViewDomainKeys_New(object sender, EventArgs e)
        {
            this.listViewDomainKeys.SelectedItems.Clear();

            DomainKey domainKey;
            using (var formDomainKey = new domainKeyForm())
            {
                // Passing null asks the dialog for a new key; a null result is treated as nothing
                // created and leaves the list unchanged.
                domainKey = formDomainKey.Open(null);
            }

            if (domainKey != null)
            {
                var item = UpdateDomainKeyItem(domainKey);
                item.Focused = true;
                item.Selected = true;

                UpdateStatus();

                if (MessageBox.Show("It is now necessary to update the domain's DNS records. Would you like to export the public key?", "New DomainKey", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Export ignores its sender and works on SelectedItems, which is why the new
                    // row is selected before this call.
                    listViewDomainKeys_Export(item.ListView, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Reached from double-click, Enter and both Properties entries. With no selection it opens
        /// the dialog with null, exactly as New does, and a returned key is added as a new row.
        /// </summary>
        private void listViewDomainKeys_Edit(object sender, EventArgs e)
        {
            var selectedItems = this.listViewDomainKeys.SelectedItems;
            ListViewItem item;
            DomainKey domainKey;

            if (selectedItems.Count == 0)
            {
                item = null;
                domainKey = null;
            } 
            else
            {
                item = selectedItems[0];
                domainKey = (DomainKey)item.Tag;
            }

            using (var formDomainKey = new domainKeyForm())
            {
                domainKey = formDomainKey.Open(domainKey);
            }

            if (domainKey != null)
            {
                // With an existing row its cells are overwritten in place; when item is null a new
                // row is appended and tagged instead.
                item = UpdateDomainKeyItem(item, domainKey);
                item.Focused = true;
                item.Selected = true;

                UpdateStatus();
            }
        }

        /// <summary>
        /// One dialog instance is reused for every selected row, and each Open call shows it for
        /// that row's key.
        /// </summary>
        private void listViewDomainKeys_Export(object sender, EventArgs e)
        {
            using (var formExportPublicKey = new FormExportPublicKey())
            {
                foreach (ListViewItem item in this.listViewDomainKeys.SelectedItems)
                {
                    formExportPublicKey.Open((DomainKey)item.Tag);
                }
            }
        }

        /// <summary>
        /// DomainKey.Test reports a mismatch or lookup problem by throwing. The exception text is
        /// shown as an error, and a completed call gets the success text. One message box appears
        /// per selected row.
        /// </summary>
        private void listViewDomainKeys_Test(object sender, EventArgs e)
        {

            foreach (ListViewItem item in this.listViewDomainKeys.SelectedItems)
            {
                String message;
                MessageBoxIcon icon = MessageBoxIcon.Information;

                try
                {
                    ((DomainKey)item.Tag).Test();

                    message = "The certificate public key matches the one defined in DNS.\n\nPlease try sending an email message to check for signature verification at the recipient.";
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                    icon = MessageBoxIcon.Error;
                }

                MessageBox.Show(message, "Test Public Key", MessageBoxButtons.OK, icon);
            }
        }

        private void listViewDomainKeys_Delete(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listViewDomainKeys.SelectedItems)
            {
                var domainKey = (DomainKey)item.Tag;
                // Each selected row is confirmed separately; on Cancel the key and its row are
                // left alone.
                if (MessageBox.Show(domainKey.Domain + " domainkey will be permanently deleted.", "Delete DomainKey", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // The stored key is deleted before the row is removed, so a Delete that throws
                    // leaves the row in the list.
                    domainKey.Delete();
                    item.Remove();

                    // Refreshes the status bar count of Core.DomainKeys after this removal.
                    UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Enter behaves like Properties and Delete like the Delete menu; all other keys fall
        /// through untouched.
        /// </summary>
        private void listViewDomainKeys_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    listViewDomainKeys_Edit(sender, new EventArgs());
                    break;
                case Keys.Delete:
                    listViewDomainKeys_Delete(sender, e);
                    break;
            }
        }

        private void listViewDomainKeys_ExportCertificate(object sender, EventArgs e)
        {
            using (var formExportCertificate = new FormExportCertificate())
            {
                foreach (ListViewItem item in this.listViewDomainKeys.SelectedItems)
                {
                    formExportCertificate.Open((DomainKey)item.Tag);
                }
            }
        }

        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The status bar is refreshed only when the restart dialog closes with OK.
        /// </summary>
        private void toolStripMenuItemRestartIIS_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("You are about to restart IIS Admin Service and all dependent services.", "IIS Restart", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                using (var form = new formIISRestart())
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        UpdateStatus();
                    }
                }
            }
        }

        /// <summary>
        /// Process.Start hands the help address to the system's default handler; any failure is
        /// shown in a message box, and the finally block always restores the cursor.
        /// </summary>
        private void toolStripMenuItemOnlineHelp_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                Process.Start(Core.URL_HELP);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Online Help", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = null;
            }
        }

        /// <summary>
        /// The clicked item itself is disabled on success, matching the license check done in Load.
        /// </summary>
        private void toolStripMenuItemActivation_Click(object sender, EventArgs e)
        {
            var form = new formActivation();
            if (form.ShowDialog() == DialogResult.OK)
            {
                ((ToolStripMenuItem)sender).Enabled = false;
                this.UpdateStatus();
            }
        }

        /// <summary>
        /// The request runs synchronously on the UI thread, so Refresh first repaints the form
        /// before the wait cursor and the blocking call. Any failure, including network errors, a
        /// missing or malformed "version" field, or a Version parse error, is caught by the inner
        /// handler and shown to the user.
        /// </summary>
        private void toolStripMenuItemCheckUpdates_Click(object sender, EventArgs e)
        {
            this.Refresh();

            this.Cursor = Cursors.WaitCursor;
            try
            {
                using (var webClient = new WebClient())
                {
                    try
                    {
                        // The body is sent as form-urlencoded name/value pairs: productID and
                        // version always, plus edition and license when Core returns them.
                        webClient.Headers.Add(HttpRequestHeader.ContentType, "application/x-www-form-urlencoded");
                        webClient.Headers.Add(HttpRequestHeader.UserAgent, Core.USER_AGENT);

                        var values = new NameValueCollection(){
                            { "productID", Core.PRODUCT_ID.ToString() },
                            { "version", this.ProductVersion }
                        };

                        Byte[] edition = Core.GetEdition();
                        if (edition != null)
                        {
                            // Raw bytes are Base64-encoded so they fit into a text field.
                            values.Add("edition", Convert.ToBase64String(edition));
                        }

                        Byte[] license = Core.GetLicense();
                        if (license != null)
                        {
                            values.Add("license", Convert.ToBase64String(license));
                        }

                        // Utilities.ToNameValueString serializes the pairs for the POST, and the
                        // reply is parsed back into a collection with
                        // Utilities.ToNameValueCollection.
                        var response = webClient.UploadString(Core.URL_UPDATES, Utilities.ToNameValueString(values));

                        var latest = Utilities.ToNameValueCollection(response);

                        var version = new Version(latest["version"]);

                        if (version > new Version(this.ProductVersion))
                        {
                            if (MessageBox.Show(string.Format("A newer version {0} is available. Would you like to navigate to download the latest version?", version), CAPTION_CHECK_UPDATES, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Re-applies the wait cursor while the browser is launched; the
                                // outer finally resets it.
                                this.Cursor = Cursors.WaitCursor;

                                try
                                {
                                    Process.Start(Core.URL_PRODUCT);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message, CAPTION_CHECK_UPDATES, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("You already have the latest version of ThinkDKIM for IIS SMTP installed.", CAPTION_CHECK_UPDATES, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, CAPTION_CHECK_UPDATES, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            finally
            {
                this.Cursor = null;
            }
        }

        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show("ThinkDKIM for IIS SMTP\nVersion " + this.ProductVersion, "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Overload for a key that has no row yet.
        /// </summary>
        private ListViewItem UpdateDomainKeyItem(DomainKey domainKey)
        {
            return UpdateDomainKeyItem(null, domainKey);
        }

        /// <summary>
        /// Returns the row that now shows the key, either newly created or updated in place.
        /// </summary>
        private ListViewItem UpdateDomainKeyItem(ListViewItem item, DomainKey domainKey)
        {
            var values = new String[] { 
                    domainKey.Domain,
                    domainKey.Selector, 
                    domainKey.Certificate == null ? "N/A" : domainKey.Certificate.NotAfter.ToString("dd/MM/yyyy"),
                    domainKey.Certificate == null ? "N/A" : domainKey.Certificate.SignatureAlgorithm.FriendlyName,
                    domainKey.Certificate == null ? "N/A" : domainKey.Certificate.PublicKey.Key.KeySize.ToString("0 Bits"),
                    domainKey.Enabled ? "yes" : "no" };

            if (item == null)
            {
                item = new ListViewItem(values);
                // Items.Add returns the same item it was given, so the Tag lands on the new row.
                this.listViewDomainKeys.Items.Add(item).Tag = domainKey;
            }
            else
            {
                // SubItems[0] is the row's own text (the domain). Every row built here or in Load
                // has exactly six cells, one per value.
                for (int i = 0; i < values.Length; i++)
                {
                    item.SubItems[i].Text = values[i];
                }
            }

            return item;
        }

        #region "Status"

        /// <summary>
        /// When Core.RequiresIISRestart is set, the label shows its resource image with the restart
        /// notice. Otherwise it shows plain text such as "3 DomainKey(s)".
        /// </summary>
        private void UpdateStatus()
        {
            if (Core.RequiresIISRestart)
            {
                this.toolStripStatusLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                this.toolStripStatusLabel.Text = "In order for your changes to take effect, you need to reset your IIS. Once done go to Tools and select Restart IIS.";
            }
            else
            {
                this.toolStripStatusLabel.DisplayStyle = ToolStripItemDisplayStyle.Text;
                this.toolStripStatusLabel.Text = string.Format("{0} DomainKey(s)", Core.DomainKeys.Count);
            }
        }

        #endregion

        #region " Windows Form Designer generated code "
        /// <summary>
        /// Container that owns designer components such as the context menu; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Row selection is full-row and single-row only, and stays visible when focus leaves the
        /// list.
        /// </summary>
        private ListView listViewDomainKeys;
        private ColumnHeader columnDomain;
        private ColumnHeader columnSelector;
        private ColumnHeader columnActive;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemExit;

        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem testToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemNew;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemRestartIIS;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemOnlineHelp;
        private ToolStripMenuItem toolStripMenuItemAbout;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem editToolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItemExport;
        private ToolStripMenuItem toolStripMenuItemTest;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Disabled at load when a license exists and after a successful activation.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItemActivation;
        private ColumnHeader columnExpiration;
        private ColumnHeader columnKeySize;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripMenuItem toolStripMenuItemCheckUpdates;
        private ToolStripMenuItem toolStripMenuItemExportCertificate;
        private ToolStripMenuItem toolStripMenuItemProperties;
        private ToolStripMenuItem exportCertificateToolStripMenuItem;
        private ColumnHeader columnSigAlg;

        //Required by the Windows Form Designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(domainKeysForm));
            this.listViewDomainKeys = new System.Windows.Forms.ListView();
            this.columnDomain = new System.Windows.Forms.ColumnHeader();
            this.columnSelector = new System.Windows.Forms.ColumnHeader();
            this.columnExpiration = new System.Windows.Forms.ColumnHeader();
            this.columnKeySize = new System.Windows.Forms.ColumnHeader();
            this.columnSigAlg = new System.Windows.Forms.ColumnHeader();
            this.columnActive = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportCertificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExportCertificate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRestartIIS = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnlineHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemActivation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCheckUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewDomainKeys
            // 
            this.listViewDomainKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewDomainKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDomain,
            this.columnSelector,
            this.columnExpiration,
            this.columnSigAlg,
            this.columnKeySize,
            this.columnActive});
            this.listViewDomainKeys.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewDomainKeys.FullRowSelect = true;
            this.listViewDomainKeys.HideSelection = false;
            this.listViewDomainKeys.Location = new System.Drawing.Point(0, 24);
            this.listViewDomainKeys.MultiSelect = false;
            this.listViewDomainKeys.Name = "listViewDomainKeys";
            this.listViewDomainKeys.Size = new System.Drawing.Size(722, 316);
            this.listViewDomainKeys.TabIndex = 0;
            this.listViewDomainKeys.UseCompatibleStateImageBehavior = false;
            this.listViewDomainKeys.View = System.Windows.Forms.View.Details;
            this.listViewDomainKeys.SelectedIndexChanged += new System.EventHandler(this.listViewDomainKeys_SelectedIndexChanged);
            this.listViewDomainKeys.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDomainKeys_KeyDown);
            this.listViewDomainKeys.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewDomainKeys_Edit);
            // 
            // columnDomain
            // 
            this.columnDomain.Text = "Domain";
            this.columnDomain.Width = 201;
            // 
            // columnSelector
            // 
            this.columnSelector.Text = "Selector";
            this.columnSelector.Width = 137;
            // 
            // columnExpiration
            // 
            this.columnExpiration.Text = "Expiration Date";
            this.columnExpiration.Width = 116;
            // 
            // columnKeySize
            // 
            this.columnKeySize.Text = "Key Size";
            this.columnKeySize.Width = 86;
            // 
            // columnSigAlg
            // 
            this.columnSigAlg.Text = "Algorithm";
            this.columnSigAlg.Width = 81;
            // 
            // columnActive
            // 
            this.columnActive.Text = "Active";
            this.columnActive.Width = 87;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.testToolStripMenuItem,
            this.exportCertificateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator3,
            this.propertiesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(175, 142);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.newToolStripMenuItem.Text = "New DomainKey...";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.listViewDomainKeys_New);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.exportToolStripMenuItem.Text = "Export Public Key";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.listViewDomainKeys_Export);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Enabled = false;
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.testToolStripMenuItem.Text = "Test Public Key";
            this.testToolStripMenuItem.Click += new System.EventHandler(this.listViewDomainKeys_Test);
            // 
            // exportCertificateToolStripMenuItem
            // 
            this.exportCertificateToolStripMenuItem.Enabled = false;
            this.exportCertificateToolStripMenuItem.Name = "exportCertificateToolStripMenuItem";
            this.exportCertificateToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.exportCertificateToolStripMenuItem.Text = "Export Certificate...";
            this.exportCertificateToolStripMenuItem.Click += new System.EventHandler(this.listViewDomainKeys_ExportCertificate);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.listViewDomainKeys_Delete);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(171, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Enabled = false;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.listViewDomainKeys_Edit);
            // 
            // menuStrip1
            // 
            this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem1,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStrip1.Size = new System.Drawing.Size(722, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemNew,
            this.toolStripMenuItemExport,
            this.toolStripMenuItemTest,
            this.toolStripMenuItemExportCertificate,
            this.toolStripSeparator1,
            this.toolStripMenuItemExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 22);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // toolStripMenuItemNew
            // 
            this.toolStripMenuItemNew.AccessibleName = "";
            this.toolStripMenuItemNew.Name = "toolStripMenuItemNew";
            this.toolStripMenuItemNew.ShortcutKeyDisplayString = "";
            this.toolStripMenuItemNew.Size = new System.Drawing.Size(174, 22);
            this.toolStripMenuItemNew.Text = "&New DomainKey...";
            this.toolStripMenuItemNew.Click += new System.EventHandler(this.listViewDomainKeys_New);
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.Enabled = false;
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Size = new System.Drawing.Size(174, 22);
            this.toolStripMenuItemExport.Text = "&Export Public Key";
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.listViewDomainKeys_Export);
            // 
            // toolStripMenuItemTest
            // 
            this.toolStripMenuItemTest.Enabled = false;
            this.toolStripMenuItemTest.Name = "toolStripMenuItemTest";
            this.toolStripMenuItemTest.Size = new System.Drawing.Size(174, 22);
            this.toolStripMenuItemTest.Text = "&Test Public Key";
            this.toolStripMenuItemTest.Click += new System.EventHandler(this.listViewDomainKeys_Test);
            // 
            // toolStripMenuItemExportCertificate
            // 
            this.toolStripMenuItemExportCertificate.Enabled = false;
            this.toolStripMenuItemExportCertificate.Name = "toolStripMenuItemExportCertificate";
            this.toolStripMenuItemExportCertificate.Size = new System.Drawing.Size(174, 22);
            this.toolStripMenuItemExportCertificate.Text = "Ex&port Certificate...";
            this.toolStripMenuItemExportCertificate.Click += new System.EventHandler(this.listViewDomainKeys_ExportCertificate);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.AccessibleDescription = "";
            this.toolStripMenuItemExit.AccessibleName = "";
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            this.toolStripMenuItemExit.ShortcutKeyDisplayString = "";
            this.toolStripMenuItemExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt))); 
            this.toolStripMenuItemExit.Size = new System.Drawing.Size(174, 22);
            this.toolStripMenuItemExit.Text = "E&xit";
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProperties,
            this.toolStripMenuItemDelete});
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            this.editToolStripMenuItem1.Size = new System.Drawing.Size(39, 22);
            this.editToolStripMenuItem1.Text = "&Edit";
            // 
            // toolStripMenuItemProperties
            // 
            this.toolStripMenuItemProperties.Enabled = false;
            this.toolStripMenuItemProperties.Name = "toolStripMenuItemProperties";
            this.toolStripMenuItemProperties.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItemProperties.Text = "&Properties...";
            this.toolStripMenuItemProperties.Click += new System.EventHandler(this.listViewDomainKeys_Edit);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Enabled = false;
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItemDelete.Text = "&Delete";
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.listViewDomainKeys_Delete);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRestartIIS});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 22);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // toolStripMenuItemRestartIIS
            // 
            this.toolStripMenuItemRestartIIS.Name = "toolStripMenuItemRestartIIS";
            this.toolStripMenuItemRestartIIS.Size = new System.Drawing.Size(125, 22);
            this.toolStripMenuItemRestartIIS.Text = "&Restart IIS";
            this.toolStripMenuItemRestartIIS.Click += new System.EventHandler(this.toolStripMenuItemRestartIIS_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOnlineHelp,
            this.toolStripSeparator4,
            this.toolStripMenuItemActivation,
            this.toolStripMenuItemCheckUpdates,
            this.toolStripSeparator2,
            this.toolStripMenuItemAbout});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // toolStripMenuItemOnlineHelp
            // 
            this.toolStripMenuItemOnlineHelp.Name = "toolStripMenuItemOnlineHelp";
            this.toolStripMenuItemOnlineHelp.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemOnlineHelp.Text = "Online &Help";
            this.toolStripMenuItemOnlineHelp.Click += new System.EventHandler(this.toolStripMenuItemOnlineHelp_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(176, 6);
            // 
            // toolStripMenuItemActivation
            // 
            this.toolStripMenuItemActivation.Name = "toolStripMenuItemActivation";
            this.toolStripMenuItemActivation.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemActivation.Text = "&License Activation...";
            this.toolStripMenuItemActivation.Click += new System.EventHandler(this.toolStripMenuItemActivation_Click);
            // 
            // toolStripMenuItemCheckUpdates
            // 
            this.toolStripMenuItemCheckUpdates.Name = "toolStripMenuItemCheckUpdates";
            this.toolStripMenuItemCheckUpdates.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemCheckUpdates.Text = "Check for &Updates";
            this.toolStripMenuItemCheckUpdates.Click += new System.EventHandler(this.toolStripMenuItemCheckUpdates_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(176, 6);
            // 
            // toolStripMenuItemAbout
            // 
            this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
            this.toolStripMenuItemAbout.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemAbout.Text = "&About...";
            this.toolStripMenuItemAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 339);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(722, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "123";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.toolStripStatusLabel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripStatusLabel.Image")));
            this.toolStripStatusLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // domainKeysForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 361);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.listViewDomainKeys);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "domainKeysForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ThinkDKIM Manager";
            this.Load += new System.EventHandler(this.domainKeysForm_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposes the component container only on explicit disposal, then lets the base Form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
