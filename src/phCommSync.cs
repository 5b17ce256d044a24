/*
 * Talks to one of up to three configured servers over TCP and turns their replies into XML, and
 * works out item, stock and serial figures from two ODBC sources for the current document.
 * Requests go out as "<" plus the encrypted command, or as "*" plus plain text in getResponse.
 * Each reply starts with a decimal length and '|', and the receive loops read until that many
 * characters have arrived. getResponseXML hands the command to processXML instead when offline is
 * set. The convertToXml overloads build request documents, and getState, getState3 and getNumber
 * read the STATE attribute of the first RESPONSE element of a reply. getItemInfo combines one
 * item's static row, its prices, available stock from getDiffs and dp, and serial or batch data
 * from zjistiStavVC and zjistiExpiraci, and caches names in nameBuffer; getResponseOnline and
 * getResponse share the soc field that the one-shot timer closes, so their calls need to run one
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using System.Data.Odbc;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using InTheHand.Net.Ports;
using InTheHand.Net;
using Timer = System.Threading.Timer;


namespace WelviVio
{
    public partial class phCommSync
    {


        BluetoothSerialPort bsp;
        BluetoothEndPoint endPoint;
        Configuration conf;
        /// <summary>
        /// Starts as "-"; nothing in this class reads or writes it afterwards.
        /// </summary>
        internal string status = "-";
        /// <summary>
        /// Picks the connection target: 1, 2 or 3 select the serverIP/serverPort,
        /// serverIP2/serverPort2 or serverIP3/serverPort3 pair; any other value leaves the online
        /// socket unconnected, so Send throws and the request returns null.
        /// </summary>
        internal Int32 server=1;

        /// <summary>
        /// Socket of the request in progress, shared by getResponseOnline, getResponse and
        /// tmrTO_Tick; the timer closes whatever socket this field holds when it fires.
        /// </summary>
        private Socket soc;
        /// <summary>
        /// Set by getResponseOnlineLong just before getResponseOnline runs, to pick the 400 s
        /// timeout instead of 10 s; getResponseOnline sets it back to false on both its success and
        /// failure paths.
        /// </summary>
        private bool longTime;

        private string port;
        /// <summary>
        /// When true, getResponseXML and getResponseXMLlong pass the command to processXML and open
        /// no socket.
        /// </summary>
        internal bool offline;

        /// <summary>
        /// Native entry point in DeviceAPI.dll; SetLastError lets Marshal.GetLastWin32Error report
        /// the failure code after a false return.
        /// </summary>
        [DllImport("DeviceAPI.dll", SetLastError = true)]
        public static extern bool bluetooth_load();
              

        [DllImport("DeviceAPI.dll", SetLastError = true)]
        public static extern bool bluetooth_unload();

        /// <summary>
        /// Queried for item master rows (SKz table, serial quantities, expiry), while oiDoklady is
        /// queried for document headers D and lines DPol.
        /// </summary>
        internal ODBCinterface oiStatic;
        internal ODBCinterface oiDoklady;

        /// <summary>
        /// Current document; its type picks purchase or customer pricing, and its item quantities
        /// are added to or taken from stock figures. It may be null, and getItemInfo then uses a
        /// KURZ of "1".
        /// </summary>
        DATprijemvydej dp;

        /// <summary>
        /// Keyed by SKZid; getItemInfo adds an entry only the first time an id is seen, so later
        /// calls never refresh the cached name, EAN or note.
        /// </summary>
        private Dictionary<int, itemInfo> nameBuffer;

        public  phCommSync(Configuration conf,int server)
        {
            this.conf = conf;
            this.server = server;
            if (server == 1)
                conf.server = conf.serverIP + ":" + conf.serverPort;
            if (server == 2)
                conf.server = conf.serverIP2 + ":" + conf.serverPort2;
            if (server == 3)
                conf.server = conf.serverIP3 + ":" + conf.serverPort3;

            nameBuffer = new Dictionary<int, itemInfo>();

        }


        /// <summary>
        /// Builds &lt;nameGroup&gt;&lt;nameOne a="..."/&gt;...&lt;/nameGroup&gt;, one nameOne
        /// element per dictionary, with each key becoming an attribute name; a key that is not a
        /// valid XML name makes CreateAttribute throw. An empty list gives an empty group element.
        /// </summary>
        internal XmlDocument convertToXml(string nameGroup, string nameOne, List<Dictionary<string, string>> data)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            xmlDoc.AppendChild(docNode);

            XmlNode sessionNode = xmlDoc.CreateElement(nameGroup);
            xmlDoc.AppendChild(sessionNode);
            foreach (Dictionary<string, string> d in data)
            {
                XmlNode node = xmlDoc.CreateElement(nameOne);
                foreach (KeyValuePair<string, string> k in d)
                {
                    XmlAttribute at = xmlDoc.CreateAttribute(k.Key);
                    at.Value = k.Value;
                    node.Attributes.Append(at);
                }
                sessionNode.AppendChild(node);
            }
            return xmlDoc;
        }

        /// <summary>
        /// Appends each dictionary's element straight to the document instead of under a group
        /// element, and returns the serialized text rather than the document.
        /// </summary>
        internal string convertToXml(string nameOne, List<Dictionary<string, string>> data)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            xmlDoc.AppendChild(docNode);
            List<XmlNode> nodes = new List<XmlNode>();

            foreach (Dictionary<string, string> d in data)
            {
                XmlNode node = xmlDoc.CreateElement(nameOne);

                xmlDoc.AppendChild(node);

                foreach (KeyValuePair<string, string> k in d)
                {
                    XmlAttribute at = xmlDoc.CreateAttribute(k.Key);
                    at.Value = k.Value;
                    node.Attributes.Append(at);
                }
                
            }

            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Returns the text of a single nameOne element whose attributes are the dictionary's
        /// pairs, preceded by the UTF-8 declaration.
        /// </summary>
        internal string convertToXml(string nameOne, Dictionary<string, string> data)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            xmlDoc.AppendChild(docNode);
            

            XmlNode node = xmlDoc.CreateElement(nameOne);
            xmlDoc.AppendChild(node);

            foreach (KeyValuePair<string, string> k in data)
            {
                XmlAttribute at = xmlDoc.CreateAttribute(k.Key);
                at.Value = k.Value;
                node.Attributes.Append(at);
            }
            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Produces the smallest request, &lt;REQUEST TASK="task"/&gt;, as text ready for
        /// getResponseXML or getResponseOnline.
        /// </summary>
        internal string convertToXml(string task)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            xmlDoc.AppendChild(docNode);

            XmlNode node = xmlDoc.CreateElement("REQUEST");
            xmlDoc.AppendChild(node);
            XmlAttribute at = xmlDoc.CreateAttribute("TASK");
            at.Value = task;
            node.Attributes.Append(at);

            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Like the list overload but with a single child, and the group element also carries
        /// version="conf.version"; getResponseOnline compares the same attribute on replies with
        /// conf.version.
        /// </summary>
        internal XmlDocument convertToXml(string nameGroup, string nameOne, Dictionary<string, string> data)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            xmlDoc.AppendChild(docNode);

            XmlNode sessionNode = xmlDoc.CreateElement(nameGroup);
            xmlDoc.AppendChild(sessionNode);

            XmlAttribute atVersion = xmlDoc.CreateAttribute("version");
            atVersion.Value = conf.version;
            sessionNode.Attributes.Append(atVersion);
            
                XmlNode node = xmlDoc.CreateElement(nameOne);
                foreach (KeyValuePair<string, string> k in data)
                {
                    XmlAttribute at = xmlDoc.CreateAttribute(k.Key);
                    at.Value = k.Value;
                    node.Attributes.Append(at);
                }
                sessionNode.AppendChild(node);
            
            return xmlDoc;
        }

        /// <summary>
        /// True only when the first RESPONSE element has STATE "OK". A null document, a reply
        /// without RESPONSE or any other state gives false, and "NOTLOGGED" also shows a modal
        /// dialog that blocks until the user closes it.
        /// </summary>
        internal bool getState(XmlDocument xd)
        {
            if (xd == null)
                return false;

            if (xd.GetElementsByTagName("RESPONSE").Count == 0)
                return false;

            if (conf.getValue(xd.GetElementsByTagName("RESPONSE")[0], "STATE") == "NOTLOGGED")
            {
                FrmDialog f = new FrmDialog(conf, "Přihlašování uživatelů", "Není přihlášen žádný uživatel!",2);
                f.ShowDialog();
                f.Dispose();

                return false;
            }

            if (conf.getValue(xd.GetElementsByTagName("RESPONSE")[0], "STATE") == "OK")
                return true;

            return false;

        }

        /// <summary>
        /// Three-way variant of getState: 1 for "OK", 2 for "BAD", and 0 for a null document, a
        /// missing RESPONSE element or any other state.
        /// </summary>
        internal Int32 getState3(XmlDocument xd)
        {
            if (xd == null)
                return 0;

            if (xd.GetElementsByTagName("RESPONSE").Count == 0)
                return 0;

            if (conf.getValue(xd.GetElementsByTagName("RESPONSE")[0], "STATE") == "BAD")
                return 2;

            if (conf.getValue(xd.GetElementsByTagName("RESPONSE")[0], "STATE") == "OK")
                return 1;

            return 0;

        }

        /// <summary>
        /// Returns the raw STATE value of the first RESPONSE element, or "ERR" when the document is
        /// null or has no RESPONSE element.
        /// </summary>
        internal string getNumber(XmlDocument xd)
        {
            if (xd == null)
                return "ERR";

            if (xd.GetElementsByTagName("RESPONSE").Count == 0)
                return "ERR";
            
                return conf.getValue(xd.GetElementsByTagName("RESPONSE")[0], "STATE");
         
        }



        /// <summary>
        /// Timer callback: closing the socket makes a Receive blocked in getResponseOnline or
        /// getResponse throw, so the request falls into its catch and returns null instead of
        /// waiting on. A close error, for example after soc was set to null, is swallowed.
        /// </summary>
        private void tmrTO_Tick(object stateInfo)
        {
           
            try
            {
                soc.Close();
            }
            catch { }
        }

        /// <summary>
        /// Sets longTime before the call, so only this one request gets the 400 s timeout;
        /// getResponseOnline clears the flag again.
        /// </summary>
        internal XmlDocument getResponseOnlineLong(string command, bool verbose)
        {
            longTime = true;
            return getResponseOnline(command, verbose);
        }

        /// <summary>
        /// Sends the command and returns the decrypted reply as XML, or null on any error or
        /// timeout, with a message box when verbose is true.
        /// </summary>
        internal XmlDocument getResponseOnline(string command, bool verbose)
        {

            Timer tmrTO = null;

            if (!longTime)
            {
                // One-shot timer: due in 10000 ms, period -1 means it never repeats; if the
                // exchange is still running then, tmrTO_Tick closes the socket.
                tmrTO = new Timer(new TimerCallback(tmrTO_Tick), null, 10000, -1);
            }
            else
            {
                tmrTO = new Timer(new TimerCallback(tmrTO_Tick), null, 400000, -1);
            }

            String resp = "";

            try
            {

                soc = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                soc.Blocking = true;

                if (server == 1)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP), conf.serverPort));
                else if (server == 2)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP2), conf.serverPort2));   
                else if (server == 3)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP3), conf.serverPort3));   
                      
                // Wire format of the request: "<" followed by the encrypted command, sent as
                // UTF-8.
                command = "<" + Crypto.EncryptNEW(command);

                Byte[] ba = Encoding.UTF8.GetBytes(command);

                soc.Send(ba);

                // The first read takes at most 262144 bytes; anything beyond that is gathered by
                // the loop below.
                byte[] btr = new byte[262144];
                Int32 bytesReceived = soc.Receive(btr);
                resp += Encoding.UTF8.GetString(btr, 0, bytesReceived);

                // The reply begins with its payload length and '|'. For "1200|abc..." fullTransfer
                // is 1200 and resp keeps only the text after the bar; a reply with no bar or a
                // non-numeric prefix throws and ends in the catch.
                Int32 fullTransfer = Int32.Parse(resp.Substring(0, resp.IndexOf('|')));
                resp = resp.Substring(resp.IndexOf('|') + 1);

                
                 Int32 bonusEmptyReceives = 0;
                System.Threading.Thread.Sleep(20);
                // Reads until resp holds fullTransfer characters. Receive returns 0 once the peer
                // has closed, so each empty read counts and sleeps 40 ms; after 60 of them, about
                // 2.4 s, the loop gives up.
                while (resp.Length < fullTransfer && bonusEmptyReceives < 60)
                {
                    btr = new byte[262144];
                    bytesReceived = soc.Receive(btr);

                    
                    resp += Encoding.UTF8.GetString(btr, 0, bytesReceived);
                    if (bytesReceived == 0)
                    {
                        bonusEmptyReceives++;
                        System.Threading.Thread.Sleep(40);
                    }

                }

                // A short or empty payload becomes an exception here, so only a complete reply
                // reaches decryption.
                if (resp.Length == 0 || resp.Length < fullTransfer)
                    throw new Exception();

                String response = resp;
                soc.Close();
                soc = null;
                GC.Collect();
                response = Crypto.DecryptNEW(response);

                XmlDocument xr = new XmlDocument();
                xr.LoadXml(response);

                // Version check: when the root element is not FILES and its version attribute
                // differs from conf.version, conf.performUpdate is called with the server's
                // version. Any error in this check is ignored, so the parsed reply is still
                // returned.
                try
                {

                    XmlNode node = xr.DocumentElement;
                    String serverVersion = conf.getValue(node, "version");

                    if (node.Name != "FILES" && conf.version != serverVersion)
                    {
                        conf.performUpdate(this, serverVersion, "");
                        
                    }
                }
                catch
                {

                }
                // Both exits reset longTime and dispose the timer, so a later normal request gets
                // the 10 s limit again and this timer cannot close a later socket.
                longTime = false;
                if (tmrTO != null) tmrTO.Dispose();

                return xr;
            }
            catch (Exception ec)
            {
                longTime = false;
                if (tmrTO != null) tmrTO.Dispose();

                if (verbose)
                    MessageBox.Show("Chyba komunikace!");
                return null;
            }
        }

        /// <summary>
        /// Offline mode answers from processXML; otherwise the command goes to the currently
        /// selected server with the 10 s timeout.
        /// </summary>
        internal XmlDocument getResponseXML(string command, bool verbose)
        {


            if (offline)
            {
                return processXML(command);
            }

            return getResponseOnline(command, verbose);

        }

        /// <summary>
        /// Same routing as getResponseXML, but online requests get the 400 s timeout through
        /// getResponseOnlineLong.
        /// </summary>
        internal XmlDocument getResponseXMLlong(string command, bool verbose)
        {


            if (offline)
            {
                return processXML(command);
            }

            return getResponseOnlineLong(command, verbose);

        }


        /// <summary>
        /// Same exchange as getResponseOnline but encoded as code page 437. It uses a local socket
        /// and no timer, so the loop ends only by reaching the announced length or after 100 empty
        /// reads of 100 ms each. When fo is given, its label and progress bar show received/total
        /// characters after every read.
        /// </summary>
        internal XmlDocument getResponseXML4(string command, bool verbose, FrmOffline fo)
        {
            Int32 bonusEmptyReceives = 0;
            int fullTransfer = 0;
            try
            {

                Socket soc = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                soc.Blocking = true;
                if (server == 1)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP), conf.serverPort));
                else if (server == 2)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP2), conf.serverPort2));
                else if (server == 3)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP3), conf.serverPort3));

                command = "<" + Crypto.EncryptNEW(command);

                Byte[] ba = Encoding.GetEncoding(437).GetBytes(command);

                soc.Send(ba);

                byte[] btr = new byte[262144];
                Int32 bytesReceived = soc.Receive(btr);

                String resp = Encoding.GetEncoding(437).GetString(btr, 0, bytesReceived);
                fullTransfer = Int32.Parse(resp.Substring(0, resp.IndexOf('|')));

                // Capacity is preset to the announced length, so the builder does not have to grow
                // while the chunks are appended.
                StringBuilder sb = new StringBuilder(fullTransfer);
                sb.Append(resp.Substring(resp.IndexOf('|') + 1));

                if (fo != null)
                {
                    fo.lbCommPosition.Text = sb.Length + "/" + fullTransfer;
                    fo.pbCommOperation.Maximum = fullTransfer;
                    fo.pbCommOperation.Value = sb.Length;
                    fo.Refresh();
                    // DoEvents lets the form repaint and handle input while this method keeps the
                    // UI thread busy receiving.
                    Application.DoEvents();
                }

                while (sb.Length < fullTransfer && bonusEmptyReceives < 100)
                {
                    btr = new byte[262144];
                    bytesReceived = soc.Receive(btr);


                    sb.Append(Encoding.GetEncoding(437).GetString(btr, 0, bytesReceived));
                    if (bytesReceived == 0)
                    {
                        System.Threading.Thread.Sleep(100);
                        bonusEmptyReceives++;
                    }
                    if (fo != null)
                    {
                        fo.lbCommPosition.Text = sb.Length + "/" + fullTransfer;
                        fo.pbCommOperation.Maximum = fullTransfer;
                        fo.pbCommOperation.Value = sb.Length;
                        fo.Refresh();
                        Application.DoEvents();
                    }
                }
                soc.Close();
                soc = null;
                XmlDocument xr = new XmlDocument();
                xr.LoadXml(Crypto.DecryptNEW(sb.ToString()));

                return xr;
            }
            catch (Exception ec)
            {
                if (verbose)
                    MessageBox.Show("Chyba komunikace!");
                return null;
            }
        }


        /// <summary>
        /// Streams the reply payload, still encrypted and without the length prefix, into
        /// pathToFile instead of memory. Any existing file there is deleted first. Returns true
        /// only when the count of received data equals the announced length exactly; a socket or
        /// parse error closes the file and returns false, leaving the partial content in place.
        /// </summary>
        internal bool getResponse4(string command, bool verbose, FrmOffline fo, string pathToFile)
        {
            Int32 bonusEmptyReceives = 0;
            int fullTransfer = 0;
            int loaded = 0;

            {
                if (System.IO.File.Exists(pathToFile))
                    System.IO.File.Delete(pathToFile);

                System.IO.FileStream fs = new System.IO.FileStream(pathToFile, FileMode.CreateNew, FileAccess.ReadWrite);
                System.IO.StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(437));

                try
                {

                    Socket soc = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    soc.Blocking = true;
                    if (server == 1)
                        soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP), conf.serverPort));
                    else if (server == 2)
                        soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP2), conf.serverPort2));
                    else if (server == 3)
                        soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP3), conf.serverPort3));

                    command = "<" + Crypto.EncryptNEW(command);

                    Byte[] ba = Encoding.GetEncoding(437).GetBytes(command);

                    soc.Send(ba);

                    byte[] btr = new byte[262144];
                    Int32 bytesReceived = soc.Receive(btr);

                    String resp = Encoding.GetEncoding(437).GetString(btr, 0, bytesReceived);
                    fullTransfer = Int32.Parse(resp.Substring(0, resp.IndexOf('|')));
                    if (fo != null)
                        fo.pbCommOperation.Maximum = fullTransfer / 1024;



                    sw.Write(resp.Substring(resp.IndexOf('|') + 1));

                    // The first chunk is counted in characters and later chunks in bytes; code
                    // page 437 maps each byte to one character, so both counts agree.
                    loaded = resp.Substring(resp.IndexOf('|') + 1).Length;

                    if (fo != null)
                    {
                        fo.lbCommPosition.Text = (loaded / 1024) + "/" + (fullTransfer / 1024) + "kB";
                        fo.pbCommOperation.Value = loaded / 1024;
                        fo.Refresh();
                    }

                    // Ends when loaded reaches fullTransfer or after 100 empty reads, each
                    // followed by a 100 ms sleep.
                    while (loaded < fullTransfer && bonusEmptyReceives < 100)
                    {
                        btr = new byte[262144];
                        bytesReceived = soc.Receive(btr);


                        sw.Write(Encoding.GetEncoding(437).GetString(btr, 0, bytesReceived));
                        loaded += bytesReceived;

                        if (bytesReceived == 0)
                        {
                            System.Threading.Thread.Sleep(100);
                            bonusEmptyReceives++;
                        }
                        if (fo != null)
                        {
                            fo.lbCommPosition.Text = (loaded / 1024) + "/" + (fullTransfer / 1024) + "kB";
                            fo.pbCommOperation.Value = loaded / 1024;
                            fo.Refresh();
                        }
                    }
                    soc.Close();
                    soc = null;
                    sw.Close();
                    fs.Close();

                    if (loaded == fullTransfer)
                        return true;
                    return false;
                }
                catch (Exception ec)
                {
                    sw.Close();
                    fs.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Plain-text variant: the request is "*" followed by the command, unencrypted and encoded
        /// as code page 1250. The reply text comes back without decryption or XML parsing, or null
        /// on any error, including the 10 s timer closing soc.
        /// </summary>
        internal String getResponse(String command)
        {
            Timer tmrTO = null;
            try
            {

                tmrTO = new Timer(new TimerCallback(tmrTO_Tick), null, 10000, -1);

                soc = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                soc.Blocking = true;
                if (server == 1)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP), conf.serverPort));
                else if (server == 2)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP2), conf.serverPort2));
                else if (server == 3)
                    soc.Connect(new IPEndPoint(IPAddress.Parse(conf.serverIP3), conf.serverPort3));

                command = "*" + command;


                Byte[] ba = Encoding.GetEncoding(1250).GetBytes(command);

                soc.Send(ba);

                String resp = "";

                byte[] btr = new byte[262144];

                Int32 bytesReceived = soc.Receive(btr);
                resp += Encoding.GetEncoding(1250).GetString(btr, 0, bytesReceived);

                Int32 fullTransfer = Int32.Parse(resp.Substring(0, resp.IndexOf('|')));
                resp = resp.Substring(resp.IndexOf('|') + 1);

                Int32 fullBytes = bytesReceived;
                Int32 bonusEmptyReceives = 0;

                System.Threading.Thread.Sleep(20);

                // Unlike the other loops, every pass counts toward the limit of 60, not only empty
                // reads, and the loop keeps going while the socket still reports available data
                // even after the announced length is reached. Each pass sleeps 70 ms.
                while ((resp.Length < fullTransfer && bonusEmptyReceives < 60) || soc.Available>0)
                {
                    btr = new byte[262144];
                    bytesReceived = soc.Receive(btr);

                    resp += Encoding.GetEncoding(1250).GetString(btr, 0, bytesReceived);
                    fullBytes += bytesReceived;

                    bonusEmptyReceives++;

                    System.Threading.Thread.Sleep(70);

                }

                // Drops the first two characters that follow the length prefix, so the caller gets
                // only the text after them; a payload shorter than two characters throws and
                // yields null.
                String response = resp.Substring(2);
                soc.Close();
                soc = null;
                tmrTO.Dispose();


                GC.Collect();
                return response;
            }
            catch (Exception ec)
            {
                if (tmrTO != null) tmrTO.Dispose();
                return null;
            }



        }

        /// <summary>
        /// Parses content as XML; malformed text throws, since there is no catch here.
        /// </summary>
        internal XmlDocument writeXML(string content)
        {

            XmlDocument xr = new XmlDocument();
            xr.LoadXml(content);
            return xr;
        }

        /// <summary>
        /// Builds the reply shape the state readers expect: &lt;DATA
        /// version="conf.version"&gt;&lt;RESPONSE STATE="data"/&gt;&lt;/DATA&gt;, so getState on
        /// the parsed result is true only when data is "OK".
        /// </summary>
        internal String XmlResponse(String data)
        {
            XmlDocument xmlDoc = new XmlDocument();
            //create a new XMLDeclaration
            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            xmlDoc.AppendChild(docNode);
            XmlNode DataNode = xmlDoc.CreateElement("DATA");
            XmlAttribute atr = xmlDoc.CreateAttribute("version");
            atr.Value = conf.version;
            DataNode.Attributes.Append(atr);
            xmlDoc.AppendChild(DataNode);

            XmlNode node = xmlDoc.CreateElement("RESPONSE");
            XmlAttribute atr2 = xmlDoc.CreateAttribute("STATE");
            atr2.Value = data;

            node.Attributes.Append(atr2);
            DataNode.AppendChild(node);

            return xmlDoc.InnerXml;
        }


        /// <summary>
        /// Returns one item's fields keyed by upper-case names for the item screens. Column
        /// positions 0 to 13 of the first row from getSkzInfoID are fixed by this mapping, so an
        /// empty result throws on info[0, 9]. Any typDokladu other than -1 needs dp to be set,
        /// because the document quantities are read from it.
        /// </summary>
        internal Dictionary<string, string> getItemInfo(Int32 SKZid, Int32 customerID, string serial, string batch,string location, string secondEANkoef, string secondEANmj, string kod, string size, string mnozstvi, int typDokladu, double ratio, bool noVAT)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
           
                string[,] info;
                info = oiStatic.execSQL(sqlCommandSet.getSkzInfoID(SKZid.ToString()));



                Int32 typZb = Int32.Parse(info[0, 9]);

                res.Add("ID", info[0, 0]);
                res.Add("IDS", info[0, 1]);
                res.Add("EAN", info[0, 2]);
                res.Add("NAZEV", info[0, 3]);

                cena c;

                // A document whose type conf.isIN finds in "1,6" uses the purchase price;
                // everything else, including a null dp, goes through getPriceForCustomer.
                if (dp != null && conf.isIN(dp.dokladType,"1,6"))
                    c = getNakupPrice(SKZid, dp, typZb);
                else
                c = getPriceForCustomer(SKZid, dp, typZb);


                res.Add("DISCOUNT", c.discount.ToString());
                res.Add("CENAIDS", c.cenaIDS.ToString());
                res.Add("CENASDPH", c.payVAT.ToString());
                res.Add("CENADPH", c.rateVAT.ToString());
                res.Add("CENA", c.price.ToString());
                if (dp != null)
                    res.Add("KURZ", dp.ratio.ToString());
                else
                    res.Add("KURZ", "1");
                res.Add("INFOPRICE", c.infoPrice.ToString());
                res.Add("INFOPRICEVAT", c.infoPriceVAT.ToString());
                res.Add("INFORATEVAT", c.infoRateVAT);
                res.Add("MENA", c.foreignIDS);
                res.Add("PERCENTVAT", c.percentVAT.ToString());

                // An empty stock cell is treated as zero before parsing, so STAVZ is "0" rather
                // than failing.
                if (info[0, 4] == "")
                    info[0, 4] = "0";

                double stav = conf.parseDouble(info[0, 4]);

                res.Add("STAVZ", stav.ToString());
                res.Add("MAXSLEVA", c.maxSleva.ToString());
                res.Add("ISINDIVIDUAL", c.isIndividual.ToString());

                double diff = getDiffs(SKZid);


                double rez = conf.parseDouble(info[0, 5]);


                // typDokladu -1 means no document is open: CONTAINED is "0" and diff keeps the
                // plain value from getDiffs.
                if (typDokladu != -1)
                {

                    if (conf.isIN(typDokladu, "0,2,5"))
                    {
                        // Outgoing types subtract the reservation and what this document already
                        // holds. Example: stav 10, diff 2, rez 3, document holds 1 gives diff = 2
                        // - (3 + 1) = -2, so STAVZDOSTUPNE is 8.
                        diff = diff - (rez + dp.getTotalQuantity(SKZid));
                    }
                    else if (conf.isIN(typDokladu, "1,4"))
                    {
                        // Incoming types add what this document already holds instead.
                        diff = diff + dp.getTotalQuantity(SKZid);
                    }
                    // The indexer is used rather than Add, so this key can never raise a
                    // duplicate-key exception.
                    res["CONTAINED"] = dp.getTotalQuantity(SKZid).ToString();
                }
                else
                {
                    res["CONTAINED"] = "0";
                }




                res.Add("STAVZDOSTUPNE", (stav+diff).ToString());
           
                if (info[0, 5] == "")
                    info[0, 5] = "0";

                res.Add("REZER", info[0, 5]);

                if (info[0, 6] == "")
                    info[0, 6] = "0";


                res.Add("TYPVC", (info[0, 6]));
                res.Add("STEXT", info[0, 7]);
                res.Add("MJ", info[0, 8]);
                res.Add("TYP", (info[0, 9]));
                res.Add("MJ2", info[0, 10]);
                res.Add("MJ2KOEF", info[0, 11]);
                res.Add("MJ3", info[0, 12]);
                res.Add("MJ3KOEF", info[0, 13]);
                res.Add("QTYVCCONTAINED", "0");
                res.Add("MORERESULTS", "1");

                // Package size comes first from the second EAN's coefficient and unit. Otherwise
                // size is split at the colon, so "12:BAL" gives PACKAGESIZE "12" and PACKAGEMJ
                // "BAL", while "12" alone keeps the base MJ. With neither given, it is "1" in the
                // base unit.
                if (secondEANkoef != null)
                {
                    res.Add("PACKAGESIZE", secondEANkoef);
                    res.Add("PACKAGEMJ", secondEANmj);
                }
                else if (size != null)
                {
                    if (size.Contains(":"))
                    {
                        res.Add("PACKAGESIZE", size.Split(':')[0]);
                        res.Add("PACKAGEMJ", size.Split(':')[1]);
                    }
                    else
                    {
                        res.Add("PACKAGESIZE", size);
                        res.Add("PACKAGEMJ", res["MJ"]);
                    }
                }
                else
                {
                    res.Add("PACKAGESIZE", "1");
                    res.Add("PACKAGEMJ", res["MJ"]);
                }



                // TYPVC "0" means no tracking. "2" treats the code as a batch with an expiry. Any
                // other value treats it as a serial number, and that branch also reads dp (a goods
                // check, -1, has no document).
                if (res["TYPVC"] != "0")
                {
                    if (res["TYPVC"] == "2")
                    {
                        // Batch branch: STAVVC is the batch quantity, and EXPIRY holds DateTime
                        // ticks; DateTime.MaxValue ticks stand for no known or parsable expiry.
                        res.Add("STAVVC", zjistiStavVC(batch, Int32.Parse(info[0, 0])).ToString());
                        res.Add("EVCISLO", batch);
                        res.Add("EXPIRY", zjistiExpiraci(batch, Int32.Parse(info[0, 0])).Ticks.ToString());
                    }
                    else
                    {
                        res.Add("STAVVC", zjistiStavVC(serial, Int32.Parse(info[0, 0])).ToString());
                        res.Add("EVCISLO", serial);
                        res["QTYEVCCONTAINED"] = typDokladu == -1 ? "0" : dp.getTotalQuantity(Int32.Parse(info[0, 0]),serial).ToString();
                    }
                    
                }

                // STAVLOC is always "0" here; location is not consulted.
                res.Add("STAVLOC", "0");

                // Caches the display data once per SKZid; TYP is parsed as an integer, so a
                // non-numeric type cell throws here.
                if (!nameBuffer.ContainsKey(SKZid))
                {
                    itemInfo item = new itemInfo();

                    item.ean = res["EAN"];
                    item.ids = res["IDS"];
                    item.name = res["NAZEV"];
                    item.note = res["STEXT"];
                    item.typ = Int32.Parse(res["TYP"]);

                    nameBuffer.Add(SKZid, item);
                }
            

            return res;

        }


        /// <summary>
        /// Quantity on a serial or batch: the item's own count from getSNqty, or 0 when there is no
        /// row, adjusted by document totals, sibling transfers and the open document. Example: 5 on
        /// stock, type 0 totals 2 and type 1 totals 1 gives 4; 3 moved in through sibling records
        /// gives 7; an outgoing dp holding 1 of it gives 6.
        /// </summary>
        internal double zjistiStavVC(string serial, int SKzID)
        {

            string[,] info;
            info = oiStatic.execSQL(sqlCommandSet.getSNqty(SKzID, serial));

            double kusuNaSN = 0;

            if (info.GetLength(0) > 0)
            {
                kusuNaSN = conf.parseDouble(info[0, 0]);
            }

            // Document lines for this serial are summed per document type; types conf.isIN finds
            // in "0,2,5" subtract and those in "1,4" add, and other types are ignored.
            info = oiDoklady.execSQL("SELECT D.TypDokladu, sum(DPol.Mnozstvi) from D, Dpol where DPol.refag=D.ID and DPol.VCislo='" + escapeSql(serial) + "' and Dpol.RefSKz=" + SKzID+" group by D.TypDokladu");

            for (int i = 0; i < info.GetLength(0); i++)
            {
                double mnoziD = conf.parseDouble(info[i, 1]);
                Int32 typD = conf.parseInt(info[i, 0]);

                if (conf.isIN(typD, "0,2,5"))
                {
                    kusuNaSN -= mnoziD;
                }
                else if(conf.isIN(typD, "1,4"))
                {
                    kusuNaSN += mnoziD;
                }
            }


            string jedinecnySkladPolozkyPX = "";

            // Finds other SKz rows with the same ids but a different id. Their IDs are collected
            // into a list, and the refsklad of the last row read is used as the target stock.
            info = oiStatic.execSQL("SELECT b.ID, a.refsklad from SKz a, skz b where a.ids=b.ids and a.id<>b.id and a.id=" + SKzID);

            if (info.GetLength(0) > 0)
            {
                string SKZstring = "";

                for (int i = 0; i < info.GetLength(0); i++)
                {
                    jedinecnySkladPolozkyPX = info[i, 1];
                    SKZstring += info[i, 0] + ",";
                }

                // Adds quantities of this serial moved on those sibling records into
                // jedinecnySkladPolozkyPX; an empty sum is skipped rather than parsed.
                info = oiDoklady.execSQL("SELECT sum(DPol.Mnozstvi) from D, Dpol where DPol.refag=D.ID and refskz in (" + SKZstring.TrimEnd(',') + ") and DPol.VCislo='" + escapeSql(serial) + "' and d.targetstock=" + jedinecnySkladPolozkyPX);

                if (info.GetLength(0) > 0)                
                    if(info[0, 0] != "")
                        kusuNaSN += conf.parseDouble(info[0, 0]);

            }

            // Lines of the open document count too: incoming types add and outgoing types subtract
            // what dp holds for this serial.
            if (dp != null)
            {
                if (conf.isIN(dp.dokladType, "1,4"))
                {
                    kusuNaSN = kusuNaSN + dp.getItemsSerial(SKzID, serial);
                }
                else if(conf.isIN(dp.dokladType, "0,2,5"))
                {
                    kusuNaSN = kusuNaSN - dp.getItemsSerial(SKzID, serial);
                }
            }

            return kusuNaSN;


        }

        /// <summary>
        /// Looks up the expiry in the item data first and falls back to the first DPol line with
        /// this serial. Parsing uses the current culture, and an unparsable value or no row at all
        /// gives DateTime.MaxValue.
        /// </summary>
        private DateTime zjistiExpiraci(string serial, int id)
        {
            string[,] info;

            info = oiStatic.execSQL(sqlCommandSet.getExpiry(id, serial));

            if (info.GetLength(0) == 0)
            {
                info = oiDoklady.execSQL("SELECT Expirace from DPol where RefSKz=" + id + " and VCislo='" + escapeSql(serial) + "'");
            }

            DateTime date;

            if (info.GetLength(0) > 0)
            {
                try
                {
                    date = DateTime.Parse(info[0, 0]);
                }
                catch
                {
                    date = DateTime.MaxValue;
                }
            }
            else
            {
                return DateTime.MaxValue;
            }
            return date;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its SQL string literal: a'b becomes
        /// a''b. Null stays null, which string concatenation then turns into an empty literal.
        /// </summary>
        private static string escapeSql(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Stock change taken from documents for one item, without a serial filter and without the
        /// starting stock or dp. Types "0,2,5" subtract and "1,4" add, and quantities moved on
        /// sibling records into the sibling's stock are added. Example: type 0 totals 4 and type 4
        /// totals 1 give -3, plus 2 from siblings gives -1.
        /// </summary>
        internal double getDiffs(Int32 SKzID)
        {
            double kusuNaSN = 0;

            string[,] info;

            info = oiDoklady.execSQL("SELECT D.TypDokladu, sum(DPol.Mnozstvi) from D, Dpol where DPol.refag=D.ID and Dpol.RefSKz=" + SKzID  + " group by D.TypDokladu");

            for (int i = 0; i < info.GetLength(0); i++)
            {
                double mnoziD = conf.parseDouble(info[i, 1]);
                Int32 typD = conf.parseInt(info[i, 0]);

                if (conf.isIN(typD, "0,2,5"))
                {
                    kusuNaSN -= mnoziD;
                }
                else if (conf.isIN(typD, "1,4"))
                {
                    kusuNaSN += mnoziD;
                }
            }

            string jedinecnySkladPolozkyPX = "";

            info = oiStatic.execSQL("SELECT b.ID, a.refsklad from SKz a, skz b where a.ids=b.ids and a.id<>b.id and a.id=" + SKzID);

            // Without sibling records there is nothing more to add, so the per-type result is
            // returned as is.
            if (info.GetLength(0) == 0)
                return kusuNaSN;

            string SKZstring = "";

            for (int i = 0; i < info.GetLength(0); i++)
            {
                jedinecnySkladPolozkyPX = info[i, 1];
                SKZstring += info[i, 0] + ",";
            }

            info = oiDoklady.execSQL("SELECT sum(DPol.Mnozstvi) from D, Dpol where DPol.refag=D.ID and refskz in (" + SKZstring.TrimEnd(',') + ") and d.targetstock=" + jedinecnySkladPolozkyPX);

            if (info.GetLength(0) > 0)
                if (info[0, 0] != "")
                    kusuNaSN += conf.parseDouble(info[0, 0]);

            return kusuNaSN;


        }

        /// <summary>
        /// Fixed lookup from document type and subtype to a series id. Types 1 and 8 both give 26,
        /// and types 2 and 11 both give 27. Types 0 and 7 depend on podtyp: type 0 with podtyp 1 or
        /// 2 gives 22, and an unlisted subtype falls through every later test to -1.
        /// </summary>
        internal int getIdRady(int typDokladu, int podtyp)
        {
            if (typDokladu == 0)
            {
                if (podtyp == 0)
                    return 25;
                if (podtyp == 1)
                    return 22;
                if (podtyp == 2)
                    return 22;
                if (podtyp == 3)
                    return 27;

            }
            if (typDokladu == 1)
            {
                return 26;
            }
            if (typDokladu == 2)
            {
                return 27;
            }
            if (typDokladu == 3)
            {
                return 21;
            }
            if (typDokladu == 4)
            {
                return 32;
            }
            if (typDokladu == 5)
            {
                return 33;
            }
            if (typDokladu == 6)
            {
                return 10;
            }
            if (typDokladu == 8)
            {
                return 26;
            }

            if (typDokladu == 7)
            {
                if (podtyp == 0)
                    return 25;
                if (podtyp == 1)
                    return 22;
                if (podtyp == 2)
                    return 27;
            }

            if (typDokladu == 11)
            {
                return 27;
            }

            if (typDokladu == 14)
            {
                return 51;
            }

            if (typDokladu == 18)
            {
                return 3;
            }

            // Any type or type-subtype pair not listed above returns -1.
            return -1;
        }

    }
}
