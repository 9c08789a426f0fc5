/*
 * Holds one sync process and lazily builds the two UI objects that work on it: a viewer wizard
 * form, which gets this controller as its Controller so it can reach the process, and a wizard
 * object. Each is created on first read and then reused for the life of the controller, so every
 * caller sees the same instances.
 */
using System.Windows.Forms;

using MIROLIX;
using MIROLIX.Data;
using MIROLIX.IO;
using MIROLIX.Helpers;


namespace MIROLIX.TracerPlus.IO
{
    public class MIROLIX_SyncProcess_TP_Wizard_Controller
    {

        #region -------------------------------- private fields ----------------------------------------

        MIROLIX_SyncProcess_TP m_pSyncProcess = null;

        Form m_pEditForm = null;

        MIROLIX_SyncProcess_TP_Wizard m_pWizard = null;

        #endregion

        #region -------------------------------- constructor(s) ----------------------------------------

        public MIROLIX_SyncProcess_TP_Wizard_Controller()
        {

        }

        /// <summary>
        /// Stores the given process through the SyncProcess setter; a null argument leaves the
        /// field null, as with the parameterless constructor.
        /// </summary>
        public MIROLIX_SyncProcess_TP_Wizard_Controller(MIROLIX_SyncProcess_TP pParentProcess)
        {
            SyncProcess = pParentProcess;
        }
        #endregion

        #region -------------------------------- public properties -------------------------------------

        public MIROLIX_SyncProcess_TP SyncProcess
        {
            get
            {
                return m_pSyncProcess;
            }
            set
            {
                if (value != m_pSyncProcess)
                {
                    m_pSyncProcess = value;
                }
            }
        }

        public Form EditForm
        {
            get
            {
                // Only a form made here is linked back to this controller; a form assigned through
                // the setter keeps whatever Controller it already had.
                if (m_pEditForm == null)
                {
                    m_pEditForm = new MIROLIX_SyncProcess_TP_ViewerWizard();
                    (m_pEditForm as MIROLIX_SyncProcess_TP_ViewerWizard).Controller = this;
                }
                return m_pEditForm;
            }
            set
            {
                if (value != m_pEditForm)
                {
                    m_pEditForm = value;
                }
            }
        }

        public MIROLIX_SyncProcess_TP_Wizard Wizard
        {
            get
            {
                if (m_pWizard == null)
                {
                    m_pWizard = new MIROLIX_SyncProcess_TP_Wizard();
                }
                return m_pWizard;
            }
        }
        #endregion
    }
}
