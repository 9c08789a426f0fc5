/*
 * Declares the contracts linking views that bind their controls, objects exposing a controller,
 * and controllers owning an edit form.
 */
using System.Windows.Forms;

namespace MIROLIX.Controls
{
  public interface IPTS_BindableView
  {
    void bindControls();
  }

  public interface IPTS_ControlledObject
  {
    IPTS_ObjectController IController { get;  }
  }

  public interface IPTS_ObjectController
  {
    Form IEditForm { get; set; }
  }
}
