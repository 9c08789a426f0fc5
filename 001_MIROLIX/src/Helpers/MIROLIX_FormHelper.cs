using System;
using System.Windows.Forms;

namespace MIROLIX.Helpers
{
    public static class MIROLIX_FormHelper
    {
        /// <summary>
        /// Binds a property of the control named sControlName (searched among pParent's nested
        /// controls) to a member of pSource.
        /// </summary>
        public static void bindControlToSimpleObject(Control pParent, string sControlName, string sControlProperty, object pSource, string sDataMember, BindingContext pContext, bool bFormattingEnabled)
        {
            Control pControl = getControlByName(pParent, sControlName);
            if (pControl != null)
            {
                bindControlToSimpleObject(pControl, sControlProperty, pSource, sDataMember, pContext, bFormattingEnabled);
            }
        }

        /// <summary>
        /// Binds a property of pControl itself to a member of pSource, replacing an earlier binding
        /// of that property.
        /// </summary>
        public static void bindControlToSimpleObject(Control pControl, string sControlProperty, object pSource, string sDataMember, BindingContext pContext, bool bFormattingEnabled)
        {
            if (pContext != null)
            {
                pControl.BindingContext = pContext;
            }
            Binding pOld = pControl.DataBindings[sControlProperty];
            if (pOld != null)
            {
                pControl.DataBindings.Remove(pOld);
            }
            pControl.DataBindings.Add(new Binding(sControlProperty, pSource, sDataMember, bFormattingEnabled));
        }

        /// <summary>
        /// The control named sName among pParent's nested controls, or null.
        /// </summary>
        public static Control getControlByName(Control pParent, string sName)
        {
            if (pParent == null)
            {
                return null;
            }
            Control[] pFound = pParent.Controls.Find(sName, true);
            return pFound.Length > 0 ? pFound[0] : null;
        }
    }
}
