/*
 * Sets a fixed client size, name and title for the sync process wizard window and only stores the
 * controller it is given; nothing here reads it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// The window of the sync process wizard.
    /// </summary>
    public class MIROLIX_SyncProcess_TP_ViewerWizard : Form
    {
        private MIROLIX_SyncProcess_TP_Wizard_Controller m_pController;

        public MIROLIX_SyncProcess_TP_ViewerWizard()
        {
            this.ClientSize = new Size(520, 380);
            this.Name = "MIROLIX_SyncProcess_TP_ViewerWizard";
            this.Text = "Sync Process Wizard";
        }

        /// <summary>
        /// Stays null until assigned.
        /// </summary>
        public MIROLIX_SyncProcess_TP_Wizard_Controller Controller
        {
            get { return m_pController; }
            set { m_pController = value; }
        }
    }
}
