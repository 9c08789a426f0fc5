using System.Windows.Forms;

namespace MIROLIX.Controls
{
  /// <summary>
  /// A view that wires its controls to data on demand.
  /// </summary>
  public interface IPTS_BindableView
  {
    void bindControls();
  }

  public interface IPTS_ControlledObject
  {
    IPTS_ObjectController IController { get;  }
  }

  /// <summary>
  /// Links an object to the form used to edit it.
  /// </summary>
  public interface IPTS_ObjectController
  {
    Form IEditForm { get; set; }
  }

  public enum eMIROLIX_ViewerFormType
  {
    /// <summary>
    /// Explicit values keep stored settings stable if members are reordered.
    /// </summary>
    Tabs = 0,
    MDIChild = 1,
  }

  public enum eMIROLIX_NavigateWith
  {
    Tree = 0,
    ButtonBar = 1,
  }
}
