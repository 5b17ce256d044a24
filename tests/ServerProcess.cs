using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace WelviVio.Tests
{
    /// <summary>The server stand-in (stubs/Server) started as a process on a free loopback port.</summary>
    public sealed class ServerProcess : IDisposable
    {
        internal readonly int port;
        private readonly Process process;
        private readonly string data;

        public ServerProcess()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs/Server/bin/Server.exe"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            data = Path.Combine(Path.GetTempPath(), "server-test-" + port);
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "stubs/Server/bin/Server.exe") + "\" " + port + " -data \"" + data + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { System.Threading.Thread.Sleep(200); }
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            process.Dispose();
            Directory.Delete(data, true);
        }
    }
}
