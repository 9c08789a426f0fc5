/*
 * Shows the licence state and stores a registration code in the application's licence manager.
 * MIROLIXApplication must be set before initForm or any click, because initForm and both handlers
 * read m_pApplication.LicenseMgr with no null check. The status label takes the first state that
 * matches, in this order: licensed, trial (expired or not), code entered, nothing. Register stores
 * the trimmed code, then reads the state back rather than setting it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MIROLIX.TPConnect.ManagementStudio
{
    /// <summary>
    /// Registration (Tools ▸ Registration, and the trial reminder): shows the licence state and
    /// takes a registration code into the licence manager, which keeps it. No code is accepted,
    /// since the rule that validates one is not in the sources, so the state stays unregistered.
    /// </summary>
    public class frmRegistration : Form
    {
        #region Private Fields
        /// <summary>
        /// Set by the caller before initForm; it is read with no null check.
        /// </summary>
        private MIROLIX_Application_TPC m_pApplication = null;
        private Label lblStatus_Static;
        private Label lblStatus;
        private Label lblCode_Static;
        private TextBox txtRegistrationCode;
        private Button btnRegister;
        private Button btnClose;
        #endregion

        #region Constructor
        public frmRegistration()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        public MIROLIX_Application_TPC MIROLIXApplication
        {
            get { return m_pApplication; }
            set { m_pApplication = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Fills the form from the application's licence manager. Both callers ask for mode 1, the
        /// registration page, the only one there is.
        /// </summary>
        public void initForm(int nMode)
        {
            // Shows the stored code, so reopening the form shows what was entered before.
            txtRegistrationCode.Text = m_pApplication.LicenseMgr.RegistrationCode;
            _showLicenceState();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The code goes to the licence manager, which keeps it (the settings save writes it to the
        /// registration file); the state shown is read back, so it stays unregistered.
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            // Trimming keeps spaces around a pasted code out of the stored value. An all-blank
            // entry becomes empty, and the status then shows the last state, if the manager keeps
            // it as given.
            m_pApplication.LicenseMgr.RegistrationCode = txtRegistrationCode.Text.Trim();
            _showLicenceState();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Private Methods
        private void _showLicenceState()
        {
            MIROLIX_LicenseMgr_TPConnect pLicence = m_pApplication.LicenseMgr;
            // The order decides the text. For example, with trial mode on and a code entered, the
            // label reads "Trial." rather than the not-accepted message.
            if (pLicence.Licensed_TPConnect)
            {
                lblStatus.Text = "Registered.";
            }
            else if (pLicence.TrialMode)
            {
                lblStatus.Text = pLicence.TrialExpired ? "Trial expired." : "Trial.";
            }
            else if (pLicence.RegistrationCode.Length > 0)
            {
                lblStatus.Text = "Not registered: the registration code has not been accepted.";
            }
            else
            {
                lblStatus.Text = "Not registered.";
            }
        }

        /// <summary>
        /// AcceptButton makes Enter in the code box click Register, and CancelButton makes Esc
        /// click Close.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStatus_Static = new Label();
            this.lblStatus = new Label();
            this.lblCode_Static = new Label();
            this.txtRegistrationCode = new TextBox();
            this.btnRegister = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblStatus_Static
            // 
            this.lblStatus_Static.AutoSize = true;
            this.lblStatus_Static.Location = new Point(12, 15);
            this.lblStatus_Static.Name = "lblStatus_Static";
            this.lblStatus_Static.Text = "Licence:";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(120, 15);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(330, 32);
            // 
            // lblCode_Static
            // 
            this.lblCode_Static.AutoSize = true;
            this.lblCode_Static.Location = new Point(12, 58);
            this.lblCode_Static.Name = "lblCode_Static";
            this.lblCode_Static.Text = "Registration code:";
            // 
            // txtRegistrationCode
            // 
            this.txtRegistrationCode.Location = new Point(120, 55);
            this.txtRegistrationCode.Name = "txtRegistrationCode";
            this.txtRegistrationCode.Size = new Size(330, 20);
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new Point(294, 90);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new Size(75, 23);
            this.btnRegister.Text = "Register";
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(375, 90);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmRegistration
            // 
            this.AcceptButton = this.btnRegister;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(462, 125);
            this.Controls.Add(this.lblStatus_Static);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblCode_Static);
            this.Controls.Add(this.txtRegistrationCode);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegistration";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Registration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
