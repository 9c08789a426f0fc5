namespace MIROLIX.TracerPlus.IO
{
    partial class MIROLIX_SyncProfileMgr_SyncViewer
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIROLIX_SyncProfileMgr_SyncViewer));
            this.splitProfileMain = new System.Windows.Forms.SplitContainer();
            this.treeProfiles = new System.Windows.Forms.TreeView();
            this.imgListProfileTree = new System.Windows.Forms.ImageList(this.components);
            this.pnlProfileTree_Header = new System.Windows.Forms.Panel();
            this.btnStopAll = new System.Windows.Forms.Button();
            this.btnStartAll = new System.Windows.Forms.Button();
            this.btnSyncAll = new System.Windows.Forms.Button();
            this.pnlProjectExplorer_Header = new System.Windows.Forms.Panel();
            this.lblProjectExplorer_Static = new System.Windows.Forms.Label();
            this.pnlTreeProfiles_Footer = new System.Windows.Forms.Panel();
            this.pnlProfilesBorder = new System.Windows.Forms.Panel();
            this.splitSyncForm_SyncActivity = new System.Windows.Forms.SplitContainer();
            this.tabProfiles = new System.Windows.Forms.TabControl();
            this.pnlSyncFormHeader = new System.Windows.Forms.Panel();
            this.lblSyncFormHeader = new System.Windows.Forms.Label();
            this.imgSyncHeader = new System.Windows.Forms.PictureBox();
            this.splitProfileMain.Panel1.SuspendLayout();
            this.splitProfileMain.Panel2.SuspendLayout();
            this.splitProfileMain.SuspendLayout();
            this.pnlProfileTree_Header.SuspendLayout();
            this.pnlProjectExplorer_Header.SuspendLayout();
            this.pnlProfilesBorder.SuspendLayout();
            this.splitSyncForm_SyncActivity.Panel1.SuspendLayout();
            this.splitSyncForm_SyncActivity.SuspendLayout();
            this.pnlSyncFormHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSyncHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // splitProfileMain
            // 
            this.splitProfileMain.BackColor = System.Drawing.Color.Transparent;
            this.splitProfileMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitProfileMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitProfileMain.Location = new System.Drawing.Point(0, 0);
            this.splitProfileMain.Name = "splitProfileMain";
            // 
            // splitProfileMain.Panel1
            // 
            this.splitProfileMain.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitProfileMain.Panel1.Controls.Add(this.treeProfiles);
            this.splitProfileMain.Panel1.Controls.Add(this.pnlProfileTree_Header);
            this.splitProfileMain.Panel1.Controls.Add(this.pnlProjectExplorer_Header);
            this.splitProfileMain.Panel1.Controls.Add(this.pnlTreeProfiles_Footer);
            // 
            // splitProfileMain.Panel2
            // 
            this.splitProfileMain.Panel2.AutoScroll = true;
            this.splitProfileMain.Panel2.Controls.Add(this.pnlProfilesBorder);
            this.splitProfileMain.Panel2.Resize += new System.EventHandler(this.splitProfileMain_Panel2_Resize);
            this.splitProfileMain.Size = new System.Drawing.Size(843, 603);
            this.splitProfileMain.SplitterDistance = 197;
            this.splitProfileMain.TabIndex = 2;
            // 
            // treeProfiles
            // 
            this.treeProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeProfiles.ImageIndex = 0;
            this.treeProfiles.ImageList = this.imgListProfileTree;
            this.treeProfiles.Location = new System.Drawing.Point(0, 53);
            this.treeProfiles.Name = "treeProfiles";
            this.treeProfiles.SelectedImageIndex = 0;
            this.treeProfiles.Size = new System.Drawing.Size(197, 450);
            this.treeProfiles.TabIndex = 1;
            // 
            // imgListProfileTree
            // 
            this.imgListProfileTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListProfileTree.ImageStream")));
            this.imgListProfileTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListProfileTree.Images.SetKeyName(0, "icoFolder.png");
            this.imgListProfileTree.Images.SetKeyName(1, "icoDBRefresh.png");
            this.imgListProfileTree.Images.SetKeyName(2, "icoDrawingTable.png");
            this.imgListProfileTree.Images.SetKeyName(3, "icoLiveForm.png");
            // 
            // pnlProfileTree_Header
            // 
            this.pnlProfileTree_Header.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_1;
            this.pnlProfileTree_Header.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlProfileTree_Header.Controls.Add(this.btnStopAll);
            this.pnlProfileTree_Header.Controls.Add(this.btnStartAll);
            this.pnlProfileTree_Header.Controls.Add(this.btnSyncAll);
            this.pnlProfileTree_Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProfileTree_Header.Location = new System.Drawing.Point(0, 26);
            this.pnlProfileTree_Header.Name = "pnlProfileTree_Header";
            this.pnlProfileTree_Header.Size = new System.Drawing.Size(197, 27);
            this.pnlProfileTree_Header.TabIndex = 0;
            // 
            // btnStopAll
            // 
            this.btnStopAll.BackColor = System.Drawing.Color.Transparent;
            this.btnStopAll.FlatAppearance.BorderSize = 0;
            this.btnStopAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSteelBlue;
            this.btnStopAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStopAll.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Stop;
            this.btnStopAll.Location = new System.Drawing.Point(142, 0);
            this.btnStopAll.Name = "btnStopAll";
            this.btnStopAll.Size = new System.Drawing.Size(46, 27);
            this.btnStopAll.TabIndex = 2;
            this.btnStopAll.UseVisualStyleBackColor = false;
            this.btnStopAll.Visible = false;
            this.btnStopAll.Click += new System.EventHandler(this.btnStopAll_Click);
            // 
            // btnStartAll
            // 
            this.btnStartAll.BackColor = System.Drawing.Color.Transparent;
            this.btnStartAll.FlatAppearance.BorderSize = 0;
            this.btnStartAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSteelBlue;
            this.btnStartAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartAll.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Start;
            this.btnStartAll.Location = new System.Drawing.Point(90, 0);
            this.btnStartAll.Name = "btnStartAll";
            this.btnStartAll.Size = new System.Drawing.Size(46, 27);
            this.btnStartAll.TabIndex = 1;
            this.btnStartAll.UseVisualStyleBackColor = false;
            this.btnStartAll.Visible = false;
            this.btnStartAll.Click += new System.EventHandler(this.btnStartAll_Click);
            // 
            // btnSyncAll
            // 
            this.btnSyncAll.BackColor = System.Drawing.Color.Transparent;
            this.btnSyncAll.FlatAppearance.BorderSize = 0;
            this.btnSyncAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSteelBlue;
            this.btnSyncAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSyncAll.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.btnRefresh;
            this.btnSyncAll.Location = new System.Drawing.Point(0, 0);
            this.btnSyncAll.Name = "btnSyncAll";
            this.btnSyncAll.Size = new System.Drawing.Size(95, 27);
            this.btnSyncAll.TabIndex = 0;
            this.btnSyncAll.UseVisualStyleBackColor = false;
            this.btnSyncAll.Visible = false;
            this.btnSyncAll.Click += new System.EventHandler(this.btnSyncAll_Click);
            // 
            // pnlProjectExplorer_Header
            // 
            this.pnlProjectExplorer_Header.BackColor = System.Drawing.Color.Transparent;
            this.pnlProjectExplorer_Header.Controls.Add(this.lblProjectExplorer_Static);
            this.pnlProjectExplorer_Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProjectExplorer_Header.Location = new System.Drawing.Point(0, 0);
            this.pnlProjectExplorer_Header.Name = "pnlProjectExplorer_Header";
            this.pnlProjectExplorer_Header.Size = new System.Drawing.Size(197, 26);
            this.pnlProjectExplorer_Header.TabIndex = 0;
            // 
            // lblProjectExplorer_Static
            // 
            this.lblProjectExplorer_Static.BackColor = System.Drawing.Color.Transparent;
            this.lblProjectExplorer_Static.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProjectExplorer_Static.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProjectExplorer_Static.ForeColor = System.Drawing.Color.White;
            this.lblProjectExplorer_Static.Location = new System.Drawing.Point(0, 0);
            this.lblProjectExplorer_Static.Name = "lblProjectExplorer_Static";
            this.lblProjectExplorer_Static.Size = new System.Drawing.Size(197, 26);
            this.lblProjectExplorer_Static.TabIndex = 0;
            this.lblProjectExplorer_Static.Text = "Profile Explorer";
            this.lblProjectExplorer_Static.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlTreeProfiles_Footer
            // 
            this.pnlTreeProfiles_Footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTreeProfiles_Footer.Location = new System.Drawing.Point(0, 503);
            this.pnlTreeProfiles_Footer.Name = "pnlTreeProfiles_Footer";
            this.pnlTreeProfiles_Footer.Size = new System.Drawing.Size(197, 100);
            this.pnlTreeProfiles_Footer.TabIndex = 2;
            // 
            // pnlProfilesBorder
            // 
            this.pnlProfilesBorder.BackColor = System.Drawing.Color.Transparent;
            this.pnlProfilesBorder.Controls.Add(this.splitSyncForm_SyncActivity);
            this.pnlProfilesBorder.Controls.Add(this.pnlSyncFormHeader);
            this.pnlProfilesBorder.Location = new System.Drawing.Point(0, 0);
            this.pnlProfilesBorder.MinimumSize = new System.Drawing.Size(640, 600);
            this.pnlProfilesBorder.Name = "pnlProfilesBorder";
            this.pnlProfilesBorder.Padding = new System.Windows.Forms.Padding(5);
            this.pnlProfilesBorder.Size = new System.Drawing.Size(640, 600);
            this.pnlProfilesBorder.TabIndex = 1;
            // 
            // splitSyncForm_SyncActivity
            // 
            this.splitSyncForm_SyncActivity.BackColor = System.Drawing.Color.Transparent;
            this.splitSyncForm_SyncActivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitSyncForm_SyncActivity.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitSyncForm_SyncActivity.Location = new System.Drawing.Point(5, 39);
            this.splitSyncForm_SyncActivity.Name = "splitSyncForm_SyncActivity";
            this.splitSyncForm_SyncActivity.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitSyncForm_SyncActivity.Panel1
            // 
            this.splitSyncForm_SyncActivity.Panel1.Controls.Add(this.tabProfiles);
            // 
            // splitSyncForm_SyncActivity.Panel2
            // 
            this.splitSyncForm_SyncActivity.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitSyncForm_SyncActivity.Size = new System.Drawing.Size(630, 556);
            this.splitSyncForm_SyncActivity.SplitterDistance = 347;
            this.splitSyncForm_SyncActivity.TabIndex = 1;
            // 
            // tabProfiles
            // 
            this.tabProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabProfiles.Location = new System.Drawing.Point(0, 0);
            this.tabProfiles.Name = "tabProfiles";
            this.tabProfiles.SelectedIndex = 0;
            this.tabProfiles.Size = new System.Drawing.Size(630, 347);
            this.tabProfiles.TabIndex = 0;
            this.tabProfiles.Visible = false;
            // 
            // pnlSyncFormHeader
            // 
            this.pnlSyncFormHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnlSyncFormHeader.Controls.Add(this.lblSyncFormHeader);
            this.pnlSyncFormHeader.Controls.Add(this.imgSyncHeader);
            this.pnlSyncFormHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSyncFormHeader.Location = new System.Drawing.Point(5, 5);
            this.pnlSyncFormHeader.Name = "pnlSyncFormHeader";
            this.pnlSyncFormHeader.Size = new System.Drawing.Size(630, 34);
            this.pnlSyncFormHeader.TabIndex = 2;
            // 
            // lblSyncFormHeader
            // 
            this.lblSyncFormHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblSyncFormHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSyncFormHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncFormHeader.ForeColor = System.Drawing.Color.White;
            this.lblSyncFormHeader.Location = new System.Drawing.Point(35, 0);
            this.lblSyncFormHeader.Name = "lblSyncFormHeader";
            this.lblSyncFormHeader.Size = new System.Drawing.Size(595, 34);
            this.lblSyncFormHeader.TabIndex = 0;
            this.lblSyncFormHeader.Text = "Profile Synchronization";
            this.lblSyncFormHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imgSyncHeader
            // 
            this.imgSyncHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.imgSyncHeader.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Refresh_32x32;
            this.imgSyncHeader.Location = new System.Drawing.Point(0, 0);
            this.imgSyncHeader.Name = "imgSyncHeader";
            this.imgSyncHeader.Size = new System.Drawing.Size(35, 34);
            this.imgSyncHeader.TabIndex = 1;
            this.imgSyncHeader.TabStop = false;
            // 
            // MIROLIX_SyncProfileMgr_SyncViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSlateGray;
            this.ClientSize = new System.Drawing.Size(843, 603);
            this.Controls.Add(this.splitProfileMain);
            this.Name = "MIROLIX_SyncProfileMgr_SyncViewer";
            this.Text = "Profile Synchronization";
            this.BackColorChanged += new System.EventHandler(this.MIROLIX_SyncProfileMgr_SyncViewer_BackColorChanged);
            this.splitProfileMain.Panel1.ResumeLayout(false);
            this.splitProfileMain.Panel2.ResumeLayout(false);
            this.splitProfileMain.ResumeLayout(false);
            this.pnlProfileTree_Header.ResumeLayout(false);
            this.pnlProjectExplorer_Header.ResumeLayout(false);
            this.pnlProfilesBorder.ResumeLayout(false);
            this.splitSyncForm_SyncActivity.Panel1.ResumeLayout(false);
            this.splitSyncForm_SyncActivity.ResumeLayout(false);
            this.pnlSyncFormHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgSyncHeader)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitProfileMain;
        private System.Windows.Forms.TreeView treeProfiles;
        private System.Windows.Forms.Panel pnlProfileTree_Header;
        private System.Windows.Forms.Button btnSyncAll;
        private System.Windows.Forms.Panel pnlProjectExplorer_Header;
        private System.Windows.Forms.Label lblProjectExplorer_Static;
        private System.Windows.Forms.Panel pnlTreeProfiles_Footer;
        private System.Windows.Forms.Panel pnlProfilesBorder;
        private System.Windows.Forms.TabControl tabProfiles;
        private System.Windows.Forms.ImageList imgListProfileTree;
        private System.Windows.Forms.SplitContainer splitSyncForm_SyncActivity;
        private System.Windows.Forms.Panel pnlSyncFormHeader;
        private System.Windows.Forms.Label lblSyncFormHeader;
        private System.Windows.Forms.PictureBox imgSyncHeader;
        private System.Windows.Forms.Button btnStopAll;
        private System.Windows.Forms.Button btnStartAll;
    }
}
