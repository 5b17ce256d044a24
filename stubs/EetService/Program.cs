// Replaces the Czech EET registration service (OdeslaniTrzby, specification v3): answers on
// 127.0.0.1 with a new FIK when the request's XML signature and PKP/BKP match the certificate
// carried in the request, otherwise with an error reply (Chyba).
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;

namespace EetService
{
    public static class Program
    {
        const string Eet = "http://fs.mfcr.cz/eet/schema/v3";
        const string Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        static readonly Random random = new Random();

        /// <summary>Usage: mono EetService.exe port</summary>
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("EET stand-in on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; } // closed
                    try { Answer(ctx); }
                    catch (Exception e) { Console.WriteLine(e.Message); }
                }
            });
            t.IsBackground = true;
            t.Start();
            return listener;
        }

        static void Answer(HttpListenerContext ctx)
        {
            string request;
            using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                request = r.ReadToEnd();
            string answer;
            try { answer = Reply(request); }
            catch (Exception) { answer = Chyba("", 3, "XML zprava nevyhovela kontrole XML schematu"); }
            byte[] reply = Encoding.UTF8.GetBytes(answer);
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = reply.Length;
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
        }

        static string Reply(string request)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            try { doc.LoadXml(request); }
            catch (XmlException) { return Chyba("", 2, "Kodovani XML neni platne"); }
            XmlElement hlavicka = First(doc, "Hlavicka", Eet), data = First(doc, "Data", Eet);
            XmlElement pkp = First(doc, "pkp", Eet), bkp = First(doc, "bkp", Eet);
            XmlElement token = First(doc, "BinarySecurityToken", Wsse), signature = First(doc, "Signature", SignedXml.XmlDsigNamespaceUrl);
            if (hlavicka == null || data == null || pkp == null || bkp == null || token == null || signature == null)
                return Chyba("", 3, "XML zprava nevyhovela kontrole XML schematu");
            string uuid = hlavicka.GetAttribute("uuid_zpravy");

            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(token.InnerText));
            WsuSignedXml signed = new WsuSignedXml(doc);
            signed.LoadXml(signature);
            // CheckSignature with true checks only the XML signature against the certificate sent
            // in the same request, so a self-made certificate passes here, while the real EET
            // service accepts only certificates issued by the Czech tax administration.
            if (!signed.CheckSignature(cert, true))
                return Chyba(uuid, 4, "Neplatny podpis SOAP zpravy");

            string plain = string.Join("|", new[] { data.GetAttribute("dic_popl"), data.GetAttribute("id_provoz"), data.GetAttribute("id_pokl"),
                data.GetAttribute("porad_cis"), data.GetAttribute("dat_trzby"), data.GetAttribute("celk_trzba") });
            byte[] pkpBytes = Convert.FromBase64String(pkp.InnerText);
            if (!cert.GetRSAPublicKey().VerifyData(Encoding.UTF8.GetBytes(plain), pkpBytes, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                return Chyba(uuid, 5, "Neplatny kontrolni kod poplatnika (PKP)");
            string hex;
            using (SHA1 sha1 = SHA1.Create())
                hex = BitConverter.ToString(sha1.ComputeHash(pkpBytes)).Replace("-", "");
            if (!string.Equals(bkp.InnerText.Replace("-", ""), hex, StringComparison.OrdinalIgnoreCase))
                return Chyba(uuid, 5, "Neplatny kontrolni bezpecnostni kod poplatnika (BKP)");

            string fik;
            lock (random) fik = Guid.NewGuid() + "-" + random.Next(256).ToString("x2");
            Console.WriteLine("porad_cis " + data.GetAttribute("porad_cis") + ": FIK " + fik);
            return Odpoved("<eet:Hlavicka uuid_zpravy=\"" + uuid + "\" bkp=\"" + bkp.InnerText + "\" dat_prij=\"" + Now() + "\"/>"
                + "<eet:Potvrzeni fik=\"" + fik + "\" test=\"true\"/>");
        }

        static string Chyba(string uuid, int kod, string text)
        {
            Console.WriteLine("Chyba " + kod + ": " + text);
            return Odpoved("<eet:Hlavicka uuid_zpravy=\"" + uuid + "\" dat_odmit=\"" + Now() + "\"/><eet:Chyba kod=\"" + kod + "\">" + text + "</eet:Chyba>");
        }

        static string Odpoved(string content)
        {
            // The envelope is built with no SOAP header and no signature, while replies of the
            // real EET service are signed with WS-Security by the tax administration.
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body>"
                + "<eet:Odpoved xmlns:eet=\"" + Eet + "\">" + content + "</eet:Odpoved></soapenv:Body></soapenv:Envelope>";
        }

        static XmlElement First(XmlDocument doc, string name, string ns)
        {
            return doc.GetElementsByTagName(name, ns)[0] as XmlElement;
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:sszzz");
        }

        /// <summary>The signed Body is named by wsu:Id, which SignedXml does not look up itself.</summary>
        class WsuSignedXml : SignedXml
        {
            public WsuSignedXml(XmlDocument doc) : base(doc) { }

            public override XmlElement GetIdElement(XmlDocument doc, string id)
            {
                foreach (XmlElement e in doc.GetElementsByTagName("*"))
                    if (e.GetAttribute("Id", Wsu) == id) return e;
                return base.GetIdElement(doc, id);
            }
        }
    }
}
