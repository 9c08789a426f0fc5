/*
 * Maps one dsnfilter element to two lists of (type, name) pairs and back. fromXml sorts child
 * elements into DSNs or DataSets by element name. toXml writes the pairs out again under a new
 * dsnfilter element through _writeEntries, one child per pair with type and name attributes. The
 * two lists are the only state the two directions share.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using MIROLIX.Helpers;

namespace MIROLIX.Data
{
    /// <summary>
    /// One data provider filter: the DSNs and data sets, each with a type and a name, kept in a
    /// &lt;dsnfilter&gt; element of the system file.
    /// </summary>
    public class MIROLIX_DataProviderFilterList
    {
        #region Const/Static Fields
        public const string XML_NODE_DSNFILTER = "dsnfilter";
        public const string XML_NODE_DSN = "dsn";
        public const string XML_NODE_DATASET = "dataset";
        public const string XML_ATTRIB_TYPE = "type";
        public const string XML_ATTRIB_NAME = "name";
        #endregion

        #region Properties
        /// <summary>
        /// The filtered DSNs as (type, name).
        /// </summary>
        public List<KeyValuePair<string, string>> DSNs { get; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The filtered data sets as (type, name).
        /// </summary>
        public List<KeyValuePair<string, string>> DataSets { get; } = new List<KeyValuePair<string, string>>();
        #endregion

        #region Public Methods
        /// <summary>
        /// Appends to DSNs and DataSets without clearing them first, so entries already held stay,
        /// and reading the same node twice lists each entry twice. Children that are neither dsn
        /// nor dataset are skipped.
        /// </summary>
        public void fromXml(XmlNode xmlFilter)
        {
            foreach (XmlNode xmlNode in xmlFilter.ChildNodes)
            {
                KeyValuePair<string, string> pEntry = new KeyValuePair<string, string>(
                    xmlNode.AttributeAsString(XML_ATTRIB_TYPE), xmlNode.AttributeAsString(XML_ATTRIB_NAME));
                // Element names match regardless of case, so DSN or Dataset elements are read too,
                // but toXml writes the lower-case names.
                if (xmlNode.Name.Equals(XML_NODE_DSN, StringComparison.InvariantCultureIgnoreCase))
                {
                    DSNs.Add(pEntry);
                }
                else if (xmlNode.Name.Equals(XML_NODE_DATASET, StringComparison.InvariantCultureIgnoreCase))
                {
                    DataSets.Add(pEntry);
                }
            }
        }

        public void toXml(XmlTextWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_NODE_DSNFILTER);
            // All DSNs are written before all data sets, so a filter whose dsn and dataset
            // children alternated comes back grouped, each list still in its own order.
            _writeEntries(xmlWriter, XML_NODE_DSN, DSNs);
            _writeEntries(xmlWriter, XML_NODE_DATASET, DataSets);
            xmlWriter.WriteEndElement();
        }
        #endregion

        #region Private Methods
        private void _writeEntries(XmlTextWriter xmlWriter, string sNode, List<KeyValuePair<string, string>> aEntries)
        {
            foreach (KeyValuePair<string, string> pEntry in aEntries)
            {
                xmlWriter.WriteStartElement(sNode);
                xmlWriter.WriteAttributeString(XML_ATTRIB_TYPE, pEntry.Key);
                xmlWriter.WriteAttributeString(XML_ATTRIB_NAME, pEntry.Value);
                xmlWriter.WriteEndElement();
            }
        }
        #endregion
    }
}
