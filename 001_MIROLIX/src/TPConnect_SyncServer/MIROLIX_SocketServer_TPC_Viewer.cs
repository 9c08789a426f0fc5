/*
 * Shows a socket server's running statistics in five value labels, whose data bindings are set up
 * by the controller, and keeps those labels current. Assigning Controller subscribes to the
 * PropertyChanged event of the status object of the controller's server, dropping any earlier
 * subscription. Each change then re-reads the bindings of the labels that are bound to the changed
 * property. Dispose unsubscribes, so a status object that outlives the window no longer calls into
 * it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using MIROLIX.Net;

namespace TPConnect_SyncServer
{
    /// <summary>
    /// The sync server's live statistics: running since, bytes in and out, messages processed and
    /// clients connected. Its controller (MIROLIX_SocketServer_TPC_Controller) binds the value
    /// labels to the server's status by their names.
    /// </summary>
    public class MIROLIX_SocketServer_TPC_Viewer : System.Windows.Forms.Form
    {
        #region Private Fields
        private MIROLIX_SocketServer_TPC_Controller m_pController = null;
        /// <summary>
        /// The status currently subscribed to, kept so the handler can later be removed from the
        /// same object.
        /// </summary>
        private MIROLIX_SocketServer_Status m_pServerStatus = null;
        #endregion

        #region "=====[ VS - Designer ]==============================================================================="
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblRunningSince_Static;
        private System.Windows.Forms.Label lblRunningSince;
        private System.Windows.Forms.Label lblBytesIn_Static;
        private System.Windows.Forms.Label lblBytesIn;
        private System.Windows.Forms.Label lblBytesOut_Static;
        private System.Windows.Forms.Label lblBytesOut;
        private System.Windows.Forms.Label lblMessagesProcessed_Static;
        private System.Windows.Forms.Label lblMessagesProcessed;
        private System.Windows.Forms.Label lblClientCount_Static;
        private System.Windows.Forms.Label lblClientCount;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Passing null unsubscribes, so the status object stops calling this disposed
                // form.
                _watchServerStatus(null);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblRunningSince_Static = new System.Windows.Forms.Label();
            this.lblRunningSince = new System.Windows.Forms.Label();
            this.lblBytesIn_Static = new System.Windows.Forms.Label();
            this.lblBytesIn = new System.Windows.Forms.Label();
            this.lblBytesOut_Static = new System.Windows.Forms.Label();
            this.lblBytesOut = new System.Windows.Forms.Label();
            this.lblMessagesProcessed_Static = new System.Windows.Forms.Label();
            this.lblMessagesProcessed = new System.Windows.Forms.Label();
            this.lblClientCount_Static = new System.Windows.Forms.Label();
            this.lblClientCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblRunningSince_Static
            // 
            this.lblRunningSince_Static.AutoSize = true;
            this.lblRunningSince_Static.Location = new System.Drawing.Point(12, 12);
            this.lblRunningSince_Static.Name = "lblRunningSince_Static";
            this.lblRunningSince_Static.Size = new System.Drawing.Size(120, 13);
            this.lblRunningSince_Static.TabIndex = 0;
            this.lblRunningSince_Static.Text = "Running Since:";
            // 
            // lblRunningSince
            // 
            this.lblRunningSince.AutoSize = true;
            this.lblRunningSince.Location = new System.Drawing.Point(140, 12);
            this.lblRunningSince.Name = "lblRunningSince";
            this.lblRunningSince.Size = new System.Drawing.Size(10, 13);
            this.lblRunningSince.TabIndex = 1;
            this.lblRunningSince.Text = "-";
            // 
            // lblBytesIn_Static
            // 
            this.lblBytesIn_Static.AutoSize = true;
            this.lblBytesIn_Static.Location = new System.Drawing.Point(12, 36);
            this.lblBytesIn_Static.Name = "lblBytesIn_Static";
            this.lblBytesIn_Static.Size = new System.Drawing.Size(120, 13);
            this.lblBytesIn_Static.TabIndex = 2;
            this.lblBytesIn_Static.Text = "Bytes In:";
            // 
            // lblBytesIn
            // 
            this.lblBytesIn.AutoSize = true;
            this.lblBytesIn.Location = new System.Drawing.Point(140, 36);
            this.lblBytesIn.Name = "lblBytesIn";
            this.lblBytesIn.Size = new System.Drawing.Size(10, 13);
            this.lblBytesIn.TabIndex = 3;
            this.lblBytesIn.Text = "-";
            // 
            // lblBytesOut_Static
            // 
            this.lblBytesOut_Static.AutoSize = true;
            this.lblBytesOut_Static.Location = new System.Drawing.Point(12, 60);
            this.lblBytesOut_Static.Name = "lblBytesOut_Static";
            this.lblBytesOut_Static.Size = new System.Drawing.Size(120, 13);
            this.lblBytesOut_Static.TabIndex = 4;
            this.lblBytesOut_Static.Text = "Bytes Out:";
            // 
            // lblBytesOut
            // 
            this.lblBytesOut.AutoSize = true;
            this.lblBytesOut.Location = new System.Drawing.Point(140, 60);
            this.lblBytesOut.Name = "lblBytesOut";
            this.lblBytesOut.Size = new System.Drawing.Size(10, 13);
            this.lblBytesOut.TabIndex = 5;
            this.lblBytesOut.Text = "-";
            // 
            // lblMessagesProcessed_Static
            // 
            this.lblMessagesProcessed_Static.AutoSize = true;
            this.lblMessagesProcessed_Static.Location = new System.Drawing.Point(12, 84);
            this.lblMessagesProcessed_Static.Name = "lblMessagesProcessed_Static";
            this.lblMessagesProcessed_Static.Size = new System.Drawing.Size(120, 13);
            this.lblMessagesProcessed_Static.TabIndex = 6;
            this.lblMessagesProcessed_Static.Text = "Messages Processed:";
            // 
            // lblMessagesProcessed
            // 
            this.lblMessagesProcessed.AutoSize = true;
            this.lblMessagesProcessed.Location = new System.Drawing.Point(140, 84);
            this.lblMessagesProcessed.Name = "lblMessagesProcessed";
            this.lblMessagesProcessed.Size = new System.Drawing.Size(10, 13);
            this.lblMessagesProcessed.TabIndex = 7;
            this.lblMessagesProcessed.Text = "-";
            // 
            // lblClientCount_Static
            // 
            this.lblClientCount_Static.AutoSize = true;
            this.lblClientCount_Static.Location = new System.Drawing.Point(12, 108);
            this.lblClientCount_Static.Name = "lblClientCount_Static";
            this.lblClientCount_Static.Size = new System.Drawing.Size(120, 13);
            this.lblClientCount_Static.TabIndex = 8;
            this.lblClientCount_Static.Text = "Clients Connected:";
            // 
            // lblClientCount
            // 
            this.lblClientCount.AutoSize = true;
            this.lblClientCount.Location = new System.Drawing.Point(140, 108);
            this.lblClientCount.Name = "lblClientCount";
            this.lblClientCount.Size = new System.Drawing.Size(10, 13);
            this.lblClientCount.TabIndex = 9;
            this.lblClientCount.Text = "-";
            // 
            // MIROLIX_SocketServer_TPC_Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 140);
            this.Controls.Add(this.lblRunningSince_Static);
            this.Controls.Add(this.lblRunningSince);
            this.Controls.Add(this.lblBytesIn_Static);
            this.Controls.Add(this.lblBytesIn);
            this.Controls.Add(this.lblBytesOut_Static);
            this.Controls.Add(this.lblBytesOut);
            this.Controls.Add(this.lblMessagesProcessed_Static);
            this.Controls.Add(this.lblMessagesProcessed);
            this.Controls.Add(this.lblClientCount_Static);
            this.Controls.Add(this.lblClientCount);
            this.Name = "MIROLIX_SocketServer_TPC_Viewer";
            this.Text = "Server Activity";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Construction
        public MIROLIX_SocketServer_TPC_Viewer()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The controller binds the labels; the viewer follows the status of its server.
        /// </summary>
        public MIROLIX_SocketServer_TPC_Controller Controller
        {
            get { return m_pController; }
            set
            {
                m_pController = value;
                // Setting null, or a controller without a server, only unsubscribes.
                _watchServerStatus((m_pController != null && m_pController.SocketServer != null) ? m_pController.SocketServer.ServerStatus : null);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Mono's simple bindings do not listen to INotifyPropertyChanged (only to "...Changed"
        /// events), so each change of the status re-reads the bound labels.
        /// </summary>
        private void _watchServerStatus(MIROLIX_SocketServer_Status pServerStatus)
        {
            if (m_pServerStatus != null)
            {
                // Removed before the new one is added, so assigning the same status again never
                // leaves two subscriptions.
                m_pServerStatus.PropertyChanged -= new PropertyChangedEventHandler(_handleServerStatusChanged);
            }
            m_pServerStatus = pServerStatus;
            if (m_pServerStatus != null)
            {
                m_pServerStatus.PropertyChanged += new PropertyChangedEventHandler(_handleServerStatusChanged);
            }
        }

        private void _handleServerStatusChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes arriving off this form's thread, or after disposal, are dropped rather than
            // marshalled, so a label is refreshed only when the change comes on the form's own
            // thread.
            if (IsDisposed || InvokeRequired)
            {
                return;
            }
            foreach (Control pLabel in new Control[] { lblRunningSince, lblBytesIn, lblBytesOut, lblMessagesProcessed, lblClientCount })
            {
                foreach (Binding pBinding in pLabel.DataBindings)
                {
                    // Matched by exact name, so a binding whose member differs from the property's
                    // name is never refreshed.
                    if (pBinding.BindingMemberInfo.BindingMember == e.PropertyName)
                    {
                        // ReadValue pulls the current value from the data source into the bound
                        // label property.
                        pBinding.ReadValue();
                    }
                }
            }
        }
        #endregion
    }
}
