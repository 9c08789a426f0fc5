using System;
using System.Collections.Generic;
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
        /// The control named sName among pParent's nested controls, or null. The search goes level
        /// by level, so a form's own control is found before a same-named one of a form it hosts
        /// deeper down.
        /// </summary>
        public static Control getControlByName(Control pParent, string sName)
        {
            if (pParent == null)
            {
                return null;
            }
            Queue<Control> aLevel = new Queue<Control>();
            aLevel.Enqueue(pParent);
            while (aLevel.Count > 0)
            {
                foreach (Control pChild in aLevel.Dequeue().Controls)
                {
                    if (string.Equals(pChild.Name, sName, StringComparison.OrdinalIgnoreCase))
                    {
                        return pChild;
                    }
                    aLevel.Enqueue(pChild);
                }
            }
            return null;
        }
    }
}
