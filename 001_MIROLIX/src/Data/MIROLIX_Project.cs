namespace MIROLIX.Data
{
    /// <summary>
    /// The project a session belongs to, as far as its sessions need it: the folder that holds
    /// the project's files (for example the sounds a field plays).
    /// </summary>
    public class MIROLIX_Project
    {
        private string m_sProjectFilesPath;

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
    }
}
