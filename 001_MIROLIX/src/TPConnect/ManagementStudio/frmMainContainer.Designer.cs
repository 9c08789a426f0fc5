namespace MIROLIX.TPConnect.ManagementStudio
{
    partial class frmMainContainer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainContainer));
            this.mnuMainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.asNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToOpenProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.synchronizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.eventLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serverActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startActiveProcessesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopActiveProcessesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.registrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools_ManageTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.sendCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readerListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.virtualSiteSurveyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp_Feedback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp_PDF = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp_About = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlMainContainer = new System.Windows.Forms.Panel();
            this.stsMainContainerStatus = new System.Windows.Forms.StatusStrip();
            this.lblAppStatus_ServerRunning = new System.Windows.Forms.ToolStripStatusLabel();
            this.imgMainMenuImages = new System.Windows.Forms.ImageList(this.components);
            this.pnlMainMenu = new System.Windows.Forms.Panel();
            this.btnDataViewer = new System.Windows.Forms.Button();
            this.btnSynchronize = new System.Windows.Forms.Button();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.imgTPCLogo = new System.Windows.Forms.PictureBox();
            this.toolsMainContainerTools = new System.Windows.Forms.ToolStrip();
            this.toolNew = new System.Windows.Forms.ToolStripButton();
            this.toolOpen = new System.Windows.Forms.ToolStripButton();
            this.toolSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolHelp = new System.Windows.Forms.ToolStripButton();
            this.progLoadStatus = new System.Windows.Forms.ProgressBar();
            this.mnuMainMenu.SuspendLayout();
            this.stsMainContainerStatus.SuspendLayout();
            this.pnlMainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgTPCLogo)).BeginInit();
            this.toolsMainContainerTools.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMainMenu
            // 
            this.mnuMainMenu.BackColor = System.Drawing.SystemColors.Control;
            this.mnuMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mnuMainMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMainMenu.Name = "mnuMainMenu";
            this.mnuMainMenu.Size = new System.Drawing.Size(960, 24);
            this.mnuMainMenu.TabIndex = 0;
            this.mnuMainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripMenuItem3,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripMenuItem4,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.openToolStripMenuItem.Text = "Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(152, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.toolSave_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(152, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.asNewToolStripMenuItem,
            this.addToOpenProjectToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.importToolStripMenuItem.Text = "Import...";
            // 
            // asNewToolStripMenuItem
            // 
            this.asNewToolStripMenuItem.Name = "asNewToolStripMenuItem";
            this.asNewToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.asNewToolStripMenuItem.Text = "Close Current Project";
            this.asNewToolStripMenuItem.Click += new System.EventHandler(this.asNewToolStripMenuItem_Click);
            // 
            // addToOpenProjectToolStripMenuItem
            // 
            this.addToOpenProjectToolStripMenuItem.Name = "addToOpenProjectToolStripMenuItem";
            this.addToOpenProjectToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.addToOpenProjectToolStripMenuItem.Text = "Add to Open Project";
            this.addToOpenProjectToolStripMenuItem.Click += new System.EventHandler(this.addToOpenProjectToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.exportToolStripMenuItem.Text = "Export...";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(152, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configureToolStripMenuItem,
            this.synchronizeToolStripMenuItem,
            this.dataViewerToolStripMenuItem,
            this.toolStripMenuItem1,
            this.eventLogToolStripMenuItem,
            this.serverActivityToolStripMenuItem,
            this.syncActivityToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // configureToolStripMenuItem
            // 
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.configureToolStripMenuItem.Text = "Configure";
            this.configureToolStripMenuItem.Click += new System.EventHandler(this.configureToolStripMenuItem_Click);
            // 
            // synchronizeToolStripMenuItem
            // 
            this.synchronizeToolStripMenuItem.Name = "synchronizeToolStripMenuItem";
            this.synchronizeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.synchronizeToolStripMenuItem.Text = "Start/Stop";
            this.synchronizeToolStripMenuItem.Click += new System.EventHandler(this.synchronizeToolStripMenuItem_Click);
            // 
            // dataViewerToolStripMenuItem
            // 
            this.dataViewerToolStripMenuItem.Name = "dataViewerToolStripMenuItem";
            this.dataViewerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dataViewerToolStripMenuItem.Text = "Data Viewer";
            this.dataViewerToolStripMenuItem.Click += new System.EventHandler(this.dataViewerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // eventLogToolStripMenuItem
            // 
            this.eventLogToolStripMenuItem.Name = "eventLogToolStripMenuItem";
            this.eventLogToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.eventLogToolStripMenuItem.Text = "Event Log...";
            this.eventLogToolStripMenuItem.Click += new System.EventHandler(this.eventLogToolStripMenuItem_Click);
            // 
            // serverActivityToolStripMenuItem
            // 
            this.serverActivityToolStripMenuItem.Name = "serverActivityToolStripMenuItem";
            this.serverActivityToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.serverActivityToolStripMenuItem.Text = "Server Activity";
            this.serverActivityToolStripMenuItem.Visible = false;
            this.serverActivityToolStripMenuItem.Click += new System.EventHandler(this.serverActivityToolStripMenuItem_Click);
            // 
            // syncActivityToolStripMenuItem
            // 
            this.syncActivityToolStripMenuItem.Name = "syncActivityToolStripMenuItem";
            this.syncActivityToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.syncActivityToolStripMenuItem.Text = "Sync Activity";
            this.syncActivityToolStripMenuItem.Visible = false;
            this.syncActivityToolStripMenuItem.Click += new System.EventHandler(this.syncActivityToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startActiveProcessesToolStripMenuItem,
            this.stopActiveProcessesToolStripMenuItem,
            this.toolStripMenuItem5,
            this.registrationToolStripMenuItem,
            this.toolStripSeparator3,
            this.optionsToolStripMenuItem,
            this.mnuTools_ManageTasks,
            this.sendCommandToolStripMenuItem,
            this.readerListToolStripMenuItem,
            this.virtualSiteSurveyToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // startActiveProcessesToolStripMenuItem
            // 
            this.startActiveProcessesToolStripMenuItem.Name = "startActiveProcessesToolStripMenuItem";
            this.startActiveProcessesToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.startActiveProcessesToolStripMenuItem.Text = "Start All Active Readers";
            this.startActiveProcessesToolStripMenuItem.Visible = false;
            this.startActiveProcessesToolStripMenuItem.Click += new System.EventHandler(this.startActiveReadersToolStripMenuItem_Click);
            // 
            // stopActiveProcessesToolStripMenuItem
            // 
            this.stopActiveProcessesToolStripMenuItem.Name = "stopActiveProcessesToolStripMenuItem";
            this.stopActiveProcessesToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.stopActiveProcessesToolStripMenuItem.Text = "Stop All Active Readers";
            this.stopActiveProcessesToolStripMenuItem.Visible = false;
            this.stopActiveProcessesToolStripMenuItem.Click += new System.EventHandler(this.stopActiveReadersToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(192, 6);
            this.toolStripMenuItem5.Visible = false;
            // 
            // registrationToolStripMenuItem
            // 
            this.registrationToolStripMenuItem.Name = "registrationToolStripMenuItem";
            this.registrationToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.registrationToolStripMenuItem.Text = "Registration...";
            this.registrationToolStripMenuItem.Click += new System.EventHandler(this.registrationToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(192, 6);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.optionsToolStripMenuItem.Text = "Preferences...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // mnuTools_ManageTasks
            // 
            this.mnuTools_ManageTasks.Name = "mnuTools_ManageTasks";
            this.mnuTools_ManageTasks.Size = new System.Drawing.Size(195, 22);
            this.mnuTools_ManageTasks.Text = "Manage Tasks...";
            this.mnuTools_ManageTasks.Visible = false;
            this.mnuTools_ManageTasks.Click += new System.EventHandler(this.manageTasksToolStripMenuItem_Click);
            // 
            // sendCommandToolStripMenuItem
            // 
            this.sendCommandToolStripMenuItem.Name = "sendCommandToolStripMenuItem";
            this.sendCommandToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.sendCommandToolStripMenuItem.Text = "Send Command";
            this.sendCommandToolStripMenuItem.Visible = false;
            this.sendCommandToolStripMenuItem.Click += new System.EventHandler(this.sendCommandToolStripMenuItem_Click);
            // 
            // readerListToolStripMenuItem
            // 
            this.readerListToolStripMenuItem.Name = "readerListToolStripMenuItem";
            this.readerListToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.readerListToolStripMenuItem.Text = "Reader List";
            this.readerListToolStripMenuItem.Visible = false;
            this.readerListToolStripMenuItem.Click += new System.EventHandler(this.readerListToolStripMenuItem_Click);
            // 
            // virtualSiteSurveyToolStripMenuItem
            // 
            this.virtualSiteSurveyToolStripMenuItem.Name = "virtualSiteSurveyToolStripMenuItem";
            this.virtualSiteSurveyToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.virtualSiteSurveyToolStripMenuItem.Text = "Virtual Site Survey";
            this.virtualSiteSurveyToolStripMenuItem.Click += new System.EventHandler(this.virtualSiteSurveyToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelp_Help,
            this.mnuHelp_Feedback,
            this.mnuHelp_PDF,
            this.mnuHelp_About});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // mnuHelp_Help
            // 
            this.mnuHelp_Help.Name = "mnuHelp_Help";
            this.mnuHelp_Help.Size = new System.Drawing.Size(258, 22);
            this.mnuHelp_Help.Text = "Help";
            this.mnuHelp_Help.Click += new System.EventHandler(this.mnuHelp_Help_Click);
            // 
            // mnuHelp_Feedback
            // 
            this.mnuHelp_Feedback.Name = "mnuHelp_Feedback";
            this.mnuHelp_Feedback.Size = new System.Drawing.Size(258, 22);
            this.mnuHelp_Feedback.Text = "Feedback";
            this.mnuHelp_Feedback.Click += new System.EventHandler(this.mnuHelp_Feedback_Click);
            // 
            // mnuHelp_PDF
            // 
            this.mnuHelp_PDF.Name = "mnuHelp_PDF";
            this.mnuHelp_PDF.Size = new System.Drawing.Size(258, 22);
            this.mnuHelp_PDF.Text = "Launch Help File as PDF document";
            this.mnuHelp_PDF.Click += new System.EventHandler(this.mnuHelpAsPDF_Click);
            // 
            // mnuHelp_About
            // 
            this.mnuHelp_About.Name = "mnuHelp_About";
            this.mnuHelp_About.Size = new System.Drawing.Size(258, 22);
            this.mnuHelp_About.Text = "About ClearStream RFID";
            this.mnuHelp_About.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // pnlMainContainer
            // 
            this.pnlMainContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(219)))), ((int)(((byte)(229)))));
            this.pnlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainContainer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlMainContainer.Location = new System.Drawing.Point(0, 124);
            this.pnlMainContainer.Name = "pnlMainContainer";
            this.pnlMainContainer.Size = new System.Drawing.Size(960, 451);
            this.pnlMainContainer.TabIndex = 1;
            // 
            // stsMainContainerStatus
            // 
            this.stsMainContainerStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblAppStatus_ServerRunning});
            this.stsMainContainerStatus.Location = new System.Drawing.Point(0, 575);
            this.stsMainContainerStatus.Name = "stsMainContainerStatus";
            this.stsMainContainerStatus.Size = new System.Drawing.Size(960, 22);
            this.stsMainContainerStatus.TabIndex = 2;
            this.stsMainContainerStatus.Text = "statusStrip1";
            // 
            // lblAppStatus_ServerRunning
            // 
            this.lblAppStatus_ServerRunning.Name = "lblAppStatus_ServerRunning";
            this.lblAppStatus_ServerRunning.Size = new System.Drawing.Size(129, 17);
            this.lblAppStatus_ServerRunning.Text = "Server status unknown.";
            // 
            // imgMainMenuImages
            // 
            this.imgMainMenuImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMainMenuImages.ImageStream")));
            this.imgMainMenuImages.TransparentColor = System.Drawing.Color.Transparent;
            this.imgMainMenuImages.Images.SetKeyName(0, "1289409266_Gnome-Preferences-System-Network-64.png");
            this.imgMainMenuImages.Images.SetKeyName(1, "icoHelp.png");
            this.imgMainMenuImages.Images.SetKeyName(2, "icoTools.png");
            this.imgMainMenuImages.Images.SetKeyName(3, "icoDataTable.png");
            this.imgMainMenuImages.Images.SetKeyName(4, "Refresh_32x32.png");
            this.imgMainMenuImages.Images.SetKeyName(5, "icoTools_Checked.png");
            // 
            // pnlMainMenu
            // 
            this.pnlMainMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(215)))), ((int)(((byte)(226)))));
            this.pnlMainMenu.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.blueband_rfid;
            this.pnlMainMenu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMainMenu.Controls.Add(this.btnDataViewer);
            this.pnlMainMenu.Controls.Add(this.btnSynchronize);
            this.pnlMainMenu.Controls.Add(this.btnConfigure);
            this.pnlMainMenu.Controls.Add(this.imgTPCLogo);
            this.pnlMainMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMainMenu.ForeColor = System.Drawing.Color.White;
            this.pnlMainMenu.Location = new System.Drawing.Point(0, 49);
            this.pnlMainMenu.Name = "pnlMainMenu";
            this.pnlMainMenu.Size = new System.Drawing.Size(960, 75);
            this.pnlMainMenu.TabIndex = 5;
            // 
            // btnDataViewer
            // 
            this.btnDataViewer.BackColor = System.Drawing.Color.Transparent;
            this.btnDataViewer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDataViewer.FlatAppearance.BorderSize = 0;
            this.btnDataViewer.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDataViewer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDataViewer.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(219)))), ((int)(((byte)(229)))));
            this.btnDataViewer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDataViewer.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.DataTable_32x32;
            this.btnDataViewer.Location = new System.Drawing.Point(363, 3);
            this.btnDataViewer.Name = "btnDataViewer";
            this.btnDataViewer.Size = new System.Drawing.Size(75, 70);
            this.btnDataViewer.TabIndex = 7;
            this.btnDataViewer.Text = "Data Viewer";
            this.btnDataViewer.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnDataViewer.UseVisualStyleBackColor = false;
            this.btnDataViewer.Click += new System.EventHandler(this.btnDataViewer_Click);
            // 
            // btnSynchronize
            // 
            this.btnSynchronize.BackColor = System.Drawing.Color.Transparent;
            this.btnSynchronize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSynchronize.FlatAppearance.BorderSize = 0;
            this.btnSynchronize.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSynchronize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSynchronize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(219)))), ((int)(((byte)(229)))));
            this.btnSynchronize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSynchronize.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Refresh_32x32;
            this.btnSynchronize.Location = new System.Drawing.Point(282, 3);
            this.btnSynchronize.Name = "btnSynchronize";
            this.btnSynchronize.Size = new System.Drawing.Size(75, 70);
            this.btnSynchronize.TabIndex = 6;
            this.btnSynchronize.Text = "Start/Stop";
            this.btnSynchronize.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSynchronize.UseVisualStyleBackColor = false;
            this.btnSynchronize.Click += new System.EventHandler(this.btnSynchronize_Click);
            // 
            // btnConfigure
            // 
            this.btnConfigure.BackColor = System.Drawing.Color.Transparent;
            this.btnConfigure.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConfigure.FlatAppearance.BorderSize = 0;
            this.btnConfigure.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnConfigure.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConfigure.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(219)))), ((int)(((byte)(229)))));
            this.btnConfigure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfigure.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Tools_32x32;
            this.btnConfigure.Location = new System.Drawing.Point(201, 3);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(75, 70);
            this.btnConfigure.TabIndex = 5;
            this.btnConfigure.Text = "Configure";
            this.btnConfigure.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnConfigure.UseVisualStyleBackColor = false;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // imgTPCLogo
            // 
            this.imgTPCLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.imgTPCLogo.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.DESIGNMODE_IMG_APP_MEDALLION;
            this.imgTPCLogo.Location = new System.Drawing.Point(0, 0);
            this.imgTPCLogo.Name = "imgTPCLogo";
            this.imgTPCLogo.Size = new System.Drawing.Size(197, 73);
            this.imgTPCLogo.TabIndex = 0;
            this.imgTPCLogo.TabStop = false;
            // 
            // toolsMainContainerTools
            // 
            this.toolsMainContainerTools.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_1;
            this.toolsMainContainerTools.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolsMainContainerTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNew,
            this.toolOpen,
            this.toolSave,
            this.toolStripSeparator1,
            this.toolHelp});
            this.toolsMainContainerTools.Location = new System.Drawing.Point(0, 24);
            this.toolsMainContainerTools.Name = "toolsMainContainerTools";
            this.toolsMainContainerTools.Size = new System.Drawing.Size(960, 25);
            this.toolsMainContainerTools.TabIndex = 3;
            this.toolsMainContainerTools.Text = "toolStrip1";
            // 
            // toolNew
            // 
            this.toolNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolNew.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.btnToolbarNew_16x16;
            this.toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNew.Name = "toolNew";
            this.toolNew.Size = new System.Drawing.Size(23, 22);
            this.toolNew.Text = "New";
            this.toolNew.Click += new System.EventHandler(this.toolNew_Click);
            // 
            // toolOpen
            // 
            this.toolOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolOpen.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.btnToolbarOpen_16x16;
            this.toolOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(23, 22);
            this.toolOpen.Text = "Open";
            this.toolOpen.Click += new System.EventHandler(this.toolOpen_Click);
            // 
            // toolSave
            // 
            this.toolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSave.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.btnToolbarSave_16x16;
            this.toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(23, 22);
            this.toolSave.Text = "Save";
            this.toolSave.Click += new System.EventHandler(this.toolSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolHelp
            // 
            this.toolHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolHelp.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.btnToolbarHelp_16x16;
            this.toolHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolHelp.Name = "toolHelp";
            this.toolHelp.Size = new System.Drawing.Size(23, 22);
            this.toolHelp.Text = "Help";
            this.toolHelp.Click += new System.EventHandler(this.mnuHelp_Help_Click);
            // 
            // progLoadStatus
            // 
            this.progLoadStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.progLoadStatus.Location = new System.Drawing.Point(842, 578);
            this.progLoadStatus.Name = "progLoadStatus";
            this.progLoadStatus.Size = new System.Drawing.Size(100, 17);
            this.progLoadStatus.Step = 1;
            this.progLoadStatus.TabIndex = 6;
            this.progLoadStatus.Visible = false;
            // 
            // frmMainContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(960, 597);
            this.Controls.Add(this.progLoadStatus);
            this.Controls.Add(this.pnlMainContainer);
            this.Controls.Add(this.pnlMainMenu);
            this.Controls.Add(this.toolsMainContainerTools);
            this.Controls.Add(this.stsMainContainerStatus);
            this.Controls.Add(this.mnuMainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnuMainMenu;
            this.Name = "frmMainContainer";
            this.Text = "ClearStream RFID";
            this.Shown += new System.EventHandler(this.frmMainContainer_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMainContainer_FormClosing);
            this.mnuMainMenu.ResumeLayout(false);
            this.mnuMainMenu.PerformLayout();
            this.stsMainContainerStatus.ResumeLayout(false);
            this.stsMainContainerStatus.PerformLayout();
            this.pnlMainMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgTPCLogo)).EndInit();
            this.toolsMainContainerTools.ResumeLayout(false);
            this.toolsMainContainerTools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip mnuMainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp_About;
        private System.Windows.Forms.Panel pnlMainContainer;
        private System.Windows.Forms.StatusStrip stsMainContainerStatus;
        private System.Windows.Forms.ToolStrip toolsMainContainerTools;
        private System.Windows.Forms.ToolStripButton toolNew;
        private System.Windows.Forms.ImageList imgMainMenuImages;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolOpen;
        private System.Windows.Forms.ToolStripButton toolSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolHelp;
        private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem synchronizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eventLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serverActivityToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel lblAppStatus_ServerRunning;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncActivityToolStripMenuItem;
        private System.Windows.Forms.Panel pnlMainMenu;
        private System.Windows.Forms.PictureBox imgTPCLogo;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.Button btnDataViewer;
        private System.Windows.Forms.Button btnSynchronize;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp_Help;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp_Feedback;
        private System.Windows.Forms.ToolStripMenuItem mnuTools_ManageTasks;
        private System.Windows.Forms.ToolStripMenuItem asNewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToOpenProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp_PDF;
        private System.Windows.Forms.ToolStripMenuItem startActiveProcessesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopActiveProcessesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ProgressBar progLoadStatus;
        private System.Windows.Forms.ToolStripMenuItem sendCommandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readerListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem virtualSiteSurveyToolStripMenuItem;
    }
}
