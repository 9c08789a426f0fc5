/*
 * Drives the web demo site over plain HTTP against a sync server running in the test process. The
 * Site fixture builds a two-reader project, starts the sync server on a loopback port, launches
 * the site's start script and waits until the page answers. xUnit creates one Site for the whole
 * class, so the Virtual reader's state carries over between tests, and each test sets it before
 * use. Each test loads the page, posts Connect for a port, then posts further button clicks. Every
 * post is built from the hidden fields and inputs scraped out of the previous response.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MIROLIX.Data;
using MIROLIX.Device.Rfid;
using MIROLIX.TPConnect;
using MIROLIX.TracerPlus.IO;
using Xunit;

namespace TPConnect.Tests
{
    /// <summary>
    /// The web demo (004) served by its start script (fastcgi-mono-server4 behind nginx on 127.0.0.1),
    /// driven with plain HTTP posts as a browser sends them, against a sync server on 127.0.0.1.
    /// </summary>
    public class WebDemoTests : IClassFixture<WebDemoTests.Site>
    {
        private readonly Site m_pSite;

        public WebDemoTests(Site pSite)
        {
            m_pSite = pSite;
        }

        [Fact]
        public void connectListsBothReadersAndTheServerVersion()
        {
            // connect does a fresh GET first, so the Connect post carries hidden fields from a
            // page just served.
            string sPage = m_pSite.connect(m_pSite.SyncMgr.TPConnectServer.HostPort);
            Assert.Contains("<span id=\"serverVersion\">3.0.0.0</span>", sPage);
            // Each reader is listed as a form button whose name is its DeviceId and whose value is
            // its Name.
            Assert.Contains("name=\"1\" value=\"Dock\"", sPage);
            Assert.Contains("name=\"2\" value=\"Virtual\"", sPage);
            // The message is expected in aPortWhereNothingListensShowsTheConnectionMessage, so its
            // absence here means the connect reached the server.
            Assert.DoesNotContain("id=\"connectionMessage\"", sPage);
        }

        [Fact]
        public void deviceButtonShowsItsDetailsAndStatus()
        {
            m_pSite.startVirtual();
            string sPage = m_pSite.click(m_pSite.connect(m_pSite.SyncMgr.TPConnectServer.HostPort), "2", "Virtual");
            Assert.Contains("<span class='deviceInfo'>localhost</span>", sPage);
            Assert.Contains("<span class='deviceInfo'>gate</span>", sPage);
            Assert.DoesNotContain("127.0.0.1</span>", sPage);
            Assert.Contains("name=\"startReader2\"", sPage);
            // The pattern allows other attributes between the id and the closing bracket of the
            // tag.
            Assert.Matches("id=\"deviceRunningStatus\"[^>]*>Running<", sPage);
        }

        [Fact]
        public void startIsRefusedWhileTheLicenceRefuses()
        {
            // The fixture is shared and test order is not fixed, so the reader is stopped
            // explicitly here.
            m_pSite.Virtual.stop();
            string sPage = m_pSite.click(m_pSite.connect(m_pSite.SyncMgr.TPConnectServer.HostPort), "2", "Virtual");
            sPage = m_pSite.click(sPage, "startReader2", "START");
            Assert.Matches("id=\"deviceRunningStatus\"[^>]*>Stopped<", sPage);
            Assert.False(m_pSite.Virtual.Started);
        }

        [Fact]
        public void stopStopsAReaderStartedBehindTheCheck()
        {
            m_pSite.startVirtual();
            string sPage = m_pSite.click(m_pSite.connect(m_pSite.SyncMgr.TPConnectServer.HostPort), "2", "Virtual");
            // The text is posted exactly as given, leading space included.
            sPage = m_pSite.click(sPage, "stopReader2", " STOP");
            Assert.Matches("id=\"deviceRunningStatus\"[^>]*>Stopped<", sPage);
            Assert.False(m_pSite.Virtual.Started);
        }

        [Fact]
        public void aPortWhereNothingListensShowsTheConnectionMessage()
        {
            string sPage = m_pSite.connect(freePort());
            Assert.Contains("id=\"connectionMessage\"", sPage);
            Assert.DoesNotContain("id=\"serverOutput\"", sPage);
        }

        [Fact]
        public void aServerWithNoReadersIsReachable()
        {
            // A second server with an empty project on its own port; finally stops it so it does
            // not outlive the test.
            MIROLIX_SyncMgr_TPC pEmpty = Site.startSyncServer(new MIROLIX_SyncProfileMgr_TP());
            try
            {
                string sPage = m_pSite.connect(pEmpty.TPConnectServer.HostPort);
                Assert.Contains("<span id=\"serverVersion\">3.0.0.0</span>", sPage);
                Assert.DoesNotContain("id=\"connectionMessage\"", sPage);
            }
            finally
            {
                pEmpty.TPConnectServer.stopServer();
            }
        }

        private static int freePort()
        {
            // Port 0 makes the OS pick an unused loopback port, and stopping the listener releases
            // it for the caller to bind.
            TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
            pListener.Start();
            int nPort = ((IPEndPoint)pListener.LocalEndpoint).Port;
            pListener.Stop();
            return nPort;
        }

        /// <summary>
        /// The site, started once for the tests by 004_CSWebDemo/start.sh on two free ports in its own
        /// process group, and the sync server it is pointed at: a MIROLIX_SocketServer_TPC on 127.0.0.1
        /// whose project holds the readers "Dock" (1, network) and "Virtual" (2, emulated, with a
        /// Virtual Site Survey), each the source of an active process, under the (refusing) licence.
        /// </summary>
        public class Site : IDisposable
        {
            /// <summary>
            /// Started through setsid, so its pid is also the id of its process group, which
            /// Dispose signals as a whole.
            /// </summary>
            private readonly Process m_pScript;
            /// <summary>
            /// Collects the script's stdout and stderr for the startup failure message; locked
            /// because the output handlers run on other threads.
            /// </summary>
            private readonly StringBuilder m_pLog = new StringBuilder();
            /// <summary>
            /// A fresh temp folder per fixture that receives the reads files of both processes and
            /// is deleted in Dispose.
            /// </summary>
            private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "web_" + Guid.NewGuid().ToString("N"));
            private readonly string m_sUrl;

            public MIROLIX_SyncMgr_TPC SyncMgr { get; }
            public MIROLIX_Device_EmulatedRfid Virtual { get; }

            public Site()
            {
                MIROLIX_SyncProfileMgr_TP pProject = new MIROLIX_SyncProfileMgr_TP();
                // Dock's port comes from freePort and nothing is bound to it.
                pProject.DeviceMgr.ReaderList.Add(new MIROLIX_Device_Rfid { DeviceId = 1, Name = "Dock", HostName = "127.0.0.1", Port = freePort(), ReaderID = "R1" });
                Virtual = new MIROLIX_Device_EmulatedRfid { DeviceId = 2, Name = "Virtual", HostName = "localhost", ReaderID = "R2", Comment = "gate" };
                pProject.DeviceMgr.ReaderList.Add(Virtual);
                MIROLIX_SyncProfile_TP pProfile = new MIROLIX_SyncProfile_TP { Name = "Reads" };
                foreach (int nDeviceId in new[] { 1, 2 })
                {
                    // One process per reader, each writing to its own file, so device 1 writes
                    // reads1.txt in m_sDir.
                    pProfile.SyncProcessList.Add(new MIROLIX_SyncProcess_TP(null) { Name = "Reads" + nDeviceId,
                        DataSet_Source = new MIROLIX_DataSet { DSNType = eMIROLIX_DSNType.DSN_Rfid, DeviceId = nDeviceId },
                        DataSet_Dest = new MIROLIX_DataSet { Folder = m_sDir, FileName = "reads" + nDeviceId + ".txt" } });
                }
                pProject.Profiles.Add(pProfile);
                pProject.EmulatedEnvironment = new frmRfidEmulator();
                // the emulator's window installed a context that nothing pumps: serve without one
                SynchronizationContext.SetSynchronizationContext(null);
                // All fields Dispose touches (SyncMgr, Virtual and, below, m_pScript) are set
                // before the wait loop, so the catch can call Dispose safely.
                SyncMgr = startSyncServer(pProject);

                string sDir = AppDomain.CurrentDomain.BaseDirectory;
                // BaseDirectory ends in a slash, and without TrimEnd GetDirectoryName would return
                // the same folder and the loop would not climb. If no ancestor holds the solution,
                // GetDirectoryName ends at null and Path.Combine throws.
                while (!File.Exists(Path.Combine(sDir, "TPConnect.sln")))
                    sDir = Path.GetDirectoryName(sDir.TrimEnd('/'));
                int nHttpPort = freePort();
                m_sUrl = "http://127.0.0.1:" + nHttpPort + "/Default.aspx";
                ProcessStartInfo pInfo = new ProcessStartInfo("setsid",
                    "bash " + Path.Combine(sDir, "004_CSWebDemo", "start.sh") + " " + nHttpPort + " " + freePort());
                pInfo.UseShellExecute = false;
                pInfo.RedirectStandardOutput = true;
                pInfo.RedirectStandardError = true;
                m_pScript = Process.Start(pInfo);
                m_pScript.OutputDataReceived += (s, e) => { lock (m_pLog) m_pLog.AppendLine(e.Data); };
                m_pScript.ErrorDataReceived += (s, e) => { lock (m_pLog) m_pLog.AppendLine(e.Data); };
                m_pScript.BeginOutputReadLine();
                m_pScript.BeginErrorReadLine();

                // the first request compiles the page
                Stopwatch pWatch = Stopwatch.StartNew();
                // A WebException is retried every 500 ms while under 90 s have passed and the
                // script is alive. Once either condition fails, the filter no longer matches and
                // the second catch ends the wait.
                while (true)
                {
                    try
                    {
                        request(null);
                        break;
                    }
                    catch (WebException) when (pWatch.Elapsed.TotalSeconds < 90 && !m_pScript.HasExited)
                    {
                        Thread.Sleep(500);
                    }
                    catch (Exception pEx)
                    {
                        // A throwing constructor never hands the fixture to xUnit, so nothing else
                        // would dispose it: the script group and the sync server are cleaned up
                        // here.
                        Dispose();
                        throw new Exception("the site did not start: " + m_pLog, pEx);
                    }
                }
            }

            /// <summary>
            /// A sync manager with the licence, its server serving pProject on 127.0.0.1.
            /// </summary>
            public static MIROLIX_SyncMgr_TPC startSyncServer(MIROLIX_SyncProfileMgr_TP pProject)
            {
                MIROLIX_SyncMgr_TPC pSyncMgr = new MIROLIX_SyncMgr_TPC();
                pSyncMgr.LicenseMgr = new MIROLIX_LicenseMgr_TPConnect();
                // Wiring happens in order: register with a controller, link the project, set
                // loopback address and a free port, and only then start.
                new MIROLIX_SyncMgr_TPC_Controller().addSyncMgr(pSyncMgr);
                pProject.SyncMgr = pSyncMgr;
                pSyncMgr.TPConnectServer.HostAddress = IPAddress.Loopback;
                pSyncMgr.TPConnectServer.HostPort = freePort();
                pSyncMgr.TPConnectServer.startServer();
                return pSyncMgr;
            }

            /// <summary>
            /// Starts "Virtual" behind the licence check, as frmReaderListStartStop does after it.
            /// </summary>
            public void startVirtual()
            {
                // The emulated environment comes from the project the sync manager serves. The
                // assert fails the calling test if start reports false.
                Virtual.setEmulatedEnvironment(SyncMgr.ProfileMgr.EmulatedEnvironment);
                Assert.True(Virtual.start());
            }

            /// <summary>
            /// Loads the page and posts Connect for 127.0.0.1 and nPort.
            /// </summary>
            public string connect(int nPort)
            {
                string sPage = request(null);
                return post(sPage, "127.0.0.1", nPort.ToString(), "connectButton", "Connect");
            }

            /// <summary>
            /// Clicks a button of sPage: posts its form back as a browser does.
            /// </summary>
            public string click(string sPage, string sButton, string sText)
            {
                // The host and port are read back from the page's inputs, so the postback keeps
                // the current connection target.
                return post(sPage, field(sPage, "hostInput"), field(sPage, "portInput"), sButton, sText);
            }

            private string post(string sPage, string sHost, string sPort, string sButton, string sText)
            {
                StringBuilder pForm = new StringBuilder();
                // Copies every hidden field whose name starts with two underscores, as ASP.NET Web
                // Forms emits for view state. Each value is HTML-decoded from the markup, then
                // URL-escaped for the form body.
                foreach (Match pHidden in Regex.Matches(sPage, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                    pForm.Append(pHidden.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(pHidden.Groups[2].Value)) + "&");
                pForm.Append("hostInput=" + Uri.EscapeDataString(sHost) + "&portInput=" + Uri.EscapeDataString(sPort));
                // A browser posts only the clicked submit button's name and value. For example,
                // ("startReader2", "START") appends &startReader2=START.
                pForm.Append("&" + Uri.EscapeDataString(sButton) + "=" + Uri.EscapeDataString(sText));
                return request(pForm.ToString());
            }

            private static string field(string sPage, string sName)
            {
                // The value must follow the name inside the same tag. If nothing matches,
                // Groups[1].Value is empty and is posted as such.
                return WebUtility.HtmlDecode(Regex.Match(sPage, "name=\"" + sName + "\"[^>]* value=\"([^\"]*)\"").Groups[1].Value);
            }

            private string request(string sForm)
            {
                HttpWebRequest pRequest = (HttpWebRequest)WebRequest.Create(m_sUrl);
                // Setting the proxy to null keeps loopback requests away from any proxy configured
                // in the environment.
                pRequest.Proxy = null;
                // The generous timeouts cover the first request, which compiles the page.
                pRequest.Timeout = 60000;
                pRequest.ReadWriteTimeout = 60000;
                // A null form means a plain GET, which is used for the initial load and the
                // startup probe.
                if (sForm != null)
                {
                    byte[] pBody = Encoding.UTF8.GetBytes(sForm);
                    pRequest.Method = "POST";
                    pRequest.ContentType = "application/x-www-form-urlencoded";
                    pRequest.ContentLength = pBody.Length;
                    using (Stream pStream = pRequest.GetRequestStream())
                        pStream.Write(pBody, 0, pBody.Length);
                }
                // GetResponse throws WebException for error statuses as well as refused
                // connections, and the startup loop retries both.
                using (HttpWebResponse pResponse = (HttpWebResponse)pRequest.GetResponse())
                using (StreamReader pReader = new StreamReader(pResponse.GetResponseStream()))
                    return pReader.ReadToEnd();
            }

            public void Dispose()
            {
                // First asks the whole group to end with TERM, waits up to 15 s for the script,
                // and only then sends KILL to the group.
                if (!m_pScript.HasExited)
                {
                    // the script's trap stops nginx and fastcgi-mono-server4; the group covers both
                    Process.Start("kill", "-TERM -- -" + m_pScript.Id).WaitForExit(5000);
                    if (!m_pScript.WaitForExit(15000))
                        Process.Start("kill", "-KILL -- -" + m_pScript.Id).WaitForExit(5000);
                }
                // The sync-side cleanup runs even when the script had already exited.
                SyncMgr.TPConnectServer.stopServer();
                Virtual.stop();
                SyncMgr.ProfileMgr.EmulatedEnvironment.Dispose();
                if (Directory.Exists(m_sDir))
                    Directory.Delete(m_sDir, true);
            }
        }
    }
}
