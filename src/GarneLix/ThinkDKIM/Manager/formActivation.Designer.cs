namespace GarneLix.ThinkDKIM.Manager {
	partial class formActivation {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formActivation));
			this.label1 = new System.Windows.Forms.Label();
			this.buttonPurchase = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxProductKey = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxOrganization = new System.Windows.Forms.TextBox();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonActivate = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxFirstName = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.textBoxLastName = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.textBoxPositionTitle = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.textBoxAddress = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.textBoxLocality = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.textBoxZipCode = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.textBoxRegion = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.comboBoxCountry = new System.Windows.Forms.ComboBox();
			this.label16 = new System.Windows.Forms.Label();
			this.textBoxPhone = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(18, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(342, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "In order to register the product you need to purchase a product license.";
			// 
			// buttonPurchase
			// 
			this.buttonPurchase.Location = new System.Drawing.Point(18, 105);
			this.buttonPurchase.Name = "buttonPurchase";
			this.buttonPurchase.Size = new System.Drawing.Size(127, 23);
			this.buttonPurchase.TabIndex = 1;
			this.buttonPurchase.Text = "Purchase a license";
			this.buttonPurchase.UseVisualStyleBackColor = true;
			this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(18, 147);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(452, 26);
			this.label2.TabIndex = 2;
			this.label2.Text = "If you have already purchased a license, please enter your registration details " +
    "and product key \r\nin the fields below.";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(18, 367);
			this.label3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(68, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Product Key:";
			// 
			// textBoxProductKey
			// 
			this.textBoxProductKey.Location = new System.Drawing.Point(21, 383);
			this.textBoxProductKey.MaxLength = 32;
			this.textBoxProductKey.Name = "textBoxProductKey";
			this.textBoxProductKey.Size = new System.Drawing.Size(456, 20);
			this.textBoxProductKey.TabIndex = 22;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(18, 237);
			this.label4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(118, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "Company/Organization:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(270, 194);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(35, 13);
			this.label5.TabIndex = 6;
			this.label5.Text = "Email:";
			// 
			// textBoxOrganization
			// 
			this.textBoxOrganization.Location = new System.Drawing.Point(21, 253);
			this.textBoxOrganization.MaxLength = 0;
			this.textBoxOrganization.Name = "textBoxOrganization";
			this.textBoxOrganization.Size = new System.Drawing.Size(266, 20);
			this.textBoxOrganization.TabIndex = 14;
			// 
			// textBoxEmail
			// 
			this.textBoxEmail.Location = new System.Drawing.Point(273, 210);
			this.textBoxEmail.MaxLength = 0;
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.Size = new System.Drawing.Size(205, 20);
			this.textBoxEmail.TabIndex = 13;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Location = new System.Drawing.Point(-3, -2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(511, 69);
			this.panel1.TabIndex = 9;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(424, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(21, 30);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(394, 13);
			this.label7.TabIndex = 1;
			this.label7.Text = "Enter your registration details and the product key received after product purch" +
    "ase";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.label6.Location = new System.Drawing.Point(11, 12);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(142, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "ThinkDKIM Registration";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(421, 441);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonActivate
			// 
			this.buttonActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonActivate.Location = new System.Drawing.Point(316, 441);
			this.buttonActivate.Name = "buttonActivate";
			this.buttonActivate.Size = new System.Drawing.Size(96, 23);
			this.buttonActivate.TabIndex = 5;
			this.buttonActivate.Text = "Activate";
			this.buttonActivate.UseVisualStyleBackColor = true;
			this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(18, 194);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(58, 13);
			this.label8.TabIndex = 10;
			this.label8.Text = "First name:";
			// 
			// textBoxFirstName
			// 
			this.textBoxFirstName.Location = new System.Drawing.Point(21, 210);
			this.textBoxFirstName.Name = "textBoxFirstName";
			this.textBoxFirstName.Size = new System.Drawing.Size(120, 20);
			this.textBoxFirstName.TabIndex = 11;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(144, 194);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(59, 13);
			this.label9.TabIndex = 12;
			this.label9.Text = "Last name:";
			// 
			// textBoxLastName
			// 
			this.textBoxLastName.Location = new System.Drawing.Point(147, 210);
			this.textBoxLastName.Name = "textBoxLastName";
			this.textBoxLastName.Size = new System.Drawing.Size(120, 20);
			this.textBoxLastName.TabIndex = 12;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(294, 237);
			this.label10.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(66, 13);
			this.label10.TabIndex = 14;
			this.label10.Text = "Position title:";
			// 
			// textBoxPositionTitle
			// 
			this.textBoxPositionTitle.Location = new System.Drawing.Point(293, 253);
			this.textBoxPositionTitle.Name = "textBoxPositionTitle";
			this.textBoxPositionTitle.Size = new System.Drawing.Size(185, 20);
			this.textBoxPositionTitle.TabIndex = 15;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(18, 280);
			this.label11.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(48, 13);
			this.label11.TabIndex = 15;
			this.label11.Text = "Address:";
			// 
			// textBoxAddress
			// 
			this.textBoxAddress.Location = new System.Drawing.Point(21, 296);
			this.textBoxAddress.Name = "textBoxAddress";
			this.textBoxAddress.Size = new System.Drawing.Size(224, 20);
			this.textBoxAddress.TabIndex = 16;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(248, 280);
			this.label12.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(27, 13);
			this.label12.TabIndex = 17;
			this.label12.Text = "City:";
			// 
			// textBoxLocality
			// 
			this.textBoxLocality.Location = new System.Drawing.Point(251, 296);
			this.textBoxLocality.Name = "textBoxLocality";
			this.textBoxLocality.Size = new System.Drawing.Size(125, 20);
			this.textBoxLocality.TabIndex = 17;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(18, 323);
			this.label13.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(52, 13);
			this.label13.TabIndex = 19;
			this.label13.Text = "Zip code:";
			// 
			// textBoxZipCode
			// 
			this.textBoxZipCode.Location = new System.Drawing.Point(21, 340);
			this.textBoxZipCode.Name = "textBoxZipCode";
			this.textBoxZipCode.Size = new System.Drawing.Size(115, 20);
			this.textBoxZipCode.TabIndex = 19;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(379, 280);
			this.label14.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(74, 13);
			this.label14.TabIndex = 21;
			this.label14.Text = "State/Region:";
			// 
			// textBoxRegion
			// 
			this.textBoxRegion.Location = new System.Drawing.Point(382, 296);
			this.textBoxRegion.Name = "textBoxRegion";
			this.textBoxRegion.Size = new System.Drawing.Size(95, 20);
			this.textBoxRegion.TabIndex = 18;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(139, 323);
			this.label15.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(46, 13);
			this.label15.TabIndex = 23;
			this.label15.Text = "Country:";
			// 
			// comboBoxCountry
			// 
			this.comboBoxCountry.DisplayMember = "Value";
			this.comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCountry.Location = new System.Drawing.Point(142, 339);
			this.comboBoxCountry.Name = "comboBoxCountry";
			this.comboBoxCountry.Size = new System.Drawing.Size(208, 21);
			this.comboBoxCountry.TabIndex = 20;
			this.comboBoxCountry.ValueMember = "Key";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(354, 323);
			this.label16.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(79, 13);
			this.label16.TabIndex = 25;
			this.label16.Text = "Phone number:";
			// 
			// textBoxPhone
			// 
			this.textBoxPhone.Location = new System.Drawing.Point(357, 339);
			this.textBoxPhone.Name = "textBoxPhone";
			this.textBoxPhone.Size = new System.Drawing.Size(121, 20);
			this.textBoxPhone.TabIndex = 21;
			// 
			// formActivation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(504, 473);
			this.Controls.Add(this.textBoxPhone);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.comboBoxCountry);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.textBoxRegion);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.textBoxZipCode);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.textBoxLocality);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.textBoxAddress);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.textBoxPositionTitle);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.textBoxLastName);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.textBoxFirstName);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.buttonActivate);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.textBoxEmail);
			this.Controls.Add(this.textBoxOrganization);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBoxProductKey);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonPurchase);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formActivation";
			this.Padding = new System.Windows.Forms.Padding(15);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "License Activation";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.formActivation_Paint);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonPurchase;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxProductKey;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxOrganization;
		private System.Windows.Forms.TextBox textBoxEmail;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonActivate;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textBoxFirstName;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textBoxLastName;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBoxPositionTitle;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox textBoxAddress;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox textBoxLocality;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox textBoxZipCode;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox textBoxRegion;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ComboBox comboBoxCountry;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox textBoxPhone;
	}
}
