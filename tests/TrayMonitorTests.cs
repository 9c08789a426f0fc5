using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using TPConnect_TrayMonitor;
using Xunit;

namespace TPConnect.Tests
{
    /// <summary>
    /// The tray's menu items, clicked through the menu the tray builds, acting on the service
    /// control stand-in; its state folder is set to one under the test output.
    /// </summary>
    [Collection("ServiceControl")]
    public class TrayMonitorTests
    {
        private static readonly string s_sStateFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "servicecontrol");

        public TrayMonitorTests()
        {
            Environment.SetEnvironmentVariable(ServiceController.ENV_STATE_FOLDER, s_sStateFolder);
            if ( Directory.Exists(s_sStateFolder) )
            {
                Directory.Delete(s_sStateFolder, true);
            }
            TPCTrayMonitor.TPCServiceController.Refresh();
            if ( _trayIcon() == null )
            {
                TPCTrayMonitor.initializeTrayMonitor();
            }
        }

        [Fact]
        public void startStopAndRestartChangeTheStatusThePollShows()
        {
            _click("Start Service");
            Assert.EndsWith(" - Running.", _poll());
            _click("Stop Service");
            Assert.EndsWith(" - Stopped.", _poll());
            _click("Restart");
            Assert.EndsWith(" - Running.", _poll());
        }

        [Fact]
        public void startAllStartsTheServiceThenSends128()
        {
            _click("Readers", "Start All");
            Assert.Equal(ServiceControllerStatus.Running, new ServiceController(TPCTrayMonitor.SERVICE_NAME).Status);
            Assert.Equal("128", _commands().Last());
        }

        [Fact]
        public void stopAllSends129()
        {
            // a stopped service refuses the command: the click must not throw
            _click("Readers", "Stop All");
            _click("Start Service");
            _click("Readers", "Stop All");
            Assert.Equal("129", _commands().Last());
        }

        private static NotifyIcon _trayIcon()
        {
            return (NotifyIcon)typeof(TPCTrayMonitor).GetField("m_pTrayIcon", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Clicks the menu item at the path of captions; a click that does not come back within
        /// 10 s (a message box would block) fails the test.
        /// </summary>
        private static void _click(params string[] sPath)
        {
            Menu pMenu = _trayIcon().ContextMenu;
            foreach ( string sText in sPath )
            {
                pMenu = pMenu.MenuItems.Cast<MenuItem>().Single(p => p.Text == sText);
            }
            Assert.True(Task.Run(() => ((MenuItem)pMenu).PerformClick()).Wait(10000), "click did not return");
        }

        /// <summary>
        /// Runs the tray's status poll once and returns the tooltip it sets.
        /// </summary>
        private static string _poll()
        {
            typeof(TPCTrayMonitor).GetMethod("_checkTPCServiceStatus", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, null });
            return _trayIcon().Text;
        }

        private static string[] _commands()
        {
            return File.ReadAllLines(Path.Combine(s_sStateFolder, TPCTrayMonitor.SERVICE_NAME + ".commands"));
        }
    }
}
