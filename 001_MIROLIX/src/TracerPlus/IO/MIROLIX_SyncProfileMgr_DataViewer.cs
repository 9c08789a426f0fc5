using System;
using System.Drawing;
using System.Windows.Forms;

using MIROLIX.TPConnect.ManagementStudio.Properties;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// The Data Viewer pane: the profile tree beside one tab per profile. Its controller fills
    /// treeProfiles and tabProfiles, which it finds by name.
    /// </summary>
    public class MIROLIX_SyncProfileMgr_DataViewer : Form
    {
        #region Private Fields
        private MIROLIX_SyncProfileMgr_Data_Controller m_pController = null;
        private SplitContainer splitProfileMain;
        private Label lblProjectExplorer_Static;
        private TreeView treeProfiles;
        private ImageList imgListProfileTree;
        private TabControl tabProfiles;
        #endregion

        #region Constructor
        /// <summary>
        /// The controller builds the tree and the tabs once this form is its EditForm, so the
        /// constructor does not read the controller's EditForm.
        /// </summary>
        public MIROLIX_SyncProfileMgr_DataViewer(MIROLIX_SyncProfileMgr_Data_Controller pController)
        {
            m_pController = pController;
            InitializeComponent();
        }
        #endregion

        #region Properties
        public MIROLIX_SyncProfileMgr_Data_Controller Controller
        {
            get { return m_pController; }
            set { m_pController = value; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// A tab page added before the pane is first shown keeps a default size of 200x100,
        /// which leaves the nested data grids of its profile view no height; Mono then loops
        /// showing them. The page gets the tab control's page area instead.
        /// </summary>
        private void tabProfiles_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.Bounds = tabProfiles.DisplayRectangle;
        }

        /// <summary>
        /// The tree's images are in the order the controller's image indexes use: 0 profile,
        /// 1 sync process, 2 root, 3 live session.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitProfileMain = new SplitContainer();
            this.lblProjectExplorer_Static = new Label();
            this.treeProfiles = new TreeView();
            this.imgListProfileTree = new ImageList();
            this.tabProfiles = new TabControl();
            this.splitProfileMain.Panel1.SuspendLayout();
            this.splitProfileMain.Panel2.SuspendLayout();
            this.splitProfileMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgListProfileTree
            // 
            this.imgListProfileTree.ColorDepth = ColorDepth.Depth32Bit;
            this.imgListProfileTree.ImageSize = new Size(16, 16);
            this.imgListProfileTree.Images.Add("icoFolder.png", Resources.btnToolbarOpen_16x16);
            this.imgListProfileTree.Images.Add("icoDBRefresh.png", Resources.Refresh_16x16);
            this.imgListProfileTree.Images.Add("icoDrawingTable.png", Resources.DataTable_32x32);
            this.imgListProfileTree.Images.Add("icoLiveForm.png", Resources.tbbAddNewSession);
            // 
            // lblProjectExplorer_Static
            // 
            this.lblProjectExplorer_Static.Dock = DockStyle.Top;
            this.lblProjectExplorer_Static.Font = new Font(this.Font, FontStyle.Bold);
            this.lblProjectExplorer_Static.Name = "lblProjectExplorer_Static";
            this.lblProjectExplorer_Static.Size = new Size(197, 26);
            this.lblProjectExplorer_Static.Text = "Profile Explorer";
            this.lblProjectExplorer_Static.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // treeProfiles
            // 
            this.treeProfiles.Dock = DockStyle.Fill;
            this.treeProfiles.HideSelection = false;
            this.treeProfiles.ImageList = this.imgListProfileTree;
            this.treeProfiles.Name = "treeProfiles";
            // 
            // tabProfiles
            // 
            this.tabProfiles.Dock = DockStyle.Fill;
            this.tabProfiles.Name = "tabProfiles";
            this.tabProfiles.Size = new Size(642, 603);
            this.tabProfiles.Visible = false;
            this.tabProfiles.ControlAdded += new ControlEventHandler(this.tabProfiles_ControlAdded);
            // 
            // splitProfileMain
            // 
            this.splitProfileMain.Dock = DockStyle.Fill;
            this.splitProfileMain.FixedPanel = FixedPanel.Panel1;
            this.splitProfileMain.Name = "splitProfileMain";
            this.splitProfileMain.Panel1.Controls.Add(this.treeProfiles);
            this.splitProfileMain.Panel1.Controls.Add(this.lblProjectExplorer_Static);
            this.splitProfileMain.Panel2.Controls.Add(this.tabProfiles);
            this.splitProfileMain.Size = new Size(843, 603);
            this.splitProfileMain.SplitterDistance = 197;
            // 
            // MIROLIX_SyncProfileMgr_DataViewer
            // 
            this.ClientSize = new Size(843, 603);
            this.Controls.Add(this.splitProfileMain);
            this.Name = "MIROLIX_SyncProfileMgr_DataViewer";
            this.Text = "Data Viewer";
            this.splitProfileMain.Panel1.ResumeLayout(false);
            this.splitProfileMain.Panel2.ResumeLayout(false);
            this.splitProfileMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
