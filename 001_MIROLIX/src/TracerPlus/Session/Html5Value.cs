using System;

namespace MIROLIX.TracerPlus.Session
{
    /// <summary>
    /// Associates an HTML5 attribute name with an enumeration field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class Html5Value : System.Attribute
    {
        string m_sHtml5Value;
        public string Html5Attribute
        {
            get { return m_sHtml5Value; }
        }

        /// <summary>
        /// The name is stored as given, with no check, so null or empty values pass through to
        /// Html5Attribute unchanged.
        /// </summary>
        public Html5Value(string name)
        {
            m_sHtml5Value = name;
        }
    }
}
