/*
 * Form that lists sync processes and passes sync requests from its context menu and toolbar
 * buttons to a controller, which holds the current profile and process. Each handler returns early
 * when the controller is null, and the per-process and start handlers also return when its
 * SyncProfile is null. Two index properties pick the source and destination icons from the image
 * list built in InitializeComponent. The constructor stores the controller before
 * InitializeComponent runs, and grid data errors go to the profile's event logger.
 */
using System.Windows.Forms;
using System.Drawing;

using MIROLIX.TPConnect;

#region Using_For_TPC_Error_Codes
using System;
#endregion

namespace MIROLIX.TracerPlus.IO
{
    public partial class MIROLIX_SyncProfile_Sync_Viewer : Form
    {
        #region Members

        /// <summary>
        /// Can be null, and then every action handler returns without doing anything.
        /// </summary>
        private MIROLIX_SyncProfile_Sync_Controller m_pController;

        /// <summary>
        /// Index into imgListSourceDestTypes for the source icon; starts at 0 until the property is
        /// set.
        /// </summary>
        int m_nDSNSource_Image;
        int m_nDSNDest_Image;

        #endregion

        #region Properties

        public MIROLIX_SyncProfile_Sync_Controller Controller
        {
            get { return m_pController; }
            set { m_pController = value; }
        }

        public ImageList ImageListDSNTypes
        {
            get
            {
                return this.imgListSourceDestTypes;
            }
        }

        public int DSNSource_Image
        {
            get
            {
                return m_nDSNSource_Image;
            }
            set
            {
                if( m_nDSNSource_Image != value )
                {
                    m_nDSNSource_Image = value;
                }

                // The value is stored even when out of range, but the picture changes only for 0
                // to Count-1: with ten images, 10 or -1 keeps the previous icon shown while the
                // getter returns the new index.
                if( m_nDSNSource_Image >= 0 && m_nDSNSource_Image < ImageListDSNTypes.Images.Count )
                {
                    this.imgDSNSource_Icon.Image = ImageListDSNTypes.Images[m_nDSNSource_Image];
                }
            }
        }

        public int DSNDest_Image
        {
            get
            {
                return m_nDSNDest_Image;
            }
            set
            {
                if( m_nDSNDest_Image != value )
                {
                    m_nDSNDest_Image = value;
                }

                // Same range rule as the source icon.
                if( m_nDSNDest_Image >= 0 && m_nDSNDest_Image < ImageListDSNTypes.Images.Count )
                {
                    this.imgDSNDest_Icon.Image = ImageListDSNTypes.Images[m_nDSNDest_Image];
                }
            }
        }

        #endregion

        #region Constructor

        public MIROLIX_SyncProfile_Sync_Viewer( MIROLIX_SyncProfile_Sync_Controller pController )
        {
            m_pController = pController;
            
            InitializeComponent();
        }

        #endregion

        #region Control Events

        private void syncProcessToolStripMenuItem_Click( object sender, System.EventArgs e )
        {
            _syncCurrentProcess();
        }

        private void syncAllToolStripMenuItem_Click( object sender, System.EventArgs e )
        {
            _syncCurrentProfile();
        }
        #endregion

        #region Control Event Helpers

        /// <summary>
        /// Syncing one process needs a SyncProfile, while syncing the whole profile below checks
        /// only that a controller exists.
        /// </summary>
        private void _syncCurrentProcess()
        {
            if( Controller == null )
            {
                return;
            }

            if( Controller.SyncProfile == null )
            {
                return;
            }

            Controller.syncCurrentSyncProcess();
        }

        private void _syncCurrentProfile()
        {
            if( Controller == null )
            {
                return;
            }

            Controller.syncCurrentProfile();
        }

        #endregion

        #region Event Handlers
        
        /// <summary>
        /// Takes the same path as the Sync All menu item, with the controller check written inline.
        /// </summary>
        private void btnSyncAll_Click( object sender, System.EventArgs e )
        {
            if( Controller == null )
            {
                return;
            }

            Controller.syncCurrentProfile();
        }

        private void btnSyncSelected_Click( object sender, System.EventArgs e )
        {
            _syncCurrentProcess();
        }

        private void btnStartAll_Click( object sender, System.EventArgs e )
        {
            if( Controller == null )
            {
                return;
            }

            if( Controller.SyncProfile == null )
            {
                return;
            }

            MIROLIX_LicenseMgr_TPConnect pLicenseMgr = null;

            // Retrieve the license manager from the current Process instance.
            try
            {
                // Any link in this chain may throw; the catch turns every failure into a null
                // manager, and then no notice is shown.
                pLicenseMgr = Controller.CurrentProcess.ParentProfile.ProfileMgr.SyncMgr.LicenseMgr;
            }
            catch { pLicenseMgr = null; }
            
            // Shows the registration notice only when a license manager is found and reports the
            // product as unlicensed; the handler starts nothing itself.
            if( pLicenseMgr != null && pLicenseMgr.Licensed_TPConnect == false )
            {
                MessageBox.Show( "ClearStream cannot start reading until it is registered or has a valid trial key.\r\nSelect Tools-->Registration from the menu for more information." );
            }
        }

        private void btnStopAll_Click( object sender, System.EventArgs e )
        {
            if( Controller == null )
            {
                return;
            }

            if( Controller.SyncProfile == null )
            {
            }
        }

        /// <summary>
        /// Returns quietly when the controller, its profile or its logger is missing.
        /// </summary>
        private void gridSyncProcs_DataError( object sender, DataGridViewDataErrorEventArgs e )
        {
            if( this.Controller == null )
            {
                return;
            }

            if( this.Controller.SyncProfile == null )
            {
                return;
            }

            if( this.Controller.SyncProfile.EventLogger == null )
            {
                return;
            }


           // Only the exception is logged, not the row or column that raised it.
           this.Controller.SyncProfile.EventLogger.logException( e.Exception );
        } 
        #endregion

    }
}
