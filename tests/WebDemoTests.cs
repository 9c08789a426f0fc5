using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MIROLIX.IO;
using MIROLIX.Net;
using MIROLIX.TracerPlus.IO;
using Xunit;

namespace TPConnect.Tests
{
    /// <summary>
    /// The web demo (004) served by its start script (fastcgi-mono-server4 behind nginx on 127.0.0.1),
    /// driven with plain HTTP posts as a browser sends them.
    /// </summary>
    public class WebDemoTests : IClassFixture<WebDemoTests.Site>
    {
        // IN-TEST SERVER VERSION: these tests run against the small server below, not against
        // MIROLIX_SocketServer_TPC (issue 8), which is not in main yet.
        private readonly Site m_pSite;

        public WebDemoTests(Site pSite)
        {
            m_pSite = pSite;
        }

        [Fact]
        public void connectListsBothReadersAndTheServerVersion()
        {
            string sPage = m_pSite.connect(m_pSite.SyncPort);
            Assert.Matches("<span id=\"serverVersion\">3.0.0</span>", sPage);
            Assert.Matches("name=\"1\" value=\"Dock 1\"", sPage);
            Assert.Matches("name=\"2\" value=\"Dock 2\"", sPage);
            Assert.DoesNotContain("id=\"connectionMessage\"", sPage);
        }

        [Fact]
        public void deviceButtonShowsItsDetailsAndStatus()
        {
            string sPage = m_pSite.click(m_pSite.connect(m_pSite.SyncPort), "2", "Dock 2");
            Assert.Contains("<span class='deviceInfo'>reader2</span>", sPage);
            Assert.Contains("<span class='deviceInfo'>north door</span>", sPage);
            Assert.DoesNotContain("reader1", sPage);
            Assert.Contains("name=\"startReader2\"", sPage);
            Assert.Matches("id=\"deviceRunningStatus\"[^>]*>Running<", sPage);
        }

        [Fact]
        public void startIsRefusedWhileTheLicenceRefuses()
        {
            string sPage = m_pSite.click(m_pSite.connect(m_pSite.SyncPort), "1", "Dock 1");
            sPage = m_pSite.click(sPage, "startReader1", "START");
            Assert.Matches("id=\"deviceRunningStatus\"[^>]*>Stopped<", sPage);
        }

        [Fact]
        public void stopStopsAReaderStartedBehindTheCheck()
        {
            m_pSite.Server.m_bRunning2 = true;
            string sPage = m_pSite.click(m_pSite.connect(m_pSite.SyncPort), "2", "Dock 2");
            sPage = m_pSite.click(sPage, "stopReader2", " STOP");
            Assert.Matches("id=\"deviceRunningStatus\"[^>]*>Stopped<", sPage);
            Assert.False(m_pSite.Server.m_bRunning2);
            m_pSite.Server.m_bRunning2 = true;
        }

        [Fact]
        public void aPortWhereNothingListensShowsTheConnectionMessage()
        {
            string sPage = m_pSite.connect(freePort());
            Assert.Contains("id=\"connectionMessage\"", sPage);
            Assert.DoesNotContain("id=\"serverOutput\"", sPage);
        }

        private static int freePort()
        {
            TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
            pListener.Start();
            int nPort = ((IPEndPoint)pListener.LocalEndpoint).Port;
            pListener.Stop();
            return nPort;
        }

        /// <summary>
        /// IN-TEST SERVER: two readers, "Dock 1" (id 1, stopped; a start is refused as the licence
        /// refuses it) and "Dock 2" (id 2, running).
        /// </summary>
        public class TestServer : MIROLIX_SocketServer
        {
            public volatile bool m_bRunning2 = true;

            public TestServer() : base(false) { }

