namespace MIROLIX.CS
{
    partial class frmReaderListStartStop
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
            this.gridReaderList = new System.Windows.Forms.DataGridView();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlTopToolbar = new System.Windows.Forms.Panel();
            this.btnStopSelectedReaders = new System.Windows.Forms.Button();
            this.btnStartSelectedReaders = new System.Windows.Forms.Button();
            this.btnStopReader = new System.Windows.Forms.Button();
            this.btnStartReader = new System.Windows.Forms.Button();
            this.pnlReaderOptions = new System.Windows.Forms.Panel();
            this.btnStopSel = new System.Windows.Forms.Button();
            this.btnStartSel = new System.Windows.Forms.Button();
            this.pnlSeperator = new System.Windows.Forms.Panel();
            this.btnStopAll = new System.Windows.Forms.Button();
            this.btnStartAll = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblStartHeader = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridReaderList)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.pnlReaderOptions.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridReaderList
            // 
            this.gridReaderList.AllowUserToAddRows = false;
            this.gridReaderList.AllowUserToDeleteRows = false;
            this.gridReaderList.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.gridReaderList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridReaderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridReaderList.Location = new System.Drawing.Point(0, 0);
            this.gridReaderList.Name = "gridReaderList";
            this.gridReaderList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridReaderList.Size = new System.Drawing.Size(723, 321);
            this.gridReaderList.TabIndex = 1;
            this.gridReaderList.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.grdReaderList_CellBeginEdit);
            this.gridReaderList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridReaderList_CellEndEdit);
            this.gridReaderList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridReaderList_DataError);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(10, 362);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(838, 10);
            this.pnlBottom.TabIndex = 7;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.pnlTopToolbar);
            this.pnlTop.Controls.Add(this.btnStopSelectedReaders);
            this.pnlTop.Controls.Add(this.btnStartSelectedReaders);
            this.pnlTop.Controls.Add(this.btnStopReader);
            this.pnlTop.Controls.Add(this.btnStartReader);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(10, 10);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(838, 31);
            this.pnlTop.TabIndex = 8;
            this.pnlTop.Visible = false;
            // 
            // pnlTopToolbar
            // 
            this.pnlTopToolbar.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_1;
            this.pnlTopToolbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlTopToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopToolbar.Location = new System.Drawing.Point(0, 0);
            this.pnlTopToolbar.Name = "pnlTopToolbar";
            this.pnlTopToolbar.Size = new System.Drawing.Size(838, 30);
            this.pnlTopToolbar.TabIndex = 6;
            // 
            // btnStopSelectedReaders
            // 
            this.btnStopSelectedReaders.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.tbbDeleteControl;
            this.btnStopSelectedReaders.Location = new System.Drawing.Point(283, 3);
            this.btnStopSelectedReaders.Name = "btnStopSelectedReaders";
            this.btnStopSelectedReaders.Size = new System.Drawing.Size(112, 25);
            this.btnStopSelectedReaders.TabIndex = 5;
            this.btnStopSelectedReaders.Text = "Stop Selected";
            this.btnStopSelectedReaders.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStopSelectedReaders.UseVisualStyleBackColor = true;
            this.btnStopSelectedReaders.Click += new System.EventHandler(this.btnStopSelectedReaders_Click);
            // 
            // btnStartSelectedReaders
            // 
            this.btnStartSelectedReaders.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.btnPlus;
            this.btnStartSelectedReaders.Location = new System.Drawing.Point(170, 3);
            this.btnStartSelectedReaders.Name = "btnStartSelectedReaders";
            this.btnStartSelectedReaders.Size = new System.Drawing.Size(107, 25);
            this.btnStartSelectedReaders.TabIndex = 4;
            this.btnStartSelectedReaders.Text = "Start Selected";
            this.btnStartSelectedReaders.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStartSelectedReaders.UseVisualStyleBackColor = true;
            this.btnStartSelectedReaders.Click += new System.EventHandler(this.btnStartSelectedReaders_Click);
            // 
            // btnStopReader
            // 
            this.btnStopReader.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.tbbDeleteControl;
            this.btnStopReader.Location = new System.Drawing.Point(89, 3);
            this.btnStopReader.Name = "btnStopReader";
            this.btnStopReader.Size = new System.Drawing.Size(75, 25);
            this.btnStopReader.TabIndex = 3;
            this.btnStopReader.Text = "Stop All";
            this.btnStopReader.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStopReader.UseVisualStyleBackColor = true;
            this.btnStopReader.Click += new System.EventHandler(this.btnStopAllReaders_Click);
            // 
            // btnStartReader
            // 
            this.btnStartReader.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.btnPlus;
            this.btnStartReader.Location = new System.Drawing.Point(8, 3);
            this.btnStartReader.Name = "btnStartReader";
            this.btnStartReader.Size = new System.Drawing.Size(75, 25);
            this.btnStartReader.TabIndex = 2;
            this.btnStartReader.Text = "Start All";
            this.btnStartReader.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStartReader.UseVisualStyleBackColor = true;
            this.btnStartReader.Click += new System.EventHandler(this.btnStartAllReaders_Click);
            // 
            // pnlReaderOptions
            // 
            this.pnlReaderOptions.BackColor = System.Drawing.SystemColors.Control;
            this.pnlReaderOptions.Controls.Add(this.btnStopSel);
            this.pnlReaderOptions.Controls.Add(this.btnStartSel);
            this.pnlReaderOptions.Controls.Add(this.pnlSeperator);
            this.pnlReaderOptions.Controls.Add(this.btnStopAll);
            this.pnlReaderOptions.Controls.Add(this.btnStartAll);
            this.pnlReaderOptions.Controls.Add(this.pnlHeader);
            this.pnlReaderOptions.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlReaderOptions.Location = new System.Drawing.Point(10, 41);
            this.pnlReaderOptions.Name = "pnlReaderOptions";
            this.pnlReaderOptions.Padding = new System.Windows.Forms.Padding(5);
            this.pnlReaderOptions.Size = new System.Drawing.Size(115, 321);
            this.pnlReaderOptions.TabIndex = 9;
            // 
            // btnStopSel
            // 
            this.btnStopSel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            this.btnStopSel.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_2;
            this.btnStopSel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnStopSel.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStopSel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(94)))), ((int)(((byte)(111)))));
            this.btnStopSel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStopSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStopSel.ForeColor = System.Drawing.Color.Black;
            this.btnStopSel.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Stop;
            this.btnStopSel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopSel.Location = new System.Drawing.Point(5, 129);
            this.btnStopSel.Name = "btnStopSel";
            this.btnStopSel.Size = new System.Drawing.Size(105, 30);
            this.btnStopSel.TabIndex = 9;
            this.btnStopSel.Text = "Stop Selected";
            this.btnStopSel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopSel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStopSel.UseVisualStyleBackColor = false;
            this.btnStopSel.Click += new System.EventHandler(this.btnStopSelectedReaders_Click);
            // 
            // btnStartSel
            // 
            this.btnStartSel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            this.btnStartSel.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_2;
            this.btnStartSel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnStartSel.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStartSel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(94)))), ((int)(((byte)(111)))));
            this.btnStartSel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartSel.ForeColor = System.Drawing.Color.Black;
            this.btnStartSel.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Start;
            this.btnStartSel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartSel.Location = new System.Drawing.Point(5, 99);
            this.btnStartSel.Name = "btnStartSel";
            this.btnStartSel.Size = new System.Drawing.Size(105, 30);
            this.btnStartSel.TabIndex = 8;
            this.btnStartSel.Text = "Start Selected";
            this.btnStartSel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartSel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStartSel.UseVisualStyleBackColor = false;
            this.btnStartSel.Click += new System.EventHandler(this.btnStartSelectedReaders_Click);
            // 
            // pnlSeperator
            // 
            this.pnlSeperator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSeperator.Location = new System.Drawing.Point(5, 91);
            this.pnlSeperator.Name = "pnlSeperator";
            this.pnlSeperator.Size = new System.Drawing.Size(105, 8);
            this.pnlSeperator.TabIndex = 7;
            // 
            // btnStopAll
            // 
            this.btnStopAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            this.btnStopAll.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_2;
            this.btnStopAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnStopAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStopAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(94)))), ((int)(((byte)(111)))));
            this.btnStopAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStopAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStopAll.ForeColor = System.Drawing.Color.Black;
            this.btnStopAll.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Stop;
            this.btnStopAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopAll.Location = new System.Drawing.Point(5, 61);
            this.btnStopAll.Name = "btnStopAll";
            this.btnStopAll.Size = new System.Drawing.Size(105, 30);
            this.btnStopAll.TabIndex = 6;
            this.btnStopAll.Text = "Stop All";
            this.btnStopAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStopAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStopAll.UseVisualStyleBackColor = false;
            this.btnStopAll.Click += new System.EventHandler(this.btnStopAllReaders_Click);
            // 
            // btnStartAll
            // 
            this.btnStartAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            this.btnStartAll.BackgroundImage = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_2;
            this.btnStartAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnStartAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStartAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(94)))), ((int)(((byte)(111)))));
            this.btnStartAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartAll.ForeColor = System.Drawing.Color.Black;
            this.btnStartAll.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.Start;
            this.btnStartAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartAll.Location = new System.Drawing.Point(5, 31);
            this.btnStartAll.Name = "btnStartAll";
            this.btnStartAll.Size = new System.Drawing.Size(105, 30);
            this.btnStartAll.TabIndex = 5;
            this.btnStartAll.Text = "Start All";
            this.btnStartAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStartAll.UseVisualStyleBackColor = false;
            this.btnStartAll.Click += new System.EventHandler(this.btnStartAllReaders_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblStartHeader);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(5, 5);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(105, 26);
            this.pnlHeader.TabIndex = 10;
            // 
            // lblStartHeader
            // 
            this.lblStartHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStartHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartHeader.Location = new System.Drawing.Point(0, 0);
            this.lblStartHeader.Name = "lblStartHeader";
            this.lblStartHeader.Size = new System.Drawing.Size(105, 26);
            this.lblStartHeader.TabIndex = 0;
            this.lblStartHeader.Text = "Start/Stop";
            this.lblStartHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.gridReaderList);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(125, 41);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(723, 321);
            this.pnlMain.TabIndex = 10;
            // 
            // frmReaderListStartStop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(858, 382);
            this.ControlBox = false;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlReaderOptions);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReaderListStartStop";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fixed RFID Readers";
            this.Shown += new System.EventHandler(this.frmReaderList_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.gridReaderList)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlReaderOptions.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BindingList<MIROLIX.Device.Rfid.MIROLIX_Device_Rfid> m_aReaderList;
        private MIROLIX.TracerPlus.IO.MIROLIX_SyncProfileMgr_TP m_pProfMgr;
        private System.Windows.Forms.BindingSource m_bsCurrentReader;

        public System.ComponentModel.BindingList<MIROLIX.Device.Rfid.MIROLIX_Device_Rfid> ReaderList
        {
            get { return m_aReaderList; }
            set
            {
                m_aReaderList = value;
                this.bindReaderList();
            }
        }

        public MIROLIX.TracerPlus.IO.MIROLIX_SyncProfileMgr_TP ProfileMgr
        {
            get { return m_pProfMgr; }
            set { m_pProfMgr = value; }
        }

        public System.Windows.Forms.BindingSource CurrentReader
        {
            get
            {
                if (m_bsCurrentReader == null)
                {
                    m_bsCurrentReader = new System.Windows.Forms.BindingSource();
                    m_bsCurrentReader.DataSource = this.ReaderList;

                    m_bsCurrentReader.CurrentChanged -= new System.EventHandler(this._handleReaderBindSourceCurrentChanged);
                    m_bsCurrentReader.CurrentChanged += new System.EventHandler(this._handleReaderBindSourceCurrentChanged);
                }
                return m_bsCurrentReader;
            }
        }

        /// <summary>
        /// Select a reader by reference.
        /// </summary>
        public MIROLIX.Device.Rfid.MIROLIX_Device_Rfid Reader
        {
            get { return this.CurrentReader.Current as MIROLIX.Device.Rfid.MIROLIX_Device_Rfid; }
            set
            {
                if (value != this.CurrentReader.Current as MIROLIX.Device.Rfid.MIROLIX_Device_Rfid)
                {
                    int iPos = this.CurrentReader.IndexOf(value);
                    this.CurrentReader.Position = iPos;
                }
            }
        }

        private System.Windows.Forms.DataGridView gridReaderList;
        private System.Windows.Forms.Button btnStartReader;
        private System.Windows.Forms.Button btnStopReader;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlReaderOptions;
        private System.Windows.Forms.Button btnStopSelectedReaders;
        private System.Windows.Forms.Button btnStartSelectedReaders;
        private System.Windows.Forms.Button btnStartAll;
        private System.Windows.Forms.Button btnStopAll;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnStopSel;
        private System.Windows.Forms.Button btnStartSel;
        private System.Windows.Forms.Panel pnlSeperator;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblStartHeader;
        private System.Windows.Forms.Panel pnlTopToolbar;
    }
}
