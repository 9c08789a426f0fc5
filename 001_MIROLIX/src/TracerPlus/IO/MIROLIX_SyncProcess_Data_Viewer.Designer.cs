namespace MIROLIX.TracerPlus.IO
{
    partial class MIROLIX_SyncProcess_Data_Viewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuProcessGrid;
        private System.Windows.Forms.ToolStripMenuItem syncProcessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncAllToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControlSyncProfileData;
        private System.Windows.Forms.TabPage tabSource;
        private System.Windows.Forms.TabPage tabDestination;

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
            // The sync process outlives this viewer, so it must not keep the viewer's handler.
            if (disposing && (m_pController != null))
            {
                m_pController.SyncProcess.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_handleSyncProcess_PropertyChanged);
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
            this.contextMenuProcessGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.syncProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlSyncProfileData = new System.Windows.Forms.TabControl();
            this.tabSource = new System.Windows.Forms.TabPage();
            this.tabDestination = new System.Windows.Forms.TabPage();
            this.contextMenuProcessGrid.SuspendLayout();
            this.tabControlSyncProfileData.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuProcessGrid
            // 
            this.contextMenuProcessGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.syncProcessToolStripMenuItem,
            this.syncAllToolStripMenuItem});
            this.contextMenuProcessGrid.Name = "contextMenuProcessGrid";
            this.contextMenuProcessGrid.Size = new System.Drawing.Size(143, 48);
            // 
            // syncProcessToolStripMenuItem
            // 
            this.syncProcessToolStripMenuItem.Name = "syncProcessToolStripMenuItem";
            this.syncProcessToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.syncProcessToolStripMenuItem.Text = "Sync Process";
            // 
            // syncAllToolStripMenuItem
            // 
            this.syncAllToolStripMenuItem.Name = "syncAllToolStripMenuItem";
            this.syncAllToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.syncAllToolStripMenuItem.Text = "Sync All";
            // 
            // tabControlSyncProfileData
            // 
            this.tabControlSyncProfileData.Controls.Add(this.tabSource);
            this.tabControlSyncProfileData.Controls.Add(this.tabDestination);
            this.tabControlSyncProfileData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlSyncProfileData.Location = new System.Drawing.Point(0, 0);
            this.tabControlSyncProfileData.Name = "tabControlSyncProfileData";
            this.tabControlSyncProfileData.SelectedIndex = 0;
            this.tabControlSyncProfileData.Size = new System.Drawing.Size(776, 531);
            this.tabControlSyncProfileData.TabIndex = 2;
            // 
            // tabSource
            // 
            this.tabSource.Location = new System.Drawing.Point(4, 22);
            this.tabSource.Name = "tabSource";
            this.tabSource.Padding = new System.Windows.Forms.Padding(3);
            this.tabSource.Size = new System.Drawing.Size(768, 505);
            this.tabSource.TabIndex = 0;
            this.tabSource.Text = "Source Data";
            this.tabSource.UseVisualStyleBackColor = true;
            // 
            // tabDestination
            // 
            this.tabDestination.Location = new System.Drawing.Point(4, 22);
            this.tabDestination.Name = "tabDestination";
            this.tabDestination.Padding = new System.Windows.Forms.Padding(3);
            this.tabDestination.Size = new System.Drawing.Size(768, 475);
            this.tabDestination.TabIndex = 1;
            this.tabDestination.Text = "Destination Data";
            this.tabDestination.UseVisualStyleBackColor = true;
            // 
            // MIROLIX_SyncProcess_Data_Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 531);
            this.Controls.Add(this.tabControlSyncProfileData);
            this.Name = "MIROLIX_SyncProcess_Data_Viewer";
            this.Text = "Process Data Viewer";
            this.contextMenuProcessGrid.ResumeLayout(false);
            this.tabControlSyncProfileData.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
