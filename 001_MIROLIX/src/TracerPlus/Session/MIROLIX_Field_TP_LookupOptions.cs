/*
 * Holds a field's lookup settings and round-trips them through a "lookupoptions" XML element.
 * Fields and the source session are stored as indexes. fromXML resolves local fields through the
 * parent field's session, the source session through that session's project, and source fields
 * through the source session, adding missing fields by index. The source session is read before
 * the source field and the relations, since both take their fields from it. Setters other than
 * ParentField raise PropertyChanged only when the value actually changes.
 */
using System;
using System.ComponentModel;
using System.Xml;

using MIROLIX.Data;
using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// Settings for looking a field's value up in another session: the field whose data triggers
    /// the lookup, the source session and field, the joins between the two sessions and the
    /// messages. Fields and the source session are saved by index and resolved when read.
    /// </summary>
    public class MIROLIX_Field_TP_LookupOptions : INotifyPropertyChanged
    {
        #region Constants
        /// <summary>
        /// Written by toXML; fromXML does not check this name and reads whatever node it is given.
        /// </summary>
        private const string XML_ELE_LOOKUPOPTIONS = "lookupoptions";
        /// <summary>
        /// Only children with this name are read back as relations; any other child is skipped.
        /// </summary>
        private const string XML_ELE_RELATION = "relation";
        private const string XML_ATTRIB_TRIGGERFIELD = "triggerfield";
        private const string XML_ATTRIB_SOURCESESSION = "sourcesession";
        private const string XML_ATTRIB_SOURCEFIELD = "sourcefield";
        private const string XML_ATTRIB_NOTFOUNDMESSAGE = "notfoundmsg";
        private const string XML_ATTRIB_STATICFOUNDSTRING = "staticfound";
        private const string XML_ATTRIB_UPDATESOURCE = "updatesource";
        private const string XML_ATTRIB_APPENDIFNOTFOUND = "appendifnotfound";
        private const string XML_ATTRIB_JOINFILTERTYPE = "jointype";
        private const string XML_ATTRIB_LOCALFIELD = "localfield";
        private const string XML_ATTRIB_REMOTEFIELD = "remotefield";
        #endregion

        #region Member Variables
        /// <summary>
        /// Its Session resolves the trigger field and each relation's local field, and its Project
        /// supplies the source session.
        /// </summary>
        private MIROLIX_Field_TP m_pParentField;
        private MIROLIX_Field_TP m_pTriggerField;
        /// <summary>
        /// Reached through the parent session's project by index; null when there is no parent,
        /// session or project.
        /// </summary>
        private MIROLIX_Session_TP m_pSourceSession;
        private MIROLIX_Field_TP m_pSourceField;
        /// <summary>
        /// The empty-string defaults match the fromXML defaults, so a missing attribute reads back
        /// the same as a new object.
        /// </summary>
        private string m_sNotFoundMessage = "";
        private string m_sStaticFoundString = "";
        private bool m_bUpdateSource;
        private bool m_bAppendIfNotFound;
        /// <summary>
        /// ftAnd is also the fromXML default for a missing jointype attribute.
        /// </summary>
        private eMIROLIX_JoinFilterType m_eJoinFilterType = eMIROLIX_JoinFilterType.ftAnd;
        /// <summary>
        /// Created once and never replaced; fromXML clears and refills it in place, so anything
        /// bound to this list keeps seeing the same instance.
        /// </summary>
        private BindingList<MIROLIX_Field_TP_LookupRelation> m_aRelations = new BindingList<MIROLIX_Field_TP_LookupRelation>();
        #endregion

        /// <summary>
        /// The parent may be null, in which case fromXML resolves no local fields and no source
        /// session.
        /// </summary>
        public MIROLIX_Field_TP_LookupOptions(MIROLIX_Field_TP pParentField)
        {
            m_pParentField = pParentField;
        }

        #region Events
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string sPropertyName)
        {
            // The handler is copied to a local before the null check, so a handler removed between
            // the check and the call cannot turn into a null call.
            var propHandler = PropertyChanged;
            if (propHandler != null)
                propHandler(this, new PropertyChangedEventArgs(sPropertyName));
        }
        #endregion

        #region Properties
        public MIROLIX_Field_TP ParentField
        {
            get { return m_pParentField; }
            set { m_pParentField = value; }
        }

        public MIROLIX_Field_TP TriggerField
        {
            get { return m_pTriggerField; }
            set
            {
                // Fields are compared by reference, so assigning the same object again raises
                // nothing.
                if (value != m_pTriggerField)
                {
                    m_pTriggerField = value;
                    FirePropertyChanged("TriggerField");
                }
            }
        }

        public MIROLIX_Session_TP SourceSession
        {
            get { return m_pSourceSession; }
            set
            {
                if (value != m_pSourceSession)
                {
                    m_pSourceSession = value;
                    FirePropertyChanged("SourceSession");
                }
            }
        }

        /// <summary>
        /// Field of the source session whose value is brought back.
        /// </summary>
        public MIROLIX_Field_TP SourceField
        {
            get { return m_pSourceField; }
            set
            {
                if (value != m_pSourceField)
                {
                    m_pSourceField = value;
                    FirePropertyChanged("SourceField");
                }
            }
        }

        public string NotFoundMessage
        {
            get { return m_sNotFoundMessage; }
            set
            {
                // String != compares values, so assigning an equal but distinct string raises no
                // event.
                if (value != m_sNotFoundMessage)
                {
                    m_sNotFoundMessage = value;
                    FirePropertyChanged("NotFoundMessage");
                }
            }
        }

        public string StaticFoundString
        {
            get { return m_sStaticFoundString; }
            set
            {
                if (value != m_sStaticFoundString)
                {
                    m_sStaticFoundString = value;
                    FirePropertyChanged("StaticFoundString");
                }
            }
        }

        public bool UpdateSource
        {
            get { return m_bUpdateSource; }
            set
            {
                if (value != m_bUpdateSource)
                {
                    m_bUpdateSource = value;
                    FirePropertyChanged("UpdateSource");
                }
            }
        }

        public bool AppendIfNotFound
        {
            get { return m_bAppendIfNotFound; }
            set
            {
                if (value != m_bAppendIfNotFound)
                {
                    m_bAppendIfNotFound = value;
                    FirePropertyChanged("AppendIfNotFound");
                }
            }
        }

        public eMIROLIX_JoinFilterType JoinFilterType
        {
            get { return m_eJoinFilterType; }
            set
            {
                if (value != m_eJoinFilterType)
                {
                    m_eJoinFilterType = value;
                    FirePropertyChanged("JoinFilterType");
                }
            }
        }

        public BindingList<MIROLIX_Field_TP_LookupRelation> Relations
        {
            get { return m_aRelations; }
        }
        #endregion

        #region XML
        /// <summary>
        /// Reads the single child of the "lookup" element. The parent field's session resolves the
        /// trigger and local fields; the source session resolves the source and remote fields.
        /// </summary>
        public void fromXML(XmlNode luNode)
        {
            if (luNode == null)
                return;
            // With no parent field this is null, and _getField then returns null for the trigger
            // field and for every local field.
            MIROLIX_Session pLocalSession = (m_pParentField == null) ? null : m_pParentField.Session;

            // A missing triggerfield attribute gives -1, which _getField turns into null.
            TriggerField = _getField(pLocalSession, MIROLIX_XmlHelper.AttributeAsInt(luNode, XML_ATTRIB_TRIGGERFIELD, -1));
            int nSessionIndex = MIROLIX_XmlHelper.AttributeAsInt(luNode, XML_ATTRIB_SOURCESESSION, -1);
            // A negative or missing index leaves SourceSession as it was instead of clearing it.
            if (nSessionIndex >= 0)
                SourceSession = _getSourceSession(nSessionIndex);
            // Must follow the source session step, since the source field is looked up in whatever
            // SourceSession now holds; with no session it becomes null.
            SourceField = _getField(SourceSession, MIROLIX_XmlHelper.AttributeAsInt(luNode, XML_ATTRIB_SOURCEFIELD, -1));
            NotFoundMessage = MIROLIX_XmlHelper.AttributeAsString(luNode, XML_ATTRIB_NOTFOUNDMESSAGE, "");
            StaticFoundString = MIROLIX_XmlHelper.AttributeAsString(luNode, XML_ATTRIB_STATICFOUNDSTRING, "");
            UpdateSource = MIROLIX_XmlHelper.AttributeAsBool(luNode, XML_ATTRIB_UPDATESOURCE, false);
            AppendIfNotFound = MIROLIX_XmlHelper.AttributeAsBool(luNode, XML_ATTRIB_APPENDIFNOTFOUND, false);
            // The helper returns object, so the result is cast back to the enum; ftAnd is used
            // when the attribute is absent.
            JoinFilterType = (eMIROLIX_JoinFilterType)MIROLIX_XmlHelper.AttributeAsEnum(luNode, XML_ATTRIB_JOINFILTERTYPE,
                typeof(eMIROLIX_JoinFilterType), eMIROLIX_JoinFilterType.ftAnd);

            // Cleared first so reading the same node twice does not duplicate relations.
            Relations.Clear();
            foreach (XmlNode node in luNode.ChildNodes)
            {
                if (!node.Name.Equals(XML_ELE_RELATION))
                    continue;
                MIROLIX_Field_TP_LookupRelation rel = new MIROLIX_Field_TP_LookupRelation();
                // Local fields come from the parent's session and remote fields from the source
                // session, the same split as trigger and source field.
                rel.LocalField = _getField(pLocalSession, MIROLIX_XmlHelper.AttributeAsInt(node, XML_ATTRIB_LOCALFIELD, -1));
                rel.RemoteField = _getField(SourceSession, MIROLIX_XmlHelper.AttributeAsInt(node, XML_ATTRIB_REMOTEFIELD, -1));
                // A relation missing either side is dropped; for example remotefield="-1", or no
                // source session, gives a null RemoteField, so each relation read has both fields
                // set.
                if (rel.LocalField != null && rel.RemoteField != null)
                    Relations.Add(rel);
            }
        }

        /// <summary>
        /// Writes one element into the open "lookup" element; a field or session that is not set
        /// is written as -1.
        /// </summary>
        public void toXML(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_LOOKUPOPTIONS);
            // -1 marks an unset field or session; for fields, fromXML reads -1 back as null.
            xmlDest.WriteAttributeString(XML_ATTRIB_TRIGGERFIELD, (TriggerField == null ? -1 : TriggerField.FieldIndex).ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_SOURCESESSION, (SourceSession == null ? -1 : SourceSession.SessionIndex).ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_SOURCEFIELD, (SourceField == null ? -1 : SourceField.FieldIndex).ToString());
            // The messages are written as they are, so "" reads back as "", the same as a missing
            // attribute.
            xmlDest.WriteAttributeString(XML_ATTRIB_NOTFOUNDMESSAGE, NotFoundMessage);
            xmlDest.WriteAttributeString(XML_ATTRIB_STATICFOUNDSTRING, StaticFoundString);
            xmlDest.WriteAttributeString(XML_ATTRIB_UPDATESOURCE, UpdateSource.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_APPENDIFNOTFOUND, AppendIfNotFound.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_JOINFILTERTYPE, JoinFilterType.ToString());
            // Each relation becomes a child "relation" element with both field indexes, the form
            // fromXML reads back.
            foreach (MIROLIX_Field_TP_LookupRelation rel in Relations)
            {
                xmlDest.WriteStartElement(XML_ELE_RELATION);
                xmlDest.WriteAttributeString(XML_ATTRIB_LOCALFIELD, rel.LocalField.FieldIndex.ToString());
                xmlDest.WriteAttributeString(XML_ATTRIB_REMOTEFIELD, rel.RemoteField.FieldIndex.ToString());
                xmlDest.WriteEndElement();
            }
            xmlDest.WriteEndElement();
        }
        #endregion

        #region Implementation
        /// <summary>
        /// The source session comes from the project of the field's session; a session with no
        /// project has no source session.
        /// </summary>
        private MIROLIX_Session_TP _getSourceSession(int nSessionIndex)
        {
            // Found the same way fromXML finds it, from the parent field's session.
            MIROLIX_Session pLocalSession = (m_pParentField == null) ? null : m_pParentField.Session;
            IPTS_LookupOptions_SessionFactory pFactory = (pLocalSession == null) ? null : pLocalSession.Project;
            // Resolved through addSession with the index and true; null when there is no parent,
            // session or project.
            return (pFactory == null) ? null : pFactory.addSession(nSessionIndex, true);
        }

        /// <summary>
        /// The field with this index in the session, added when missing; null for a negative
        /// index or no session.
        /// </summary>
        private static MIROLIX_Field_TP _getField(MIROLIX_Session pSession, int nFieldIndex)
        {
            // A negative index, including the -1 that stands for a missing attribute, returns null
            // without touching the session.
            if (pSession == null || nFieldIndex < 0)
                return null;
            // Looked up first; addField with the same index runs only when the session returns
            // nothing.
            MIROLIX_Field pField = pSession.getFieldByFieldIndex(nFieldIndex);
            if (pField == null)
                pField = pSession.addField(nFieldIndex);
            // as yields null rather than throwing when the session holds a field that is not a
            // MIROLIX_Field_TP.
            return pField as MIROLIX_Field_TP;
        }
        #endregion
    }
}
