// Test helper: runs a scan service under mono-service, as the README starts it, and stops it with kill -TERM.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NsfService.Tests
{
    internal static class MonoServiceProcess
    {
        /// <summary>
        /// Starts the service from p_strBin, makes p_strUnreadable (in its watched folder) a Unix socket, a file that
        /// exists but never opens, then sends TERM; true when the process ends within 15 seconds.
        /// </summary>
        public static bool EndsOnTerm(string p_strBin, string p_strExe, string p_strUnreadable, string p_strLock)
        {
            ProcessStartInfo objStart = new ProcessStartInfo("mono-service", "--no-daemon -l:\"" + p_strLock + "\" -d:\"" + p_strBin + "\" " + p_strExe) { UseShellExecute = false };
            using (Process objService = Process.Start(objStart))
            using (Socket objSocket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified))
            {
                try
                {
                    // Time for the service to set its watcher up.
                    Thread.Sleep(8000);
                    objSocket.Bind(new UnixSocketPath(p_strUnreadable));
                    Thread.Sleep(2000);
                    Process.Start("kill", "-TERM " + objService.Id).WaitForExit();
                    return objService.WaitForExit(15000);
                }
                finally
                {
                    if (!objService.HasExited)
                        objService.Kill();
                }
            }
        }

        /// <summary>The address of a Unix socket at a path (as sockaddr_un: the family, then the path).</summary>
        private class UnixSocketPath : EndPoint
        {
            private readonly string m_strPath;

            public UnixSocketPath(string p_strPath)
            {
                m_strPath = p_strPath;
            }

            public override AddressFamily AddressFamily
            {
                get { return AddressFamily.Unix; }
            }

            public override SocketAddress Serialize()
            {
                byte[] arrPath = Encoding.UTF8.GetBytes(m_strPath);
                SocketAddress objAddress = new SocketAddress(AddressFamily, arrPath.Length + 3);
                for (int i = 0; i < arrPath.Length; i++)
                    objAddress[2 + i] = arrPath[i];
                return objAddress;
            }
        }
    }
}
