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

        public ServerProcess()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs/Server/bin/Server.exe"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string data = Path.Combine(Path.GetTempPath(), "server-test-" + port);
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
            process.Dispose();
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
        public void SignsInAndLoadsSettingsStoresAndPayMethods()
        {
            Assert.Equal(">>BAD", pc.getResponse("TRYLOGIN:0:admin:wrong"));
            Assert.Equal(">>OK", pc.getResponse("LOGIN:0:admin:1234"));

            Assert.True(conf.loadConf(pc, false));

            Assert.Equal(3, conf.payMethods.Count);
            Assert.Contains("HL", conf.selectedSklad);
            Assert.Equal(0.21, conf.dph[2]);
            Assert.True(conf.kontrolaPrihlaseni);
            Assert.Equal("admin", conf.selectedUser);
        }

        [Fact]
        public void FindsPartnerAndItemByCode()
        {
            XmlNode partner = Ask("PARTNER", "TASK", "ASKHEADER", "TYPDOKLADU", "0", "LOOKUP", "12345679", "FULL", "0");
            Assert.Equal("Alfa Stavby s.r.o.", conf.getValue(partner, "FIRMA"));
            Assert.Equal(1, conf.getValueInt(partner, "DODACI"));

            XmlNode item = Ask("ITEM", "TASK", "ASKITEM", "TYPDOKLADU", "-1", "LOOKUP", "8594000100980", "FULL", "0");
            Assert.Equal(101, conf.getValueInt(item, "ID"));
            Assert.Equal("100", conf.getValue(item, "PACKAGESIZE"));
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
    }
}
