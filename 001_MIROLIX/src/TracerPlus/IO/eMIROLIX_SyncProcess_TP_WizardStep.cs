/*
 * Lists the stages of a sync-process wizard, from direction and source selection through field
 * mapping to naming.
 */
using System.Windows.Forms;

using MIROLIX.Data;
using MIROLIX.Helpers;
using MIROLIX.TracerPlus.Session;

namespace MIROLIX.TracerPlus.IO
{
  public enum eMIROLIX_SyncProcess_TP_WizardStep
  {
    Step_Start,
    Step_SelectDirection,
    Step_SelectSource,
    Step_SelectDest,
    Step_MapFields,
    Step_SelectName,
    Step_ViewExisting
  }
}
