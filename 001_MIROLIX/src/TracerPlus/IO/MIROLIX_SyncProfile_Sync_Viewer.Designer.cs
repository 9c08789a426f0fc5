namespace MIROLIX.TracerPlus.IO
{
    partial class MIROLIX_SyncProfile_Sync_Viewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MIROLIX_SyncProfile_Sync_Viewer ) );
            this.gridSyncProcs = new System.Windows.Forms.DataGridView();
            this.colEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuProcessGrid = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.syncProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitSyncGrid_Status = new System.Windows.Forms.SplitContainer();
            this.pnlSyncToolbarLeft = new System.Windows.Forms.Panel();
            this.btnStopAll = new System.Windows.Forms.Button();
            this.btnStartAll = new System.Windows.Forms.Button();
            this.btnSyncSelected = new System.Windows.Forms.Button();
            this.btnSyncAll = new System.Windows.Forms.Button();
            this.lblSyncLabel = new System.Windows.Forms.Label();
            this.pnlToolboxDivider = new System.Windows.Forms.Panel();
            this.splitSource_Dest_Detail = new System.Windows.Forms.SplitContainer();
            this.grpSourceDetail = new System.Windows.Forms.GroupBox();
            this.imgDSNSource_Icon = new System.Windows.Forms.PictureBox();
            this.lblSourceDetail_DAT = new System.Windows.Forms.Label();
            this.lblSourceDetail_DataSet = new System.Windows.Forms.Label();
            this.lblSourceDetail_DSN = new System.Windows.Forms.Label();
            this.lblSourceDataSource_Static = new System.Windows.Forms.Label();
            this.lblSourceDataSet_Static = new System.Windows.Forms.Label();
            this.lblSourceDeleteAfterXfer_Static = new System.Windows.Forms.Label();
            this.grpDestinationDetail = new System.Windows.Forms.GroupBox();
            this.imgDSNDest_Icon = new System.Windows.Forms.PictureBox();
            this.lblDestDetail_PostType = new System.Windows.Forms.Label();
            this.lblDestDetail_DataSet = new System.Windows.Forms.Label();
            this.lblDestDetail_DSN = new System.Windows.Forms.Label();
            this.lblDestDataSource_Static = new System.Windows.Forms.Label();
            this.lblDestDataSet_Static = new System.Windows.Forms.Label();
            this.lblDestPostType_Static = new System.Windows.Forms.Label();
            this.pnlPrcoNameDetailHeader = new System.Windows.Forms.Panel();
            this.lblLastSync = new System.Windows.Forms.Label();
            this.lblLastSync_Static = new System.Windows.Forms.Label();
            this.lblSyncProcessComment = new System.Windows.Forms.Label();
            this.lblProcessComment_Static = new System.Windows.Forms.Label();
            this.lblProcessName_Static = new System.Windows.Forms.Label();
            this.lblProcessName = new System.Windows.Forms.Label();
            this.imgListSourceDestTypes = new System.Windows.Forms.ImageList( this.components );
            this.pnlTopToolbar = new System.Windows.Forms.Panel();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ( (System.ComponentModel.ISupportInitialize)( this.gridSyncProcs ) ).BeginInit();
            this.contextMenuProcessGrid.SuspendLayout();
            this.splitSyncGrid_Status.Panel1.SuspendLayout();
            this.splitSyncGrid_Status.Panel2.SuspendLayout();
            this.splitSyncGrid_Status.SuspendLayout();
            this.pnlSyncToolbarLeft.SuspendLayout();
            this.splitSource_Dest_Detail.Panel1.SuspendLayout();
            this.splitSource_Dest_Detail.Panel2.SuspendLayout();
            this.splitSource_Dest_Detail.SuspendLayout();
            this.grpSourceDetail.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.imgDSNSource_Icon ) ).BeginInit();
            this.grpDestinationDetail.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.imgDSNDest_Icon ) ).BeginInit();
            this.pnlPrcoNameDetailHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridSyncProcs
            // 
            this.gridSyncProcs.AllowUserToAddRows = false;
            this.gridSyncProcs.AllowUserToDeleteRows = false;
            this.gridSyncProcs.AllowUserToResizeRows = false;
            this.gridSyncProcs.BackgroundColor = System.Drawing.Color.White;
            this.gridSyncProcs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSyncProcs.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.colEnabled,
            this.colName} );
            this.gridSyncProcs.ContextMenuStrip = this.contextMenuProcessGrid;
            this.gridSyncProcs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSyncProcs.Location = new System.Drawing.Point( 115, 0 );
            this.gridSyncProcs.MultiSelect = false;
            this.gridSyncProcs.Name = "gridSyncProcs";
            this.gridSyncProcs.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.gridSyncProcs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridSyncProcs.Size = new System.Drawing.Size( 595, 168 );
            this.gridSyncProcs.TabIndex = 0;
            this.gridSyncProcs.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler( this.gridSyncProcs_DataError );
            // 
            // colEnabled
            // 
            this.colEnabled.HeaderText = "Enabled";
            this.colEnabled.Name = "colEnabled";
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // contextMenuProcessGrid
            // 
            this.contextMenuProcessGrid.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.syncProcessToolStripMenuItem,
            this.syncAllToolStripMenuItem} );
            this.contextMenuProcessGrid.Name = "contextMenuProcessGrid";
            this.contextMenuProcessGrid.Size = new System.Drawing.Size( 143, 48 );
            // 
            // syncProcessToolStripMenuItem
            // 
            this.syncProcessToolStripMenuItem.Name = "syncProcessToolStripMenuItem";
            this.syncProcessToolStripMenuItem.Size = new System.Drawing.Size( 142, 22 );
            this.syncProcessToolStripMenuItem.Text = "Sync Process";
            this.syncProcessToolStripMenuItem.Click += new System.EventHandler( this.syncProcessToolStripMenuItem_Click );
            // 
            // syncAllToolStripMenuItem
            // 
            this.syncAllToolStripMenuItem.Name = "syncAllToolStripMenuItem";
            this.syncAllToolStripMenuItem.Size = new System.Drawing.Size( 142, 22 );
            this.syncAllToolStripMenuItem.Text = "Sync All";
            this.syncAllToolStripMenuItem.Click += new System.EventHandler( this.syncAllToolStripMenuItem_Click );
            // 
            // splitSyncGrid_Status
            // 
            this.splitSyncGrid_Status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitSyncGrid_Status.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitSyncGrid_Status.Location = new System.Drawing.Point( 0, 30 );
            this.splitSyncGrid_Status.Name = "splitSyncGrid_Status";
            this.splitSyncGrid_Status.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitSyncGrid_Status.Panel1.Controls.Add( this.gridSyncProcs );
            this.splitSyncGrid_Status.Panel1.Controls.Add( this.pnlSyncToolbarLeft );
            this.splitSyncGrid_Status.Panel2.AutoScroll = true;
            this.splitSyncGrid_Status.Panel2.Controls.Add( this.splitSource_Dest_Detail );
            this.splitSyncGrid_Status.Panel2.Controls.Add( this.pnlPrcoNameDetailHeader );
            this.splitSyncGrid_Status.Size = new System.Drawing.Size( 710, 293 );
            this.splitSyncGrid_Status.SplitterDistance = 168;
            this.splitSyncGrid_Status.TabIndex = 3;
            // 
            // pnlSyncToolbarLeft
            // 
            this.pnlSyncToolbarLeft.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSyncToolbarLeft.Controls.Add( this.btnStopAll );
            this.pnlSyncToolbarLeft.Controls.Add( this.btnStartAll );
            this.pnlSyncToolbarLeft.Controls.Add( this.btnSyncSelected );
            this.pnlSyncToolbarLeft.Controls.Add( this.btnSyncAll );
            this.pnlSyncToolbarLeft.Controls.Add( this.lblSyncLabel );
            this.pnlSyncToolbarLeft.Controls.Add( this.pnlToolboxDivider );
            this.pnlSyncToolbarLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSyncToolbarLeft.Location = new System.Drawing.Point( 0, 0 );
            this.pnlSyncToolbarLeft.Name = "pnlSyncToolbarLeft";
            this.pnlSyncToolbarLeft.Padding = new System.Windows.Forms.Padding( 2 );
            this.pnlSyncToolbarLeft.Size = new System.Drawing.Size( 115, 168 );
            this.pnlSyncToolbarLeft.TabIndex = 2;
            // 
            // btnStopAll
            // 
            this.btnStopAll.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 226 ) ) ) ), ( (int)( ( (byte)( 229 ) ) ) ), ( (int)( ( (byte)( 233 ) ) ) ) );
            this.btnStopAll.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_2;
            this.btnStopAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnStopAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStopAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 65 ) ) ) ), ( (int)( ( (byte)( 94 ) ) ) ), ( (int)( ( (byte)( 111 ) ) ) ) );
            this.btnStopAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStopAll.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.btnStopAll.ForeColor = System.Drawing.Color.Black;
            this.btnStopAll.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Stop;
            this.btnStopAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopAll.Location = new System.Drawing.Point( 2, 114 );
            this.btnStopAll.Name = "btnStopAll";
            this.btnStopAll.Size = new System.Drawing.Size( 111, 30 );
            this.btnStopAll.TabIndex = 5;
            this.btnStopAll.Text = "Stop";
            this.btnStopAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStopAll.UseVisualStyleBackColor = false;
            this.btnStopAll.Visible = false;
            this.btnStopAll.Click += new System.EventHandler( this.btnStopAll_Click );
            // 
            // btnStartAll
            // 
            this.btnStartAll.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 226 ) ) ) ), ( (int)( ( (byte)( 229 ) ) ) ), ( (int)( ( (byte)( 233 ) ) ) ) );
            this.btnStartAll.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_2;
            this.btnStartAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnStartAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStartAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 65 ) ) ) ), ( (int)( ( (byte)( 94 ) ) ) ), ( (int)( ( (byte)( 111 ) ) ) ) );
            this.btnStartAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartAll.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.btnStartAll.ForeColor = System.Drawing.Color.Black;
            this.btnStartAll.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Start;
            this.btnStartAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartAll.Location = new System.Drawing.Point( 2, 84 );
            this.btnStartAll.Name = "btnStartAll";
            this.btnStartAll.Size = new System.Drawing.Size( 111, 30 );
            this.btnStartAll.TabIndex = 4;
            this.btnStartAll.Text = "Start";
            this.btnStartAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStartAll.UseVisualStyleBackColor = false;
            this.btnStartAll.Visible = false;
            this.btnStartAll.Click += new System.EventHandler( this.btnStartAll_Click );
            // 
            // btnSyncSelected
            // 
            this.btnSyncSelected.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 226 ) ) ) ), ( (int)( ( (byte)( 229 ) ) ) ), ( (int)( ( (byte)( 233 ) ) ) ) );
            this.btnSyncSelected.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_2;
            this.btnSyncSelected.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSyncSelected.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSyncSelected.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 65 ) ) ) ), ( (int)( ( (byte)( 94 ) ) ) ), ( (int)( ( (byte)( 111 ) ) ) ) );
            this.btnSyncSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSyncSelected.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.btnSyncSelected.ForeColor = System.Drawing.Color.Black;
            this.btnSyncSelected.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.one_arrow;
            this.btnSyncSelected.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSyncSelected.Location = new System.Drawing.Point( 2, 54 );
            this.btnSyncSelected.Name = "btnSyncSelected";
            this.btnSyncSelected.Size = new System.Drawing.Size( 111, 30 );
            this.btnSyncSelected.TabIndex = 1;
            this.btnSyncSelected.Text = "Sync Selected";
            this.btnSyncSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSyncSelected.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSyncSelected.UseVisualStyleBackColor = false;
            this.btnSyncSelected.Visible = false;
            this.btnSyncSelected.Click += new System.EventHandler( this.btnSyncSelected_Click );
            // 
            // btnSyncAll
            // 
            this.btnSyncAll.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 226 ) ) ) ), ( (int)( ( (byte)( 229 ) ) ) ), ( (int)( ( (byte)( 233 ) ) ) ) );
            this.btnSyncAll.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_2;
            this.btnSyncAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSyncAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSyncAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 65 ) ) ) ), ( (int)( ( (byte)( 94 ) ) ) ), ( (int)( ( (byte)( 111 ) ) ) ) );
            this.btnSyncAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSyncAll.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.btnSyncAll.ForeColor = System.Drawing.Color.Black;
            this.btnSyncAll.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.both_arrows;
            this.btnSyncAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSyncAll.Location = new System.Drawing.Point( 2, 24 );
            this.btnSyncAll.Name = "btnSyncAll";
            this.btnSyncAll.Size = new System.Drawing.Size( 111, 30 );
            this.btnSyncAll.TabIndex = 0;
            this.btnSyncAll.Text = "Sync All";
            this.btnSyncAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSyncAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSyncAll.UseVisualStyleBackColor = false;
            this.btnSyncAll.Visible = false;
            this.btnSyncAll.Click += new System.EventHandler( this.btnSyncAll_Click );
            // 
            // lblSyncLabel
            // 
            this.lblSyncLabel.BackColor = System.Drawing.Color.SlateGray;
            this.lblSyncLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSyncLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lblSyncLabel.ForeColor = System.Drawing.Color.White;
            this.lblSyncLabel.Location = new System.Drawing.Point( 2, 2 );
            this.lblSyncLabel.Name = "lblSyncLabel";
            this.lblSyncLabel.Size = new System.Drawing.Size( 111, 22 );
            this.lblSyncLabel.TabIndex = 3;
            this.lblSyncLabel.Text = "Synchronize";
            this.lblSyncLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlToolboxDivider
            // 
            this.pnlToolboxDivider.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlToolboxDivider.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlToolboxDivider.Location = new System.Drawing.Point( 2, 165 );
            this.pnlToolboxDivider.Name = "pnlToolboxDivider";
            this.pnlToolboxDivider.Size = new System.Drawing.Size( 111, 1 );
            this.pnlToolboxDivider.TabIndex = 2;
            // 
            // splitSource_Dest_Detail
            // 
            this.splitSource_Dest_Detail.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitSource_Dest_Detail.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitSource_Dest_Detail.Location = new System.Drawing.Point( 0, 12 );
            this.splitSource_Dest_Detail.MinimumSize = new System.Drawing.Size( 0, 100 );
            this.splitSource_Dest_Detail.Name = "splitSource_Dest_Detail";
            this.splitSource_Dest_Detail.Panel1.Controls.Add( this.grpSourceDetail );
            this.splitSource_Dest_Detail.Panel2.Controls.Add( this.grpDestinationDetail );
            this.splitSource_Dest_Detail.Size = new System.Drawing.Size( 710, 102 );
            this.splitSource_Dest_Detail.SplitterDistance = 364;
            this.splitSource_Dest_Detail.TabIndex = 10;
            // 
            // grpSourceDetail
            // 
            this.grpSourceDetail.Controls.Add( this.imgDSNSource_Icon );
            this.grpSourceDetail.Controls.Add( this.lblSourceDetail_DAT );
            this.grpSourceDetail.Controls.Add( this.lblSourceDetail_DataSet );
            this.grpSourceDetail.Controls.Add( this.lblSourceDetail_DSN );
            this.grpSourceDetail.Controls.Add( this.lblSourceDataSource_Static );
            this.grpSourceDetail.Controls.Add( this.lblSourceDataSet_Static );
            this.grpSourceDetail.Controls.Add( this.lblSourceDeleteAfterXfer_Static );
            this.grpSourceDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSourceDetail.Location = new System.Drawing.Point( 0, 0 );
            this.grpSourceDetail.MinimumSize = new System.Drawing.Size( 0, 100 );
            this.grpSourceDetail.Name = "grpSourceDetail";
            this.grpSourceDetail.Size = new System.Drawing.Size( 364, 102 );
            this.grpSourceDetail.TabIndex = 7;
            this.grpSourceDetail.TabStop = false;
            this.grpSourceDetail.Text = "Source";
            // 
            // imgDSNSource_Icon
            // 
            this.imgDSNSource_Icon.Image = ( (System.Drawing.Image)( resources.GetObject( "imgDSNSource_Icon.Image" ) ) );
            this.imgDSNSource_Icon.Location = new System.Drawing.Point( 9, 19 );
            this.imgDSNSource_Icon.Name = "imgDSNSource_Icon";
            this.imgDSNSource_Icon.Size = new System.Drawing.Size( 36, 36 );
            this.imgDSNSource_Icon.TabIndex = 13;
            this.imgDSNSource_Icon.TabStop = false;
            // 
            // lblSourceDetail_DAT
            // 
            this.lblSourceDetail_DAT.AutoSize = true;
            this.lblSourceDetail_DAT.Location = new System.Drawing.Point( 127, 72 );
            this.lblSourceDetail_DAT.Name = "lblSourceDetail_DAT";
            this.lblSourceDetail_DAT.Size = new System.Drawing.Size( 16, 13 );
            this.lblSourceDetail_DAT.TabIndex = 12;
            this.lblSourceDetail_DAT.Text = "---";
            // 
            // lblSourceDetail_DataSet
            // 
            this.lblSourceDetail_DataSet.AutoSize = true;
            this.lblSourceDetail_DataSet.Location = new System.Drawing.Point( 127, 48 );
            this.lblSourceDetail_DataSet.Name = "lblSourceDetail_DataSet";
            this.lblSourceDetail_DataSet.Size = new System.Drawing.Size( 16, 13 );
            this.lblSourceDetail_DataSet.TabIndex = 11;
            this.lblSourceDetail_DataSet.Text = "---";
            // 
            // lblSourceDetail_DSN
            // 
            this.lblSourceDetail_DSN.AutoSize = true;
            this.lblSourceDetail_DSN.Location = new System.Drawing.Point( 127, 25 );
            this.lblSourceDetail_DSN.Name = "lblSourceDetail_DSN";
            this.lblSourceDetail_DSN.Size = new System.Drawing.Size( 16, 13 );
            this.lblSourceDetail_DSN.TabIndex = 10;
            this.lblSourceDetail_DSN.Text = "---";
            // 
            // lblSourceDataSource_Static
            // 
            this.lblSourceDataSource_Static.AutoSize = true;
            this.lblSourceDataSource_Static.Location = new System.Drawing.Point( 57, 25 );
            this.lblSourceDataSource_Static.Name = "lblSourceDataSource_Static";
            this.lblSourceDataSource_Static.Size = new System.Drawing.Size( 64, 13 );
            this.lblSourceDataSource_Static.TabIndex = 1;
            this.lblSourceDataSource_Static.Text = "DataSource";
            // 
            // lblSourceDataSet_Static
            // 
            this.lblSourceDataSet_Static.AutoSize = true;
            this.lblSourceDataSet_Static.Location = new System.Drawing.Point( 75, 48 );
            this.lblSourceDataSet_Static.Name = "lblSourceDataSet_Static";
            this.lblSourceDataSet_Static.Size = new System.Drawing.Size( 46, 13 );
            this.lblSourceDataSet_Static.TabIndex = 2;
            this.lblSourceDataSet_Static.Text = "DataSet";
            // 
            // lblSourceDeleteAfterXfer_Static
            // 
            this.lblSourceDeleteAfterXfer_Static.AutoSize = true;
            this.lblSourceDeleteAfterXfer_Static.Location = new System.Drawing.Point( 21, 72 );
            this.lblSourceDeleteAfterXfer_Static.Name = "lblSourceDeleteAfterXfer_Static";
            this.lblSourceDeleteAfterXfer_Static.Size = new System.Drawing.Size( 100, 13 );
            this.lblSourceDeleteAfterXfer_Static.TabIndex = 3;
            this.lblSourceDeleteAfterXfer_Static.Text = "Delete after transfer";
            // 
            // grpDestinationDetail
            // 
            this.grpDestinationDetail.Controls.Add( this.imgDSNDest_Icon );
            this.grpDestinationDetail.Controls.Add( this.lblDestDetail_PostType );
            this.grpDestinationDetail.Controls.Add( this.lblDestDetail_DataSet );
            this.grpDestinationDetail.Controls.Add( this.lblDestDetail_DSN );
            this.grpDestinationDetail.Controls.Add( this.lblDestDataSource_Static );
            this.grpDestinationDetail.Controls.Add( this.lblDestDataSet_Static );
            this.grpDestinationDetail.Controls.Add( this.lblDestPostType_Static );
            this.grpDestinationDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpDestinationDetail.Location = new System.Drawing.Point( 0, 0 );
            this.grpDestinationDetail.MinimumSize = new System.Drawing.Size( 0, 100 );
            this.grpDestinationDetail.Name = "grpDestinationDetail";
            this.grpDestinationDetail.Size = new System.Drawing.Size( 342, 102 );
            this.grpDestinationDetail.TabIndex = 8;
            this.grpDestinationDetail.TabStop = false;
            this.grpDestinationDetail.Text = "Destination";
            // 
            // imgDSNDest_Icon
            // 
            this.imgDSNDest_Icon.Image = ( (System.Drawing.Image)( resources.GetObject( "imgDSNDest_Icon.Image" ) ) );
            this.imgDSNDest_Icon.Location = new System.Drawing.Point( 16, 19 );
            this.imgDSNDest_Icon.Name = "imgDSNDest_Icon";
            this.imgDSNDest_Icon.Size = new System.Drawing.Size( 36, 36 );
            this.imgDSNDest_Icon.TabIndex = 14;
            this.imgDSNDest_Icon.TabStop = false;
            // 
            // lblDestDetail_PostType
            // 
            this.lblDestDetail_PostType.AutoSize = true;
            this.lblDestDetail_PostType.Location = new System.Drawing.Point( 139, 72 );
            this.lblDestDetail_PostType.Name = "lblDestDetail_PostType";
            this.lblDestDetail_PostType.Size = new System.Drawing.Size( 16, 13 );
            this.lblDestDetail_PostType.TabIndex = 12;
            this.lblDestDetail_PostType.Text = "---";
            // 
            // lblDestDetail_DataSet
            // 
            this.lblDestDetail_DataSet.AutoSize = true;
            this.lblDestDetail_DataSet.Location = new System.Drawing.Point( 139, 48 );
            this.lblDestDetail_DataSet.Name = "lblDestDetail_DataSet";
            this.lblDestDetail_DataSet.Size = new System.Drawing.Size( 16, 13 );
            this.lblDestDetail_DataSet.TabIndex = 11;
            this.lblDestDetail_DataSet.Text = "---";
            // 
            // lblDestDetail_DSN
            // 
            this.lblDestDetail_DSN.AutoSize = true;
            this.lblDestDetail_DSN.Location = new System.Drawing.Point( 139, 25 );
            this.lblDestDetail_DSN.Name = "lblDestDetail_DSN";
            this.lblDestDetail_DSN.Size = new System.Drawing.Size( 16, 13 );
            this.lblDestDetail_DSN.TabIndex = 10;
            this.lblDestDetail_DSN.Text = "---";
            // 
            // lblDestDataSource_Static
            // 
            this.lblDestDataSource_Static.AutoSize = true;
            this.lblDestDataSource_Static.Location = new System.Drawing.Point( 69, 25 );
            this.lblDestDataSource_Static.Name = "lblDestDataSource_Static";
            this.lblDestDataSource_Static.Size = new System.Drawing.Size( 64, 13 );
            this.lblDestDataSource_Static.TabIndex = 1;
            this.lblDestDataSource_Static.Text = "DataSource";
            // 
            // lblDestDataSet_Static
            // 
            this.lblDestDataSet_Static.AutoSize = true;
            this.lblDestDataSet_Static.Location = new System.Drawing.Point( 87, 48 );
            this.lblDestDataSet_Static.Name = "lblDestDataSet_Static";
            this.lblDestDataSet_Static.Size = new System.Drawing.Size( 46, 13 );
            this.lblDestDataSet_Static.TabIndex = 2;
            this.lblDestDataSet_Static.Text = "DataSet";
            // 
            // lblDestPostType_Static
            // 
            this.lblDestPostType_Static.AutoSize = true;
            this.lblDestPostType_Static.Location = new System.Drawing.Point( 82, 72 );
            this.lblDestPostType_Static.Name = "lblDestPostType_Static";
            this.lblDestPostType_Static.Size = new System.Drawing.Size( 51, 13 );
            this.lblDestPostType_Static.TabIndex = 3;
            this.lblDestPostType_Static.Text = "Post type";
            // 
            // pnlPrcoNameDetailHeader
            // 
            this.pnlPrcoNameDetailHeader.Controls.Add( this.lblLastSync );
            this.pnlPrcoNameDetailHeader.Controls.Add( this.lblLastSync_Static );
            this.pnlPrcoNameDetailHeader.Controls.Add( this.lblSyncProcessComment );
            this.pnlPrcoNameDetailHeader.Controls.Add( this.lblProcessComment_Static );
            this.pnlPrcoNameDetailHeader.Controls.Add( this.lblProcessName_Static );
            this.pnlPrcoNameDetailHeader.Controls.Add( this.lblProcessName );
            this.pnlPrcoNameDetailHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPrcoNameDetailHeader.Location = new System.Drawing.Point( 0, 0 );
            this.pnlPrcoNameDetailHeader.Name = "pnlPrcoNameDetailHeader";
            this.pnlPrcoNameDetailHeader.Size = new System.Drawing.Size( 710, 12 );
            this.pnlPrcoNameDetailHeader.TabIndex = 11;
            this.pnlPrcoNameDetailHeader.Visible = false;
            // 
            // lblLastSync
            // 
            this.lblLastSync.AutoSize = true;
            this.lblLastSync.Location = new System.Drawing.Point( 76, 54 );
            this.lblLastSync.Name = "lblLastSync";
            this.lblLastSync.Size = new System.Drawing.Size( 31, 13 );
            this.lblLastSync.TabIndex = 13;
            this.lblLastSync.Text = "--------";
            // 
            // lblLastSync_Static
            // 
            this.lblLastSync_Static.AutoSize = true;
            this.lblLastSync_Static.Location = new System.Drawing.Point( 13, 54 );
            this.lblLastSync_Static.Name = "lblLastSync_Static";
            this.lblLastSync_Static.Size = new System.Drawing.Size( 57, 13 );
            this.lblLastSync_Static.TabIndex = 12;
            this.lblLastSync_Static.Text = "Last Sync:";
            // 
            // lblSyncProcessComment
            // 
            this.lblSyncProcessComment.AutoSize = true;
            this.lblSyncProcessComment.Location = new System.Drawing.Point( 75, 32 );
            this.lblSyncProcessComment.Name = "lblSyncProcessComment";
            this.lblSyncProcessComment.Size = new System.Drawing.Size( 13, 13 );
            this.lblSyncProcessComment.TabIndex = 11;
            this.lblSyncProcessComment.Text = "--";
            // 
            // lblProcessComment_Static
            // 
            this.lblProcessComment_Static.AutoSize = true;
            this.lblProcessComment_Static.Location = new System.Drawing.Point( 16, 32 );
            this.lblProcessComment_Static.Name = "lblProcessComment_Static";
            this.lblProcessComment_Static.Size = new System.Drawing.Size( 54, 13 );
            this.lblProcessComment_Static.TabIndex = 10;
            this.lblProcessComment_Static.Text = "Comment:";
            // 
            // lblProcessName_Static
            // 
            this.lblProcessName_Static.AutoSize = true;
            this.lblProcessName_Static.Location = new System.Drawing.Point( 31, 11 );
            this.lblProcessName_Static.Name = "lblProcessName_Static";
            this.lblProcessName_Static.Size = new System.Drawing.Size( 38, 13 );
            this.lblProcessName_Static.TabIndex = 0;
            this.lblProcessName_Static.Text = "Name:";
            // 
            // lblProcessName
            // 
            this.lblProcessName.AutoSize = true;
            this.lblProcessName.Location = new System.Drawing.Point( 75, 11 );
            this.lblProcessName.Name = "lblProcessName";
            this.lblProcessName.Size = new System.Drawing.Size( 16, 13 );
            this.lblProcessName.TabIndex = 9;
            this.lblProcessName.Text = "---";
            // 
            // imgListSourceDestTypes
            // 
            this.imgListSourceDestTypes.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imgListSourceDestTypes.ImageStream" ) ) );
            this.imgListSourceDestTypes.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListSourceDestTypes.Images.SetKeyName( 0, "DSN_Generic.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 1, "DSN_TP.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 2, "DSN_ODBC.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 3, "DSN_Excel.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 4, "textImage.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 5, "DSN_ODBC.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 6, "DSN_MotoRfid.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 7, "DSN_MotoRfid.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 8, "rfid.png" );
            this.imgListSourceDestTypes.Images.SetKeyName( 9, "DSN_SF.png" );
            // 
            // pnlTopToolbar
            // 
            this.pnlTopToolbar.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_1;
            this.pnlTopToolbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlTopToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopToolbar.Location = new System.Drawing.Point( 0, 0 );
            this.pnlTopToolbar.Name = "pnlTopToolbar";
            this.pnlTopToolbar.Size = new System.Drawing.Size( 710, 30 );
            this.pnlTopToolbar.TabIndex = 2;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "Enabled";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // MIROLIX_SyncProfile_Sync_Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 710, 323 );
            this.Controls.Add( this.splitSyncGrid_Status );
            this.Controls.Add( this.pnlTopToolbar );
            this.Name = "MIROLIX_SyncProfile_Sync_Viewer";
            this.Text = "MIROLIX_SyncProfile_SyncViewer";
            ( (System.ComponentModel.ISupportInitialize)( this.gridSyncProcs ) ).EndInit();
            this.contextMenuProcessGrid.ResumeLayout( false );
            this.splitSyncGrid_Status.Panel1.ResumeLayout( false );
            this.splitSyncGrid_Status.Panel2.ResumeLayout( false );
            this.splitSyncGrid_Status.ResumeLayout( false );
            this.pnlSyncToolbarLeft.ResumeLayout( false );
            this.splitSource_Dest_Detail.Panel1.ResumeLayout( false );
            this.splitSource_Dest_Detail.Panel2.ResumeLayout( false );
            this.splitSource_Dest_Detail.ResumeLayout( false );
            this.grpSourceDetail.ResumeLayout( false );
            this.grpSourceDetail.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.imgDSNSource_Icon ) ).EndInit();
            this.grpDestinationDetail.ResumeLayout( false );
            this.grpDestinationDetail.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.imgDSNDest_Icon ) ).EndInit();
            this.pnlPrcoNameDetailHeader.ResumeLayout( false );
            this.pnlPrcoNameDetailHeader.PerformLayout();
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.DataGridView gridSyncProcs;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colEnabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.Panel pnlTopToolbar;
        private System.Windows.Forms.SplitContainer splitSyncGrid_Status;
        private System.Windows.Forms.Label lblSourceDeleteAfterXfer_Static;
        private System.Windows.Forms.Label lblSourceDataSet_Static;
        private System.Windows.Forms.Label lblSourceDataSource_Static;
        private System.Windows.Forms.GroupBox grpSourceDetail;
        private System.Windows.Forms.SplitContainer splitSource_Dest_Detail;
        private System.Windows.Forms.Label lblSourceDetail_DAT;
        private System.Windows.Forms.Label lblSourceDetail_DataSet;
        private System.Windows.Forms.Label lblSourceDetail_DSN;
        private System.Windows.Forms.PictureBox imgDSNSource_Icon;
        private System.Windows.Forms.ContextMenuStrip contextMenuProcessGrid;
        private System.Windows.Forms.ToolStripMenuItem syncProcessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncAllToolStripMenuItem;
        private System.Windows.Forms.Button btnSyncAll;
        private System.Windows.Forms.ImageList imgListSourceDestTypes;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.GroupBox grpDestinationDetail;
        private System.Windows.Forms.PictureBox imgDSNDest_Icon;
        private System.Windows.Forms.Label lblDestDetail_PostType;
        private System.Windows.Forms.Label lblDestDetail_DataSet;
        private System.Windows.Forms.Label lblDestDetail_DSN;
        private System.Windows.Forms.Label lblDestDataSource_Static;
        private System.Windows.Forms.Label lblDestDataSet_Static;
        private System.Windows.Forms.Label lblDestPostType_Static;
        private System.Windows.Forms.Panel pnlPrcoNameDetailHeader;
        private System.Windows.Forms.Label lblLastSync;
        private System.Windows.Forms.Label lblLastSync_Static;
        private System.Windows.Forms.Label lblSyncProcessComment;
        private System.Windows.Forms.Label lblProcessComment_Static;
        private System.Windows.Forms.Label lblProcessName_Static;
        private System.Windows.Forms.Label lblProcessName;
        private System.Windows.Forms.Button btnSyncSelected;
        private System.Windows.Forms.Panel pnlSyncToolbarLeft;
        private System.Windows.Forms.Panel pnlToolboxDivider;
        private System.Windows.Forms.Label lblSyncLabel;
        private System.Windows.Forms.Button btnStartAll;
        private System.Windows.Forms.Button btnStopAll;
    }
}
