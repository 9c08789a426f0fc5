using System;
using System.ComponentModel;

using MIROLIX.TracerPlus.Session;

namespace MIROLIX.Data
{
    /// <summary>
    /// Raised when a field's FieldType changes; e.Field is the field.
    /// </summary>
    public delegate void FieldTypeChangedEventHandler(object sender, MIROLIX_Field_TP_EventArgs e);

    /// <summary>
    /// One field of a session: its identity (FieldIndex, Name), its field and data types and the
    /// session that owns it. Every setter raises PropertyChanged with the property name when the
    /// value really changes.
    /// </summary>
    public class MIROLIX_Field : INotifyPropertyChanged
    {
        #region Constants
        public const string XML_ELE_FIELD = "field";
        public const string XML_ATTRIB_FIELDTYPE = "fieldtype";
        #endregion

        #region Member Variables
        private int m_nFieldIndex;
        private string m_sName = "";
        protected eMIROLIX_FieldType m_eFieldType = eMIROLIX_FieldType.Alpha;
        private eMIROLIX_DataType m_eDataType = eMIROLIX_DataType.Alpha;
        private bool m_bIncludeInDataExport = true;
        private MIROLIX_Session m_pSession;
        #endregion

        #region Events
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [field: NonSerialized]
        public event FieldTypeChangedEventHandler FieldTypeChanged;

        protected void FirePropertyChanged(string sPropertyName)
        {
            var propHandler = PropertyChanged;
            if (propHandler != null)
                propHandler(this, new PropertyChangedEventArgs(sPropertyName));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Fixed number of the field in its session; other settings refer to fields by it.
        /// </summary>
        public int FieldIndex
        {
            get { return m_nFieldIndex; }
            set
            {
                if (value != m_nFieldIndex)
                {
                    m_nFieldIndex = value;
                    FirePropertyChanged("FieldIndex");
                }
            }
        }

        /// <summary>
        /// Never null: null is stored as an empty name.
        /// </summary>
        public string Name
        {
            get { return m_sName; }
            set
            {
                if (value == null)
                    value = "";
                if (value != m_sName)
                {
                    m_sName = value;
                    FirePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Raises FieldTypeChanged after PropertyChanged.
        /// </summary>
        public eMIROLIX_FieldType FieldType
        {
            get { return m_eFieldType; }
            set
            {
                if (value != m_eFieldType)
                {
                    m_eFieldType = value;
                    FirePropertyChanged("FieldType");
                    var typeHandler = FieldTypeChanged;
                    if (typeHandler != null)
                        typeHandler(this, new MIROLIX_Field_TP_EventArgs(this));
                }
            }
        }

        public eMIROLIX_DataType DataType
        {
            get { return m_eDataType; }
            set
            {
                if (value != m_eDataType)
                {
                    m_eDataType = value;
                    FirePropertyChanged("DataType");
                }
            }
        }

        public bool IncludeInDataExport
        {
            get { return m_bIncludeInDataExport; }
            set
            {
                if (value != m_bIncludeInDataExport)
                {
                    m_bIncludeInDataExport = value;
                    FirePropertyChanged("IncludeInDataExport");
                }
            }
        }

        /// <summary>
        /// Owning session, used to resolve field indexes while loading. May be null.
        /// </summary>
        public MIROLIX_Session Session
        {
            get { return m_pSession; }
            set { m_pSession = value; }
        }
        #endregion
    }
}
