/*
 * Holds one start or stop position of a text calculation as three change-notifying values
 * (delimiter type, parameter value, occurrence) and reads and writes them as one XML element.
 * fromXML assigns through the property setters, so loading raises PropertyChanged for each value
 * that differs from the current one. toXML writes the same three attribute names back, so a
 * written element reads back to the same values.
 */
using System;
using System.ComponentModel;
using System.Xml;

using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// Start or stop position of a LEFT, MID or RIGHT calculation: a character position (INDEX)
    /// or a delimiter (CHAR) in ParamValue, and which occurrence of the delimiter counts.
    /// </summary>
    public class MIROLIX_ParseParam : INotifyPropertyChanged
    {
        #region Constants
        /// <summary>
        /// fromXML and toXML share these element and attribute names, so changing one breaks the
        /// reading of XML that uses the old name.
        /// </summary>
        private const string XML_ELE_PARAM = "param";
        private const string XML_ATTRIB_DELIMITERTYPE = "delimitertype";
        private const string XML_ATTRIB_PARAMVALUE = "value";
        private const string XML_ATTRIB_OCCURENCE = "occurence";
        #endregion

        #region Member Variables
        /// <summary>
        /// A new parameter positions by index, has no value and counts the first occurrence;
        /// fromXML passes the same three values as its fallbacks.
        /// </summary>
        private eMIROLIX_ParseDelimiterTypes m_eDelimiterType = eMIROLIX_ParseDelimiterTypes.INDEX;
        private string m_sParamValue = "";
        private int m_nOccurence = 1;
        #endregion

        /// <summary>
        /// Targets the event's backing field, so binary serialization skips the subscriber list.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string sPropertyName)
        {
            // Copying the handler first means a subscriber removed between the null check and the
            // call cannot cause a call on null.
            var propHandler = PropertyChanged;
            if (propHandler != null)
                propHandler(this, new PropertyChangedEventArgs(sPropertyName));
        }

        #region Properties
        public eMIROLIX_ParseDelimiterTypes DelimiterType
        {
            get { return m_eDelimiterType; }
            set
            {
                // Only a real change stores the value and notifies, so assigning the current value
                // again raises nothing.
                if (value != m_eDelimiterType)
                {
                    m_eDelimiterType = value;
                    FirePropertyChanged("DelimiterType");
                }
            }
        }

        public string ParamValue
        {
            get { return m_sParamValue; }
            set
            {
                if (value != m_sParamValue)
                {
                    m_sParamValue = value;
                    FirePropertyChanged("ParamValue");
                }
            }
        }

        public int Occurence
        {
            get { return m_nOccurence; }
            set
            {
                if (value != m_nOccurence)
                {
                    m_nOccurence = value;
                    FirePropertyChanged("Occurence");
                }
            }
        }
        #endregion

        #region XML
        /// <summary>
        /// A null node leaves the parameter as it is.
        /// </summary>
        public void fromXML(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;
            DelimiterType = (eMIROLIX_ParseDelimiterTypes)MIROLIX_XmlHelper.AttributeAsEnum(xmlNode, XML_ATTRIB_DELIMITERTYPE,
                typeof(eMIROLIX_ParseDelimiterTypes), eMIROLIX_ParseDelimiterTypes.INDEX);
            ParamValue = MIROLIX_XmlHelper.AttributeAsString(xmlNode, XML_ATTRIB_PARAMVALUE, "");
            Occurence = MIROLIX_XmlHelper.AttributeAsInt(xmlNode, XML_ATTRIB_OCCURENCE, 1);
        }

        public void toXML(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_PARAM);
            xmlDest.WriteAttributeString(XML_ATTRIB_DELIMITERTYPE, DelimiterType.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_PARAMVALUE, ParamValue);
            xmlDest.WriteAttributeString(XML_ATTRIB_OCCURENCE, Occurence.ToString());
            xmlDest.WriteEndElement();
        }
        #endregion
    }
}
