/*
 * Shows the controller's activity list in a read-only grid bound to the controller's BindingList,
 * so each row added there appears without this view doing anything. AutoGenerateColumns is off, so
 * only the four columns bound by DataPropertyName to the activity's Time, Name, Process and Result
 * show. The controller makes the view on first use and sets Controller, which makes the binding.
 */
using System;
using System.Windows.Forms;

namespace MIROLIX.TPConnect
{
    /// <summary>
    /// The Sync Activity view: one row per sync and per reader start or stop (time, profile or
    /// reader, process, result), from its controller's activity list.
    /// </summary>
    public class MIROLIX_SyncMgr_TPC_Viewer : System.Windows.Forms.Form
    {
        #region Private Fields
        /// <summary>
        /// Null until Controller is set; while it is null the grid shows no rows.
        /// </summary>
        private MIROLIX_SyncMgr_TPC_Controller m_pController = null;
        #endregion

        #region "=====[ VS - Designer ]==============================================================================="
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView gridActivity;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProcess;
        private System.Windows.Forms.DataGridViewTextBoxColumn colResult;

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
            this.gridActivity = new System.Windows.Forms.DataGridView();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProcess = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridActivity)).BeginInit();
            this.SuspendLayout();
            // 
            // gridActivity
            // 
            this.gridActivity.AllowUserToAddRows = false;
            this.gridActivity.AllowUserToDeleteRows = false;
            this.gridActivity.AutoGenerateColumns = false;
            this.gridActivity.BackgroundColor = System.Drawing.Color.White;
            this.gridActivity.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTime,
            this.colName,
            this.colProcess,
            this.colResult});
            this.gridActivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridActivity.Location = new System.Drawing.Point(0, 0);
            this.gridActivity.Name = "gridActivity";
            this.gridActivity.ReadOnly = true;
            this.gridActivity.RowHeadersVisible = false;
            this.gridActivity.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridActivity.Size = new System.Drawing.Size(662, 349);
            this.gridActivity.TabIndex = 0;
            // 
            // colTime
            // 
            this.colTime.DataPropertyName = "Time";
            this.colTime.HeaderText = "Time";
            this.colTime.Name = "colTime";
            this.colTime.Width = 130;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "Profile / Reader";
            this.colName.Name = "colName";
            this.colName.Width = 150;
            // 
            // colProcess
            // 
            this.colProcess.DataPropertyName = "Process";
            this.colProcess.HeaderText = "Process";
            this.colProcess.Name = "colProcess";
            this.colProcess.Width = 150;
            // 
            // colResult
            // 
            this.colResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colResult.DataPropertyName = "Result";
            this.colResult.HeaderText = "Result";
            this.colResult.Name = "colResult";
            // 
            // MIROLIX_SyncMgr_TPC_Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 349);
            this.Controls.Add(this.gridActivity);
            this.Name = "MIROLIX_SyncMgr_TPC_Viewer";
            this.Text = "Sync Activity";
            ((System.ComponentModel.ISupportInitialize)(this.gridActivity)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Construction
        public MIROLIX_SyncMgr_TPC_Viewer()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting the controller shows its activity list.
        /// </summary>
        public MIROLIX_SyncMgr_TPC_Controller Controller
        {
            get { return m_pController; }
            set
            {
                m_pController = value;
                // Binding to the BindingList makes each Add raise a change that adds a grid row.
                // The controller's addActivity therefore adds on this form's thread once it has a
                // handle. Setting null empties the grid.
                gridActivity.DataSource = (m_pController != null) ? m_pController.Activities : null;
            }
        }
        #endregion
    }
}
