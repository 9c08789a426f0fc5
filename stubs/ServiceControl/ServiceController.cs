// Stand-in for System.ServiceProcess.ServiceController of the .NET Framework, that is for the Windows
// service control manager: that host does not exist here, and under Mono on Linux every member of the
// framework's ServiceController throws NotImplementedException. Only the members the tray monitor and the
// Management Studio call are here. Each named service's state is a small file, <name>.status, in a folder
// every process of the machine sees (ServiceControl under the temp folder, or the folder named by the
// environment variable SERVICECONTROL_DIR), so all programs see one service. Custom commands sent to a
// running service are recorded one a line in <name>.commands beside it.
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public class ServiceController
    {
        public const string ENV_STATE_FOLDER = "SERVICECONTROL_DIR";

        private string m_sServiceName = null;
        private bool m_bStatusRead = false;
        private ServiceControllerStatus m_eStatus = ServiceControllerStatus.Stopped;

        public ServiceController(string sServiceName)
        {
            m_sServiceName = sServiceName;
        }

        #region Status
        /// <summary>
        /// Read from the service's file on first use and kept until Refresh, as the framework's
        /// controller keeps it. A service without a file is Stopped.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                if ( !m_bStatusRead )
                {
                    Refresh();
                }
                return m_eStatus;
            }
        }

        public void Refresh()
        {
            ServiceControllerStatus eStatus = ServiceControllerStatus.Stopped;
            string sFile = _getStatusFile();
            if ( File.Exists(sFile) )
            {
                Enum.TryParse(File.ReadAllText(sFile).Trim(), out eStatus);
            }
            m_eStatus = eStatus;
            m_bStatusRead = true;
        }

        /// <summary>
        /// Polls the service's file every 250 ms until it shows eStatus; throws TimeoutException when
        /// pTimeout passes first.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus eStatus, TimeSpan pTimeout)
        {
            DateTime dtEnd = DateTime.UtcNow + pTimeout;
            Refresh();
            while ( m_eStatus != eStatus )
            {
                if ( DateTime.UtcNow >= dtEnd )
                {
                    throw new TimeoutException("The service " + m_sServiceName + " did not reach the status " + eStatus + ".");
                }
                Thread.Sleep(250);
                Refresh();
            }
        }
        #endregion

        #region Control
        public void Start()
        {
            _writeStatus(ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            _writeStatus(ServiceControllerStatus.Stopped);
        }

        /// <summary>
        /// Records the custom command for the service. As with the service control manager, a
        /// service that is not running cannot take a command.
        /// </summary>
        public void ExecuteCommand(int nCommand)
        {
            Refresh();
            if ( m_eStatus != ServiceControllerStatus.Running )
            {
                throw new InvalidOperationException("Cannot control " + m_sServiceName + " service on computer '.': the service is not running.");
            }
            File.AppendAllText(Path.Combine(_getStateFolder(), m_sServiceName + ".commands"), nCommand + Environment.NewLine);
        }
        #endregion

        #region Helpers
        private void _writeStatus(ServiceControllerStatus eStatus)
        {
            File.WriteAllText(_getStatusFile(), eStatus.ToString());
        }

        private string _getStatusFile()
        {
            return Path.Combine(_getStateFolder(), m_sServiceName + ".status");
        }

        private static string _getStateFolder()
        {
            string sFolder = Environment.GetEnvironmentVariable(ENV_STATE_FOLDER);
            if ( String.IsNullOrEmpty(sFolder) )
            {
                sFolder = Path.Combine(Path.GetTempPath(), "ServiceControl");
            }
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }
        #endregion
    }
}
