/*
 * Drives a status viewer for the socket server by creating the form on first use and pointing it
 * back at this controller. It then binds five labels to properties of the server's status object.
 * showEditForm opens the viewer as its own window. getEmbbedableEditForm turns it into a
 * borderless child form that another container can host. SocketServer must be set before either
 * call, because the bindings read SocketServer.ServerStatus.
 */
using MIROLIX.Controls;
using MIROLIX.Helpers;
using TPConnect_SyncServer;

namespace TPConnect_SyncServer
{
  public class MIROLIX_SocketServer_TPC_Controller
  {
    private MIROLIX_SocketServer_TPC_Viewer m_pEditForm;
    private MIROLIX_SocketServer_TPC m_pSocketServer;
    
    public MIROLIX_SocketServer_TPC SocketServer
    {
      get { return m_pSocketServer; }
      set { m_pSocketServer = value; }
    }
    
    public MIROLIX_SocketServer_TPC_Viewer EditForm
    {
      get
      {
        // The form is built only once, so repeated calls reuse the same viewer, which keeps its
        // Controller link.
        if (m_pEditForm == null)
        {
          m_pEditForm = new MIROLIX_SocketServer_TPC_Viewer();
          m_pEditForm.Controller = this;
        }
        return m_pEditForm;
      }
      set { m_pEditForm = value; }
    }


    public void showEditForm() 
    {
      EditForm.Show();
      initViewer();
    }

    public MIROLIX_SocketServer_TPC_Viewer getEmbbedableEditForm()
    {
      // A form must stop being top-level before it can be added to another control's Controls
      // collection.
      EditForm.TopLevel = false;
      EditForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      
      initViewer();
      return EditForm;
    }

    /// <summary>
    /// Reads m_pEditForm directly rather than EditForm, so it relies on the form already existing;
    /// both callers touch EditForm first.
    /// </summary>
    public void initViewer()
    {
      MIROLIX_FormHelper.bindControlToSimpleObject(m_pEditForm, "lblRunningSince", "Text", SocketServer.ServerStatus, "RunningSince", new System.Windows.Forms.BindingContext(), true);
      MIROLIX_FormHelper.bindControlToSimpleObject(m_pEditForm, "lblBytesIn", "Text", SocketServer.ServerStatus, "BytesIn", new System.Windows.Forms.BindingContext(), true);
      MIROLIX_FormHelper.bindControlToSimpleObject(m_pEditForm, "lblBytesOut", "Text", SocketServer.ServerStatus, "BytesOut", new System.Windows.Forms.BindingContext(), true);
      MIROLIX_FormHelper.bindControlToSimpleObject(m_pEditForm, "lblMessagesProcessed", "Text", SocketServer.ServerStatus, "MessagesProcessed", new System.Windows.Forms.BindingContext(), true);
      MIROLIX_FormHelper.bindControlToSimpleObject(m_pEditForm, "lblClientCount", "Text", SocketServer.ServerStatus, "ClientCount", new System.Windows.Forms.BindingContext(), true);
    }

  }
}
