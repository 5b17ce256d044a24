/*
 * Builds one sale's registration message for the EET service: LoadP12 sets the private key and
 * certificate, ComputeCodes uses the key to fill pkp and bkp, and GenerateSoapRequest reads all
 * four to produce the signed envelope that SendRequest posts. The calls must come in that order.
 * Without ComputeCodes, FormatPkp and FormatBkp give null. Without LoadP12, the signing step
 * throws and GenerateSoapRequest returns null. The PKCS#12 file, once opened, is cached in conf
 * and shared by later instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using EETtest;

namespace WelviVio
{
    /// <summary>
    /// One sale for the EET registration service (specification v3): the control codes PKP and
    /// BKP and the signed SOAP request filled into the EETtest.templates resources.
    /// </summary>
    public class EetRequest
    {
        private Configuration conf;
        private X509Certificate2 cert;
        private RSA key;
        private byte[] pkp, bkp;

        public string DicPopl { get; set; }
        /// <summary>Null leaves the optional attribute out.</summary>
        public string DicPoverujiciho { get; set; }
        public string IdProvoz { get; set; }
        public string IdPokl { get; set; }
        public string PoradCis { get; set; }
        public DateTime DatTrzby { get; set; }
        public double ZaklNepodlDph { get; set; }
        public double ZaklDan1 { get; set; }
        public double ZaklDan2 { get; set; }
        public double ZaklDan3 { get; set; }
        public double Dan1 { get; set; }
        public double Dan2 { get; set; }
        public double Dan3 { get; set; }
        public double CelkTrzba { get; set; }
        public RezimEnum Rezim { get; set; }
        /// <summary>The certificate (DER or PEM) sent in the request.</summary>
        public string CertFile { get; set; }
        /// <summary>The private key as a PKCS#12 file, opened with Pkcs12Password.</summary>
        public string PrivateKeyFile { get; set; }
        public string Pkcs12Password { get; set; }

        public EetRequest(Configuration conf)
        {
            this.conf = conf;
        }

        /// <summary>
        /// The opened key file stays in conf.certifikat until new certificate files are fetched.
        /// </summary>
        public void LoadP12()
        {
            // A cached PKCS#12 from an earlier call is reused, so PrivateKeyFile and
            // Pkcs12Password are read only when the cache is empty.
            X509Certificate2 p12 = conf.certifikat as X509Certificate2;
            if (p12 == null)
            {
                p12 = new X509Certificate2(PrivateKeyFile, Pkcs12Password);
                conf.certifikat = p12;
            }
            key = p12.GetRSAPrivateKey();
            // The certificate file is read again on every call, even when the key came from the
            // cache.
            cert = new X509Certificate2(CertFile);
        }

        /// <summary>
        /// PKP is the RSA-SHA256 signature of dic_popl|id_provoz|id_pokl|porad_cis|dat_trzby|celk_trzba,
        /// BKP the SHA-1 of the PKP.
        /// </summary>
        public void ComputeCodes()
        {
            // Fields are joined with "|" in a fixed order. Datum and Castka also format the
            // request attributes, so the signed text matches what is sent: CelkTrzba 1234.5
            // becomes "1234.50".
            string plain = DicPopl + "|" + IdProvoz + "|" + IdPokl + "|" + PoradCis + "|" + Datum(DatTrzby) + "|" + Castka(CelkTrzba);
            pkp = key.SignData(Encoding.UTF8.GetBytes(plain), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using (SHA1 sha1 = SHA1.Create())
                bkp = sha1.ComputeHash(pkp);
        }

        public string FormatPkp()
        {
            return pkp == null ? null : Convert.ToBase64String(pkp);
        }

        /// <summary>Hex in five groups of eight, e.g. 1A2B3C4D-...-0F1E2D3C.</summary>
        public string FormatBkp()
        {
            if (bkp == null) return null;
            string hex = BitConverter.ToString(bkp).Replace("-", "");
            // SHA-1 gives 20 bytes, which is 40 hex characters. Dashes go in at 8, 17, 26 and 35,
            // and each insert shifts the rest by one, so the result is five groups of eight.
            for (int i = 8; i < 40; i += 9)
                hex = hex.Insert(i, "-");
            return hex;
        }

        /// <summary>
        /// The templates are in canonical (exclusive C14N) form, so the filled Body is digested and
        /// the filled SignedInfo signed as they are.
        /// </summary>
        public string GenerateSoapRequest()
        {
            try
            {
                // Canonical form orders the attributes by name.
                SortedDictionary<string, string> data = new SortedDictionary<string, string>(StringComparer.Ordinal);
                data["dic_popl"] = DicPopl;
                if (DicPoverujiciho != null) data["dic_poverujiciho"] = DicPoverujiciho;
                data["id_provoz"] = IdProvoz;
                data["id_pokl"] = IdPokl;
                data["porad_cis"] = PoradCis;
                data["dat_trzby"] = Datum(DatTrzby);
                data["celk_trzba"] = Castka(CelkTrzba);
                // Zero amounts leave their attribute out, while celk_trzba is always present.
                if (ZaklNepodlDph != 0) data["zakl_nepodl_dph"] = Castka(ZaklNepodlDph);
                if (ZaklDan1 != 0) data["zakl_dan1"] = Castka(ZaklDan1);
                if (Dan1 != 0) data["dan1"] = Castka(Dan1);
                if (ZaklDan2 != 0) data["zakl_dan2"] = Castka(ZaklDan2);
                if (Dan2 != 0) data["dan2"] = Castka(Dan2);
                if (ZaklDan3 != 0) data["zakl_dan3"] = Castka(ZaklDan3);
                if (Dan3 != 0) data["dan3"] = Castka(Dan3);
                // The mode is written as the enum's numeric value.
                data["rezim"] = ((int)Rezim).ToString();

                List<string> attrs = new List<string>();
                foreach (KeyValuePair<string, string> a in data)
                    attrs.Add(a.Key + "=\"" + a.Value.Replace("&", "&amp;").Replace("<", "&lt;").Replace("\"", "&quot;") + "\"");

                // Placeholders are the send time, a new GUID, the sorted attributes, PKP and BKP.
                // Every call therefore yields a different body and digest.
                string body = string.Format(Text(templates.digest_template), Datum(DateTime.Now), Guid.NewGuid(), string.Join(" ", attrs.ToArray()), FormatPkp(), FormatBkp());
                string digest;
                using (SHA256 sha256 = SHA256.Create())
                    digest = Convert.ToBase64String(sha256.ComputeHash(Encoding.UTF8.GetBytes(body)));
                string signedInfo = string.Format(Text(templates.signature_template), digest);
                // The signature covers the filled SignedInfo text, not the body. The body is bound
                // only through its digest.
                byte[] signature = key.SignData(Encoding.UTF8.GetBytes(signedInfo), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // The envelope carries the certificate's DER bytes in Base64 next to the signed
                // parts.
                return string.Format(Text(templates.template), Convert.ToBase64String(cert.RawData), signedInfo, Convert.ToBase64String(signature), body);
            }
            catch
            {
                // Any exception, for example from a key that LoadP12 never set, gives null instead
                // of a request.
                return null;
            }
        }

        /// <summary>Posts the request and returns the reply.</summary>
        public string SendRequest(string soap, string url)
        {
            byte[] content = Encoding.UTF8.GetBytes(soap);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "text/xml; charset=utf-8";
            // Network and HTTP errors are not caught here and reach the caller.
            req.Headers.Add("SOAPAction", "http://fs.mfcr.cz/eet/OdeslaniTrzby");
            req.ContentLength = content.Length;
            using (Stream s = req.GetRequestStream())
                s.Write(content, 0, content.Length);
            using (WebResponse resp = req.GetResponse())
            using (StreamReader r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                return r.ReadToEnd();
        }

        private static string Text(byte[] template)
        {
            // Trimming drops surrounding whitespace, so the digested and signed text starts and
            // ends with markup.
            return Encoding.UTF8.GetString(template).Trim();
        }

        private static string Datum(DateTime d)
        {
            // Local time to the second with its UTC offset, such as +01:00, using the invariant
            // culture.
            return d.ToString("yyyy-MM-dd'T'HH:mm:sszzz", CultureInfo.InvariantCulture);
        }

        private static string Castka(double d)
        {
            // Always two decimals with a dot, whatever the culture: 0 gives "0.00".
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
