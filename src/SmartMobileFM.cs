/*
 * Builds command frames for a serial device as byte arrays, and sends one frame while reading a
 * short reply. Every frame starts with bytes 28 and 32 and a command character. It carries any
 * fields, each followed by a 0 byte, and ends with byte 4 and a check byte that is the XOR of all
 * earlier characters. Many commands put the shared counter cisR in as their first field.
 * paragonBegin sets it to 0, and the item, discount, subtotal, announcement and payment builders
 * advance it after use, so those frames number themselves in the order they are built. Most frames
 * are encoded with Encoding.Default, while announcements use code page 852.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace WelviVio
{
    class SmartMobileFM
    {
        /// <summary>
        /// Paired char and byte forms of the same framing values: the string builders use the char
        /// forms and the List&lt;byte&gt; builders use the byte forms. RS and DN open a frame, H
        /// and Hb (0) end each field, and EOT comes just before the check byte.
        /// </summary>
        const char RS = (char)28; const byte RSb = 28; const char DN = (char)32; const byte DNb = 32; const char EOT = (char)4; const byte EOTb = 4; const char H = (char)0; const byte Hb = 0;

        /// <summary>
        /// Frame counter, kept in 0..9 by incCisR so it always appends as a single digit; only
        /// paragonBegin resets it.
        /// </summary>
        internal int cisR;

        public SmartMobileFM() { }

        /// <summary>
        /// XORs every character into the first one and keeps the low 8 bits. For repeatParagon's
        /// 28, 32, '*' (42), 4: 28^32=60, 60^42=22, 22^4=18, so that frame ends with 18. An empty
        /// string throws on seq[0].
        /// </summary>
        internal static char getBCC(string seq)
        {
            int bcc = (int)seq[0];
            for (int i = 1; i < seq.Length; i++)
                bcc = seq[i] ^ bcc;
            return (char)(byte)(255 & bcc);
        }

        /// <summary>
        /// Same XOR as getBCC, but over bytes already encoded, so the announcement builders get a
        /// check that matches the exact bytes sent.
        /// </summary>
        internal static byte getBCCh(List<byte> seq)
        {
            int bcc = (int)seq[0];
            for (int i = 1; i < seq.Count; i++)
                bcc = seq[i] ^ bcc;
            return (byte)(255 & bcc);
        }

        internal string getS(string input)
        {
            return Configuration.RemoveDiacritics2(input);
        }

        /// <summary>
        /// Formats with a '.' separator. decComp true pads to numDec decimals, while false shows at
        /// most numDec. Example: 12.5 with (true, 2) gives "12.50", 1.5 with (false, 3) gives
        /// "1.5", and 2 gives "2".
        /// </summary>
        internal string getD(double number, bool decComp, int numDec)
        {
            string sNumDec = "";
            for (int i = 0; i < numDec; i++) sNumDec += "0";
            // Zero returns early with a built string: "0." plus numDec zeros, or "0" when decimals
            // are optional.
            if (number == 0)
            {
                if (decComp) return "0." + sNumDec;
                else return "0";
            }
            // '#' makes each decimal digit optional, so trailing zeros are dropped.
            if (!decComp) sNumDec = sNumDec.Replace('0', '#');
            // Commas are replaced by '.' so a culture using a decimal comma still yields a dot.
            return String.Format("{0:#0." + sNumDec + "}", number).Replace(',', '.');
        }
        /// <summary>
        /// Writes the whole frame, then blocks for one reply byte. Only if that byte is 21 is a
        /// second byte read into ret[1]; otherwise ret[1] stays 0. Any exception from writing or
        /// reading returns null instead of an array.
        /// </summary>
        internal static byte[] getResponse(byte[] data, System.IO.Ports.SerialPort sp)
        {
            byte[] ret = new byte[2];
            try
            {
                sp.Write(data, 0, data.Length);
                ret[0] = (byte)sp.ReadByte();
                if (ret[0] == 21) ret[1] = (byte)sp.ReadByte();
            }
            catch (Exception)
            {
                return null;
            }
            return ret;
        }

        public byte[] printFlashSHA1()
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'þ'; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }

        public byte[] sellingDayBegin()
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)')'; ret += "1"; ret += (char)Hb; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        public byte[] SWreset()
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'w'; ret += "Pegas006"; ret += (char)Hb; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        public static byte[] repeatParagon()
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'*'; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        public static byte[] destroyParagon()
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'+'; ret += "0"; ret += (char)Hb; ret += "Uctenka zrusena"; ret += (char)H; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        /// <summary>
        /// Negative GrafickaHl is clamped to 0. Starting a receipt resets cisR to 0 without
        /// advancing it, so this frame and the next counted frame both carry 0. After the counter
        /// come TypProdeje, TypPrenosu, a fixed "0", TypRekap and GrafickaHl.
        /// </summary>
        public byte[] paragonBegin(int TypProdeje, int TypPrenosu, int TypRekap, int GrafickaHl)
        {
            if (GrafickaHl < 0) GrafickaHl = 0;
            cisR = 0;
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)' '; ret += cisR; ret += H; ret += TypProdeje; ret += H; ret += TypPrenosu; ret += H; ret += "0"; ret += H; ret += TypRekap; ret += H; ret += GrafickaHl; ret += H; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        /// <summary>
        /// Sends the current counter without advancing it and, like paragonBegin, clamps a negative
        /// GrafickaHl to 0.
        /// </summary>
        public byte[] paragonEnd(int GrafickaHl)
        {
            if (GrafickaHl < 0) GrafickaHl = 0;
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'"'; ret += cisR; ret += H; ret += GrafickaHl; ret += H; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        /// <summary>
        /// Name and unit go through getS. Total and unit price always get two decimals, while
        /// quantity gets up to three. The counter is written into the frame before incCisR runs, so
        /// the frame carries the old value.
        /// </summary>
        public byte[] itemSale(string Nazev, double CenaCelkem, string DPH, double Mnozstvi, double Jednotkova, string Jednotka)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'$'; ret += cisR; ret += H; ret += getS(Nazev); ret += H; ret += getD(CenaCelkem, true, 2); ret += H; ret += DPH; ret += H; ret += getD(Mnozstvi, false, 3); ret += H; ret += getD(Jednotkova, true, 2); ret += H; ret += getS(Jednotka); ret += H; ret += (char)EOT; ret += getBCC(ret);
            incCisR();
            return Encoding.Default.GetBytes(ret);
        }
        /// <summary>
        /// Same field layout as itemSale, under command '-'.
        /// </summary>
        public byte[] itemNegative(string Nazev, double CenaCelkem, string DPH, double Mnozstvi, double Jednotkova, string Jednotka)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'-'; ret += cisR; ret += H; ret += getS(Nazev); ret += H; ret += getD(CenaCelkem, true, 2); ret += H; ret += DPH; ret += H; ret += getD(Mnozstvi, false, 3); ret += H; ret += getD(Jednotkova, true, 2); ret += H; ret += getS(Jednotka); ret += H; ret += (char)EOT; ret += getBCC(ret);
            incCisR();
            return Encoding.Default.GetBytes(ret);
        }

        /// <summary>
        /// Wraps after 9: 8 becomes 9, and 9 becomes 10 and then 0.
        /// </summary>
        void incCisR() { cisR++; cisR %= 10; }

        /// <summary>
        /// Sleva gets up to three optional decimals, unlike the fixed two-decimal prices.
        /// </summary>
        public byte[] itemDiscount(string Popis, int TypOperace, double Sleva, string DPH)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'&'; ret += cisR; ret += H; ret += getS(Popis); ret += H; ret += TypOperace; ret += H; ret += getD(Sleva, false, 3); ret += H; ret += DPH; ret += H; ret += (char)EOT; ret += getBCC(ret);
            incCisR();
            return Encoding.Default.GetBytes(ret);
        }
        public byte[] subTotal(string Popis, int PriznakDPH)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'\''; ret += cisR; ret += H; ret += getS(Popis); ret += H; ret += PriznakDPH; ret += H; ret += (char)EOT; ret += getBCC(ret);
            incCisR();
            return Encoding.Default.GetBytes(ret);
        }
        /// <summary>
        /// Text goes through getS and is sent without a counter. The four setters here differ only
        /// in their command character.
        /// </summary>
        public byte[] setPreline(string Text)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'Ã'; ret += getS(Text); ret += (char)H; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        public byte[] setAdditionalHeader(string Text)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'Á'; ret += getS(Text); ret += (char)H; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        public byte[] setAdditionalFooter(string Text)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'Â'; ret += getS(Text); ret += (char)H; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }
        public byte[] setPostline(string Text)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'Ä'; ret += getS(Text); ret += (char)H; ret += (char)EOT; ret += getBCC(ret);
            return Encoding.Default.GetBytes(ret);
        }

        /// <summary>
        /// Copies the array into a list so it can be appended to a frame.
        /// </summary>
        internal static List<byte> getBytes(byte[] Text)
        {
            List<byte> ret = new List<byte>();
            foreach (byte b in Text)
            {
                ret.Add(b);
            }
            return ret;
        }

        /// <summary>
        /// Uses code page 852, not Encoding.Default, for text placed into byte-built frames.
        /// </summary>
        internal static List<byte> getBytes(string Text)
        {
            return getBytes(Encoding.GetEncoding(852).GetBytes(Text));
        }

        /// <summary>
        /// Built byte by byte so the Text bytes go in unchanged instead of passing through a string
        /// and Encoding.Default. The counter digits are encoded with code page 852. This uses
        /// command '1'; printAnnouncementNF is identical apart from command '2'.
        /// </summary>
        public byte[] printAnnouncement(byte[] Text)
        {
            List<byte> ret = new List<byte>();
            ret.Add(RSb);
            ret.Add(DNb);
            ret.Add((byte)'1');
            ret.AddRange(getBytes(cisR.ToString()));
            ret.Add(Hb);
            ret.AddRange(getBytes(Text));
            ret.Add(Hb);
            ret.Add(EOTb);
            // The check byte covers everything added so far, including EOT, and is appended last.
            ret.Add(getBCCh(ret));
            incCisR();
            return ret.ToArray();
        }
        public byte[] printAnnouncementNF(byte[] Text)
        {
            List<byte> ret = new List<byte>();
            ret.Add(RSb);
            ret.Add(DNb);
            ret.Add((byte)'2');
            ret.AddRange(getBytes(cisR.ToString()));
            ret.Add(Hb);
            ret.AddRange(getBytes(Text));
            ret.Add(Hb);
            ret.Add(EOTb);
            ret.Add(getBCCh(ret));
            incCisR();
            return ret.ToArray();
        }
        /// <summary>
        /// The string overloads encode with code page 852 before calling the byte overloads.
        /// </summary>
        public byte[] printAnnouncementNF(string Text)
        {
            return printAnnouncementNF(Encoding.GetEncoding(852).GetBytes(Text));
        }

        public byte[] printAnnouncement(string Text)
        {
            return printAnnouncement(Encoding.GetEncoding(852).GetBytes(Text));
        }

        public byte[] payment(int CisloPlatidla, double Celkem, double Prijal, double Kurz, string Popis)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'0'; ret += cisR; ret += (char)H; ret += CisloPlatidla; ret += (char)H; ret += getD(Celkem, true, 2); ret += (char)H; ret += getD(Prijal, true, 2); ret += (char)H; ret += getD(Kurz, false, 4); ret += (char)H; ret += getS(Popis); ret += (char)H; ret += (char)EOT; ret += getBCC(ret);
            incCisR();
            return Encoding.Default.GetBytes(ret);
        }
        /// <summary>
        /// Field order differs from the parameters: CelkemZ is sent last, after Popis, under
        /// command '6'. Otherwise the layout matches payment, with Kurz getting up to four optional
        /// decimals.
        /// </summary>
        public byte[] payment2(int CisloPlatidla, double Celkem, double CelkemZ, double Prijal, double Kurz, string Popis)
        {
            string ret = "";
            ret += (char)RS; ret += (char)DN; ret += (char)'6'; ret += cisR; ret += (char)H; ret += CisloPlatidla; ret += (char)H; ret += getD(Celkem, true, 2); ret += (char)H; ret += getD(Prijal, true, 2); ret += (char)H; ret += getD(Kurz, false, 4); ret += (char)H; ret += getS(Popis); ret += (char)H; ret += getD(CelkemZ, true, 2); ret += (char)H; ret += (char)EOT; ret += getBCC(ret);
            incCisR();
            return Encoding.Default.GetBytes(ret);
        }
    }
}
