/*
 * Hosts two embedded monitoring views in tabs. One is the sync manager's viewer, obtained from the
 * controller passed in. The other is a socket server viewer, from a controller this form creates
 * for the passed socket server. The constructor only stores the references, and both viewers are
 * built and docked when the form loads. On closing, the form closes each controller's EditForm and
 * clears it, handling the socket server one only if its controller was created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MIROLIX.TracerPlus.IO;

namespace MIROLIX.TPConnect.ManagementStudio
{
    public class frmActivityMonitor : System.Windows.Forms.Form
	{
        //--------------------------------
        // PRIVATE FIELDS
        //--------------------------------
        MIROLIX_SyncMgr_TPC_Controller  m_pSyncController = null;
        /// <summary>
        /// Created in the Load handler, so it stays null before Load and after a load failure that
        /// happens before its creation. The closing handler checks for that.
        /// </summary>
        TPConnect_SyncServer.MIROLIX_SocketServer_TPC_Controller    m_pSocketServerController = null;
        /// <summary>
        /// Supplied by the constructor and only handed to the socket server controller during Load.
        /// </summary>
        TPConnect_SyncServer.MIROLIX_SocketServer_TPC               m_pSocketServer = null;

        #region "=====[ VS - Designer ]==============================================================================="
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabActivityMonitor;
        private System.Windows.Forms.TabPage tabSyncActivity;
        private System.Windows.Forms.TabPage tabServer;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.PictureBox imgActivityMonitor;
        private System.Windows.Forms.Label lblActivityHeader_Static;
        private System.Windows.Forms.Panel pnlHeader;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header and footer dock to top and bottom. The tab control is added to Controls
        /// first, so it is docked last and fills the space left between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabActivityMonitor = new System.Windows.Forms.TabControl();
            this.tabSyncActivity = new System.Windows.Forms.TabPage();
            this.tabServer = new System.Windows.Forms.TabPage();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.imgActivityMonitor = new System.Windows.Forms.PictureBox();
            this.lblActivityHeader_Static = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.tabActivityMonitor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgActivityMonitor)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabActivityMonitor
            // 
            this.tabActivityMonitor.Controls.Add(this.tabSyncActivity);
            this.tabActivityMonitor.Controls.Add(this.tabServer);
            this.tabActivityMonitor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabActivityMonitor.Location = new System.Drawing.Point(0, 32);
            this.tabActivityMonitor.Name = "tabActivityMonitor";
            this.tabActivityMonitor.SelectedIndex = 0;
            this.tabActivityMonitor.Size = new System.Drawing.Size(670, 375);
            this.tabActivityMonitor.TabIndex = 3;
            // 
            // tabSyncActivity
            // 
            this.tabSyncActivity.Location = new System.Drawing.Point(4, 22);
            this.tabSyncActivity.Name = "tabSyncActivity";
            this.tabSyncActivity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.tabSyncActivity.Size = new System.Drawing.Size(662, 349);
            this.tabSyncActivity.TabIndex = 0;
            this.tabSyncActivity.Text = "Sync Activity";
            this.tabSyncActivity.UseVisualStyleBackColor = true;
            // 
            // tabServer
            // 
            this.tabServer.Location = new System.Drawing.Point(4, 22);
            this.tabServer.Name = "tabServer";
            this.tabServer.Padding = new System.Windows.Forms.Padding(3);
            this.tabServer.Size = new System.Drawing.Size(662, 349);
            this.tabServer.TabIndex = 1;
            this.tabServer.Text = "Server Status";
            this.tabServer.UseVisualStyleBackColor = true;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.Transparent;
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 407);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(670, 10);
            this.pnlFooter.TabIndex = 2;
            this.pnlFooter.Visible = false;
            // 
            // imgActivityMonitor
            // 
            this.imgActivityMonitor.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.ActivityMonitor;
            this.imgActivityMonitor.Location = new System.Drawing.Point(3, 1);
            this.imgActivityMonitor.Name = "imgActivityMonitor";
            this.imgActivityMonitor.Size = new System.Drawing.Size(36, 32);
            this.imgActivityMonitor.TabIndex = 0;
            this.imgActivityMonitor.TabStop = false;
            // 
            // lblActivityHeader_Static
            // 
            this.lblActivityHeader_Static.AutoSize = true;
            this.lblActivityHeader_Static.ForeColor = System.Drawing.Color.White;
            this.lblActivityHeader_Static.Location = new System.Drawing.Point(45, 11);
            this.lblActivityHeader_Static.Name = "lblActivityHeader_Static";
            this.lblActivityHeader_Static.Size = new System.Drawing.Size(79, 13);
            this.lblActivityHeader_Static.TabIndex = 1;
            this.lblActivityHeader_Static.Text = "Activity Monitor";
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeader.Controls.Add(this.lblActivityHeader_Static);
            this.pnlHeader.Controls.Add(this.imgActivityMonitor);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(670, 32);
            this.pnlHeader.TabIndex = 1;
            // 
            // frmActivityMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(201, 219, 229);
            this.ClientSize = new System.Drawing.Size(670, 417);
            this.Controls.Add(this.tabActivityMonitor);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            this.Name = "frmActivityMonitor";
            this.Text = "MIROLIX_SocketServer_TPC_Viewer";
            this.Load += new System.EventHandler(this.frmActivityMonitor_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmActivityMonitor_FormClosing);
            this.tabActivityMonitor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgActivityMonitor)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
        #region Construction
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pSyncMgrController">MIROLIX_SyncMgr_TPC_Controller</param>
        /// <param name="pSocketServer">MIROLIX_SocketServer_TPC</param>
        public frmActivityMonitor( MIROLIX_SyncMgr_TPC_Controller pSyncMgrController, TPConnect_SyncServer.MIROLIX_SocketServer_TPC pSocketServer) 
        {
            // Only references are stored here. No viewer is created until Load, so the controller
            // and server must be usable by then.
            InitializeComponent();
            m_pSyncController = pSyncMgrController;
            m_pSocketServer = pSocketServer;

        }

        #endregion
        #region Methods
        private void frmActivityMonitor_Load(object sender, System.EventArgs e)
        {
            // A failure is shown. A failure with the sync viewer also leaves the server tab empty
            // and the socket server controller unset.
            try 
            {
                // Each viewer is cast to Control, made a child of its tab page and docked to fill
                // it before being shown.
                MIROLIX_SyncMgr_TPC_Viewer pSyncViewer = m_pSyncController.getEmbeddableEditForm();
                ((Control)pSyncViewer).Parent = tabSyncActivity;
                ((Control)pSyncViewer).Dock = DockStyle.Fill;
                ((Control)pSyncViewer).Show();


                // Mod 2013/08/30 - Added support for embedded Server Controller
                m_pSocketServerController = new TPConnect_SyncServer.MIROLIX_SocketServer_TPC_Controller();
                // The server is attached before the viewer is requested, so the controller already
                // holds it when its edit form is built.
                m_pSocketServerController.SocketServer = m_pSocketServer;
                TPConnect_SyncServer.MIROLIX_SocketServer_TPC_Viewer pSocketServerViewer = m_pSocketServerController.getEmbbedableEditForm();
                pSocketServerViewer.Parent = tabServer;
                pSocketServerViewer.Dock = DockStyle.Fill;

                
                pSocketServerViewer.Show();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error showing the activity:\r\n" + ex.Message);
            }

        }

        private void frmActivityMonitor_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            ((Form)m_pSyncController.EditForm).Close();
            m_pSyncController.EditForm = null;

            if (m_pSocketServerController != null)
            {
                m_pSocketServerController.EditForm.Close();
                m_pSocketServerController.EditForm = null;
            }
        }
        #endregion
	}
}
