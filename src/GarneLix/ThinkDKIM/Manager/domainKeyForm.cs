/*
 * A dialog that creates a DomainKey or edits an existing one. Open fills the fields from the given
 * key and checks Keep when the key has a certificate, otherwise Create. Checking a radio button
 * runs radioButtonCertificate_CheckedChanged, which enables only the controls of the chosen
 * option. OK checks the entries. It then makes the DomainKey and adds it to Core.DomainKeys if
 * there is none yet, copies the fields into it, and renews or imports the certificate. The dialog
 * closes only when all of this succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarneLix.ThinkDKIM.Manager.Controls;
using GarneLix.ThinkDKIM.Manager.Cryptography;

namespace GarneLix.ThinkDKIM.Manager
{
	/// <summary>
	/// Creates a DomainKey or changes one: selector, active flag, excluded headers and certificate
	/// </summary>
	public class domainKeyForm : Form
	{
		/// <summary>
		/// Key lengths, in the order of comboBoxKeySize's items
		/// </summary>
		private static readonly KeyFlags[] KEY_SIZES = { KeyFlags.RSA512BIT_KEY, KeyFlags.RSA1024BIT_KEY, KeyFlags.RSA2048BIT_KEY };

		/// <summary>
		/// sha1RSA and sha256RSA, in the order of comboBoxAlgorithm's items
		/// </summary>
		private static readonly string[] SIGNATURE_ALGORITHMS = { "1.2.840.113549.1.1.5", "1.2.840.113549.1.1.11" };

		/// <summary>
		/// Holds the key passed to Open, or the key that OK creates; Open returns it when the
		/// dialog ends with OK.
		/// </summary>
		private DomainKey _domainKey;

		private Label labelDomain;
		private TextBox textBoxDomain;
		private Label labelSelector;
		private TextBox textBoxSelector;
		private CheckBox checkBoxActive;
		private Label labelExcludeHeaders;
		private TextBox textBoxExcludeHeaders;
		private Label labelExcludeHeadersHint;
		private GroupBox groupBoxCertificate;
		private RadioButton radioButtonKeep;
		private RadioButton radioButtonCreate;
		private Label labelKeySize;
		private ComboBox comboBoxKeySize;
		private Label labelAlgorithm;
		private ComboBox comboBoxAlgorithm;
		private Label labelExpiration;
		private DateTimePicker dateTimePickerExpiration;
		private RadioButton radioButtonImport;
		private TextBox textBoxFilePath;
		private Button buttonBrowse;
		private Label labelPassword;
		/// <summary>
		/// Its SecureText is what ImportCertificate receives as the .pfx password.
		/// </summary>
		private SecureTextBox textBoxPassword;
		private CheckBox checkBoxDeleteFile;
		private Button buttonOK;
		private Button buttonCancel;

		public domainKeyForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the dialog for a new DomainKey (null) or for the given one
		/// </summary>
		/// <returns>The DomainKey when the dialog closes with OK, otherwise null</returns>
		public DomainKey Open(DomainKey domainKey)
		{
			_domainKey = domainKey;

			if (domainKey != null)
			{
				Text = "DomainKey Properties";
				textBoxDomain.Text = domainKey.Domain;
				// OK never writes the domain back to an existing key, so the box is locked.
				textBoxDomain.ReadOnly = true;
				textBoxSelector.Text = domainKey.Selector;
				checkBoxActive.Checked = domainKey.Enabled;
				textBoxExcludeHeaders.Text = domainKey.ExcludeHeaders;
			}

			// Only a key that has a certificate can keep it; any other creates or imports one.
			radioButtonKeep.Enabled = radioButtonKeep.Checked = domainKey != null && domainKey.Certificate != null;
			// Setting Checked raises radioButtonCertificate_CheckedChanged, which brings the
			// option controls in line with the choice before the dialog is shown.
			radioButtonCreate.Checked = !radioButtonKeep.Checked;

			// On Cancel the result is null, even when an earlier failed OK had already created
			// _domainKey and added it to Core.DomainKeys.
			return ShowDialog() == DialogResult.OK ? _domainKey : null;
		}

		private void radioButtonCertificate_CheckedChanged(object sender, EventArgs e)
		{
			// Keep has no options of its own, so while it is checked both sets of controls are
			// disabled.
			comboBoxKeySize.Enabled = comboBoxAlgorithm.Enabled = dateTimePickerExpiration.Enabled = radioButtonCreate.Checked;
			textBoxFilePath.Enabled = buttonBrowse.Enabled = textBoxPassword.Enabled = checkBoxDeleteFile.Enabled = radioButtonImport.Checked;
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog()
			{
				Filter = "Personal Information Exchange (*.pfx)|*.pfx|All files (*.*)|*.*"
			})
			{
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					textBoxFilePath.Text = openFileDialog.FileName;
					// Focus moves to the password, which the import reads together with the chosen
					// path.
					textBoxPassword.Focus();
				}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Leading and trailing spaces are dropped, so an entry made only of spaces counts as
			// empty in the checks below.
			string domain = textBoxDomain.Text.Trim();
			string selector = textBoxSelector.Text.Trim();

			if (domain.Length == 0)
			{
				MessageBox.Show("Please enter the domain.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxDomain.Focus();
				return;
			}

			if (selector.Length == 0)
			{
				MessageBox.Show("Please enter the selector.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxSelector.Focus();
				return;
			}

			// Only the import option needs a path, and this check does not test whether the file
			// exists.
			if (radioButtonImport.Checked && textBoxFilePath.Text.Length == 0)
			{
				MessageBox.Show("Please enter the certificate file to import.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxFilePath.Focus();
				return;
			}

			try
			{
				// A key made by an earlier OK that failed later on is used again, not made twice.
				if (_domainKey == null)
				{
					_domainKey = new DomainKey(domain);
					Core.DomainKeys.Add(_domainKey);
					// Locking the box keeps the domain matching the key already added if OK is
					// pressed again.
					textBoxDomain.ReadOnly = true;
				}

				_domainKey.Selector = selector;
				_domainKey.Enabled = checkBoxActive.Checked;
				_domainKey.ExcludeHeaders = textBoxExcludeHeaders.Text;

				// Export Certificate needs the private key to be exportable.
				if (radioButtonCreate.Checked)
					_domainKey.RenewCertificate(KEY_SIZES[comboBoxKeySize.SelectedIndex] | KeyFlags.CRYPT_EXPORTABLE, SIGNATURE_ALGORITHMS[comboBoxAlgorithm.SelectedIndex], dateTimePickerExpiration.Value);
				else if (radioButtonImport.Checked)
					_domainKey.ImportCertificate(textBoxFilePath.Text, textBoxPassword.SecureText, checkBoxDeleteFile.Checked);
			}
			catch (Exception ex)
			{
				// The dialog stays open so the entries can be corrected and OK pressed again.
				// Field changes made to _domainKey before the failure remain.
				MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// buttonOK has no DialogResult of its own, so setting DialogResult here is what closes
			// the modal dialog and makes ShowDialog in Open return OK.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Sets the defaults: Active checked, 2048 bits, sha256RSA, and an expiry one year from
		/// today. Both lists are DropDownList, so no user choice can leave SelectedIndex outside
		/// KEY_SIZES or SIGNATURE_ALGORITHMS.
		/// </summary>
		private void InitializeComponent()
		{
			labelDomain = new Label();
			textBoxDomain = new TextBox();
			labelSelector = new Label();
			textBoxSelector = new TextBox();
			checkBoxActive = new CheckBox();
			labelExcludeHeaders = new Label();
			textBoxExcludeHeaders = new TextBox();
			labelExcludeHeadersHint = new Label();
			groupBoxCertificate = new GroupBox();
			radioButtonKeep = new RadioButton();
			radioButtonCreate = new RadioButton();
			labelKeySize = new Label();
			comboBoxKeySize = new ComboBox();
			labelAlgorithm = new Label();
			comboBoxAlgorithm = new ComboBox();
			labelExpiration = new Label();
			dateTimePickerExpiration = new DateTimePicker();
			radioButtonImport = new RadioButton();
			textBoxFilePath = new TextBox();
			buttonBrowse = new Button();
			labelPassword = new Label();
			textBoxPassword = new SecureTextBox();
			checkBoxDeleteFile = new CheckBox();
			buttonOK = new Button();
			buttonCancel = new Button();
			groupBoxCertificate.SuspendLayout();
			SuspendLayout();

			labelDomain.AutoSize = true;
			labelDomain.Location = new Point(12, 15);
			labelDomain.Name = "labelDomain";
			labelDomain.TabIndex = 0;
			labelDomain.Text = "&Domain:";

			textBoxDomain.Location = new Point(130, 12);
			textBoxDomain.Name = "textBoxDomain";
			textBoxDomain.Size = new Size(318, 20);
			textBoxDomain.TabIndex = 1;

			labelSelector.AutoSize = true;
			labelSelector.Location = new Point(12, 41);
			labelSelector.Name = "labelSelector";
			labelSelector.TabIndex = 2;
			labelSelector.Text = "&Selector:";

			textBoxSelector.Location = new Point(130, 38);
			textBoxSelector.Name = "textBoxSelector";
			textBoxSelector.Size = new Size(318, 20);
			textBoxSelector.TabIndex = 3;

			checkBoxActive.AutoSize = true;
			checkBoxActive.Checked = true;
			checkBoxActive.Location = new Point(130, 64);
			checkBoxActive.Name = "checkBoxActive";
			checkBoxActive.TabIndex = 4;
			checkBoxActive.Text = "&Active";
			checkBoxActive.UseVisualStyleBackColor = true;

			labelExcludeHeaders.AutoSize = true;
			labelExcludeHeaders.Location = new Point(12, 93);
			labelExcludeHeaders.Name = "labelExcludeHeaders";
			labelExcludeHeaders.TabIndex = 5;
			labelExcludeHeaders.Text = "E&xcluded headers:";

			textBoxExcludeHeaders.Location = new Point(130, 90);
			textBoxExcludeHeaders.Name = "textBoxExcludeHeaders";
			textBoxExcludeHeaders.Size = new Size(318, 20);
			textBoxExcludeHeaders.TabIndex = 6;

			labelExcludeHeadersHint.AutoSize = true;
			labelExcludeHeadersHint.ForeColor = SystemColors.GrayText;
			labelExcludeHeadersHint.Location = new Point(127, 113);
			labelExcludeHeadersHint.Name = "labelExcludeHeadersHint";
			labelExcludeHeadersHint.Text = "Header names that are not signed, separated by ';', ',' or spaces";

			radioButtonKeep.AutoSize = true;
			radioButtonKeep.Location = new Point(12, 20);
			radioButtonKeep.Name = "radioButtonKeep";
			radioButtonKeep.TabIndex = 0;
			radioButtonKeep.Text = "&Keep the current certificate";
			radioButtonKeep.CheckedChanged += new EventHandler(radioButtonCertificate_CheckedChanged);

			radioButtonCreate.AutoSize = true;
			radioButtonCreate.Location = new Point(12, 44);
			radioButtonCreate.Name = "radioButtonCreate";
			radioButtonCreate.TabIndex = 1;
			radioButtonCreate.Text = "&Create a new self-signed certificate";
			radioButtonCreate.CheckedChanged += new EventHandler(radioButtonCertificate_CheckedChanged);

			labelKeySize.AutoSize = true;
			labelKeySize.Location = new Point(30, 71);
			labelKeySize.Name = "labelKeySize";
			labelKeySize.Text = "Key size:";

			comboBoxKeySize.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxKeySize.Items.AddRange(new object[] { "512 Bits", "1024 Bits", "2048 Bits" });
			comboBoxKeySize.Location = new Point(160, 68);
			comboBoxKeySize.Name = "comboBoxKeySize";
			comboBoxKeySize.SelectedIndex = 2;
			comboBoxKeySize.Size = new Size(120, 21);
			comboBoxKeySize.TabIndex = 2;

			labelAlgorithm.AutoSize = true;
			labelAlgorithm.Location = new Point(30, 98);
			labelAlgorithm.Name = "labelAlgorithm";
			labelAlgorithm.Text = "Signature algorithm:";

			comboBoxAlgorithm.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxAlgorithm.Items.AddRange(new object[] { "sha1RSA", "sha256RSA" });
			comboBoxAlgorithm.Location = new Point(160, 95);
			comboBoxAlgorithm.Name = "comboBoxAlgorithm";
			comboBoxAlgorithm.SelectedIndex = 1;
			comboBoxAlgorithm.Size = new Size(120, 21);
			comboBoxAlgorithm.TabIndex = 3;

			labelExpiration.AutoSize = true;
			labelExpiration.Location = new Point(30, 125);
			labelExpiration.Name = "labelExpiration";
			labelExpiration.Text = "Expiration date:";

			dateTimePickerExpiration.Format = DateTimePickerFormat.Short;
			dateTimePickerExpiration.Location = new Point(160, 122);
			dateTimePickerExpiration.Name = "dateTimePickerExpiration";
			dateTimePickerExpiration.Size = new Size(120, 20);
			dateTimePickerExpiration.TabIndex = 4;
			dateTimePickerExpiration.Value = DateTime.Today.AddYears(1);

			radioButtonImport.AutoSize = true;
			radioButtonImport.Location = new Point(12, 152);
			radioButtonImport.Name = "radioButtonImport";
			radioButtonImport.TabIndex = 5;
			radioButtonImport.Text = "&Import a certificate from a .pfx file";
			radioButtonImport.CheckedChanged += new EventHandler(radioButtonCertificate_CheckedChanged);

			textBoxFilePath.Location = new Point(30, 177);
			textBoxFilePath.Name = "textBoxFilePath";
			textBoxFilePath.Size = new Size(313, 20);
			textBoxFilePath.TabIndex = 6;

			buttonBrowse.Location = new Point(349, 175);
			buttonBrowse.Name = "buttonBrowse";
			buttonBrowse.Size = new Size(75, 23);
			buttonBrowse.TabIndex = 7;
			buttonBrowse.Text = "B&rowse...";
			buttonBrowse.UseVisualStyleBackColor = true;
			buttonBrowse.Click += new EventHandler(buttonBrowse_Click);

			labelPassword.AutoSize = true;
			labelPassword.Location = new Point(30, 206);
			labelPassword.Name = "labelPassword";
			labelPassword.TabIndex = 8;
			labelPassword.Text = "&Password:";

			textBoxPassword.Location = new Point(160, 203);
			textBoxPassword.Name = "textBoxPassword";
			textBoxPassword.Size = new Size(183, 20);
			textBoxPassword.TabIndex = 9;
			textBoxPassword.UseSystemPasswordChar = true;

			checkBoxDeleteFile.AutoSize = true;
			checkBoxDeleteFile.Location = new Point(30, 230);
			checkBoxDeleteFile.Name = "checkBoxDeleteFile";
			checkBoxDeleteFile.TabIndex = 10;
			checkBoxDeleteFile.Text = "D&elete the file after import";
			checkBoxDeleteFile.UseVisualStyleBackColor = true;

			groupBoxCertificate.Controls.Add(radioButtonKeep);
			groupBoxCertificate.Controls.Add(radioButtonCreate);
			groupBoxCertificate.Controls.Add(labelKeySize);
			groupBoxCertificate.Controls.Add(comboBoxKeySize);
			groupBoxCertificate.Controls.Add(labelAlgorithm);
			groupBoxCertificate.Controls.Add(comboBoxAlgorithm);
			groupBoxCertificate.Controls.Add(labelExpiration);
			groupBoxCertificate.Controls.Add(dateTimePickerExpiration);
			groupBoxCertificate.Controls.Add(radioButtonImport);
			groupBoxCertificate.Controls.Add(textBoxFilePath);
			groupBoxCertificate.Controls.Add(buttonBrowse);
			groupBoxCertificate.Controls.Add(labelPassword);
			groupBoxCertificate.Controls.Add(textBoxPassword);
			groupBoxCertificate.Controls.Add(checkBoxDeleteFile);
			groupBoxCertificate.Location = new Point(12, 138);
			groupBoxCertificate.Name = "groupBoxCertificate";
			groupBoxCertificate.Size = new Size(436, 258);
			groupBoxCertificate.TabIndex = 7;
			groupBoxCertificate.TabStop = false;
			groupBoxCertificate.Text = "Certificate";

			buttonOK.Location = new Point(292, 408);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new Size(75, 23);
			buttonOK.TabIndex = 50;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += new EventHandler(buttonOK_Click);

			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(373, 408);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.TabIndex = 51;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;

			AcceptButton = buttonOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new Size(460, 443);
			Controls.Add(labelDomain);
			Controls.Add(textBoxDomain);
			Controls.Add(labelSelector);
			Controls.Add(textBoxSelector);
			Controls.Add(checkBoxActive);
			Controls.Add(labelExcludeHeaders);
			Controls.Add(textBoxExcludeHeaders);
			Controls.Add(labelExcludeHeadersHint);
			Controls.Add(groupBoxCertificate);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "domainKeyForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "New DomainKey";
			groupBoxCertificate.ResumeLayout(false);
			groupBoxCertificate.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