            public void serve(TcpListener pListener)
            {
                try
                {
                    while (true)
                    {
                        TcpClient pClient = pListener.AcceptTcpClient();
                        Task.Run(() => serveClient(new MIROLIX_SocketClient(pClient)));
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }

            protected override TPC_Msg_Base processMessage(MIROLIX_SocketClient pClient, TPC_Msg_Base pRequest)
            {
                if (pRequest is TPC_Msg_LoginRequest)
                    return new TPC_Msg_LoginResponse(pClient) { Approved = true, ServerVersion = "3.0.0" };
                TPC_Msg_CommandRequest pCmd = pRequest as TPC_Msg_CommandRequest;
                if (pCmd == null)
                    return null;
                switch (pCmd.CommandType)
                {
                    case eTPC_CommandRequestType.RequestDeviceList:
                        TPC_Msg_CommandResponse_DeviceList pList = new TPC_Msg_CommandResponse_DeviceList(pClient);
                        pList.DeviceList.Add(new MIROLIX_Device_IP { DeviceId = 1, Name = "Dock 1", DeviceType = "Network", HostName = "reader1", Port = 5084, Comment = "south door" });
                        pList.DeviceList.Add(new MIROLIX_Device_IP { DeviceId = 2, Name = "Dock 2", DeviceType = "Network", HostName = "reader2", Port = 5085, Comment = "north door" });
                        return pList;
                    case eTPC_CommandRequestType.StartDevice:
                        return new TPC_Msg_CommandResponse_StartStopDevice(pClient) { Success = false };
                    case eTPC_CommandRequestType.StopDevice:
                        if (pCmd.ReaderId == 2)
                            m_bRunning2 = false;
                        return new TPC_Msg_CommandResponse_StartStopDevice(pClient) { Success = pCmd.ReaderId == 2 };
                    case eTPC_CommandRequestType.RequestDeviceStatus:
                        return new TPC_Msg_CommandResponse_DeviceStatus(pClient) { Running = pCmd.ReaderId == 2 && m_bRunning2 };
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The site, started once for the tests by 004_CSWebDemo/start.sh on two free ports in its own
        /// process group, and the sync server it is pointed at.
        /// </summary>
        public class Site : IDisposable
        {
            private readonly Process m_pScript;
            private readonly StringBuilder m_pLog = new StringBuilder();
            private readonly TcpListener m_pListener;
            private readonly string m_sUrl;

            public TestServer Server { get; }
            public int SyncPort { get; }

            public Site()
            {
                m_pListener = new TcpListener(IPAddress.Loopback, 0);
                m_pListener.Start();
                SyncPort = ((IPEndPoint)m_pListener.LocalEndpoint).Port;
                Server = new TestServer();
                Server.startServer();
                new Thread(() => Server.serve(m_pListener)) { IsBackground = true }.Start();

                string sDir = AppDomain.CurrentDomain.BaseDirectory;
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
                        Dispose();
                        throw new Exception("the site did not start: " + m_pLog, pEx);
                    }
                }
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
                return post(sPage, field(sPage, "hostInput"), field(sPage, "portInput"), sButton, sText);
            }

            private string post(string sPage, string sHost, string sPort, string sButton, string sText)
            {
                StringBuilder pForm = new StringBuilder();
                foreach (Match pHidden in Regex.Matches(sPage, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                    pForm.Append(pHidden.Groups[1].Value + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(pHidden.Groups[2].Value)) + "&");
                pForm.Append("hostInput=" + Uri.EscapeDataString(sHost) + "&portInput=" + Uri.EscapeDataString(sPort));
                pForm.Append("&" + Uri.EscapeDataString(sButton) + "=" + Uri.EscapeDataString(sText));
                return request(pForm.ToString());
            }

            private static string field(string sPage, string sName)
            {
                return WebUtility.HtmlDecode(Regex.Match(sPage, "name=\"" + sName + "\"[^>]* value=\"([^\"]*)\"").Groups[1].Value);
            }

            private string request(string sForm)
            {
                HttpWebRequest pRequest = (HttpWebRequest)WebRequest.Create(m_sUrl);
                pRequest.Proxy = null;
                pRequest.Timeout = 60000;
                pRequest.ReadWriteTimeout = 60000;
                if (sForm != null)
                {
                    byte[] pBody = Encoding.UTF8.GetBytes(sForm);
                    pRequest.Method = "POST";
                    pRequest.ContentType = "application/x-www-form-urlencoded";
                    pRequest.ContentLength = pBody.Length;
                    using (Stream pStream = pRequest.GetRequestStream())
                        pStream.Write(pBody, 0, pBody.Length);
                }
                using (HttpWebResponse pResponse = (HttpWebResponse)pRequest.GetResponse())
                using (StreamReader pReader = new StreamReader(pResponse.GetResponseStream()))
                    return pReader.ReadToEnd();
            }

            public void Dispose()
            {
                if (!m_pScript.HasExited)
                {
                    // the script's trap stops nginx and fastcgi-mono-server4; the group covers both
                    Process.Start("kill", "-TERM -- -" + m_pScript.Id).WaitForExit(5000);
                    if (!m_pScript.WaitForExit(15000))
                        Process.Start("kill", "-KILL -- -" + m_pScript.Id).WaitForExit(5000);
                }
                m_pListener.Stop();
                Server.stopServer();
            }
        }
    }
}
