/*
 * Keeps a list of program instances, each keyed by major version and executing folder and pointing
 * at a folder for system files, and works out which system file the running program should use.
 * The constructor seeds the list with an entry for the current version and folder under the
 * application data path, so that entry outranks any entry with the same key loaded later. fromXml
 * merges entries from tpcinstances.tcs in that default folder. toXml first performs that merge and
 * then rewrites the file with the whole list. findSystemInfoFileWithPath builds on
 * getSystemInfoPath and falls back through older version-numbered file names.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using MIROLIX.Help;
using MIROLIX.Helpers;
using MIROLIX.Data;
using MIROLIX.Net;
using CS.OEM;

namespace MIROLIX.TPConnect
{
    public class TPC_InstanceMgr
    {
        public static string XML_NODE_INSTANCES = "instances";
        /// <summary>
        /// The instance file is always read and written in the default system folder, never in an
        /// instance's own folder.
        /// </summary>
        public static string FILE_INSTANCE = "tpcinstances.tcs";

        /// <summary>
        /// Version and folder of the running program; together they form the key matched against
        /// each listed instance when resolving paths.
        /// </summary>
        private int m_nCurrentMajorVersion;
        private List<TPC_Instance> m_aInstanceList;
        private TPC_AppPrefs m_pParent;
        private MIROLIX_EventLogger m_pEventLogger;
        private string m_sCurrentExecutingPath = "";
        /// <summary>
        /// Only a cache of the last computed value; DefaultAppSystemPath rebuilds it on every read.
        /// </summary>
        private string m_sDefaultAppSystemPath = "";


        /// <summary>
        /// m_pParent must be assigned before DefaultAppSystemPath is read, because that getter asks
        /// the parent for the application data path. Any exception, including one from a null
        /// parent, is swallowed and can leave the list empty.
        /// </summary>
        public TPC_InstanceMgr(TPC_AppPrefs pParent)
        {
            try
            {
                m_pParent = pParent;
                m_nCurrentMajorVersion = pParent.CurrentVersion;
                // The directory part of the assembly's CodeBase; instances match on this exact
                // string, so later comparisons succeed only against the same form.
                m_sCurrentExecutingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);


                TPC_Instance pDefaultInstance = new TPC_Instance();
                pDefaultInstance.MajorVersion = pParent.CurrentVersion;
                pDefaultInstance.AssemblyExecutingPath = m_sCurrentExecutingPath;
                pDefaultInstance.SystemFilePath = DefaultAppSystemPath;

                // Because it is added first and addInstance skips duplicates, this entry wins over
                // any loaded entry with the same version and folder.
                addInstance(pDefaultInstance);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Changing the key after construction does not update the entry already in the list, so
        /// lookups then match only entries carrying the new values.
        /// </summary>
        public int CurrentMajorVersion
        {
            set { m_nCurrentMajorVersion = value; }
        }

        public string AssemblyExecutingPath
        {
            set { m_sCurrentExecutingPath = value; }
        }

        public string DefaultAppSystemPath
        {
            get
            {
                string sAppDataPath = m_pParent.getApplicationDataPath();

                // Appends SystemInfo and then System to the application data path, passing each
                // step through MakeDirEndInSlash; the result holds no version, so every version
                // shares this folder.
                m_sDefaultAppSystemPath = MIROLIX_GenHelper.MakeDirEndInSlash(MIROLIX_GenHelper.MakeDirEndInSlash(MIROLIX_GenHelper.MakeDirEndInSlash(sAppDataPath) + "SystemInfo") + "System");

                return (m_sDefaultAppSystemPath);
            }
        }

        private List<TPC_Instance> InstanceList
        {
            get
            {
                // Created on first use, so callers never see a null list.
                if (m_aInstanceList == null)
                {
                    m_aInstanceList = new List<TPC_Instance>();
                }

                return m_aInstanceList;
            }
        }

        public MIROLIX_EventLogger EventLogger
        {
            get
            {
                // A logger created here logs at DEBUG level; a logger assigned through the setter
                // is used as given.
                if (m_pEventLogger == null)
                {
                    m_pEventLogger = new MIROLIX_EventLogger();
                    m_pEventLogger.LoggingLevel = eMIROLIX_SSLoggingLevel.DEBUG;
                }

                return m_pEventLogger;
            }

            set
            {
                m_pEventLogger = value;
            }
        }


        /// <summary>
        /// Scans every entry without breaking, so when several matching entries have a non-null
        /// folder, the last one wins. With no match, the default folder is returned. String Equals
        /// is case-sensitive, so folders that differ only in case do not match.
        /// </summary>
        public string getSystemInfoPath()
        {
            string sDefaultPath = DefaultAppSystemPath;

            foreach (TPC_Instance pCurrentInstance in this.InstanceList)
            {
                if (pCurrentInstance.SystemFilePath != null)
                {
                    if (pCurrentInstance.MajorVersion.Equals(m_nCurrentMajorVersion) && pCurrentInstance.AssemblyExecutingPath.Equals(m_sCurrentExecutingPath))
                    {
                        sDefaultPath = pCurrentInstance.SystemFilePath;
                    }
                }
            }

            return MIROLIX_GenHelper.MakeDirEndInSlash(sDefaultPath);
        }

        //* In this method, if the expected file name cannot be found then we will iterate system files of previous versions.
        public string findSystemInfoFileWithPath()
        {
            // Result when nothing more specific exists: plain system.tcs in the resolved folder,
            // returned even if that file is absent.
            string rsFullPathToSystemFile = getSystemInfoPath() + "system.tcs";
            try
            {
                bool bFound = false;

                //* First check the locations of the matching instances.
                foreach (TPC_Instance pCurrentInstance in this.InstanceList)
                {
                    if (pCurrentInstance.MajorVersion == m_nCurrentMajorVersion && pCurrentInstance.AssemblyExecutingPath == m_sCurrentExecutingPath)
                    {
                        // For example, major version 3 gives system3.tcs inside that entry's own
                        // SystemFilePath.
                        string sFilename = String.Format("system{0}.tcs", pCurrentInstance.MajorVersion.ToString());

                        sFilename = MIROLIX_GenHelper.MakeDirEndInSlash(pCurrentInstance.SystemFilePath) + sFilename;

                        if (File.Exists(sFilename))
                        {
                            rsFullPathToSystemFile = sFilename;
                            bFound = true;
                            break;
                        }
                    }
                }

                if (!bFound)
                {
                    //* Now check for earlier filenames.
                    for (int i = this.m_nCurrentMajorVersion; i > 0; i--)
                    {
                        string sFilename = String.Format("system{0}.tcs", i.ToString());

                        sFilename = this.getSystemInfoPath() + sFilename;

                        if (File.Exists(sFilename))
                        {
                            rsFullPathToSystemFile = sFilename;
                            bFound = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception rException)
            {
                // On any error, the result falls back to the plain system.tcs path in the resolved
                // folder.
                EventLogger.logException(rException);
                rsFullPathToSystemFile = MIROLIX_GenHelper.MakeDirEndInSlash(getSystemInfoPath()) + "system.tcs";
            }

            return rsFullPathToSystemFile;
        }

        private void clearInstanceList()
        {
            InstanceList.Clear();
        }


        /// <summary>
        /// Keeps the first entry for each version and folder; later duplicates, including those
        /// read from file, are dropped rather than merged.
        /// </summary>
        private void addInstance(TPC_Instance pInstanceToAdd)
        {
            if (pInstanceToAdd == null)
            {
                return;
            }

            if (_doesInstanceExistInList(pInstanceToAdd))
            {
                return;
            }

            InstanceList.Add(pInstanceToAdd);
        }

        private bool _doesInstanceExistInList(TPC_Instance pInstanceToCheck)
        {
            bool bExists = false;

            if (pInstanceToCheck == null)
            {
                return bExists;
            }

            foreach (TPC_Instance pCurrentInstance in this.InstanceList)
            {
                // Only version and folder identify an entry; SystemFilePath is not compared, so an
                // entry pointing at another folder still counts as a duplicate.
                if (pCurrentInstance.MajorVersion.Equals(pInstanceToCheck.MajorVersion) && pCurrentInstance.AssemblyExecutingPath.Equals(pInstanceToCheck.AssemblyExecutingPath))
                {
                    bExists = true;
                    break;
                }
            }

            return bExists;
        }


        //* Xml
        public void toXml()
        {
            // Reads the existing file first, so entries written for other versions or folders join
            // the list and survive the rewrite.
            fromXml();

            string rsFullFilename = MIROLIX_GenHelper.MakeDirEndInSlash(DefaultAppSystemPath) + TPC_InstanceMgr.FILE_INSTANCE;
            _toXml(rsFullFilename);
        }

        private void _toXml(string cFilenameWithPath)
        {
            if (cFilenameWithPath == null || cFilenameWithPath.Length <= 0)
                return;

            XmlWriterSettings pSettings = new XmlWriterSettings();
            pSettings.Indent = true;
            pSettings.IndentChars = "  ";
            // The writer is created outside the try, so a failure to open the file, such as a
            // missing folder, reaches the caller without being logged.
            XmlWriter pXmlDest = XmlWriter.Create(cFilenameWithPath, pSettings);

            try
            {
                this._toXml(pXmlDest);
                pXmlDest.Flush();
                pXmlDest.Close();
            }
            catch (Exception rException)
            {
                EventLogger.logException(rException);
                // On a write error the writer is still closed, even when flushing fails again, so
                // a partly written file can remain on disk.
                try
                {
                    pXmlDest.Flush();
                }
                finally
                {
                    pXmlDest.Close();
                }
            }
        }


        private void _toXml(XmlWriter xmlDest)
        {
            // The root element holds one instance element per listed entry, in list order, with
            // the constructor's entry first.
            xmlDest.WriteStartElement(TPC_InstanceMgr.XML_NODE_INSTANCES);

            foreach (TPC_Instance pCurrentInstance in this.InstanceList)
            {
                pCurrentInstance.toXml(xmlDest);
            }

            xmlDest.WriteEndElement();
        }



        public void fromXml()
        {
            string rsFullFilename = MIROLIX_GenHelper.MakeDirEndInSlash(DefaultAppSystemPath) + TPC_InstanceMgr.FILE_INSTANCE;
            this._fromXml(rsFullFilename);
        }

        private void _fromXml(string cFilenameWithPath)
        {
            if (cFilenameWithPath == null || cFilenameWithPath.Length <= 0)
                return;

            // A missing file is not an error; the list stays as it is.
            if (!File.Exists(cFilenameWithPath))
                return;

            try
            {
                XmlDocument pXmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                pXmlDoc.XmlResolver = null;
                pXmlDoc.Load(cFilenameWithPath);

                XmlElement xmlRootNode = pXmlDoc.DocumentElement;

                this._fromXml(xmlRootNode);
            }
            catch (Exception rException)
            {
                // Errors from loading or parsing are logged and otherwise ignored, and any entries
                // already added stay in the list.
                EventLogger.logException(rException);
            }
        }


        private void _fromXml(XmlNode xmlRootNode)
        {
            if (xmlRootNode == null)
            {
                return;
            }

            foreach (XmlNode pNode in xmlRootNode.ChildNodes)
            {
                // Only direct children named instance are read; all other nodes are skipped.
                if (pNode.Name.Equals(TPC_Instance.XML_NODE_INSTANCE))
                {
                    TPC_Instance pInstance = new TPC_Instance();
                    pInstance.fromXml(pNode);

                    this.addInstance(pInstance);
                }
            }
        }

    }


    /// <summary>
    /// One record: the version and folder that identify it, plus the folder holding its system
    /// files, stored as attributes of an instance element.
    /// </summary>
    public class TPC_Instance
    {
        public static string XML_NODE_INSTANCE = "instance";
        private static string XML_ATTRIB_EXECPATH = "executingpath";
        private static string XML_ATTRIB_MAJORVER = "majorversion";
        private static string XML_ATTRIB_SYSFILEPATH = "sysfilepath";

        private string m_sAssemblyExecutingPath = "";
        private string m_sSystemFilePath = "";

        private int m_nCurrentMajorVersion;

        public int MajorVersion
        {
            get { return m_nCurrentMajorVersion; }
            set { m_nCurrentMajorVersion = value; }
        }

        public string AssemblyExecutingPath
        {
            get { return m_sAssemblyExecutingPath; }
            set { m_sAssemblyExecutingPath = value; }
        }


        public string SystemFilePath
        {
            get { return m_sSystemFilePath; }
            set { m_sSystemFilePath = value; }
        }


        public void toXml(XmlWriter xmlDest)
        {
            xmlDest.WriteStartElement(XML_NODE_INSTANCE);
            xmlDest.WriteAttributeString(XML_ATTRIB_MAJORVER, m_nCurrentMajorVersion.ToString());
            xmlDest.WriteAttributeString(XML_ATTRIB_EXECPATH, m_sAssemblyExecutingPath);
            xmlDest.WriteAttributeString(XML_ATTRIB_SYSFILEPATH, m_sSystemFilePath);

            xmlDest.WriteEndElement();
        }


        public void fromXml(XmlNode pInstanceNode)
        {
            if (pInstanceNode == null)
            {
                return;
            }


            AssemblyExecutingPath = MIROLIX_XmlHelper.AttributeAsString(pInstanceNode, XML_ATTRIB_EXECPATH, "");
            // The fallback passed for majorversion is the current value, which is 0 for a newly
            // created instance, while both paths fall back to empty strings.
            MajorVersion = MIROLIX_XmlHelper.AttributeAsInt(pInstanceNode, XML_ATTRIB_MAJORVER, m_nCurrentMajorVersion);
            SystemFilePath = MIROLIX_XmlHelper.AttributeAsString(pInstanceNode, XML_ATTRIB_SYSFILEPATH, "");
        }

    }
}
