using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

using MIROLIX.Helpers;
using MIROLIX.TracerPlus.Session;

namespace MIROLIX.Data
{
    /// <summary>
    /// The kinds of data source. The values are the indexes of the source/destination image list
    /// of the sync viewer (5 and 7 repeat the images of 2 and 6), so the order must not change.
    /// Only DSN_Text and DSN_Rfid have a provider.
    /// </summary>
    public enum eMIROLIX_DSNType
    {
        DSN_Generic = 0,
        DSN_Handheld = 1,
        DSN_ODBC = 2,
        DSN_Spreadsheet = 3,
        DSN_Text = 4,
        DSN_ODBC_2 = 5,
        DSN_Reader = 6,
        DSN_Reader_2 = 7,
        DSN_Rfid = 8,
        DSN_WebService = 9
    }

    /// <summary>
    /// The rows of one data source or destination. A DSN_Text data set is a delimited text file
    /// (Folder and FileName) whose first line names the columns; a DSN_Rfid data set holds the
    /// reads of the project's reader DeviceId (tag id, reader name, time) in memory. As a
    /// destination, UpdateType says how posted rows are written: appended, updating the row with
    /// the same KeyField value, or updating else appending.
    /// </summary>
    public class MIROLIX_DataSet
    {
        #region Const/Static Fields
        public const string COL_TAGID = "TagID";
        public const string COL_READERNAME = "ReaderName";
        public const string COL_READTIME = "ReadTime";

        private const string XML_ATTRIB_DSNTYPE = "dsntype";
        private const string XML_ATTRIB_FOLDER = "folder";
        private const string XML_ATTRIB_FILENAME = "filename";
        private const string XML_ATTRIB_DELIMITER = "delimiter";
        private const string XML_ATTRIB_DEVICEID = "deviceid";
        private const string XML_ATTRIB_UPDATETYPE = "updatetype";
        private const string XML_ATTRIB_KEYFIELD = "keyfield";
        private const string XML_ATTRIB_GRIDVISIBLE = "gridvisible";
        #endregion

        #region Private Fields
        private eMIROLIX_DSNType m_eDSNType = eMIROLIX_DSNType.DSN_Text;
        private string m_sFolder = "";
        private string m_sFileName = "";
        private string m_sDelimiter = ",";
        private int m_nDeviceId = 0;
        private eMIROLIX_UpdateType m_eUpdateType = eMIROLIX_UpdateType.AppendToExisting;
        private string m_sKeyField = "";
        private bool m_bDataGridVisible = true;
        private DataTable m_pData = new DataTable();
        #endregion

        #region Properties
        public eMIROLIX_DSNType DSNType
        {
            get { return m_eDSNType; }
            set { m_eDSNType = value; }
        }

        /// <summary>
        /// The folder of a text data set.
        /// </summary>
        public string Folder
        {
            get { return m_sFolder; }
            set { m_sFolder = value ?? ""; }
        }

