using System.Drawing;
using System.Windows.Forms;

using MIROLIX.TPConnect.ManagementStudio.Properties;

namespace MIROLIX.TracerPlus.IO
{
    partial class MIROLIX_SyncProfileMgr_TP_Viewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree's images are in the order of the sibling views (0 profile, 1 sync process,
        /// 2 root, 3 live session), then 4 reader.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitProfileMain = new SplitContainer();
            this.treeProfiles = new TreeView();
            this.imgListProfileTree = new ImageList(this.components);
            this.pnlProfileTree_Header = new FlowLayoutPanel();
            this.btnAddProfile = new Button();
            this.btnAddProcess = new Button();
            this.btnAddLiveSession = new Button();
            this.btnAddReader = new Button();
            this.btnAddEmulatedReader = new Button();
            this.btnRemove = new Button();
            this.lblProjectExplorer_Static = new Label();
            this.gridProperties = new PropertyGrid();
            this.splitProfileMain.Panel1.SuspendLayout();
            this.splitProfileMain.Panel2.SuspendLayout();
            this.splitProfileMain.SuspendLayout();
            this.pnlProfileTree_Header.SuspendLayout();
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
            this.imgListProfileTree.Images.Add("icoReader.png", Resources.blueband_rfid);
            // 
            // lblProjectExplorer_Static
            // 
            this.lblProjectExplorer_Static.Dock = DockStyle.Top;
            this.lblProjectExplorer_Static.Font = new Font(this.Font, FontStyle.Bold);
            this.lblProjectExplorer_Static.Name = "lblProjectExplorer_Static";
            this.lblProjectExplorer_Static.Size = new Size(260, 26);
            this.lblProjectExplorer_Static.Text = "Project Explorer";
            this.lblProjectExplorer_Static.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlProfileTree_Header
            // 
            this.pnlProfileTree_Header.AutoSize = true;
            this.pnlProfileTree_Header.Controls.Add(this.btnAddProfile);
            this.pnlProfileTree_Header.Controls.Add(this.btnAddProcess);
            this.pnlProfileTree_Header.Controls.Add(this.btnAddLiveSession);
            this.pnlProfileTree_Header.Controls.Add(this.btnAddReader);
            this.pnlProfileTree_Header.Controls.Add(this.btnAddEmulatedReader);
            this.pnlProfileTree_Header.Controls.Add(this.btnRemove);
            this.pnlProfileTree_Header.Dock = DockStyle.Top;
            this.pnlProfileTree_Header.Name = "pnlProfileTree_Header";
            _initButton(this.btnAddProfile, "btnAddProfile", "Add Profile", new System.EventHandler(this.btnAddProfile_Click));
            _initButton(this.btnAddProcess, "btnAddProcess", "Add Process", new System.EventHandler(this.btnAddProcess_Click));
            _initButton(this.btnAddLiveSession, "btnAddLiveSession", "Add Live Session", new System.EventHandler(this.btnAddLiveSession_Click));
            _initButton(this.btnAddReader, "btnAddReader", "Add Reader", new System.EventHandler(this.btnAddReader_Click));
            _initButton(this.btnAddEmulatedReader, "btnAddEmulatedReader", "Add Emulated Reader", new System.EventHandler(this.btnAddEmulatedReader_Click));
            _initButton(this.btnRemove, "btnRemove", "Remove", new System.EventHandler(this.btnRemove_Click));
            // 
            // treeProfiles
            // 
            this.treeProfiles.Dock = DockStyle.Fill;
            this.treeProfiles.HideSelection = false;
            this.treeProfiles.ImageList = this.imgListProfileTree;
            this.treeProfiles.Name = "treeProfiles";
            this.treeProfiles.AfterSelect += new TreeViewEventHandler(this.treeProfiles_AfterSelect);
            // 
            // gridProperties
            // 
            this.gridProperties.Dock = DockStyle.Fill;
            this.gridProperties.Name = "gridProperties";
            this.gridProperties.ToolbarVisible = false;
            this.gridProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(this.gridProperties_PropertyValueChanged);
            // 
            // splitProfileMain
            // 
            this.splitProfileMain.Dock = DockStyle.Fill;
            this.splitProfileMain.FixedPanel = FixedPanel.Panel1;
            this.splitProfileMain.Name = "splitProfileMain";
            this.splitProfileMain.Panel1.Controls.Add(this.treeProfiles);
            this.splitProfileMain.Panel1.Controls.Add(this.pnlProfileTree_Header);
            this.splitProfileMain.Panel1.Controls.Add(this.lblProjectExplorer_Static);
            this.splitProfileMain.Panel2.Controls.Add(this.gridProperties);
            this.splitProfileMain.Size = new Size(843, 603);
            this.splitProfileMain.SplitterDistance = 260;
            // 
            // MIROLIX_SyncProfileMgr_TP_Viewer
            // 
            this.ClientSize = new Size(843, 603);
            this.Controls.Add(this.splitProfileMain);
            this.Name = "MIROLIX_SyncProfileMgr_TP_Viewer";
            this.Text = "Configure";
            this.pnlProfileTree_Header.ResumeLayout(false);
            this.pnlProfileTree_Header.PerformLayout();
            this.splitProfileMain.Panel1.ResumeLayout(false);
            this.splitProfileMain.Panel1.PerformLayout();
            this.splitProfileMain.Panel2.ResumeLayout(false);
            this.splitProfileMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void _initButton(Button pButton, string sName, string sText, System.EventHandler pClick)
        {
            pButton.AutoSize = true;
            pButton.Name = sName;
            pButton.Text = sText;
            pButton.UseVisualStyleBackColor = true;
            pButton.Click += pClick;
        }

        private SplitContainer splitProfileMain;
        private TreeView treeProfiles;
        private ImageList imgListProfileTree;
        private FlowLayoutPanel pnlProfileTree_Header;
        private Button btnAddProfile;
        private Button btnAddProcess;
        private Button btnAddLiveSession;
        private Button btnAddReader;
        private Button btnAddEmulatedReader;
        private Button btnRemove;
        private Label lblProjectExplorer_Static;
        private PropertyGrid gridProperties;
    }
}
