using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Xunit;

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

    public class ServerTests : IClassFixture<ServerProcess>
    {
        private readonly Configuration conf = new Configuration();
        private readonly phCommSync pc;

        public ServerTests(ServerProcess server)
        {
            conf.serverIP = "127.0.0.1";
            conf.serverPort = server.port;
            pc = new phCommSync(conf, 1);
        }

        private XmlNode Ask(string elem, params string[] kv)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d.Add(kv[i], kv[i + 1]);
            XmlDocument x = pc.getResponseXML(pc.convertToXml("REQUEST", d), false);
            return x.GetElementsByTagName(elem)[0];
        }

        [Fact]
        public void ReceiptGetsNumberAndRaisesStock()
        {
            pc.getResponse("LOGIN:0:novak:heslo");
            Assert.True(pc.getState(pc.getResponseXML(pc.convertToXml("REQUEST", new Dictionary<string, string> {
                { "TASK", "CREATE" }, { "TYPDOKLADU", "1" }, { "ADID", "2" }, { "ADDODACIID", "-1" }, { "OBJID", "-1" }, { "FOREIGN", "" }, { "RATIO", "1" } }), false)));
            XmlNode item = Ask("ITEM", "TASK", "ASKITEM", "TYPDOKLADU", "1", "LOOKUP", "VRT-8", "FULL", "1");
            Assert.Equal(42, conf.getValueDouble(item, "CENA"));
            Assert.Equal("True", conf.getValue(Ask("ITEM", "TASK", "ADDITEM", "TYPDOKLADU", "1", "ID", "102", "QTY", "5", "PRICE", "42",
                "PRICEINCLVAT", "False", "VATID", "2", "DISCOUNT", "0"), "INSERTOK"));
            Assert.Equal(1, Ask("LIST", "TASK", "LIST", "DOKLADID", "-1").ChildNodes.Count);

            string number = pc.getNumber(pc.getResponseXMLlong(pc.convertToXml("REQUEST", new Dictionary<string, string> {
                { "TASK", "FINISH" }, { "NOTE", "" }, { "INTNOTE", "" }, { "PRINT", "False" } }), false));

            Assert.Equal("PJ260001", number);
            Assert.Equal(45, conf.getValueDouble(Ask("ITEM", "TASK", "ASKITEM", "TYPDOKLADU", "-1", "ID", "102"), "STAVZ"));
            Assert.Equal(number, conf.getValue(Ask("PRINT", "TASK", "PRINT", "ACTION", "LIST", "ID", "-1"), "CISLO"));
        }

        [Fact]
        public void OrderListShowsEnteredAgainstOrderedAndExtraLines()
        {
            pc.getResponse("LOGIN:0:novak:heslo");
            Ask("RESPONSE", "TASK", "CREATE", "TYPDOKLADU", "7", "ADID", "1", "ADDODACIID", "-1", "OBJID", "1", "FOREIGN", "", "RATIO", "1");
            Ask("ITEM", "TASK", "ADDITEM", "TYPDOKLADU", "7", "ID", "101", "QTY", "50", "RADID", "1", "SERIAL", "", "EXPIRY", "-1");
            Ask("ITEM", "TASK", "ADDITEM", "TYPDOKLADU", "7", "ID", "105", "QTY", "1", "RADID", "-1", "SERIAL", "", "EXPIRY", "-1");

            XmlNodeList lines = Ask("LIST", "TASK", "LISTSLIP", "TYPDOKLADU", "7", "TYPPRODEJE", "-1", "DOKLADID", "-1").ChildNodes;

            Assert.Equal(3, lines.Count);
            Assert.Equal(50, conf.getValueDouble(lines[0], "QTY"));
            Assert.Equal(200, conf.getValueDouble(lines[0], "QTYFINAL"));
            Assert.Equal(0, conf.getValueDouble(lines[1], "QTY"));
            Assert.Equal(2, conf.getValueInt(lines[1], "TYPVC"));
            Assert.Equal(-1, conf.getValueInt(lines[2], "RADID"));
            Assert.Equal(105, conf.getValueInt(lines[2], "ID"));
            Assert.Equal("False", conf.getValue(Ask("SUMMARY", "TASK", "SUMMARY"), "COMPLETETOTAL"));
        }
    }
}
