/*
 * Shows session fields as columns of a DataGridView, and saves and restores its layout and three
 * option flags as XML. Each column carries its field object in Tag, and addField,
 * addColumnForFieldIndex, findColByFieldIndex and toXML all rely on that link to tell which field
 * a column shows. toXML writes the option flags and each column's field index and width. fromXML
 * reads them back, adding a column for each saved field index through the parent session's field
 * lookup before applying its width. The option properties raise PropertyChanged when their value
 * changes, but loading from XML sets the fields without raising it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.ComponentModel;

using MIROLIX.TracerPlus.Session;
using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.Controls
{
    /// <summary>
    /// 
    /// Implements the general Tracer Plus DataGrid, for displaying session data.
    /// 
    /// </summary>
    public
        class MIROLIX_Grid :
        DataGridView,
        INotifyPropertyChanged
    {
        #region private static constants
        /// <summary>
        /// Element and attribute names shared by toXML and the readers below; a name changed here
        /// no longer matches grid XML written with the previous name.
        /// </summary>
        private const string XML_ELE_GRID = "grid";
        private const string XML_ELE_OPTIONS = "options";
        private const string XML_ATTRIB_EDITONFIND = "editonfind";
        private const string XML_ATTRIB_EDITONCLICK = "editonclick";
        private const string XML_ATTRIB_RETAINFILTER = "retainfilter";
        private const string XML_ELE_COLUMNS = "columns";
        private const string XML_ELE_COLUMN = "column";
        private const string XML_ATTRIB_COLWIDTH = "width";
        private const string XML_ATTRIB_FIELDINDEX = "fieldindex";
        #endregion //private static constants
        #region private members

        /// <summary>
        /// Session that addColumnForFieldIndex uses to look up a field by index; when it is null,
        /// that method adds nothing, so no columns are restored from XML.
        /// </summary>
        private
            MIROLIX_Session_TP
            m_pParentSession;

        /// <summary>
        /// The grid whose columns this class manages: this grid itself, so the columns that
        /// addField, addColumnForFieldIndex and the XML methods add are the ones shown.
        /// </summary>
        private
            DataGridView
            m_pControl;

        /// <summary>
        /// Option flags kept in the options element; each starts false, which is also the value
        /// _gridOptionsFromXML uses when an attribute is absent.
        /// </summary>
        private
            bool
            m_bEditOnFind = false;
        
        private 
            bool 
            m_bEditOnClick = false;

        private
            bool
            m_bRetainGridFilter = false;

        #endregion
        #region INotifyPropertyChanged Members

        public 
            event 
            PropertyChangedEventHandler 
            PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name; the null check keeps a grid with no
        /// listeners from throwing.
        /// </summary>
        protected 
            void 
            FirePropertyChanged(string sPropertyName)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
            }
        }
        #endregion //INotifyPropertyChanged Members

        #region constructors
        #endregion //constructors
        #region public methods
        public
            MIROLIX_Grid(MIROLIX_Session_TP pParent)
        {
            m_pParentSession = pParent;
            m_pControl = this;
        }

        #endregion
        #region public properties

        public
            bool
            EditOnFind
        {
            get
            {
                return m_bEditOnFind;
            }

            set
            {
                // Only a real change is stored and announced, so setting the same value again
                // raises no event; the other two flags follow the same rule.
                if( value != m_bEditOnFind )
                {
                    m_bEditOnFind = value;
                    FirePropertyChanged("EditOnFind");
                }
            }
        }

        public
            bool
            EditOnClick
        {
            get
            {
                return m_bEditOnClick;
            }

            set
            {
                if( value != m_bEditOnClick )
                {
                    m_bEditOnClick = value;
                    FirePropertyChanged("EditOnClick");
                }
            }
        }

        public
            bool
            RetainGridFilter
        {
            get
            {
                return m_bRetainGridFilter;
            }

            set
            {
                if( value != m_bRetainGridFilter )
                {
                    m_bRetainGridFilter = value;
                    FirePropertyChanged("RetainGridFilter");
                }
            }
        }

        #endregion
        #region help functions
        /// <summary>
        /// adds a field as column to grid
        /// </summary>
        public
            void
            addField(MIROLIX_Field_TP fieldToAdd)
        {
            //check if we already have the field
            foreach (DataGridViewColumn dgvColTemp in m_pControl.Columns)
            {
                // Tag is typed object, so == compares references: the same field instance already
                // shown stops the add, while a different instance with the same FieldIndex is
                // still added.
                if (dgvColTemp.Tag is MIROLIX_Field_TP
                    && dgvColTemp.Tag == fieldToAdd)
                {
                    return;
                }
            }
            //This is ugly, but we need to manually add columns to the generated DGV.
            Trace.WriteLine("Adding field to session grid: " + fieldToAdd.Name);
            {
                // Columns.Add(name, headerText) returns the new column's index, which is used to
                // set its Tag; the field name serves as both column name and header.
                int i = m_pControl.Columns.Add(fieldToAdd.Name, fieldToAdd.Name);
                m_pControl.Columns[i].Name = fieldToAdd.Name;
                m_pControl.Columns[i].Tag = fieldToAdd;
            }
        }

        public
            void
            addColumnForFieldIndex(int nFieldIndex)
        {
            //if our node container isn't valid, we can't do anything here.
            if (m_pParentSession == null)
            {
                return;
            }
            //Check if we already have a column that matches the field
            foreach (DataGridViewColumn dgvColTemp in m_pControl.Columns)
            {
                // Matching here is by FieldIndex rather than by instance, so restoring the same
                // grid XML twice still leaves one column per field index.
                if (dgvColTemp.Tag is MIROLIX_Field_TP &&
                    ((MIROLIX_Field_TP)dgvColTemp.Tag).FieldIndex == nFieldIndex)
                {
                    return;
                }

            }
            //Get the field that would match this field index.
            MIROLIX_Field_TP fieldTemp = m_pParentSession.getFieldByFieldIndex(nFieldIndex);
            // An index the session does not know adds no column; findColByFieldIndex then finds
            // none, so the saved width for that entry is dropped.
            if (fieldTemp == null)
            {
                return;
            }
            //Add the column and tag it to the field.
            {
                // A restored column is named and headed after its field, as addField does.
                int i = m_pControl.Columns.Add(fieldTemp.Name, fieldTemp.Name);
                m_pControl.Columns[i].Name = fieldTemp.Name;
                m_pControl.Columns[i].Tag = fieldTemp;
            }
        }

        /// <summary>
        /// Exposes the managed column collection; since m_pControl is this grid, it is the same
        /// collection as Columns.
        /// </summary>
        public
            DataGridViewColumnCollection
            Columns_MIROLIX
        {
            get
            {
                return m_pControl.Columns;

            }
        }

        public
            DataGridViewColumn
            findColByFieldIndex(int nFieldIndex)
        {
            // Returns the first column in collection order whose field has the index, or null when
            // none does; every column's Tag must be a MIROLIX_Field_TP, as the two add methods set
            // it, because it is cast directly.
            foreach (DataGridViewColumn dgvColTemp in m_pControl.Columns)
            {
                if (((MIROLIX_Field_TP)dgvColTemp.Tag).FieldIndex == nFieldIndex)
                {
                    return dgvColTemp;
                }
            }
            return null;


        }
        #endregion //help functions
        #region xml functions
        public
            void
            toXML(XmlWriter xmlDest)
        {
            // Writes a grid element holding an options element and a columns element, with
            // WriteRaw line breaks placing each on its own line; bool.ToString writes True or
            // False, e.g. editonfind="True".
            xmlDest.WriteStartElement(XML_ELE_GRID);
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteStartElement(XML_ELE_OPTIONS);
            xmlDest.WriteAttributeString(XML_ATTRIB_EDITONFIND, this.EditOnFind.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_EDITONCLICK, this.EditOnClick.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_RETAINFILTER, this.RetainGridFilter.ToString());
            xmlDest.WriteEndElement();
            xmlDest.WriteRaw("\r\n");
            xmlDest.WriteStartElement(XML_ELE_COLUMNS);
            xmlDest.WriteRaw("\r\n");
            // Columns are written in collection order with their field index and pixel width, e.g.
            // <column fieldindex="3" width="120" />; each Tag must be a field here as well.
            foreach (DataGridViewColumn dgvColTemp in m_pControl.Columns)
            {
                xmlDest.WriteStartElement(XML_ELE_COLUMN);
                xmlDest.WriteAttributeString(XML_ATTRIB_FIELDINDEX, ((MIROLIX_Field_TP)dgvColTemp.Tag).FieldIndex.ToString());
                xmlDest.WriteAttributeString(XML_ATTRIB_COLWIDTH, dgvColTemp.Width.ToString());
                xmlDest.WriteEndElement();
                xmlDest.WriteRaw("\r\n");
            }
            xmlDest.WriteEndElement();
            xmlDest.WriteRaw("\r\n");

            xmlDest.WriteEndElement();
        }

        public
            void
            fromXML(XmlNode nodeGrid)
        {
            if (nodeGrid == null)
            {
                return;
            }
            // Children are handled in document order and matched by exact element name; any other
            // node, such as a comment or whitespace, is skipped.
            foreach (XmlNode nodeTemp in nodeGrid.ChildNodes)
            {
                if (nodeTemp.Name.Equals(XML_ELE_COLUMNS))
                {
                    //do columns tag
                    _gridColumnsFromXML(nodeTemp);
                }
                else if (nodeTemp.Name.Equals(XML_ELE_OPTIONS))
                {
                    //do options tag
                    _gridOptionsFromXML(nodeTemp);
                }
            }
        }

        private
            void
            _gridColumnsFromXML(XmlNode nodeColumns)
        {
            if (nodeColumns == null)
            {
                return;
            }
            // For <column fieldindex="3" width="120" />, field 3 gets a column if the session has
            // it and no column for it exists yet, then that column is set to 120 wide; a missing
            // width keeps the column's current width.
            foreach (XmlNode nodeCol in nodeColumns.ChildNodes)
            {
                // A missing or unreadable fieldindex is passed on as -1. Columns are added in file
                // order, so the saved column order is restored, with the width written for each.
                int tempFldInd = MIROLIX_XmlHelper.AttributeAsInt(nodeCol, XML_ATTRIB_FIELDINDEX, -1);
                addColumnForFieldIndex(tempFldInd);
                DataGridViewColumn col = findColByFieldIndex(tempFldInd);
                if (col != null)
                    col.Width = MIROLIX_XmlHelper.AttributeAsInt(nodeCol, XML_ATTRIB_COLWIDTH, col.Width);
            }
        }

        private
            void
            _gridOptionsFromXML(XmlNode nodeOptions)
        {
            if (nodeOptions == null)
            {
                return;
            }
            // The fields are set directly, bypassing the property setters, so loading raises no
            // PropertyChanged; an absent attribute resets its flag to false rather than keeping
            // the current value.
            m_bEditOnClick = MIROLIX_XmlHelper.AttributeAsBool(nodeOptions, XML_ATTRIB_EDITONCLICK, false);
            m_bEditOnFind = MIROLIX_XmlHelper.AttributeAsBool(nodeOptions, XML_ATTRIB_EDITONFIND, false);
            m_bRetainGridFilter = MIROLIX_XmlHelper.AttributeAsBool(nodeOptions, XML_ATTRIB_RETAINFILTER, false);
        }
        #endregion //xml functions
    }
}