        /// <summary>
        /// The file name of a text data set, without its folder.
        /// </summary>
        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value ?? ""; }
        }

        public string FilenameWithPath
        {
            get { return Path.Combine(m_sFolder, m_sFileName); }
        }

        /// <summary>
        /// The field delimiter of a text data set.
        /// </summary>
        public string Delimiter
        {
            get { return m_sDelimiter; }
            set { m_sDelimiter = String.IsNullOrEmpty(value) ? "," : value; }
        }

        /// <summary>
        /// The project reader whose reads a DSN_Rfid data set holds.
        /// </summary>
        public int DeviceId
        {
            get { return m_nDeviceId; }
            set { m_nDeviceId = value; }
        }

        public bool IsReader
        {
            get { return m_eDSNType == eMIROLIX_DSNType.DSN_Rfid; }
        }

        public eMIROLIX_UpdateType UpdateType
        {
            get { return m_eUpdateType; }
            set { m_eUpdateType = value; }
        }

        /// <summary>
        /// The column that identifies a row when posted rows update existing ones.
        /// </summary>
        public string KeyField
        {
            get { return m_sKeyField; }
            set { m_sKeyField = value ?? ""; }
        }

        /// <summary>
        /// Whether the data viewer shows this data set's tab.
        /// </summary>
        public bool DataGridVisible
        {
            get { return m_bDataGridVisible; }
            set { m_bDataGridVisible = value; }
        }

        /// <summary>
        /// The rows, as last loaded or posted.
        /// </summary>
        public DataTable Data
        {
            get { return m_pData; }
        }

        public string DSNName
        {
            get { return IsReader ? "RFID Reader" : m_sFolder; }
        }

        public string DisplayName
        {
            get { return IsReader ? "Reader " + m_nDeviceId : m_sFileName; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Reads the rows: a text file's lines (none when the file does not exist yet); a reader
        /// data set starts empty with its three columns. Data stays the same table, so that a grid
        /// bound to it shows what was read.
        /// </summary>
        public void load()
        {
            m_pData.Clear();
            m_pData.Columns.Clear();
            if (IsReader)
            {
                m_pData.Columns.Add(COL_TAGID);
                m_pData.Columns.Add(COL_READERNAME);
                m_pData.Columns.Add(COL_READTIME);
                return;
            }
            if (!File.Exists(FilenameWithPath))
            {
                return;
            }
            string[] aLines = File.ReadAllLines(FilenameWithPath);
            for (int i = 0; i < aLines.Length; i++)
            {
                if (aLines[i].Length == 0)
                {
                    continue;
                }
                List<string> aValues = _splitLine(aLines[i]);
                if (m_pData.Columns.Count == 0)
                {
                    foreach (string sColumn in aValues)
                    {
                        m_pData.Columns.Add(sColumn);
                    }
                    continue;
                }
                DataRow pRow = m_pData.NewRow();
                for (int c = 0; c < aValues.Count && c < m_pData.Columns.Count; c++)
                {
                    pRow[c] = aValues[c];
                }
                m_pData.Rows.Add(pRow);
            }
        }

        /// <summary>
        /// Writes rows into Data by UpdateType, matching columns by name and adding the ones Data
        /// lacks. Call load() before, so that the file's rows are kept, and save() after.
        /// </summary>
        public void postRows(DataTable pRows)
        {
            foreach (DataColumn pColumn in pRows.Columns)
            {
                if (!m_pData.Columns.Contains(pColumn.ColumnName))
                {
                    m_pData.Columns.Add(pColumn.ColumnName);
                }
            }
            bool bByKey = m_eUpdateType != eMIROLIX_UpdateType.AppendToExisting && pRows.Columns.Contains(m_sKeyField);
            foreach (DataRow pSource in pRows.Rows)
            {
                DataRow pTarget = bByKey ? _findRow(Convert.ToString(pSource[m_sKeyField])) : null;
                if (pTarget == null)
                {
                    if (m_eUpdateType == eMIROLIX_UpdateType.UpdateExisting)
                    {
                        continue;
                    }
                    pTarget = m_pData.NewRow();
                    m_pData.Rows.Add(pTarget);
                }
                foreach (DataColumn pColumn in pRows.Columns)
                {
                    pTarget[pColumn.ColumnName] = Convert.ToString(pSource[pColumn]);
                }
            }
        }

        /// <summary>
        /// Writes Data to the text file, header line first, creating its folder when needed. A
        /// reader data set has no file.
        /// </summary>
        public void save()
        {
            if (IsReader)
            {
                return;
            }
            if (m_sFolder.Length > 0 && !Directory.Exists(m_sFolder))
            {
                Directory.CreateDirectory(m_sFolder);
            }
            StringBuilder sbText = new StringBuilder();
            List<string> aValues = new List<string>();
            foreach (DataColumn pColumn in m_pData.Columns)
            {
                aValues.Add(pColumn.ColumnName);
            }
            sbText.AppendLine(_joinLine(aValues));
            foreach (DataRow pRow in m_pData.Rows)
            {
                aValues.Clear();
                foreach (object pValue in pRow.ItemArray)
                {
                    aValues.Add(Convert.ToString(pValue));
                }
                sbText.AppendLine(_joinLine(aValues));
            }
            File.WriteAllText(FilenameWithPath, sbText.ToString());
        }

        public void toXml(XmlWriter xmlWriter, string sElement)
        {
            xmlWriter.WriteStartElement(sElement);
            xmlWriter.WriteAttributeString(XML_ATTRIB_DSNTYPE, m_eDSNType.ToString());
            xmlWriter.WriteAttributeString(XML_ATTRIB_FOLDER, m_sFolder);
            xmlWriter.WriteAttributeString(XML_ATTRIB_FILENAME, m_sFileName);
            xmlWriter.WriteAttributeString(XML_ATTRIB_DELIMITER, m_sDelimiter);
            xmlWriter.WriteAttributeString(XML_ATTRIB_DEVICEID, m_nDeviceId.ToString());
            xmlWriter.WriteAttributeString(XML_ATTRIB_UPDATETYPE, m_eUpdateType.ToString());
            xmlWriter.WriteAttributeString(XML_ATTRIB_KEYFIELD, m_sKeyField);
            xmlWriter.WriteAttributeString(XML_ATTRIB_GRIDVISIBLE, m_bDataGridVisible.ToString());
            xmlWriter.WriteEndElement();
        }

        public void fromXml(XmlNode xmlDataSet)
        {
            DSNType = (eMIROLIX_DSNType)xmlDataSet.AttributeAsEnum(XML_ATTRIB_DSNTYPE, typeof(eMIROLIX_DSNType), eMIROLIX_DSNType.DSN_Text);
            Folder = xmlDataSet.AttributeAsString(XML_ATTRIB_FOLDER);
            FileName = xmlDataSet.AttributeAsString(XML_ATTRIB_FILENAME);
            Delimiter = xmlDataSet.AttributeAsString(XML_ATTRIB_DELIMITER, ",");
            DeviceId = xmlDataSet.AttributeAsInt(XML_ATTRIB_DEVICEID);
            UpdateType = (eMIROLIX_UpdateType)xmlDataSet.AttributeAsEnum(XML_ATTRIB_UPDATETYPE, typeof(eMIROLIX_UpdateType), eMIROLIX_UpdateType.AppendToExisting);
            KeyField = xmlDataSet.AttributeAsString(XML_ATTRIB_KEYFIELD);
            DataGridVisible = xmlDataSet.AttributeAsBool(XML_ATTRIB_GRIDVISIBLE, true);
        }
        #endregion

        #region Private Methods
        private DataRow _findRow(string sKey)
        {
            if (!m_pData.Columns.Contains(m_sKeyField))
            {
                return null;
            }
            foreach (DataRow pRow in m_pData.Rows)
            {
                if (Convert.ToString(pRow[m_sKeyField]) == sKey)
                {
                    return pRow;
                }
            }
            return null;
        }

        /// <summary>
        /// Splits one line; a value in double quotes may hold the delimiter, a doubled quote
        /// stands for one.
        /// </summary>
        private List<string> _splitLine(string sLine)
        {
            List<string> aValues = new List<string>();
            StringBuilder sbValue = new StringBuilder();
            bool bQuoted = false;
            for (int i = 0; i < sLine.Length; i++)
            {
                if (bQuoted)
                {
                    if (sLine[i] != '"')
                    {
                        sbValue.Append(sLine[i]);
                    }
                    else if (i + 1 < sLine.Length && sLine[i + 1] == '"')
                    {
                        sbValue.Append('"');
                        i++;
                    }
                    else
                    {
                        bQuoted = false;
                    }
                }
                else if (sLine[i] == '"')
                {
                    bQuoted = true;
                }
                else if (String.CompareOrdinal(sLine, i, m_sDelimiter, 0, m_sDelimiter.Length) == 0)
                {
                    aValues.Add(sbValue.ToString());
                    sbValue.Length = 0;
                    i += m_sDelimiter.Length - 1;
                }
                else
                {
                    sbValue.Append(sLine[i]);
                }
            }
            aValues.Add(sbValue.ToString());
            return aValues;
        }

        private string _joinLine(List<string> aValues)
        {
            List<string> aQuoted = new List<string>();
            foreach (string sValue in aValues)
            {
                bool bQuote = sValue.Contains(m_sDelimiter) || sValue.Contains("\"");
                aQuoted.Add(bQuote ? "\"" + sValue.Replace("\"", "\"\"") + "\"" : sValue);
            }
            return String.Join(m_sDelimiter, aQuoted.ToArray());
        }
        #endregion
    }
}
