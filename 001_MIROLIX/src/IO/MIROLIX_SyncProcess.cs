/*
 * Holds the settings of one row transfer between two data sets, checks them, and saves or loads
 * them as a process element. Every property setter raises PropertyChanged only when the value
 * actually changes, so writing an equal value notifies nobody. validateSettings stops at the first
 * problem it finds, and getValidationErrorAsString turns that result into text. toXml writes the
 * scalar settings as attributes and each data set as a child element named source or dest, and
 * fromXml reads them back through the setters, so loading fires change events.
 */
using System;
using System.ComponentModel;
using System.Xml;

using MIROLIX.Data;
using MIROLIX.Helpers;
using MIROLIX.TracerPlus.Session;

namespace MIROLIX.IO
{
    /// <summary>
    /// The result of a process's settings check: valid, or the first thing found wrong.
    /// </summary>
    public enum eMIROLIX_ProcessValidation
    {
        ProcValidate_Valid,
        ProcValidate_NoSource,
        ProcValidate_NoDestination,
        ProcValidate_NoSourceFile,
        ProcValidate_NoDestinationFile,
        ProcValidate_DestinationIsReader,
        ProcValidate_NoKeyField,
        /// <summary>
        /// The base validateSettings never returns this value, since it looks at nothing outside
        /// the process; getValidationErrorAsString still has text for it.
        /// </summary>
        ProcValidate_ReaderNotInProject
    }

    /// <summary>
    /// One transfer of rows from a source data set to a destination data set.
    /// </summary>
    public class MIROLIX_SyncProcess : INotifyPropertyChanged
    {
        #region Const/Static Fields
        /// <summary>
        /// Public, so a caller can locate process elements to hand to fromXml; the other names are
        /// used only inside this class.
        /// </summary>
        public const string XML_NODE_PROCESS = "process";
        private const string XML_NODE_SOURCE = "source";
        private const string XML_NODE_DEST = "dest";
        private const string XML_ATTRIB_NAME = "name";
        private const string XML_ATTRIB_COMMENT = "comment";
        private const string XML_ATTRIB_ENABLED = "enabled";
        private const string XML_ATTRIB_DELETESOURCE = "deletesource";
        private const string XML_ATTRIB_LASTSTATUS = "laststatus";
        #endregion

        #region Private Fields
        private string m_sName = "";
        private string m_sSyncProcessComment = "";
        /// <summary>
        /// New processes take part by default, and fromXml also falls back to true when the enabled
        /// attribute is missing or does not parse.
        /// </summary>
        private bool m_bEnabled = true;
        private bool m_bDeleteSourceAfterTransfer = false;
        private string m_sLastSyncStatus = "";
        private MIROLIX_DataSet m_pDataSet_Source = null;
        private MIROLIX_DataSet m_pDataSet_Dest = null;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties
        public string Name
        {
            get { return m_sName; }
            set
            {
                // Ordinal string comparison: assigning the same text does nothing, but assigning
                // null over "" counts as a change and raises the event.
                if (value != m_sName)
                {
                    m_sName = value;
                    FirePropertyChanged("Name");
                }
            }
        }

        public string SyncProcessComment
        {
            get { return m_sSyncProcessComment; }
            set
            {
                if (value != m_sSyncProcessComment)
                {
                    m_sSyncProcessComment = value;
                    FirePropertyChanged("SyncProcessComment");
                }
            }
        }

