/*
 * Lazily creates and caches the forms that display a sync process: an edit viewer built around
 * this controller, and two embeddable dataset viewers for the process's source and destination
 * data sets. Each dataset viewer getter reassigns the viewer's DataSet from the current
 * SyncProcess, which is itself created with a null profile when none has been set.
 */
using System.Windows.Forms;

using MIROLIX.Data;
using MIROLIX.IO;

namespace MIROLIX.TracerPlus.IO
{
  public class MIROLIX_SyncProcess_Data_Controller
  {
    private Form              m_pEditForm;
    private Form              m_fSourceData;
    private Form              m_fDestinationData;
    private MIROLIX_SyncProcess_TP    m_pSyncProcess;

    public MIROLIX_SyncProcess_Data_Controller(MIROLIX_SyncProcess_TP pSyncProcess)
    {
      SyncProcess = pSyncProcess;
    }


    public Form EditForm
    {
      get
      {
        if(m_pEditForm == null)
        {
          // Created on first access with this controller passed in, then bindControls runs once
          // for the new form; the setter does the same for a replacement form.
          m_pEditForm  = new MIROLIX_SyncProcess_Data_Viewer(this);
          bindControls();
        }
        return m_pEditForm;
      }
      set
      {
        if(value != m_pEditForm)
        {
          m_pEditForm = value;
          bindControls();
        }
      }
    }

    public Form SourceDataSetForm
    {
      get
      {
        if(this.SyncProcess == null)
          return null;

        if(m_fSourceData == null)
        {
          m_fSourceData = (Form)new MIROLIX_DataSet_Data_Viewer();
          // The viewer is made non-top-level and borderless so that it can be placed inside
          // another control, and Show makes it visible once it is hosted.
          m_fSourceData.TopLevel = false;
          m_fSourceData.FormBorderStyle = FormBorderStyle.None;
          m_fSourceData.Show();
        }
        ((MIROLIX_DataSet_Data_Viewer)m_fSourceData).DataSet = ((MIROLIX_SyncProcess)this.SyncProcess).DataSet_Source;
        return m_fSourceData;
      }
      set
      {
        m_fSourceData = value;
      }
    }

    public Form DestDataSetForm
    {
      get
      {
        if(m_fDestinationData == null)
        {
          m_fDestinationData = (Form)new MIROLIX_DataSet_Data_Viewer();
          m_fDestinationData.TopLevel = false;
          m_fDestinationData.FormBorderStyle = FormBorderStyle.None;
          m_fDestinationData.Show();
        }
        ((MIROLIX_DataSet_Data_Viewer)m_fDestinationData).DataSet = ((MIROLIX_SyncProcess)this.SyncProcess).DataSet_Dest;
        return m_fDestinationData;
      }
      set
      {
        m_fDestinationData = value;
      }
    }

    public MIROLIX_SyncProcess_TP SyncProcess
    {
      get
      {
        if(m_pSyncProcess == null)
        {
          // Created on first read with a null profile, so this getter never returns null.
          m_pSyncProcess = new MIROLIX_SyncProcess_TP((MIROLIX_SyncProfile_TP)null);
        }
        return m_pSyncProcess;
      }
      set
      {
        if(value != m_pSyncProcess)
          m_pSyncProcess = value; 
      }
    }

    public void bindControls()
    {
    }

  }

}
