using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace WelviVio.Tests
{
    /// <summary>The server stand-in (stubs/Server) started as a process on a free loopback port, with
    /// the EET stand-in's test certificate and key (as start.sh starts it).</summary>
    public sealed class ServerProcess : IDisposable
    {
        internal readonly int port;
        internal readonly string data;
        private readonly Process process;

        public ServerProcess() : this("")
        {
        }

        /// <summary>arguments go to the stand-in after the others (for example "-version 5.4.6").</summary>
        internal ServerProcess(string arguments)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs/Server/bin/Server.exe"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            data = Path.Combine(Path.GetTempPath(), "server-test-" + port);
            string eet = Path.Combine(dir, "stubs/EetService/");
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "stubs/Server/bin/Server.exe") + "\" " + port + " -data \"" + data +
                "\" -cert \"" + eet + "cert.cer\" -key \"" + eet + "cert.key\" " + arguments)
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { System.Threading.Thread.Sleep(200); }
        }

        /// <summary>Also removes what signing in and synchronising leave beside the program and in
        /// the runner's folder: the settings that loadConf saves (saveConf) and the EET certificate
        /// and key.</summary>
        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            process.Dispose();
            Directory.Delete(data, true);
            string bin = Path.GetDirectoryName(typeof(FrmMain).Assembly.Location);
            foreach (string f in new[] { "phm_conf.xml", Path.Combine(bin, "WelviVio.conf"), Path.Combine(bin, "cert.cer"), Path.Combine(bin, "cert.key") })
                File.Delete(f);
        }
    }
}
