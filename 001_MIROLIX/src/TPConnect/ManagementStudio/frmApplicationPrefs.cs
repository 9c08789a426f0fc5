/*
 * Lets the user edit a TPC_AppPrefs object in place. The caller assigns ApplicationPrefs before
 * showing the form, and on Load each visible setting control is data-bound to it through one
 * cached BindingSource. Because the bindings use OnPropertyChanged, each edit is written into the
 * prefs object as it happens, including paths chosen with the browse buttons. OK ends the edit and
 * calls toXml before closing; Cancel calls CancelEdit and closes without writing.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using MIROLIX.Helpers;
using MIROLIX.TPConnect.ManagementStudio.Properties;
using CS.OEM;


#endregion

namespace MIROLIX.TPConnect.ManagementStudio
{
	public partial class frmApplicationPrefs : Form
	{
		private TPC_AppPrefs			m_pAppPrefs;
		private BindingSource			m_pBindingSource;
		private bool					m_bRequiresRestart;

		#region Properties...
		/// <summary>
		/// Must be set before Load; if it is null then, no bindings are made.
		/// </summary>
		public TPC_AppPrefs				ApplicationPrefs
		{
			get
			{
				return m_pAppPrefs;
			}
			set
			{
				m_pAppPrefs = value;
			}
		}
		/// <summary>
		/// Built on first read and then cached, so all bindings share one source tied to the prefs
		/// object present at that read. Returns null while ApplicationPrefs is null.
		/// </summary>
		public BindingSource			BindingSource_AppPrefs
		{
			get
			{
				if (ApplicationPrefs == null)
				{
					return null;
				}

				if (m_pBindingSource == null)
				{
					m_pBindingSource = new BindingSource();
					m_pBindingSource.DataSource = ApplicationPrefs;
				}

				return m_pBindingSource;
			}
		}
		#endregion

		#region Constructors...
		public frmApplicationPrefs() 
		{
			InitializeComponent();
		}
		#endregion

		#region Methods...
		/// <summary>
		/// Run once from Load; a second call would add duplicate bindings, which DataBindings.Add
		/// rejects.
		/// </summary>
		private void			_bindControls()
		{
			// Don't try to Databind if there's no BindSource
			if (ApplicationPrefs == null)
			{
				return;
			}

			// General
			txtDefaultProjectLocation.DataBindings.Add("Text", BindingSource_AppPrefs, 
				"DefaultProjectsPath", true, DataSourceUpdateMode.OnPropertyChanged);
			
			txtTPCMgrSyncPort.DataBindings.Add("Text", BindingSource_AppPrefs,
				"SyncServerPort", true, DataSourceUpdateMode.OnPropertyChanged);
			
			chkServerAutoStart.DataBindings.Add("Checked", BindingSource_AppPrefs,
				"StartServerOnAppStart", true, DataSourceUpdateMode.OnPropertyChanged);
			
			// The enum values are loaded before SelectedItem is bound, so the stored level can
			// match an item.
			cmbTPCMgrSyncLoggingLevel.DataSource =  Enum.GetValues(typeof(eMIROLIX_SSLoggingLevel));
			cmbTPCMgrSyncLoggingLevel.DataBindings.Add("SelectedItem", BindingSource_AppPrefs, 
				"SyncServerLoggingLevel", true, DataSourceUpdateMode.OnPropertyChanged);

			txtSyncServiceActiveProject.DataBindings.Add("Text", BindingSource_AppPrefs, 
				"SyncServiceActiveProjectFile", true, DataSourceUpdateMode.OnPropertyChanged);
			
			txtSyncServicePort.DataBindings.Add("Text", BindingSource_AppPrefs,
				"SyncServicePort", true, DataSourceUpdateMode.OnPropertyChanged);
			
			cmbSyncServiceLoggingLevel.DataSource = Enum.GetValues(typeof(eMIROLIX_SSLoggingLevel));
			cmbSyncServiceLoggingLevel.DataBindings.Add("SelectedItem", BindingSource_AppPrefs,
				"SyncServiceLoggingLevel", true, DataSourceUpdateMode.OnPropertyChanged);


			chkEnableCommandMessages.DataBindings.Add("Checked", BindingSource_AppPrefs,
				"AcceptCommandMessages", false, DataSourceUpdateMode.OnPropertyChanged);
			chkAutoStartReadersOnServiceStart.DataBindings.Add("Checked", BindingSource_AppPrefs,
				"AutoStartReadersOnServiceStart", false, DataSourceUpdateMode.OnPropertyChanged);

		}

		private void			btnOK_Click(object sender, EventArgs e)
		{
			// Commits any pending edit before toXml serialises the prefs.
			if (BindingSource_AppPrefs != null)
			{
				BindingSource_AppPrefs.EndEdit();
			}

			ApplicationPrefs.toXml();

			Close();
		}

		private void			btnCancel_Click(object sender, EventArgs e)
		{
			if (BindingSource_AppPrefs != null)
			{
				BindingSource_AppPrefs.CancelEdit();
			}

			Close();
		}

		private void			frmApplicationPrefs_Load(object sender, EventArgs e)
		{
			_bindControls();
		}

		private void			btnSelectDefaultPath_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog pFolderBrowser = new FolderBrowserDialog();
			// The chosen folder goes into the textbox, whose binding copies it into
			// DefaultProjectsPath.
			pFolderBrowser.SelectedPath = txtDefaultProjectLocation.Text;
			if (pFolderBrowser.ShowDialog() == DialogResult.OK)
			{
				txtDefaultProjectLocation.Text = pFolderBrowser.SelectedPath;
			}
			pFolderBrowser.Dispose();
		}

		private void			btnSelectActiveProject_Click(object sender, EventArgs e)
		{
			OpenFileDialog pFileBrowser = new OpenFileDialog();
			pFileBrowser.InitialDirectory = ApplicationPrefs.DefaultProjectsPath;
			pFileBrowser.AddExtension = true;
			pFileBrowser.DefaultExt = ".tcproj";

			// Fallback filter, replaced by the OEM filter below.
			string sFilter = "ClearStream RFID Project Files (*.tcproj)|*.tcproj";
			using (OEM_Constants oem = new OEM_Constants())
			{
				sFilter = oem.ProjectSaveDialogFilter;
			}

			pFileBrowser.Filter = sFilter;
			pFileBrowser.Multiselect = false;
			if (pFileBrowser.ShowDialog() == DialogResult.OK)
			{
				// The bound textbox passes this path on to SyncServiceActiveProjectFile.
				txtSyncServiceActiveProject.Text = pFileBrowser.FileName;
			}
			pFileBrowser.Dispose();
		}
		#endregion
	}
}
