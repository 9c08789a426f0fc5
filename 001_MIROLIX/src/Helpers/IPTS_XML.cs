using System.Xml;

namespace MIROLIX.Helpers
{
    /// <summary>
    /// An object that reads its settings from an XML element.
    /// </summary>
    public interface IPTS_XMLReader
    {
        void fromXML(XmlNode xmlSource);
    }

    /// <summary>
    /// An object that writes its settings as XML.
    /// </summary>
    public interface IPTS_XMLWriter
    {
        void toXML(XmlTextWriter xmlWriter, bool bAsExport);
    }
}
