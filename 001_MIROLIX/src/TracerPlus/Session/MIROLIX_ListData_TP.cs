using System.Xml;

using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// One item of a drop-down or radio button list: the text the user sees and picks.
    /// </summary>
    public class MIROLIX_ListData_TP
    {
        private const string XML_ELE_ITEM = "item";
        private const string XML_ATTRIB_DISPLAYVALUE = "displayvalue";

        private string m_sDisplayValue = "";

        /// <summary>
        /// Never null: null is stored as an empty string.
        /// </summary>
        public string DisplayValue
        {
            get { return m_sDisplayValue; }
            set { m_sDisplayValue = value ?? ""; }
        }

        /// <summary>
        /// Reads one child of the "items" element.
        /// </summary>
        public void readXML(XmlNode xmlNode)
        {
            DisplayValue = MIROLIX_XmlHelper.AttributeAsString(xmlNode, XML_ATTRIB_DISPLAYVALUE, "");
        }

        public void toXML(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_ELE_ITEM);
            xmlDest.WriteAttributeString(XML_ATTRIB_DISPLAYVALUE, DisplayValue);
            xmlDest.WriteEndElement();
        }
    }
}
