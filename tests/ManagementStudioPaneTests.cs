/*
 * xUnit tests that build Management Studio panes from a profile manager through their controllers,
 * then drive them by clicking buttons, changing data and running a sync. The forms are opened
 * through show, which keeps them in m_aForms so that Dispose closes them. Dispose also deletes the
 * temp folder, but only if a test created it. The find and paths helpers locate controls by name
 * and flatten a tree view into slash-separated paths for one-line assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MIROLIX.Data;
using MIROLIX.Helpers;
using MIROLIX.TPConnect;
using MIROLIX.TracerPlus.IO;
using Xunit;

namespace TPConnect.Tests
{
    /// <summary>
    /// The Management Studio's panes, built from a project as the main window builds them. They
    /// share the tray tests' collection: Mono's windows crash when two threads make them at once.
    /// </summary>
    [Collection("ServiceControl")]
    public class ManagementStudioPaneTests : IDisposable
    {
        /// <summary>
        /// Only the data-viewer test creates this folder, which is why Dispose checks that it
        /// exists.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "pane_" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> m_aForms = new List<Form>();

        public void Dispose()
        {
            m_aForms.ForEach(f => f.Dispose());
            if (Directory.Exists(m_sDir))
            {
                Directory.Delete(m_sDir, true);
            }
        }

        private T show<T>(Form pForm) where T : Form
        {
            // The form is registered before Show, so Dispose closes it even if a later assertion
            // fails.
            m_aForms.Add(pForm);
            pForm.Show();
            return (T)pForm;
        }

        private static Control find(Control pParent, string sName)
        {
            return MIROLIX_FormHelper.getControlByName(pParent, sName);
        }

        /// <summary>
        /// Walks depth first, joining texts with "/". For example, a node "Profiles" with a child
        /// "Profile 1" gives "Profiles" and then "Profiles/Profile 1".
        /// </summary>
        private static void paths(TreeNodeCollection aNodes, string sParent, List<string> aPaths)
        {
            foreach (TreeNode pNode in aNodes)
            {
                aPaths.Add(sParent + pNode.Text);
                paths(pNode.Nodes, sParent + pNode.Text + "/", aPaths);
            }
        }

        [Fact]
        public void configureAddsAProfileAProcessAndAReaderThatTheDataViewerFollows()
        {
            MIROLIX_SyncProfileMgr_TP pMgr = new MIROLIX_SyncProfileMgr_TP();
            // The data pane and the profile viewer share one manager, so changes made through the
            // viewer's buttons must show up in the data pane's tabs.
            Form pData = show<Form>(new MIROLIX_SyncProfileMgr_Data_Controller(pMgr).EditForm);
            MIROLIX_SyncProfileMgr_TP_Viewer pViewer = show<MIROLIX_SyncProfileMgr_TP_Viewer>(new MIROLIX_SyncProfileMgr_TP_Controller(pMgr).EditForm);

            ((Button)find(pViewer, "btnAddProfile")).PerformClick();
            ((Button)find(pViewer, "btnAddProcess")).PerformClick();
            ((Button)find(pViewer, "btnAddReader")).PerformClick();

            Assert.True(pMgr.ProfilePropertyChanged);
            // After the clicks, the reader just added is the viewer's selection, so the later
            // btnRemove click removes that reader.
            Assert.Same(pMgr.DeviceMgr.ReaderList[0], pViewer.SelectedItem);
            List<string> aPaths = new List<string>();
            paths(((TreeView)find(pViewer, "treeProfiles")).Nodes, "", aPaths);
            Assert.Equal(new[] { "Profiles", "Profiles/Profile 1", "Profiles/Profile 1/Process 1", "Readers", "Readers/Reader 1" }, aPaths);
            Assert.Equal("Profile 1", ((TabControl)find(pData, "tabProfiles")).TabPages[0].Text);

            ((Button)find(pViewer, "btnRemove")).PerformClick();
            Assert.Empty(pMgr.DeviceMgr.ReaderList);
        }

        [Fact]
        public void dataViewerShowsTheRowsOfTheSelectedProcessAndASyncsRows()
        {
            Directory.CreateDirectory(m_sDir);
            // A comma-separated source with a header line and two rows, so the grids should show
            // rows 1,a and 2,b.
            File.WriteAllText(Path.Combine(m_sDir, "in.txt"), "Id,Name\n1,a\n2,b\n");
            MIROLIX_SyncProfileMgr_TP pMgr = new MIROLIX_SyncProfileMgr_TP();
            // Each of the two profiles copies in.txt to its own output file, so a run of P does
            // not write Q's destination.
            foreach (string sName in new[] { "P", "Q" })
            {
                MIROLIX_SyncProfile_TP pProfile = new MIROLIX_SyncProfile_TP { Name = sName };
                pProfile.SyncProcessList.Add(new MIROLIX_SyncProcess_TP(null)
                {
                    Name = "Copy",
                    DataSet_Source = new MIROLIX_DataSet { Folder = m_sDir, FileName = "in.txt" },
                    DataSet_Dest = new MIROLIX_DataSet { Folder = m_sDir, FileName = "out" + sName + ".txt" }
                });
                pMgr.Profiles.Add(pProfile);
            }

            MIROLIX_SyncProfileMgr_DataViewer pViewer = show<MIROLIX_SyncProfileMgr_DataViewer>(new MIROLIX_SyncProfileMgr_Data_Controller(pMgr).EditForm);

            DataGridView pGrid = (DataGridView)find(find(pViewer, "tabSource"), "gridData");
            Assert.Equal(2, pGrid.Rows.Count);
            Assert.Equal("b", pGrid.Rows[1].Cells["Name"].Value);
            // the tab not shown yet made no window of its own, which would stand at the screen's top-left
            List<Control> aControls = new List<Control> { pViewer };
            // The list grows while the loop walks it by index, so every descendant control is
            // visited breadth first.
            for (int i = 0; i < aControls.Count; i++)
            {
                aControls.AddRange(aControls[i].Controls.Cast<Control>());
            }
            // The check fails when any control has a window handle while its parent has none.
            Assert.DoesNotContain(aControls, c => c.IsHandleCreated && c.Parent != null && !c.Parent.IsHandleCreated);

            // Run Now of the first profile's process: its Destination Data grid shows the copied rows
            DataGridView pDestGrid = (DataGridView)find(find(pViewer, "tabDestination"), "gridData");
            // The destination grid starts empty, because nothing has copied rows into outP.txt
            // yet.
            Assert.Equal(0, pDestGrid.Rows.Count);
            // Runs the first profile's process as a server-initiated sync. The grid shown is
            // expected to refresh to the two copied rows without any further step.
            Assert.True(new MIROLIX_SyncMgr_TPC().doSyncProcess_ServerInitiated(pMgr.Profiles[0].SyncProcessList[0], pMgr.Profiles[0]));
            Assert.Equal(2, pDestGrid.Rows.Count);
            Assert.Equal("b", pDestGrid.Rows[1].Cells["Name"].Value);
        }

        [Fact]
        public void sessionGridShowsTheColumnsItAdds()
        {
            // Builds a session grid on its own; adding one field must give exactly one column with
            // that field's name.
            MIROLIX.TracerPlus.Controls.MIROLIX_Grid pGrid = new MIROLIX.TracerPlus.Controls.MIROLIX_Grid(null);
            pGrid.addField(new MIROLIX.TracerPlus.Session.MIROLIX_Field_TP { Name = "Item" });
            Assert.Equal("Item", Assert.Single(pGrid.Columns.Cast<DataGridViewColumn>()).Name);
        }

        [Fact]
        public void syncViewerShowsStartAndStopOnceAProcessReadsFromAReader()
        {
            MIROLIX_SyncProfileMgr_TP pMgr = new MIROLIX_SyncProfileMgr_TP { SyncMgr = new MIROLIX_SyncMgr_TPC() };
            // The sync manager is registered with a controller before the viewer is made.
            new MIROLIX_SyncMgr_TPC_Controller().addSyncMgr(pMgr.SyncMgr);
            pMgr.Profiles.Add(new MIROLIX_SyncProfile_TP { Name = "P" });
            Form pViewer = show<Form>(new MIROLIX_SyncProfileMgr_Sync_Controller(pMgr).EditForm);
            // the header's buttons, not the same-named ones of the profile's tab
            Func<string, Control> header = s => pViewer.Controls.Find(s, true).Single(c => c.FindForm() == pViewer);
            // With no process reading from a reader, the Start button in the header stays hidden.
            Assert.False(header("btnStartAll").Visible);

            // A process whose source has the RFID type shows Start and Stop in place of Sync All.
            pMgr.Profiles[0].SyncProcessList.Add(new MIROLIX_SyncProcess_TP(null) { DataSet_Source = new MIROLIX_DataSet { DSNType = eMIROLIX_DSNType.DSN_Rfid } });
            Assert.True(header("btnStartAll").Visible && header("btnStopAll").Visible);
            Assert.False(header("btnSyncAll").Visible);
        }

        [Fact]
        public void profileControllersFollowAnotherOrRenamedProfile()
        {
            MIROLIX_SyncProfile_TP pNew = new MIROLIX_SyncProfile_TP();
            pNew.SyncProcessList.Add(new MIROLIX_SyncProcess_TP(null) { Name = "Copy" });
            MIROLIX_SyncProfile_Sync_Controller pSync = new MIROLIX_SyncProfile_Sync_Controller(new MIROLIX_SyncProfile_TP());
            Assert.Null(pSync.CurrentProcess);
            // Assigning another profile makes the first process of that profile the current one.
            pSync.SyncProfile = pNew;
            Assert.Same(pNew.SyncProcessList[0], pSync.CurrentProcess);

            // a rename before the data controller's form is made
            new MIROLIX_SyncProfile_Data_Controller(pNew);
            // The test passes as long as this rename, made before the data controller's form
            // exists, throws nothing.
            pNew.Name = "Renamed";
        }
    }
}
