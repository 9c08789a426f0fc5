using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MIROLIX.Helpers;

namespace MIROLIX.TPConnect
{
    /// <summary>
    /// One row of the Sync Activity view: a sync of a process, or a reader's start or stop.
    /// </summary>
    public class MIROLIX_SyncMgr_TPC_Activity
    {
        #region Private Fields
        private readonly DateTime m_dtTime;
        private readonly string m_sName;
        private readonly string m_sProcess;
        private readonly string m_sResult;
        #endregion

        #region Constructor
        public MIROLIX_SyncMgr_TPC_Activity(string sName, string sProcess, string sResult)
        {
            m_dtTime = DateTime.Now;
            m_sName = sName ?? "";
            m_sProcess = sProcess ?? "";
            m_sResult = sResult ?? "";
        }
        #endregion

        #region Properties
        public DateTime Time
        {
            get { return m_dtTime; }
        }

        /// <summary>
        /// The profile synced, or the reader started or stopped.
        /// </summary>
        public string Name
        {
            get { return m_sName; }
        }

        public string Process
        {
            get { return m_sProcess; }
        }

        public string Result
        {
            get { return m_sResult; }
        }
        #endregion
    }

    /// <summary>
    /// Holds the application's sync managers (addSyncMgr), the trial state and licence they work
    /// under, and the activity list they record into; its view is the Sync Activity view, made on
    /// first use and embeddable in the activity monitor.
    /// </summary>
    public class MIROLIX_SyncMgr_TPC_Controller
    {
        #region Private Fields
        private readonly List<MIROLIX_SyncMgr_TPC> m_aSyncMgrs = new List<MIROLIX_SyncMgr_TPC>();
        private readonly BindingList<MIROLIX_SyncMgr_TPC_Activity> m_aActivities = new BindingList<MIROLIX_SyncMgr_TPC_Activity>();
        private MIROLIX_SyncMgr_TPC_Viewer m_pEditForm = null;
        private MIROLIX_EventLogger m_pEventLogger = null;
        private MIROLIX_LicenseMgr_TPConnect m_pLicenseMgr = null;
        private bool m_bTrialMode = false;
        #endregion

        #region Properties
        public MIROLIX_EventLogger EventLogger
        {
            get { return m_pEventLogger; }
            set { m_pEventLogger = value; }
        }

        public bool TrialMode
        {
            get { return m_bTrialMode; }
            set { m_bTrialMode = value; }
        }

        public MIROLIX_LicenseMgr_TPConnect LicenseMgr
        {
            get { return m_pLicenseMgr; }
            set { m_pLicenseMgr = value; }
        }

        /// <summary>
        /// The syncs and reader starts and stops, oldest first.
        /// </summary>
        public BindingList<MIROLIX_SyncMgr_TPC_Activity> Activities
        {
            get { return m_aActivities; }
        }

        /// <summary>
        /// The Sync Activity view; made and linked to this controller on first read.
        /// </summary>
        public MIROLIX_SyncMgr_TPC_Viewer EditForm
        {
            get
            {
                // A view disposed with the pane that embedded it is made anew.
                if (m_pEditForm == null || m_pEditForm.IsDisposed)
                {
                    m_pEditForm = new MIROLIX_SyncMgr_TPC_Viewer();
                    m_pEditForm.Controller = this;
                }
                return m_pEditForm;
            }
            set { m_pEditForm = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Takes a sync manager in: it records into this controller's activity list and gets the
        /// controller's trial state, and its licence manager when it has none.
        /// </summary>
        public void addSyncMgr(MIROLIX_SyncMgr_TPC pSyncMgr)
        {
            if (pSyncMgr == null || m_aSyncMgrs.Contains(pSyncMgr))
            {
                return;
            }
            m_aSyncMgrs.Add(pSyncMgr);
            pSyncMgr.SyncMgrController = this;
            pSyncMgr.TrialMode = m_bTrialMode;
            if (pSyncMgr.LicenseMgr == null)
            {
                pSyncMgr.LicenseMgr = m_pLicenseMgr;
            }
        }

        /// <summary>
        /// The view without border or top-level window, to be placed in another control.
        /// </summary>
        public MIROLIX_SyncMgr_TPC_Viewer getEmbeddableEditForm()
        {
            EditForm.TopLevel = false;
            EditForm.FormBorderStyle = FormBorderStyle.None;
            return EditForm;
        }

        /// <summary>
        /// Adds a row to the activity list. Rows may come from reader or server threads: while the
        /// view is open they are added on its thread.
        /// </summary>
        public void addActivity(string sName, string sProcess, string sResult)
        {
            MIROLIX_SyncMgr_TPC_Activity pActivity = new MIROLIX_SyncMgr_TPC_Activity(sName, sProcess, sResult);
            Control pView = m_pEditForm;
            if (pView != null && pView.IsHandleCreated && pView.InvokeRequired)
            {
                pView.BeginInvoke(new MethodInvoker(delegate { m_aActivities.Add(pActivity); }));
            }
            else
            {
                m_aActivities.Add(pActivity);
            }
            if (m_pEventLogger != null)
            {
                m_pEventLogger.logMessage(pActivity.Name + " " + pActivity.Process + ": " + pActivity.Result, eMIROLIX_SSLoggingLevel.INFORMATION);
            }
        }
        #endregion
    }
}
