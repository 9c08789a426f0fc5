using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MIROLIX.Data
{
    /// <summary>
    /// A grid of one data set's rows, embedded in the Source Data and Destination Data tabs of
    /// the data viewer.
    /// </summary>
    public class MIROLIX_DataSet_Data_Viewer : Form
    {
        #region Private Fields
        private MIROLIX_DataSet m_pDataSet = null;
        private DataGridView gridData;
        #endregion

        #region Constructor
        public MIROLIX_DataSet_Data_Viewer()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The data set shown; setting it refreshes the grid. A text data set not read yet is read
        /// from its file first; rows read or synced before are shown as they are held, so that a
        /// running process keeps its rows.
        /// </summary>
        public MIROLIX_DataSet DataSet
        {
            get { return m_pDataSet; }
            set
            {
                if (m_pDataSet != null)
                {
                    m_pDataSet.Data.Columns.CollectionChanged -= new CollectionChangeEventHandler(_handleColumnsChanged);
                }
                m_pDataSet = value;
                if (m_pDataSet != null)
                {
                    m_pDataSet.Data.Columns.CollectionChanged += new CollectionChangeEventHandler(_handleColumnsChanged);
                }
                _refresh();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Mono's grid makes its columns only when its data source is set, so a load or a sync
        /// that changes the columns binds the table again.
        /// </summary>
        private void _handleColumnsChanged(object sender, CollectionChangeEventArgs e)
        {
            gridData.DataSource = null;
            gridData.DataSource = m_pDataSet.Data;
        }

        private void _refresh()
        {
            if (m_pDataSet == null)
            {
                gridData.DataSource = null;
                return;
            }
            if (!m_pDataSet.IsReader && m_pDataSet.Data.Columns.Count == 0)
            {
                m_pDataSet.load();
            }
            gridData.DataSource = m_pDataSet.Data;
        }

        private void InitializeComponent()
        {
            this.gridData = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            this.SuspendLayout();
            // 
            // gridData
            // 
            this.gridData.AllowUserToAddRows = false;
            this.gridData.AllowUserToDeleteRows = false;
            this.gridData.BackgroundColor = Color.White;
            this.gridData.Dock = DockStyle.Fill;
            this.gridData.Name = "gridData";
            this.gridData.ReadOnly = true;
            // 
            // MIROLIX_DataSet_Data_Viewer
            // 
            this.ClientSize = new Size(760, 480);
            this.Controls.Add(this.gridData);
            this.Name = "MIROLIX_DataSet_Data_Viewer";
            this.Text = "Data";
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
