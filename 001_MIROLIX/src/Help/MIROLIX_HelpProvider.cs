/*
 * Adds a method that opens the configured help file at a given navigator and keyword, returning
 * silently when no file is set.
 */
using System.Windows.Forms;

namespace MIROLIX.Help
{
   public class MIROLIX_HelpProvider : HelpProvider
   {
      public void MIROLIX_ShowHelp(Control pControl, HelpNavigator pHelpNavigator, string HelpKeyword)
      {
             if (this.HelpNamespace == null || this.HelpNamespace.Length <=0)
                return;
         
            System.Windows.Forms.Help.ShowHelp(pControl, HelpNamespace, pHelpNavigator, HelpKeyword);
      }
   }
}
