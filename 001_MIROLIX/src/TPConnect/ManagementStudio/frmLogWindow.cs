/*
 * Reads the application logger's log file and lists it with one item per entry (time, level,
 * message). The constructor loads the list at once, and Refresh loads it again. Each line is split
 * on tabs into at most three parts, and a line that does not start with a time stamp is added to
 * the message of the entry before it. SyncMgr only sets the window title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using MIROLIX.Helpers;

namespace MIROLIX.TPConnect.ManagementStudio
{
    /// <summary>
    /// The event log (View ▸ Event Log): one row per entry of the log file the application's
    /// logger writes (time, level, message), with the sync manager's name in the title.
    /// </summary>
    public class frmLogWindow : Form
    {
        #region Private Fields
        /// <summary>
        /// May be null; then _readLines gives no lines and the list stays empty.
        /// </summary>
        private readonly MIROLIX_EventLogger m_pEventLogger;
        private MIROLIX_SyncMgr_TPC m_pSyncMgr = null;
        private ListView lstEntries;
        private ColumnHeader colTime;
        private ColumnHeader colLevel;
        private ColumnHeader colMessage;
        private Panel pnlButtons;
        private Button btnRefresh;
        private Button btnClose;
        #endregion

        #region Constructor
        public frmLogWindow(MIROLIX_EventLogger pEventLogger)
        {
            m_pEventLogger = pEventLogger;
            InitializeComponent();
            // Comes after InitializeComponent, because it fills lstEntries, which is created
            // there.
            refreshEntries();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The sync manager whose log this is; its name goes into the title.
        /// </summary>
        public MIROLIX_SyncMgr_TPC SyncMgr
        {
            get { return m_pSyncMgr; }
            set
            {
                m_pSyncMgr = value;
                this.Text = (m_pSyncMgr != null) ? "Event Log - " + m_pSyncMgr.Name : "Event Log";
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Re-reads the log file. A line that does not start with the logger's time stamp goes on
        /// the entry before it (an exception's stack trace).
        /// </summary>
        public void refreshEntries()
        {
            // The list is cleared so that a refresh replaces the entries instead of adding them
            // twice; BeginUpdate stops a repaint for each added item until EndUpdate.
            lstEntries.BeginUpdate();
            lstEntries.Items.Clear();
            foreach (string sLine in _readLines())
            {
                // The limit of 3 keeps tabs inside the message: "<time>\tINFORMATION\tA: x\ty"
                // splits into "<time>", "INFORMATION" and "A: x\ty".
                string[] aParts = sLine.Split(new char[] { '\t' }, 3);
                DateTime dtTime;
                // Both tests must pass. A line with fewer than three parts, or whose first part is
                // not exactly that pattern (four-digit year, 24-hour clock, seconds), counts as a
                // continuation line.
                if (aParts.Length == 3 && DateTime.TryParseExact(aParts[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtTime))
                {
                    lstEntries.Items.Add(new ListViewItem(aParts));
                }
                else if (lstEntries.Items.Count > 0)
                {
                    // Index 2 exists because every item was made from exactly three parts. A
                    // continuation line before the first entry has no item to join and is dropped.
                    ListViewItem.ListViewSubItem pMessage = lstEntries.Items[lstEntries.Items.Count - 1].SubItems[2];
                    pMessage.Text += Environment.NewLine + sLine;
                }
            }
            lstEntries.EndUpdate();
        }
        #endregion

        #region Handlers
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            refreshEntries();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The lines of the log file; none when there is no logger or no file yet. The file is read
        /// while the logger may still append to it.
        /// </summary>
        private List<string> _readLines()
        {
            List<string> aLines = new List<string>();
            // With no logger, or no file yet, the list is empty instead of throwing.
            if (m_pEventLogger == null || !File.Exists(m_pEventLogger.LogFilenameWithPath))
            {
                return aLines;
            }
            // FileShare.ReadWrite lets this open succeed while the logger's own handle holds the
            // file open for writing.
            using (FileStream pStream = new FileStream(m_pEventLogger.LogFilenameWithPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader pReader = new StreamReader(pStream))
            {
                string sLine;
                while ((sLine = pReader.ReadLine()) != null)
                {
                    aLines.Add(sLine);
                }
            }
            return aLines;
        }

        private void InitializeComponent()
        {
            this.lstEntries = new ListView();
            this.colTime = new ColumnHeader();
            this.colLevel = new ColumnHeader();
            this.colMessage = new ColumnHeader();
            this.pnlButtons = new Panel();
            this.btnRefresh = new Button();
            this.btnClose = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstEntries
            // 
            this.lstEntries.Columns.AddRange(new ColumnHeader[] { this.colTime, this.colLevel, this.colMessage });
            this.lstEntries.Dock = DockStyle.Fill;
            this.lstEntries.FullRowSelect = true;
            this.lstEntries.Name = "lstEntries";
            this.lstEntries.View = View.Details;
            this.colTime.Text = "Time";
            this.colTime.Width = 130;
            this.colLevel.Text = "Level";
            this.colLevel.Width = 110;
            this.colMessage.Text = "Message";
            this.colMessage.Width = 500;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnRefresh);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(760, 35);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRefresh.Location = new Point(592, 6);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 23);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Location = new Point(673, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmLogWindow
            // 
            this.ClientSize = new Size(760, 420);
            this.Controls.Add(this.lstEntries);
            this.Controls.Add(this.pnlButtons);
            this.Name = "frmLogWindow";
            this.Text = "Event Log";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
