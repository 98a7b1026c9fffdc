namespace A2WagoTagConvert
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonOpen = new System.Windows.Forms.Button();
			this.labelFamily = new System.Windows.Forms.Label();
			this.comboBoxFamily = new System.Windows.Forms.ComboBox();
			this.listBoxTags = new System.Windows.Forms.ListBox();
			this.labelDevice = new System.Windows.Forms.Label();
			this.textBoxDevice = new System.Windows.Forms.TextBox();
			this.labelFolder = new System.Windows.Forms.Label();
			this.textBoxFolder = new System.Windows.Forms.TextBox();
			this.buttonExportEsa = new System.Windows.Forms.Button();
			this.labelPlcId = new System.Windows.Forms.Label();
			this.textBoxPlcId = new System.Windows.Forms.TextBox();
			this.buttonExportProface = new System.Windows.Forms.Button();
			this.labelStatus = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialogEsa = new System.Windows.Forms.SaveFileDialog();
			this.saveFileDialogProface = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// buttonOpen
			// 
			this.buttonOpen.Location = new System.Drawing.Point(12, 12);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size(100, 23);
			this.buttonOpen.TabIndex = 0;
			this.buttonOpen.Text = "Open EXP...";
			this.buttonOpen.UseVisualStyleBackColor = true;
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// labelFamily
			// 
			this.labelFamily.AutoSize = true;
			this.labelFamily.Location = new System.Drawing.Point(130, 17);
			this.labelFamily.Name = "labelFamily";
			this.labelFamily.TabIndex = 1;
			this.labelFamily.Text = "Family";
			// 
			// comboBoxFamily
			// 
			this.comboBoxFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFamily.Location = new System.Drawing.Point(180, 13);
			this.comboBoxFamily.Name = "comboBoxFamily";
			this.comboBoxFamily.Size = new System.Drawing.Size(80, 21);
			this.comboBoxFamily.TabIndex = 2;
			this.comboBoxFamily.SelectedIndexChanged += new System.EventHandler(this.comboBoxFamily_SelectedIndexChanged);
			// 
			// listBoxTags
			// 
			this.listBoxTags.Location = new System.Drawing.Point(12, 45);
			this.listBoxTags.Name = "listBoxTags";
			this.listBoxTags.Size = new System.Drawing.Size(480, 199);
			this.listBoxTags.TabIndex = 3;
			// 
			// labelDevice
			// 
			this.labelDevice.AutoSize = true;
			this.labelDevice.Location = new System.Drawing.Point(12, 258);
			this.labelDevice.Name = "labelDevice";
			this.labelDevice.TabIndex = 4;
			this.labelDevice.Text = "Device";
			// 
			// textBoxDevice
			// 
			this.textBoxDevice.Location = new System.Drawing.Point(60, 255);
			this.textBoxDevice.Name = "textBoxDevice";
			this.textBoxDevice.Size = new System.Drawing.Size(120, 20);
			this.textBoxDevice.TabIndex = 5;
			// 
			// labelFolder
			// 
			this.labelFolder.AutoSize = true;
			this.labelFolder.Location = new System.Drawing.Point(195, 258);
			this.labelFolder.Name = "labelFolder";
			this.labelFolder.TabIndex = 6;
			this.labelFolder.Text = "Folder";
			// 
			// textBoxFolder
			// 
			this.textBoxFolder.Location = new System.Drawing.Point(240, 255);
			this.textBoxFolder.Name = "textBoxFolder";
			this.textBoxFolder.Size = new System.Drawing.Size(120, 20);
			this.textBoxFolder.TabIndex = 7;
			// 
			// buttonExportEsa
			// 
			this.buttonExportEsa.Location = new System.Drawing.Point(372, 253);
			this.buttonExportEsa.Name = "buttonExportEsa";
			this.buttonExportEsa.Size = new System.Drawing.Size(120, 23);
			this.buttonExportEsa.TabIndex = 8;
			this.buttonExportEsa.Text = "Export ESA Crew...";
			this.buttonExportEsa.UseVisualStyleBackColor = true;
			this.buttonExportEsa.Click += new System.EventHandler(this.buttonExportEsa_Click);
			// 
			// labelPlcId
			// 
			this.labelPlcId.AutoSize = true;
			this.labelPlcId.Location = new System.Drawing.Point(12, 290);
			this.labelPlcId.Name = "labelPlcId";
			this.labelPlcId.TabIndex = 9;
			this.labelPlcId.Text = "PLC Id";
			// 
			// textBoxPlcId
			// 
			this.textBoxPlcId.Location = new System.Drawing.Point(60, 287);
			this.textBoxPlcId.Name = "textBoxPlcId";
			this.textBoxPlcId.Size = new System.Drawing.Size(120, 20);
			this.textBoxPlcId.TabIndex = 10;
			// 
			// buttonExportProface
			// 
			this.buttonExportProface.Location = new System.Drawing.Point(372, 285);
			this.buttonExportProface.Name = "buttonExportProface";
			this.buttonExportProface.Size = new System.Drawing.Size(120, 23);
			this.buttonExportProface.TabIndex = 11;
			this.buttonExportProface.Text = "Export Pro-face...";
			this.buttonExportProface.UseVisualStyleBackColor = true;
			this.buttonExportProface.Click += new System.EventHandler(this.buttonExportProface_Click);
			// 
			// labelStatus
			// 
			this.labelStatus.AutoSize = true;
			this.labelStatus.Location = new System.Drawing.Point(12, 322);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.TabIndex = 12;
			this.labelStatus.Text = "No file loaded";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "CoDeSys export (*.exp)|*.exp|All files (*.*)|*.*";
			// 
			// saveFileDialogEsa
			// 
			this.saveFileDialogEsa.Filter = "ESA Crew workbook (*.xlsx)|*.xlsx";
			// 
			// saveFileDialogProface
			// 
			this.saveFileDialogProface.Filter = "Pro-face symbol list (*.csv)|*.csv";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(504, 347);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.buttonExportProface);
			this.Controls.Add(this.textBoxPlcId);
			this.Controls.Add(this.labelPlcId);
			this.Controls.Add(this.buttonExportEsa);
			this.Controls.Add(this.textBoxFolder);
			this.Controls.Add(this.labelFolder);
			this.Controls.Add(this.textBoxDevice);
			this.Controls.Add(this.labelDevice);
			this.Controls.Add(this.listBoxTags);
			this.Controls.Add(this.comboBoxFamily);
			this.Controls.Add(this.labelFamily);
			this.Controls.Add(this.buttonOpen);
			this.Name = "MainForm";
			this.Text = "A2WagoTagConvert";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.Label labelFamily;
		private System.Windows.Forms.ComboBox comboBoxFamily;
		private System.Windows.Forms.ListBox listBoxTags;
		private System.Windows.Forms.Label labelDevice;
		private System.Windows.Forms.TextBox textBoxDevice;
		private System.Windows.Forms.Label labelFolder;
		private System.Windows.Forms.TextBox textBoxFolder;
		private System.Windows.Forms.Button buttonExportEsa;
		private System.Windows.Forms.Label labelPlcId;
		private System.Windows.Forms.TextBox textBoxPlcId;
		private System.Windows.Forms.Button buttonExportProface;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialogEsa;
		private System.Windows.Forms.SaveFileDialog saveFileDialogProface;
	}
}
