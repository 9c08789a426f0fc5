using System;
using System.IO;

namespace MIROLIX.Helpers
{
    /// <summary>
    /// Logging levels, from the least detail to the most. The values are stored as numbers in the
    /// system file, so they must not change.
    /// </summary>
    public enum eMIROLIX_SSLoggingLevel
    {
        SSLoggingLevel_Low = 0,
        ReaderError = 1,
        INFORMATION = 2,
        DEBUG = 3
    }

    /// <summary>
    /// Appends timestamped lines to a log file in LogFilepath. A message is kept out when its level
    /// asks for more detail than LoggingLevel; exceptions are always written.
    /// </summary>
    public class MIROLIX_EventLogger
    {
        #region Const/Static Fields
        public const string STR_LOG_FILENAME = "eventlog.log";
        #endregion

        #region Private Fields
        private string m_sLogFilepath = "";
        private eMIROLIX_SSLoggingLevel m_eLoggingLevel = eMIROLIX_SSLoggingLevel.INFORMATION;
        private readonly object m_pLock = new object();
        #endregion

        #region Properties
        /// <summary>
        /// The folder the log file is written to.
        /// </summary>
        public string LogFilepath
        {
            get { return m_sLogFilepath; }
            set { m_sLogFilepath = value ?? ""; }
        }

        /// <summary>
        /// The most detailed level that is written.
        /// </summary>
        public eMIROLIX_SSLoggingLevel LoggingLevel
        {
            get { return m_eLoggingLevel; }
            set { m_eLoggingLevel = value; }
        }

        /// <summary>
        /// The log file, with its path.
        /// </summary>
        public string LogFilenameWithPath
        {
            get { return Path.Combine(m_sLogFilepath, STR_LOG_FILENAME); }
        }
        #endregion

        #region Public Methods
        public void logException(Exception ex)
        {
            logException(ex, null);
        }

        public void logException(Exception ex, string sContext)
        {
            string sMessage = String.IsNullOrEmpty(sContext) ? ex.ToString() : sContext + ": " + ex.ToString();
            _writeLine(eMIROLIX_SSLoggingLevel.SSLoggingLevel_Low, sMessage);
        }

        public void logMessage(string sMessage, eMIROLIX_SSLoggingLevel eLevel)
        {
            if (eLevel <= m_eLoggingLevel)
            {
                _writeLine(eLevel, sMessage);
            }
        }
        #endregion

        #region Private Methods
        private void _writeLine(eMIROLIX_SSLoggingLevel eLevel, string sMessage)
        {
            try
            {
                lock (m_pLock)
                {
                    if (m_sLogFilepath.Length > 0 && !Directory.Exists(m_sLogFilepath))
                    {
                        Directory.CreateDirectory(m_sLogFilepath);
                    }
                    File.AppendAllText(LogFilenameWithPath, String.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}{3}", DateTime.Now, eLevel, sMessage, Environment.NewLine));
                }
            }
            catch (IOException)
            {
                // Logging never stops the program.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
        #endregion
    }
}
