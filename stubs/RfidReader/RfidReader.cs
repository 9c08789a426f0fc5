// Stand-in for a network RFID reader (a device): the fixed reader the Management Studio's network
// readers (MIROLIX_Device_Rfid) connect to. It listens on a port, answers a reader's login and, during an
// inventory, reports the tag ids it is given on its command line or in a file it re-reads.
//
//   RfidReader <port> [--bind ADDRESS] [--id READERID] [--tags FILE] [--lifetime SECONDS] [TAGID ...]
//
// Port 0 takes a free port; the first line written is "Listening on ADDRESS:PORT". ADDRESS defaults to
// 127.0.0.1. With --id only that reader id may log in. With --lifetime the program ends by itself after
// that many seconds; otherwise it runs until stopped (Ctrl+C).
//
// The protocol, one ASCII line per message:
//   LOGIN readerid  ->  OK | ERROR reason
//   START           ->  OK, then "TAG tagid" for each tag id, once per inventory; the tag file is
//                       re-read every half second and new ids in it are reported as they appear
//   STOP            ->  OK, the inventory ends
// Commands before a login are answered "ERROR not logged in".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RfidReaderStub
{
    public static class RfidReader
    {
        private static readonly List<string> s_aTagArgs = new List<string>();
        private static string s_sTagFile = null;
        private static string s_sReaderId = null;

        public static int Main(string[] aArgs)
        {
            int nPort = -1;
            IPAddress pAddress = IPAddress.Loopback;
            int nLifetime = 0;
            try
            {
                for (int i = 0; i < aArgs.Length; i++)
                {
                    switch (aArgs[i])
                    {
                        case "--bind": pAddress = IPAddress.Parse(aArgs[++i]); break;
                        case "--id": s_sReaderId = aArgs[++i]; break;
                        case "--tags": s_sTagFile = aArgs[++i]; break;
                        case "--lifetime": nLifetime = int.Parse(aArgs[++i]); break;
                        default:
                            if (nPort < 0)
                            {
                                nPort = int.Parse(aArgs[i]);
                            }
                            else
                            {
                                s_aTagArgs.Add(aArgs[i]);
                            }
                            break;
                    }
                }
                if (nPort < 0)
                {
                    throw new ArgumentException("no port");
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("RfidReader: " + ex.Message);
                Console.Error.WriteLine("usage: RfidReader <port> [--bind ADDRESS] [--id READERID] [--tags FILE] [--lifetime SECONDS] [TAGID ...]");
                return 2;
            }

            TcpListener pListener = new TcpListener(pAddress, nPort);
            pListener.Start();
            Console.WriteLine("Listening on " + pAddress + ":" + ((IPEndPoint)pListener.LocalEndpoint).Port);
            Console.Out.Flush();
            if (nLifetime > 0)
            {
                new Timer(delegate { Environment.Exit(0); }, null, nLifetime * 1000, Timeout.Infinite);
            }
            while (true)
            {
                TcpClient pClient = pListener.AcceptTcpClient();
                Thread pThread = new Thread(_serve);
                pThread.IsBackground = true;
                pThread.Start(pClient);
            }
        }

        /// <summary>
        /// One connection: its commands, and its inventory on a second thread while it runs.
        /// </summary>
        private static void _serve(object pState)
        {
            using (TcpClient pClient = (TcpClient)pState)
            {
                StreamReader pIn = new StreamReader(pClient.GetStream(), Encoding.ASCII);
                StreamWriter pOut = new StreamWriter(pClient.GetStream(), Encoding.ASCII);
                pOut.NewLine = "\n";
                pOut.AutoFlush = true;
                bool bLoggedIn = false;
                Inventory pInventory = null;
                try
                {
                    string sLine;
                    while ((sLine = pIn.ReadLine()) != null)
                    {
                        string[] aWords = sLine.Trim().Split(new char[] { ' ' }, 2);
                        string sReply;
                        if (aWords[0] == "LOGIN")
                        {
                            string sId = aWords.Length > 1 ? aWords[1].Trim() : "";
                            bLoggedIn = sId.Length > 0 && (s_sReaderId == null || s_sReaderId == sId);
                            sReply = bLoggedIn ? "OK" : "ERROR unknown reader id '" + sId + "'";
                        }
                        else if (!bLoggedIn)
                        {
                            sReply = "ERROR not logged in";
                        }
                        else if (aWords[0] == "START")
                        {
                            if (pInventory == null)
                            {
                                pInventory = new Inventory(pOut);
                            }
                            sReply = "OK";
                        }
                        else if (aWords[0] == "STOP")
                        {
                            if (pInventory != null)
                            {
                                pInventory.stop();
                                pInventory = null;
                            }
                            sReply = "OK";
                        }
                        else
                        {
                            sReply = "ERROR unknown command";
                        }
                        lock (pOut)
                        {
                            pOut.WriteLine(sReply);
                        }
                        if (sReply == "OK" && aWords[0] == "START")
                        {
                            pInventory.start();
                        }
                    }
                }
                catch (IOException)
                {
                    // The reader went away.
                }
                if (pInventory != null)
                {
                    pInventory.stop();
                }
            }
        }

        /// <summary>
        /// The tag ids of the command line and of the tag file, as the file is now.
        /// </summary>
        private static List<string> _readTags()
        {
            List<string> aTags = new List<string>(s_aTagArgs);
            if (s_sTagFile != null && File.Exists(s_sTagFile))
            {
                try
                {
                    foreach (string sLine in File.ReadAllLines(s_sTagFile))
                    {
                        if (sLine.Trim().Length > 0)
                        {
                            aTags.Add(sLine.Trim());
                        }
                    }
                }
                catch (IOException)
                {
                    // Being written; read again next time.
                }
            }
            return aTags;
        }

        /// <summary>
        /// Reports each tag id once, re-reading the tags every half second until stopped.
        /// </summary>
        private class Inventory
        {
            private readonly StreamWriter m_pOut;
            private readonly HashSet<string> m_aReported = new HashSet<string>();
            private volatile bool m_bRunning = true;
            private Thread m_pThread;

            public Inventory(StreamWriter pOut)
            {
                m_pOut = pOut;
            }

            public void start()
            {
                if (m_pThread != null)
                {
                    return;
                }
                m_pThread = new Thread(_run);
                m_pThread.IsBackground = true;
                m_pThread.Start();
            }

            public void stop()
            {
                m_bRunning = false;
            }

            private void _run()
            {
                try
                {
                    while (m_bRunning)
                    {
                        foreach (string sTag in _readTags())
                        {
                            if (m_bRunning && m_aReported.Add(sTag))
                            {
                                lock (m_pOut)
                                {
                                    m_pOut.WriteLine("TAG " + sTag);
                                }
                            }
                        }
                        Thread.Sleep(500);
                    }
                }
                catch (Exception)
                {
                    // The connection closed.
                }
            }
        }
    }
}
