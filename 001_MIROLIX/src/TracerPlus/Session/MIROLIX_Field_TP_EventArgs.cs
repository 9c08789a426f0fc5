using System;

using MIROLIX.Data;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// Names the field an event is about, for example the field whose type changed.
    /// </summary>
    public class MIROLIX_Field_TP_EventArgs : EventArgs
    {
        private MIROLIX_Field m_pField;

        public MIROLIX_Field_TP_EventArgs(MIROLIX_Field pField)
        {
            m_pField = pField;
        }

        public MIROLIX_Field Field
        {
            get { return m_pField; }
        }
    }
}
