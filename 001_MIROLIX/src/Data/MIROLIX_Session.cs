using System;
using System.ComponentModel;

namespace MIROLIX.Data
{
    /// <summary>
    /// A capture session: its general attributes and its list of fields. Derived sessions create
    /// their own kind of field in addField.
    /// </summary>
    public abstract class MIROLIX_Session
    {
        #region Member Variables
        private BindingList<MIROLIX_Field> m_aFields = new BindingList<MIROLIX_Field>();
        private int m_nSessionIndex;
        private string m_sName = "";
        private bool m_bEnabled;
        private bool m_bReadOnly;
        private string m_sXMLFilename;
        private MIROLIX_Project m_pProject;
        #endregion

        #region Events
        /// <summary>
        /// Raised when a field is added to or removed from Fields, through OnCollectionChanged.
        /// </summary>
        [field: NonSerialized]
        public event CollectionChangeEventHandler CollectionChanged;

        protected void OnCollectionChanged(CollectionChangeEventArgs e)
        {
            var collHandler = CollectionChanged;
            if (collHandler != null)
                collHandler(this, e);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The session's fields, kept in the order the derived session gives them.
        /// </summary>
        public BindingList<MIROLIX_Field> Fields
        {
            get { return m_aFields; }
        }

        public int SessionIndex
        {
            get { return m_nSessionIndex; }
            set { m_nSessionIndex = value; }
        }

        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public bool ReadOnly
        {
            get { return m_bReadOnly; }
            set { m_bReadOnly = value; }
        }

        /// <summary>
        /// File the session is loaded from when no other file is named.
        /// </summary>
        public string XMLFilename
        {
            get { return m_sXMLFilename; }
            set { m_sXMLFilename = value; }
        }

        /// <summary>
        /// Project the session belongs to; gives the folder of the project's files.
        /// </summary>
        public MIROLIX_Project Project
        {
            get { return m_pProject; }
            set { m_pProject = value; }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Returns the field with this FieldIndex, adding one when there is none.
        /// </summary>
        public abstract MIROLIX_Field addField(int nFieldIndex);

        /// <summary>
        /// The field whose FieldIndex is nFieldIndex, or null.
        /// </summary>
        public MIROLIX_Field getFieldByFieldIndex(int nFieldIndex)
        {
            foreach (MIROLIX_Field field in Fields)
            {
                if (field != null && field.FieldIndex == nFieldIndex)
                    return field;
            }
            return null;
        }

        /// <summary>
        /// True if the field is in Fields; null gives false.
        /// </summary>
        public bool doesFieldExistInSession(MIROLIX_Field pField)
        {
            if (pField == null)
                return false;
            return Fields.Contains(pField);
        }
        #endregion
    }
}
