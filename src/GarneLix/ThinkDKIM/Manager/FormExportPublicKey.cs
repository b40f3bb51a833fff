/*
 * Shows one DomainKey's DNS record name and TXT value in read-only boxes, so they can be copied
 * into a DNS zone. Open fills the boxes and then shows the form modally.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarneLix.ThinkDKIM.Manager
{
	/// <summary>
	/// Shows the DNS TXT record that publishes a DomainKey's public key
	/// </summary>
	public class FormExportPublicKey : Form
	{
		private Label labelInfo;
		private Label labelName;
		private TextBox textBoxName;
		private Label labelValue;
		private TextBox textBoxValue;
		private Button buttonClose;

		public FormExportPublicKey()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the record for the domain key, or says that it has no certificate to publish
		/// </summary>
		public void Open(DomainKey domainKey)
		{
			// The method returns before ShowDialog, so the form never appears when there is no key
			// to publish.
			if (domainKey.Certificate == null)
			{
				MessageBox.Show(domainKey.Domain + " has no certificate, so it has no public key to publish.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			labelInfo.Text = "Publish this TXT record in the DNS zone of " + domainKey.Domain + ":";
			// For selector "s1" and domain "example.com", the name is "s1._domainkey.example.com".
			textBoxName.Text = $"{domainKey.Selector}._domainkey.{domainKey.Domain}";
			textBoxValue.Text = "v=DKIM1; k=rsa; p=" + domainKey.PublicKey;
			ShowDialog();
		}

		private void InitializeComponent()
		{
			labelInfo = new Label();
			labelName = new Label();
			textBoxName = new TextBox();
			labelValue = new Label();
			textBoxValue = new TextBox();
			buttonClose = new Button();
			SuspendLayout();

			labelInfo.AutoSize = true;
			labelInfo.Location = new Point(12, 9);
			labelInfo.Name = "labelInfo";

			labelName.AutoSize = true;
			labelName.Location = new Point(12, 37);
			labelName.Name = "labelName";
			labelName.TabIndex = 0;
			labelName.Text = "&Name:";

			textBoxName.Location = new Point(15, 53);
			textBoxName.Name = "textBoxName";
			textBoxName.ReadOnly = true;
			textBoxName.Size = new Size(503, 20);
			textBoxName.TabIndex = 1;

			labelValue.AutoSize = true;
			labelValue.Location = new Point(12, 82);
			labelValue.Name = "labelValue";
			labelValue.TabIndex = 2;
			labelValue.Text = "&Value:";

			textBoxValue.Location = new Point(15, 98);
			textBoxValue.Multiline = true;
			textBoxValue.Name = "textBoxValue";
			textBoxValue.ReadOnly = true;
			textBoxValue.ScrollBars = ScrollBars.Vertical;
			textBoxValue.Size = new Size(503, 110);
			textBoxValue.TabIndex = 3;

			buttonClose.DialogResult = DialogResult.Cancel;
			buttonClose.Location = new Point(443, 222);
			buttonClose.Name = "buttonClose";
			buttonClose.Size = new Size(75, 23);
			buttonClose.TabIndex = 50;
			buttonClose.Text = "Close";
			buttonClose.UseVisualStyleBackColor = true;

			AcceptButton = buttonClose;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonClose;
			ClientSize = new Size(530, 257);
			Controls.Add(labelInfo);
			Controls.Add(labelName);
			Controls.Add(textBoxName);
			Controls.Add(labelValue);
			Controls.Add(textBoxValue);
			Controls.Add(buttonClose);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormExportPublicKey";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Export Public Key";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
