using System;
using System.Drawing;
using System.Windows.Forms;
using MIROLIX.TPConnect.ManagementStudio;
using CS.OEM;

namespace MIROLIX.TPConnect.ManagementStudio
{
	/// <summary>
	/// About dialog showing version, copyright and product website
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
    {
        //------------------------
        // PRIVATE FIELDS
        //------------------------
        MIROLIX_Application_TPC m_pApplication = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblVersion_Static;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.PictureBox imgConnect;
        private System.Windows.Forms.Label lblVisit_Static;
        private System.Windows.Forms.LinkLabel lnkProductWebsite;
 
        //------------------------
        // PROPERTIES
        //------------------------

		/// <summary>
		/// Sets the application instance whose version is displayed
		/// </summary>
		public MIROLIX_Application_TPC TheApp
		{
			// Write-only. The constructor reads the stored instance right after setting it, so the
			// application must be given before the version is looked up.
			set { m_pApplication = value; }
		}

        //======================
        // CONSTRUCTION
        //======================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pTheApp"></param>
		public frmAbout( MIROLIX_Application_TPC pTheApp )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Branding runs before the version lookup below, so the application version replaces
            // the OEM version text. Swapping these two steps would leave the OEM version showing.
            _initForOEM();

			TheApp = pTheApp;
            // Throws a NullReferenceException when the constructor is given a null application.
            this.lblVersion.Text = m_pApplication.getApplicationVersionAsString();
        }
        //======================
        // METHODS 
        //======================

        // Mod 2019/01/16 - Added OEM branding for app.  Required to support resetting branding in Management Studio operating mode
        private void _initForOEM()
        {
            // The constants object is disposed as soon as the four control values are copied out
            // of it.
            using (global::CS.OEM.OEM_Constants oem = new OEM_Constants())
            {
                this.imgConnect.Image = (Image)oem.AboutLogo;
                this.lblVersion.Text = oem.Application_Version;
                this.lnkProductWebsite.Text = oem.About_ContactURL;
                this.lblCopyright.Text = oem.About_Copyright;
            }
        }

        #region Handlers
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void lnkProductWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            string site = "http://www.example-vendor.example";
            using (global::CS.OEM.OEM_Constants oem = new OEM_Constants())
            {
                // The address opened is ProductWebsite_URL, not the About_ContactURL text shown on
                // the link, so the two can differ. The literal above is always replaced before
                // use.
                site = oem.ProductWebsite_URL;
            }
            System.Diagnostics.Process.Start( site );
        }


        /// <summary>
        /// The form has no border or control box, so clicking the picture or the form background is
        /// how it is dismissed.
        /// </summary>
        private void imgConnect_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmAbout_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblVersion_Static = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblVisit_Static = new System.Windows.Forms.Label();
            this.lnkProductWebsite = new System.Windows.Forms.LinkLabel();
            this.imgConnect = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgConnect)).BeginInit();
            this.SuspendLayout();
            // 
            // lblVersion_Static
            // 
            this.lblVersion_Static.AutoSize = true;
            this.lblVersion_Static.BackColor = System.Drawing.Color.White;
            this.lblVersion_Static.Location = new System.Drawing.Point(356, 268);
            this.lblVersion_Static.Name = "lblVersion_Static";
            this.lblVersion_Static.Size = new System.Drawing.Size(45, 13);
            this.lblVersion_Static.TabIndex = 0;
            this.lblVersion_Static.Text = "Version:";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.White;
            this.lblVersion.Location = new System.Drawing.Point(407, 268);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(46, 13);
            this.lblVersion.TabIndex = 1;
            this.lblVersion.Text = "x.x.x.xxx";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyright.Location = new System.Drawing.Point(195, 316);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(264, 13);
            this.lblCopyright.TabIndex = 2;
            this.lblCopyright.Text = "Copyright © 2008-2013 Example Software Company";
            // 
            // lblVisit_Static
            // 
            this.lblVisit_Static.AutoSize = true;
            this.lblVisit_Static.Location = new System.Drawing.Point(12, 296);
            this.lblVisit_Static.Name = "lblVisit_Static";
            this.lblVisit_Static.Size = new System.Drawing.Size(122, 13);
            this.lblVisit_Static.TabIndex = 5;
            this.lblVisit_Static.Text = "Visit our product website";
            // 
            // lnkProductWebsite
            // 
            this.lnkProductWebsite.AutoSize = true;
            this.lnkProductWebsite.Location = new System.Drawing.Point(11, 316);
            this.lnkProductWebsite.Name = "lnkProductWebsite";
            this.lnkProductWebsite.Size = new System.Drawing.Size(125, 13);
            this.lnkProductWebsite.TabIndex = 6;
            this.lnkProductWebsite.TabStop = true;
            this.lnkProductWebsite.Text = "www.example-product.example";
            this.lnkProductWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkProductWebsite_LinkClicked);
            // 
            // imgConnect
            // 
            this.imgConnect.BackColor = System.Drawing.Color.White;
            this.imgConnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.imgConnect.Image = global::MIROLIX.TPConnect.ManagementStudio.Properties.Resources.DESIGNMODE_IMG_SPLASHSCREEN;
            this.imgConnect.Location = new System.Drawing.Point(0, 0);
            this.imgConnect.Name = "imgConnect";
            this.imgConnect.Size = new System.Drawing.Size(466, 286);
            this.imgConnect.TabIndex = 4;
            this.imgConnect.TabStop = false;
            this.imgConnect.Click += new System.EventHandler(this.imgConnect_Click);
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(466, 337);
            this.ControlBox = false;
            this.Controls.Add(this.lnkProductWebsite);
            this.Controls.Add(this.lblVisit_Static);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblVersion_Static);
            this.Controls.Add(this.imgConnect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About ClearStream RFID";
            this.Click += new System.EventHandler(this.frmAbout_Click);
            ((System.ComponentModel.ISupportInitialize)(this.imgConnect)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
