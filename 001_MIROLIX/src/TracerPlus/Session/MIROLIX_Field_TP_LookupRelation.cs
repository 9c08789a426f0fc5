namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// One join of a lookup: a field of the looking-up session and the field of the source
    /// session it must equal.
    /// </summary>
    public class MIROLIX_Field_TP_LookupRelation
    {
        private MIROLIX_Field_TP m_pLocalField;
        private MIROLIX_Field_TP m_pRemoteField;

        public MIROLIX_Field_TP LocalField
        {
            get { return m_pLocalField; }
            set { m_pLocalField = value; }
        }

        public MIROLIX_Field_TP RemoteField
        {
            get { return m_pRemoteField; }
            set { m_pRemoteField = value; }
        }
    }
}
