using System.Collections.Generic;

using MIROLIX.TracerPlus.Session;

namespace MIROLIX.Data
{
    /// <summary>
    /// The project a session belongs to, as far as its sessions need it: the folder that holds
    /// the project's files (for example the sounds a field plays), and its sessions by index, which
    /// lookups read from.
    /// </summary>
    public class MIROLIX_Project : IPTS_LookupOptions_SessionFactory
    {
        private string m_sProjectFilesPath;
        private Dictionary<int, MIROLIX_Session_TP> m_aSessions = new Dictionary<int, MIROLIX_Session_TP>();

        public MIROLIX_Project(string sProjectFilesPath)
        {
            m_sProjectFilesPath = sProjectFilesPath;
        }

        /// <summary>
        /// Folder that holds the project's files, as given to the constructor.
        /// </summary>
        public string getPath_ProjectFilesSystem()
        {
            return m_sProjectFilesPath;
        }

        /// <summary>
        /// The project's session with this index, added to the project when it has none yet. Its
        /// fields are created as lookups name them.
        /// </summary>
        public MIROLIX_Session_TP addSession(int nSessionIndex, bool bAutoCreateFields)
        {
            MIROLIX_Session_TP pSession;
            if (!m_aSessions.TryGetValue(nSessionIndex, out pSession))
            {
                pSession = new MIROLIX_Session_TP();
                pSession.SessionIndex = nSessionIndex;
                pSession.Project = this;
                m_aSessions.Add(nSessionIndex, pSession);
            }
            return pSession;
        }
    }
}
