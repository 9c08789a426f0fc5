/*
 * Lays out an empty window titled Sync Profile Rules, with a grid filling the space between a
 * 38-pixel header panel at the top and a 134-pixel panel at the bottom. Nothing here loads any
 * rows.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using Microsoft.Win32;
using MIROLIX.TracerPlus.IO;
using MIROLIX.Helpers; using MIROLIX.Device.Rfid; using MIROLIX.Helpers;using System.Data.SqlClient;
using CS.OEM; using MIROLIX.Helpers;

namespace MIROLIX.TPConnect.ManagementStudio
{
    public class MIROLIX_SyncProfile_Rules_Viewer : Form
    {
        private IContainer components;
        private DataGridView gridProfileRules;
        private Panel pnlTopHeader;
        private Panel pnlBottomRules;

        public MIROLIX_SyncProfile_Rules_Viewer()
        {
            InitializeComponent();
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
        /// The grid is added first and the header last. Docking is resolved from the last-added
        /// control, so both panels claim their edges before the Fill grid gets the remaining height
        /// (412 - 38 - 134 = 240).
        /// </summary>
        private void InitializeComponent()
        {
            this.gridProfileRules = new DataGridView();
            this.pnlTopHeader = new Panel();
            this.pnlBottomRules = new Panel();
            ((ISupportInitialize)(this.gridProfileRules)).BeginInit();
            this.SuspendLayout();
            // 
            // gridProfileRules
            // 
            this.gridProfileRules.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridProfileRules.Dock = DockStyle.Fill;
            this.gridProfileRules.Location = new Point(0, 38);
            this.gridProfileRules.Name = "gridProfileRules";
            this.gridProfileRules.Size = new Size(641, 240);
            this.gridProfileRules.TabIndex = 0;
            // 
            // pnlTopHeader
            // 
            this.pnlTopHeader.Dock = DockStyle.Top;
            this.pnlTopHeader.Location = new Point(0, 0);
            this.pnlTopHeader.Name = "pnlTopHeader";
            this.pnlTopHeader.Size = new Size(641, 38);
            this.pnlTopHeader.TabIndex = 1;
            // 
            // pnlBottomRules
            // 
            this.pnlBottomRules.Dock = DockStyle.Bottom;
            this.pnlBottomRules.Location = new Point(0, 278);
            this.pnlBottomRules.Name = "pnlBottomRules";
            this.pnlBottomRules.Size = new Size(641, 134);
            this.pnlBottomRules.TabIndex = 2;
            // 
            // MIROLIX_SyncProfile_Rules_Viewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(641, 412);
            this.Controls.Add(this.gridProfileRules);
            this.Controls.Add(this.pnlBottomRules);
            this.Controls.Add(this.pnlTopHeader);
            this.Name = "MIROLIX_SyncProfile_Rules_Viewer";
            this.Text = "Sync Profile Rules";
            ((ISupportInitialize)(this.gridProfileRules)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
