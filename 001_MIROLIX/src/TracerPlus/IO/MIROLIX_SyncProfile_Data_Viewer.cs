/*
 * Shows sync processes in a grid with Enabled and Name columns. The grid sits in the top pane of a
 * horizontal split, below a toolbar strip. The bottom pane hosts a separate form that the caller
 * supplies through setSyncProcDataViewer.
 */
using System;
using System.Collections.Generic;
using System.Collections; using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;

namespace MIROLIX.TracerPlus.IO
{
    public class MIROLIX_SyncProfile_Data_Viewer : Form
    {
        private MIROLIX_SyncProfile_Data_Controller m_pController;
        public MIROLIX_SyncProfile_Data_Controller Controller
        {
            get { return m_pController; }
            set { m_pController = value; }
        }

        private IContainer components;
        private DataGridView gridSyncProcs;
        private DataGridViewCheckBoxColumn colEnabled;
        private DataGridViewTextBoxColumn colName;
        private Panel pnlTopToolbar;
        private SplitContainer splitSyncGrid_Status;
        private ContextMenuStrip contextMenuProcessGrid;
        private ToolStripMenuItem syncProcessToolStripMenuItem;
        private ToolStripMenuItem syncAllToolStripMenuItem;

        /// <summary>
        /// The controller is stored before InitializeComponent and _initForm run, so _initForm can
        /// read it through Controller.
        /// </summary>
        public MIROLIX_SyncProfile_Data_Viewer(MIROLIX_SyncProfile_Data_Controller pController)
        {
            m_pController = pController;
            InitializeComponent();
            _initForm();
        }

        private void _initForm()
        {
            if (Controller == null)
                return;

        }

        /// <summary>
        /// Embeds the given form as a borderless child that fills the split's lower pane; a null
        /// form is ignored. TopLevel is cleared before Parent is set because a top-level form
        /// cannot be placed inside another control.
        /// </summary>
        public void setSyncProcDataViewer(Form pFormToSet)
        {
            if (pFormToSet == null)
                return;

            // I don't want a form to have control over my app, so I do this to it
            pFormToSet.TopLevel = false;
            pFormToSet.FormBorderStyle = FormBorderStyle.None;
            pFormToSet.Dock = DockStyle.Fill;
            pFormToSet.Parent = this.splitSyncGrid_Status.Panel2;
            pFormToSet.Show();
            // Forms embedded earlier stay in the same pane, underneath this one.
            pFormToSet.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// FixedPanel.Panel1 keeps the grid pane at 142 pixels when the window is resized, so any
        /// extra height goes to the hosted form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.gridSyncProcs = new DataGridView();
            this.colEnabled = new DataGridViewCheckBoxColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.contextMenuProcessGrid = new ContextMenuStrip(this.components);
            this.syncProcessToolStripMenuItem = new ToolStripMenuItem();
            this.syncAllToolStripMenuItem = new ToolStripMenuItem();
            this.splitSyncGrid_Status = new SplitContainer();
            this.pnlTopToolbar = new Panel();
            ((ISupportInitialize)(this.gridSyncProcs)).BeginInit();
            this.contextMenuProcessGrid.SuspendLayout();
            this.splitSyncGrid_Status.Panel1.SuspendLayout();
            this.splitSyncGrid_Status.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridSyncProcs
            // 
            this.gridSyncProcs.AllowUserToAddRows = false;
            this.gridSyncProcs.AllowUserToDeleteRows = false;
            this.gridSyncProcs.AllowUserToResizeRows = false;
            this.gridSyncProcs.BackgroundColor = Color.White;
            this.gridSyncProcs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSyncProcs.Columns.AddRange(new DataGridViewColumn[] {
                this.colEnabled,
                this.colName});
            this.gridSyncProcs.Dock = DockStyle.Fill;
            this.gridSyncProcs.Location = new Point(0, 0);
            this.gridSyncProcs.MultiSelect = false;
            this.gridSyncProcs.Name = "gridSyncProcs";
            this.gridSyncProcs.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.gridSyncProcs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridSyncProcs.Size = new Size(776, 142);
            this.gridSyncProcs.TabIndex = 0;
            // 
            // colEnabled
            // 
            this.colEnabled.HeaderText = "Enabled";
            this.colEnabled.Name = "colEnabled";
            // 
            // colName
            // 
            this.colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // contextMenuProcessGrid
            // 
            this.contextMenuProcessGrid.Items.AddRange(new ToolStripItem[] {
                this.syncProcessToolStripMenuItem,
                this.syncAllToolStripMenuItem});
            this.contextMenuProcessGrid.Name = "contextMenuProcessGrid";
            this.contextMenuProcessGrid.Size = new Size(143, 48);
            // 
            // syncProcessToolStripMenuItem
            // 
            this.syncProcessToolStripMenuItem.Name = "syncProcessToolStripMenuItem";
            this.syncProcessToolStripMenuItem.Size = new Size(142, 22);
            this.syncProcessToolStripMenuItem.Text = "Sync Process";
            // 
            // syncAllToolStripMenuItem
            // 
            this.syncAllToolStripMenuItem.Name = "syncAllToolStripMenuItem";
            this.syncAllToolStripMenuItem.Size = new Size(142, 22);
            this.syncAllToolStripMenuItem.Text = "Sync All";
            // 
            // splitSyncGrid_Status
            // 
            this.splitSyncGrid_Status.Dock = DockStyle.Fill;
            this.splitSyncGrid_Status.FixedPanel = FixedPanel.Panel1;
            this.splitSyncGrid_Status.Location = new Point(0, 30);
            this.splitSyncGrid_Status.Name = "splitSyncGrid_Status";
            this.splitSyncGrid_Status.Orientation = Orientation.Horizontal;
            this.splitSyncGrid_Status.Panel1.Controls.Add(this.gridSyncProcs);
            this.splitSyncGrid_Status.Size = new Size(776, 501);
            this.splitSyncGrid_Status.SplitterDistance = 142;
            this.splitSyncGrid_Status.TabIndex = 3;
            // 
            // pnlTopToolbar
            // 
            this.pnlTopToolbar.BackgroundImage = MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ToolbarFade_1;
            this.pnlTopToolbar.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlTopToolbar.Dock = DockStyle.Top;
            this.pnlTopToolbar.Location = new Point(0, 0);
            this.pnlTopToolbar.Name = "pnlTopToolbar";
            this.pnlTopToolbar.Size = new Size(776, 30);
            this.pnlTopToolbar.TabIndex = 2;
            // 
            // MIROLIX_SyncProfile_Data_Viewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(776, 531);
            this.Controls.Add(this.splitSyncGrid_Status);
            this.Controls.Add(this.pnlTopToolbar);
            this.Name = "MIROLIX_SyncProfile_Data_Viewer";
            this.Text = "Profile Data Viewer";
            ((ISupportInitialize)(this.gridSyncProcs)).EndInit();
            this.contextMenuProcessGrid.ResumeLayout(false);
            this.splitSyncGrid_Status.Panel1.ResumeLayout(false);
            this.splitSyncGrid_Status.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
