namespace MIROLIX.TPConnect.ManagementStudio
{
	partial class frmApplicationPrefs
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpTPCManagementStudioSettings = new System.Windows.Forms.GroupBox();
			this.btnSelectDefaultPath = new System.Windows.Forms.Button();
			this.lblSyncServerLoggingLevel = new System.Windows.Forms.Label();
			this.cmbTPCMgrSyncLoggingLevel = new System.Windows.Forms.ComboBox();
			this.txtTPCMgrSyncPort = new System.Windows.Forms.TextBox();
			this.lblDefaultProjectSavePath = new System.Windows.Forms.Label();
			this.txtDefaultProjectLocation = new System.Windows.Forms.TextBox();
			this.lblTPCMgmtStudioSyncPort = new System.Windows.Forms.Label();
			this.chkServerAutoStart = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnSelectActiveProject = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbSyncServiceLoggingLevel = new System.Windows.Forms.ComboBox();
			this.txtSyncServiceActiveProject = new System.Windows.Forms.TextBox();
			this.lblSyncServicePort = new System.Windows.Forms.Label();
			this.txtSyncServicePort = new System.Windows.Forms.TextBox();
			this.lblSyncServiceActiveProject = new System.Windows.Forms.Label();
			this.chkEncryptData = new System.Windows.Forms.CheckBox();
			this.chkEnableCommandMessages = new System.Windows.Forms.CheckBox();
			this.chkAutoStartReadersOnServiceStart = new System.Windows.Forms.CheckBox();
			this.grpTPCManagementStudioSettings.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(267, 326);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(348, 326);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// grpTPCManagementStudioSettings
			// 
			this.grpTPCManagementStudioSettings.Controls.Add(this.btnSelectDefaultPath);
			this.grpTPCManagementStudioSettings.Controls.Add(this.lblSyncServerLoggingLevel);
			this.grpTPCManagementStudioSettings.Controls.Add(this.cmbTPCMgrSyncLoggingLevel);
			this.grpTPCManagementStudioSettings.Controls.Add(this.txtTPCMgrSyncPort);
			this.grpTPCManagementStudioSettings.Controls.Add(this.lblDefaultProjectSavePath);
			this.grpTPCManagementStudioSettings.Controls.Add(this.txtDefaultProjectLocation);
			this.grpTPCManagementStudioSettings.Controls.Add(this.lblTPCMgmtStudioSyncPort);
			this.grpTPCManagementStudioSettings.Controls.Add(this.chkServerAutoStart);
			this.grpTPCManagementStudioSettings.Location = new System.Drawing.Point(18, 21);
			this.grpTPCManagementStudioSettings.Name = "grpTPCManagementStudioSettings";
			this.grpTPCManagementStudioSettings.Size = new System.Drawing.Size(405, 143);
			this.grpTPCManagementStudioSettings.TabIndex = 0;
			this.grpTPCManagementStudioSettings.TabStop = false;
			this.grpTPCManagementStudioSettings.Text = "ClearStream RFID Management Studio Settings";
			// 
			// btnSelectDefaultPath
			// 
			this.btnSelectDefaultPath.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.browse_btn;
			this.btnSelectDefaultPath.Location = new System.Drawing.Point(369, 43);
			this.btnSelectDefaultPath.Name = "btnSelectDefaultPath";
			this.btnSelectDefaultPath.Size = new System.Drawing.Size(26, 23);
			this.btnSelectDefaultPath.TabIndex = 1;
			this.btnSelectDefaultPath.UseVisualStyleBackColor = true;
			this.btnSelectDefaultPath.Click += new System.EventHandler(this.btnSelectDefaultPath_Click);
			// 
			// lblSyncServerLoggingLevel
			// 
			this.lblSyncServerLoggingLevel.AutoSize = true;
			this.lblSyncServerLoggingLevel.Location = new System.Drawing.Point(208, 94);
			this.lblSyncServerLoggingLevel.Name = "lblSyncServerLoggingLevel";
			this.lblSyncServerLoggingLevel.Size = new System.Drawing.Size(135, 13);
			this.lblSyncServerLoggingLevel.TabIndex = 11;
			this.lblSyncServerLoggingLevel.Text = "Sync Server Logging Level";
			// 
			// cmbTPCMgrSyncLoggingLevel
			// 
			this.cmbTPCMgrSyncLoggingLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTPCMgrSyncLoggingLevel.FormattingEnabled = true;
			this.cmbTPCMgrSyncLoggingLevel.Location = new System.Drawing.Point(211, 110);
			this.cmbTPCMgrSyncLoggingLevel.Name = "cmbTPCMgrSyncLoggingLevel";
			this.cmbTPCMgrSyncLoggingLevel.Size = new System.Drawing.Size(152, 21);
			this.cmbTPCMgrSyncLoggingLevel.TabIndex = 4;
			// 
			// txtTPCMgrSyncPort
			// 
			this.txtTPCMgrSyncPort.Location = new System.Drawing.Point(21, 111);
			this.txtTPCMgrSyncPort.MaxLength = 5;
			this.txtTPCMgrSyncPort.Name = "txtTPCMgrSyncPort";
			this.txtTPCMgrSyncPort.Size = new System.Drawing.Size(100, 20);
			this.txtTPCMgrSyncPort.TabIndex = 3;
			// 
			// lblDefaultProjectSavePath
			// 
			this.lblDefaultProjectSavePath.AutoSize = true;
			this.lblDefaultProjectSavePath.Location = new System.Drawing.Point(18, 29);
			this.lblDefaultProjectSavePath.Name = "lblDefaultProjectSavePath";
			this.lblDefaultProjectSavePath.Size = new System.Drawing.Size(181, 13);
			this.lblDefaultProjectSavePath.TabIndex = 6;
			this.lblDefaultProjectSavePath.Text = "Default ClearStream Project Location";
			// 
			// txtDefaultProjectLocation
			// 
			this.txtDefaultProjectLocation.Location = new System.Drawing.Point(21, 45);
			this.txtDefaultProjectLocation.Name = "txtDefaultProjectLocation";
			this.txtDefaultProjectLocation.Size = new System.Drawing.Size(342, 20);
			this.txtDefaultProjectLocation.TabIndex = 0;
			// 
			// lblTPCMgmtStudioSyncPort
			// 
			this.lblTPCMgmtStudioSyncPort.AutoSize = true;
			this.lblTPCMgmtStudioSyncPort.Location = new System.Drawing.Point(18, 94);
			this.lblTPCMgmtStudioSyncPort.Name = "lblTPCMgmtStudioSyncPort";
			this.lblTPCMgmtStudioSyncPort.Size = new System.Drawing.Size(86, 13);
			this.lblTPCMgmtStudioSyncPort.TabIndex = 4;
			this.lblTPCMgmtStudioSyncPort.Text = "Sync Server port";
			// 
			// chkServerAutoStart
			// 
			this.chkServerAutoStart.AutoSize = true;
			this.chkServerAutoStart.Location = new System.Drawing.Point(21, 74);
			this.chkServerAutoStart.Name = "chkServerAutoStart";
			this.chkServerAutoStart.Size = new System.Drawing.Size(216, 17);
			this.chkServerAutoStart.TabIndex = 2;
			this.chkServerAutoStart.Text = "Start Sync Server on Application Startup";
			this.chkServerAutoStart.UseVisualStyleBackColor = true;
			this.chkServerAutoStart.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkAutoStartReadersOnServiceStart);
			this.groupBox1.Controls.Add(this.btnSelectActiveProject);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cmbSyncServiceLoggingLevel);
			this.groupBox1.Controls.Add(this.txtSyncServiceActiveProject);
			this.groupBox1.Controls.Add(this.lblSyncServicePort);
			this.groupBox1.Controls.Add(this.txtSyncServicePort);
			this.groupBox1.Controls.Add(this.lblSyncServiceActiveProject);
			this.groupBox1.Location = new System.Drawing.Point(18, 170);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(405, 150);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ClearStream RFID Sync Service";
			// 
			// btnSelectActiveProject
			// 
			this.btnSelectActiveProject.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.browse_btn;
			this.btnSelectActiveProject.Location = new System.Drawing.Point(369, 43);
			this.btnSelectActiveProject.Name = "btnSelectActiveProject";
			this.btnSelectActiveProject.Size = new System.Drawing.Size(26, 23);
			this.btnSelectActiveProject.TabIndex = 1;
			this.btnSelectActiveProject.UseVisualStyleBackColor = true;
			this.btnSelectActiveProject.Click += new System.EventHandler(this.btnSelectActiveProject_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(208, 101);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(140, 13);
			this.label1.TabIndex = 23;
			this.label1.Text = "Sync Service Logging Level";
			// 
			// cmbSyncServiceLoggingLevel
			// 
			this.cmbSyncServiceLoggingLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSyncServiceLoggingLevel.FormattingEnabled = true;
			this.cmbSyncServiceLoggingLevel.Location = new System.Drawing.Point(211, 117);
			this.cmbSyncServiceLoggingLevel.Name = "cmbSyncServiceLoggingLevel";
			this.cmbSyncServiceLoggingLevel.Size = new System.Drawing.Size(152, 21);
			this.cmbSyncServiceLoggingLevel.TabIndex = 3;
			// 
			// txtSyncServiceActiveProject
			// 
			this.txtSyncServiceActiveProject.Location = new System.Drawing.Point(21, 45);
			this.txtSyncServiceActiveProject.Name = "txtSyncServiceActiveProject";
			this.txtSyncServiceActiveProject.Size = new System.Drawing.Size(342, 20);
			this.txtSyncServiceActiveProject.TabIndex = 0;
			// 
			// lblSyncServicePort
			// 
			this.lblSyncServicePort.AutoSize = true;
			this.lblSyncServicePort.Location = new System.Drawing.Point(18, 101);
			this.lblSyncServicePort.Name = "lblSyncServicePort";
			this.lblSyncServicePort.Size = new System.Drawing.Size(92, 13);
			this.lblSyncServicePort.TabIndex = 20;
			this.lblSyncServicePort.Text = "Sync Service Port";
			// 
			// txtSyncServicePort
			// 
			this.txtSyncServicePort.Location = new System.Drawing.Point(21, 118);
			this.txtSyncServicePort.MaxLength = 5;
			this.txtSyncServicePort.Name = "txtSyncServicePort";
			this.txtSyncServicePort.Size = new System.Drawing.Size(100, 20);
			this.txtSyncServicePort.TabIndex = 2;
			// 
			// lblSyncServiceActiveProject
			// 
			this.lblSyncServiceActiveProject.AutoSize = true;
			this.lblSyncServiceActiveProject.Location = new System.Drawing.Point(18, 29);
			this.lblSyncServiceActiveProject.Name = "lblSyncServiceActiveProject";
			this.lblSyncServiceActiveProject.Size = new System.Drawing.Size(171, 13);
			this.lblSyncServiceActiveProject.TabIndex = 17;
			this.lblSyncServiceActiveProject.Text = "Active ClearStream Project (.tcproj)";
			// 
			// chkEncryptData
			// 
			this.chkEncryptData.AutoSize = true;
			this.chkEncryptData.Location = new System.Drawing.Point(39, 326);
			this.chkEncryptData.Name = "chkEncryptData";
			this.chkEncryptData.Size = new System.Drawing.Size(88, 17);
			this.chkEncryptData.TabIndex = 4;
			this.chkEncryptData.Text = "Encrypt Data";
			this.chkEncryptData.UseVisualStyleBackColor = true;
			this.chkEncryptData.Visible = false;
			// 
			// chkEnableCommandMessages
			// 
			this.chkEnableCommandMessages.AutoSize = true;
			this.chkEnableCommandMessages.Location = new System.Drawing.Point(39, 331);
			this.chkEnableCommandMessages.Name = "chkEnableCommandMessages";
			this.chkEnableCommandMessages.Size = new System.Drawing.Size(159, 17);
			this.chkEnableCommandMessages.TabIndex = 5;
			this.chkEnableCommandMessages.Text = "Accept command messages";
			this.chkEnableCommandMessages.UseVisualStyleBackColor = true;
			// 
			// chkAutoStartReadersOnServiceStart
			// 
			this.chkAutoStartReadersOnServiceStart.AutoSize = true;
			this.chkAutoStartReadersOnServiceStart.Location = new System.Drawing.Point(21, 75);
			this.chkAutoStartReadersOnServiceStart.Name = "chkAutoStartReadersOnServiceStart";
			this.chkAutoStartReadersOnServiceStart.Size = new System.Drawing.Size(158, 17);
			this.chkAutoStartReadersOnServiceStart.TabIndex = 24;
			this.chkAutoStartReadersOnServiceStart.Text = "Auto Start Readers On Start";
			this.chkAutoStartReadersOnServiceStart.UseVisualStyleBackColor = true;
			// 
			// frmApplicationPrefs
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(440, 360);
			this.Controls.Add(this.chkEnableCommandMessages);
			this.Controls.Add(this.chkEncryptData);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.grpTPCManagementStudioSettings);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmApplicationPrefs";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.Load += new System.EventHandler(this.frmApplicationPrefs_Load);
			this.grpTPCManagementStudioSettings.ResumeLayout(false);
			this.grpTPCManagementStudioSettings.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpTPCManagementStudioSettings;
		private System.Windows.Forms.TextBox txtTPCMgrSyncPort;
		private System.Windows.Forms.Label lblDefaultProjectSavePath;
		private System.Windows.Forms.TextBox txtDefaultProjectLocation;
		private System.Windows.Forms.Label lblTPCMgmtStudioSyncPort;
		private System.Windows.Forms.CheckBox chkServerAutoStart;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtSyncServiceActiveProject;
		private System.Windows.Forms.Label lblSyncServicePort;
		private System.Windows.Forms.TextBox txtSyncServicePort;
		private System.Windows.Forms.Label lblSyncServiceActiveProject;
		private System.Windows.Forms.ComboBox cmbTPCMgrSyncLoggingLevel;
		private System.Windows.Forms.ComboBox cmbSyncServiceLoggingLevel;
		private System.Windows.Forms.Label lblSyncServerLoggingLevel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSelectDefaultPath;
		private System.Windows.Forms.Button btnSelectActiveProject;
		private System.Windows.Forms.CheckBox chkEncryptData;
		private System.Windows.Forms.CheckBox chkEnableCommandMessages;
		private System.Windows.Forms.CheckBox chkAutoStartReadersOnServiceStart;
	}
}
