namespace MIROLIX.Lib {
    /// <summary>
    /// Class to maintain the filename, and projectname in the recent.dat file.
    /// </summary>
    public class MIROLIX_Recent_Project {
        private string m_sFileName;
        private string m_sProjectName;

        public string FileName { get { return m_sFileName; } set { m_sFileName = value; } }
        public string ProjectName { get { return m_sProjectName; } set { m_sProjectName = value; } }
        #region constructors
        /// <summary>
        /// Parameterless constructor leaves both names null until set.
        /// </summary>
        public MIROLIX_Recent_Project() { }

        /// <summary>
        /// Stores both values as given, with no check for null or empty.
        /// </summary>
        public MIROLIX_Recent_Project(string sFilename, string sProjectName) {
            m_sFileName = sFilename;
            m_sProjectName = sProjectName;
        }
        #endregion
    }
}
