using System;
using System.Xml;

namespace MIROLIX.Helpers
{
    /// <summary>
    /// Reads typed attributes; each call returns its default when the attribute is missing or does
    /// not parse. Callable as a static method or as an extension on XmlNode.
    /// </summary>
    public static class MIROLIX_XmlHelper
    {
        public static string AttributeAsString(this XmlNode pNode, string sAttribute, string sDefault = "")
        {
            XmlAttribute pAttribute = (pNode == null || pNode.Attributes == null) ? null : pNode.Attributes[sAttribute];
            return pAttribute == null ? sDefault : pAttribute.Value;
        }

        public static bool AttributeAsBool(this XmlNode pNode, string sAttribute, bool bDefault = false)
        {
            bool bValue;
            return Boolean.TryParse(AttributeAsString(pNode, sAttribute, null), out bValue) ? bValue : bDefault;
        }

        public static int AttributeAsInt(this XmlNode pNode, string sAttribute, int nDefault = 0)
        {
            int nValue;
            return Int32.TryParse(AttributeAsString(pNode, sAttribute, null), out nValue) ? nValue : nDefault;
        }

        /// <summary>
        /// Reads an enum member by name (any case) or by number.
        /// </summary>
        public static object AttributeAsEnum(this XmlNode pNode, string sAttribute, Type pEnumType, object pDefault)
        {
            string sValue = AttributeAsString(pNode, sAttribute, null);
            if (String.IsNullOrEmpty(sValue))
            {
                return pDefault;
            }
            try
            {
                object pValue = Enum.Parse(pEnumType, sValue.Trim(), true);
                int nValue;
                if (Int32.TryParse(sValue, out nValue) && !Enum.IsDefined(pEnumType, pValue))
                {
                    return pDefault;
                }
                return pValue;
            }
            catch (ArgumentException)
            {
                return pDefault;
            }
        }
    }
}