        /// <summary>
        /// Whether the process takes part when its profile is synced.
        /// </summary>
        public bool Enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (value != m_bEnabled)
                {
                    m_bEnabled = value;
                    FirePropertyChanged("Enabled");
                }
            }
        }

        public bool DeleteSourceAfterTransfer
        {
            get { return m_bDeleteSourceAfterTransfer; }
            set
            {
                if (value != m_bDeleteSourceAfterTransfer)
                {
                    m_bDeleteSourceAfterTransfer = value;
                    FirePropertyChanged("DeleteSourceAfterTransfer");
                }
            }
        }

        /// <summary>
        /// The result of the last sync, as shown in the sync view.
        /// </summary>
        public string LastSyncStatus
        {
            get { return m_sLastSyncStatus; }
            set
            {
                if (value != m_sLastSyncStatus)
                {
                    m_sLastSyncStatus = value;
                    FirePropertyChanged("LastSyncStatus");
                }
            }
        }

        public MIROLIX_DataSet DataSet_Source
        {
            get { return m_pDataSet_Source; }
            set
            {
                // Reference comparison: assigning a different data set object with identical
                // settings still counts as a change.
                if (value != m_pDataSet_Source)
                {
                    m_pDataSet_Source = value;
                    FirePropertyChanged("DataSet_Source");
                }
            }
        }

        public MIROLIX_DataSet DataSet_Dest
        {
            get { return m_pDataSet_Dest; }
            set
            {
                if (value != m_pDataSet_Dest)
                {
                    m_pDataSet_Dest = value;
                    FirePropertyChanged("DataSet_Dest");
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Public and virtual, so it can be raised from outside or overridden; with no subscribers
        /// it does nothing.
        /// </summary>
        public virtual void FirePropertyChanged(string sPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
            }
        }

        /// <summary>
        /// Checks the settings that need nothing outside the process.
        /// </summary>
        public virtual eMIROLIX_ProcessValidation validateSettings()
        {
            // The checks run in a fixed order and the first failure wins. For example, a process
            // with neither source nor destination reports ProcValidate_NoSource, not
            // NoDestination.
            if (m_pDataSet_Source == null)
            {
                return eMIROLIX_ProcessValidation.ProcValidate_NoSource;
            }
            if (m_pDataSet_Dest == null)
            {
                return eMIROLIX_ProcessValidation.ProcValidate_NoDestination;
            }
            // A reader source needs no file name; any other source must have one.
            if (!m_pDataSet_Source.IsReader && m_pDataSet_Source.FileName.Length == 0)
            {
                return eMIROLIX_ProcessValidation.ProcValidate_NoSourceFile;
            }
            // The reader check comes before the file-name check, so a reader destination with no
            // file name reports DestinationIsReader.
            if (m_pDataSet_Dest.IsReader)
            {
                return eMIROLIX_ProcessValidation.ProcValidate_DestinationIsReader;
            }
            if (m_pDataSet_Dest.FileName.Length == 0)
            {
                return eMIROLIX_ProcessValidation.ProcValidate_NoDestinationFile;
            }
            // Only AppendToExisting may go without a key field. For example, a destination with
            // any other update type and a KeyField of "" gives ProcValidate_NoKeyField.
            if (m_pDataSet_Dest.UpdateType != eMIROLIX_UpdateType.AppendToExisting && m_pDataSet_Dest.KeyField.Length == 0)
            {
                return eMIROLIX_ProcessValidation.ProcValidate_NoKeyField;
            }
            return eMIROLIX_ProcessValidation.ProcValidate_Valid;
        }

        public string getValidationErrorAsString(eMIROLIX_ProcessValidation eResult)
        {
            switch (eResult)
            {
                case eMIROLIX_ProcessValidation.ProcValidate_Valid:
                    return "The settings are valid.";
                case eMIROLIX_ProcessValidation.ProcValidate_NoSource:
                    return "No source data set is selected.";
                case eMIROLIX_ProcessValidation.ProcValidate_NoDestination:
                    return "No destination data set is selected.";
                case eMIROLIX_ProcessValidation.ProcValidate_NoSourceFile:
                    return "The source data set has no file name.";
                case eMIROLIX_ProcessValidation.ProcValidate_NoDestinationFile:
                    return "The destination data set has no file name.";
                case eMIROLIX_ProcessValidation.ProcValidate_DestinationIsReader:
                    return "A reader cannot be a destination.";
                case eMIROLIX_ProcessValidation.ProcValidate_NoKeyField:
                    return "The destination updates existing rows but has no key field.";
                case eMIROLIX_ProcessValidation.ProcValidate_ReaderNotInProject:
                    return "The source reader is not in the project.";
            }
            // Falls back to the member name for any value without a case, such as a number cast to
            // the enum.
            return eResult.ToString();
        }

        public void toXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_NODE_PROCESS);
            xmlWriter.WriteAttributeString(XML_ATTRIB_NAME, m_sName);
            xmlWriter.WriteAttributeString(XML_ATTRIB_COMMENT, m_sSyncProcessComment);
            // bool.ToString writes True or False, which Boolean.TryParse in AttributeAsBool reads
            // back regardless of case.
            xmlWriter.WriteAttributeString(XML_ATTRIB_ENABLED, m_bEnabled.ToString());
            xmlWriter.WriteAttributeString(XML_ATTRIB_DELETESOURCE, m_bDeleteSourceAfterTransfer.ToString());
            xmlWriter.WriteAttributeString(XML_ATTRIB_LASTSTATUS, m_sLastSyncStatus);
            // A missing data set writes no child element, and fromXml then finds no node and
            // restores null.
            if (m_pDataSet_Source != null)
            {
                m_pDataSet_Source.toXml(xmlWriter, XML_NODE_SOURCE);
            }
            if (m_pDataSet_Dest != null)
            {
                m_pDataSet_Dest.toXml(xmlWriter, XML_NODE_DEST);
            }
            xmlWriter.WriteEndElement();
        }

        public void fromXml(XmlNode xmlProcess)
        {
            // A missing string attribute becomes "", the same as the field defaults.
            Name = xmlProcess.AttributeAsString(XML_ATTRIB_NAME);
            SyncProcessComment = xmlProcess.AttributeAsString(XML_ATTRIB_COMMENT);
            Enabled = xmlProcess.AttributeAsBool(XML_ATTRIB_ENABLED, true);
            // A missing or unparsable deletesource attribute falls back to false, matching the
            // field default.
            DeleteSourceAfterTransfer = xmlProcess.AttributeAsBool(XML_ATTRIB_DELETESOURCE);
            LastSyncStatus = xmlProcess.AttributeAsString(XML_ATTRIB_LASTSTATUS);
            // SelectSingleNode with a bare name takes the first direct child of that name. When
            // that element exists, a new MIROLIX_DataSet is built, so the property changes by
            // reference and raises PropertyChanged even if the saved settings equal the current
            // ones.
            DataSet_Source = _readDataSet(xmlProcess.SelectSingleNode(XML_NODE_SOURCE));
            DataSet_Dest = _readDataSet(xmlProcess.SelectSingleNode(XML_NODE_DEST));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns null for a missing element, so a process saved without a source or destination
        /// loads back the same way, and validateSettings then reports it.
        /// </summary>
        private MIROLIX_DataSet _readDataSet(XmlNode xmlDataSet)
        {
            if (xmlDataSet == null)
            {
                return null;
            }
            MIROLIX_DataSet pDataSet = new MIROLIX_DataSet();
            pDataSet.fromXml(xmlDataSet);
            return pDataSet;
        }
        #endregion
    }
}
