/*
 * A modal dialog that exports a domain key's certificate, including its private key, to a
 * password-protected .pfx file. Open shows the dialog only when the private key container is
 * marked exportable, and it keeps the key for the OK handler. The OK handler checks the path, the
 * password and its confirmation, and asks before replacing an existing file. It then exports and
 * can reveal the file in Explorer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
using GarneLix.ThinkDKIM.Manager.Controls;

namespace GarneLix.ThinkDKIM.Manager
{
	/// <summary>
	/// Form for exporting certificates, which is the same as personal information exchange format (.pfx)
	/// </summary>
	public class FormExportCertificate : Form
	{
		private DomainKey _domainKey;

		private IContainer components;
		private Button buttonOK;
		private Label label1;
		private TextBox textBoxFilePath;
		private Button buttonBrowse;
		private Label label2;
		private SecureTextBox textBoxPassword;
		private Label label3;
		private SecureTextBox textBoxPassword2;
		private Button buttonCancel;
		private Label label4;
		private CheckBox checkBoxOpenLocation;

		/// <summary>
		/// Default constructor
		/// </summary>
		public FormExportCertificate()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Opens domain's certificate as personal information exchange
		/// </summary>
		/// <param name="domainKey">Domain key with certificate</param>
		public void Open(DomainKey domainKey)
		{
			// The cast assumes an RSACryptoServiceProvider private key; any other key type throws
			// InvalidCastException here.
			if (!((RSACryptoServiceProvider)domainKey.Certificate.PrivateKey).CspKeyContainerInfo.Exportable)
			{
				MessageBox.Show("Certificate not exportable.", Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Stored before ShowDialog because buttonOK_Click exports from this field.
			_domainKey = domainKey;
			ShowDialog();
		}

		/// <summary>
		/// Paint form like Windows 7
		/// </summary>
		private void FormExportCertificate_Paint(object sender, PaintEventArgs e)
		{
			int width = Width;
			// A gray line with a white line one pixel below gives an etched separator under the
			// header text.
			int y = 40;

			Pen pen = new Pen(Color.Gray);
			e.Graphics.DrawLine(pen, 0, y, width, y);
			pen.Color = Color.White;
			e.Graphics.DrawLine(pen, 0, y + 1, width, y + 1);

			// Measured from Height so the lower separator stays a fixed distance above the buttons
			// when the form height changes.
			y = Height - 90;
			pen.Color = Color.Gray;
			e.Graphics.DrawLine(pen, 0, y, width, y);
			pen.Color = Color.White;
			e.Graphics.DrawLine(pen, 0, y + 1, width, y + 1);
			pen.Dispose();
		}

		/// <summary>
		/// Browse button click
		/// </summary>
		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			// OverwritePrompt is off because buttonOK_Click asks about replacing the file itself,
			// which also covers typed-in paths.
			using (SaveFileDialog saveFileDialog = new SaveFileDialog()
			{
				Filter = "Personal Information Exchange (*.pfx)|*.pfx",
				InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
				OverwritePrompt = false
			})
			{
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					textBoxFilePath.Text = saveFileDialog.FileName;
					textBoxPassword.Focus();
				}
			}
		}

		/// <summary>
		/// Save button click
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			string filePath = textBoxFilePath.Text;
			// The extension is added only when none is given, so "C:\keys\example" becomes
			// "C:\keys\example.pfx" while "a.txt" stays as typed.
			if (string.IsNullOrEmpty(Path.GetExtension(filePath)))
			{
				filePath = Path.ChangeExtension(filePath, ".pfx");
			}

			// A bare file name has an empty directory part, which Directory.Exists rejects, so the
			// path must include a folder.
			if (string.IsNullOrEmpty(filePath) || !Directory.Exists(Path.GetDirectoryName(filePath)))
			{
				MessageBox.Show("File path doesn't exist.", Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxFilePath.Focus();
				return;
			}

			if (textBoxPassword.Text.Length == 0)
			{
				MessageBox.Show("To maintain security, you must protect the private key by using a password.", Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return;
			}

			if (textBoxPassword.Text != textBoxPassword2.Text)
			{
				MessageBox.Show("The passwords do not match. Make sure the passwords are the same.", Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword2.Focus();
				return;
			}

			if (File.Exists(filePath) && MessageBox.Show("File already exists. Do you want to replace it?", Name, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
			{
				buttonBrowse.Focus();
				return;
			}

			_domainKey.ExportCertificate(filePath, textBoxPassword.SecureText, true);
				
			// Explorer opens only if the export actually left a file at the path.
			if (checkBoxOpenLocation.Checked && File.Exists(filePath))
			{
				// "/select," opens the containing folder with the file highlighted.
				Process.Start("explorer.exe", "/select, " + filePath);
			}

			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the form's controls
		/// </summary>
		private void InitializeComponent()
		{
			SecureString secureTextConfirm = new SecureString();
			SecureString secureTextPassword = new SecureString();
			buttonOK = new Button();
			textBoxFilePath = new TextBox();
			buttonBrowse = new Button();
			label2 = new Label();
			label3 = new Label();
			buttonCancel = new Button();
			label1 = new Label();
			label4 = new Label();
			checkBoxOpenLocation = new CheckBox();
			textBoxPassword2 = new SecureTextBox();
			textBoxPassword = new SecureTextBox();
			SuspendLayout();

			buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonOK.Location = new Point(362, 229);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new Size(75, 23);
			buttonOK.TabIndex = 50;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += new EventHandler(buttonOK_Click);

			textBoxFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxFilePath.Location = new Point(15, 76);
			textBoxFilePath.Name = "textBoxFilePath";
			textBoxFilePath.Size = new Size(422, 20);
			textBoxFilePath.TabIndex = 2;

			buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonBrowse.Location = new Point(443, 74);
			buttonBrowse.Name = "buttonBrowse";
			buttonBrowse.Size = new Size(75, 23);
			buttonBrowse.TabIndex = 3;
			buttonBrowse.Text = "B&rowse...";
			buttonBrowse.UseVisualStyleBackColor = true;
			buttonBrowse.Click += new EventHandler(buttonBrowse_Click);

			label2.AutoSize = true;
			label2.Location = new Point(12, 104);
			label2.Name = "label2";
			label2.Size = new Size(56, 13);
			label2.TabIndex = 4;
			label2.Text = "&Password:";

			label3.AutoSize = true;
			label3.Location = new Point(12, 150);
			label3.Name = "label3";
			label3.Size = new Size(140, 13);
			label3.TabIndex = 6;
			label3.Text = "Type and &confirm password:";

			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(443, 229);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.TabIndex = 51;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;

			label1.AutoSize = true;
			label1.Location = new Point(12, 60);
			label1.Name = "label1";
			label1.Size = new Size(55, 13);
			label1.TabIndex = 1;
			label1.Text = "&File name:";

			label4.AutoSize = true;
			label4.Location = new Point(12, 9);
			label4.Name = "label4";
			label4.Size = new Size(324, 13);
			label4.TabIndex = 10;
			label4.Text = "Export the certificate, including the password protected private key.";

			checkBoxOpenLocation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBoxOpenLocation.AutoSize = true;
			checkBoxOpenLocation.Checked = true;
			checkBoxOpenLocation.CheckState = CheckState.Checked;
			checkBoxOpenLocation.Location = new Point(410, 168);
			checkBoxOpenLocation.Name = "checkBoxOpenLocation";
			checkBoxOpenLocation.Size = new Size(108, 17);
			checkBoxOpenLocation.TabIndex = 8;
			checkBoxOpenLocation.Text = "Open file location";
			checkBoxOpenLocation.UseVisualStyleBackColor = true;

			textBoxPassword2.Location = new Point(15, 166);
			textBoxPassword2.Name = "textBoxPassword2";
			textBoxPassword2.SecureText = secureTextConfirm;
			textBoxPassword2.Size = new Size(227, 20);
			textBoxPassword2.TabIndex = 7;
			textBoxPassword2.UseSystemPasswordChar = true;

			textBoxPassword.Location = new Point(15, 120);
			textBoxPassword.Name = "textBoxPassword";
			textBoxPassword.SecureText = secureTextPassword;
			textBoxPassword.Size = new Size(227, 20);
			textBoxPassword.TabIndex = 5;
			textBoxPassword.UseSystemPasswordChar = true;

			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new Size(530, 264);
			Controls.Add(checkBoxOpenLocation);
			Controls.Add(label4);
			Controls.Add(label1);
			Controls.Add(textBoxPassword2);
			Controls.Add(label3);
			Controls.Add(textBoxPassword);
			Controls.Add(label2);
			Controls.Add(buttonBrowse);
			Controls.Add(textBoxFilePath);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormExportCertificate";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Certificate Export";
			Paint += new PaintEventHandler(FormExportCertificate_Paint);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
