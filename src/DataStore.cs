/*
 * Prepares the local ODBC databases on a shared phCommSync object and pulls server data into them.
 * The constructor attaches the static and doklady interfaces only when pc lacks them, and moves
 * data across when a dataFile exists. performFullSync replaces the whole static database file with
 * a fresh download and can also fetch logo and certificate files. downloadAD fetches one AD row by
 * SQL, reshapes it with toArray and prepareADforImport, and inserts it into oiStatic. The other
 * members are text helpers: diacritics removal, padding, number formatting, and printer byte
 * sequences built through seq.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace WelviVio
{
    internal class DataStore
    {
        /// <summary>
        /// Shared communication object; the constructor attaches ODBC interfaces to it, and every
        /// server request in this class goes through it.
        /// </summary>
        phCommSync pc;
        Configuration conf;
        internal List<string> updatesToDo;
        internal Dictionary<int, string> sFormUh;
        internal Dictionary<int, string> sSTR;
        internal Dictionary<int, string> sCIN;
        internal Dictionary<int, string> sSklad;
        internal Dictionary<string, int> sZalozky;
        internal Dictionary<Int32, List<string>> updateDB;
        /// <summary>
        /// Keyed by VAT percentage. Several percentages share a label: 15, 14 and 10 map to "low",
        /// and 21 and 20 map to "high". It is filled in the constructor.
        /// </summary>
        Dictionary<int, string> VATs;
        FrmOffline frmMain;

        private string lastsearch = "qwqweewsdfdsvcxv";
        /// <summary>
        /// Parallel tables: the character at index i of strRD is replaced by the one at index i of
        /// str2RD. Each holds 48 characters, 24 lowercase followed by 24 uppercase.
        /// </summary>
        private string strRD = "áäčďéěíĺľňóôőöŕšťúůűüýřžÁÄČĎÉĚÍĹĽŇÓÔŐÖŔŠŤÚŮŰÜÝŘŽ";
        private string str2RD = "aacdeeillnoooorstuuuuyrzAACDEEILLNOOOORSTUUUUYRZ";

        internal bool filterApplied = true;
        internal string loadedSklad = "";
        
        internal DataStore(Configuration conf, phCommSync pc, FrmOffline frmMain)
        {
            this.conf = conf;
            this.frmMain = frmMain;
            // Interfaces are created only when missing, so a phCommSync that already carries
            // interfaces keeps them.
            if (pc.oiStatic == null)
            {
                pc.oiStatic = new ODBCinterface(conf.staticFile, false);
            }
            if (pc.oiDoklady == null)
            {
                pc.oiDoklady = new ODBCinterface(conf.dokladyFile, true);
            }
            // Runs only when a dataFile is configured and exists on disk. The call uses the
            // parameter pc, because this.pc is assigned only afterwards.
            if (conf.dataFile != "" && System.IO.File.Exists(conf.dataFile))
            { 
                //přenést data
                pc.tryMoveDoklady();
            }
            this.pc = pc;
            VATs = new Dictionary<int, string>();
            VATs.Add(0, "none");
            VATs.Add(15, "low");
            VATs.Add(21, "high");
            VATs.Add(14, "low");
            VATs.Add(10, "low");
            VATs.Add(20, "high");

            updatesToDo = new List<string>();
        }

        /// <summary>
        /// Trims trailing spaces, then looks up each character in strFrom and appends the character
        /// at the same index of strTo, or the character itself if not found. Case is kept, so
        /// "Žluťoučký  " becomes "Zlutoucky".
        /// </summary>
        public string RemoveDiacritics2(string myText)
        {
            myText = myText.TrimEnd(' ');
            string strFrom = "áäčďéěíĺľňóôőöŕšťúůűüýřžÁÄČĎÉĚÍĹĽŇÓÔŐÖŔŠŤÚŮŰÜÝŘŽ";
            string strTo = "aacdeeillnoooorstuuuuyrzAACDEEILLNOOOORSTUUUUYRZ";

            StringBuilder sbMyText = new StringBuilder(String.Empty);
            for (short i = 0; i < myText.Length; i++)
            {
                int result = strFrom.IndexOf(myText[i]);
                if (result != -1)
                {
                    sbMyText.Append(strTo[result]);
                }
                else
                {
                    sbMyText.Append(myText[i]);
                }
            }
            return sbMyText.ToString();
        }

        public string RemoveDiacritics(string myText)
        {
            myText = myText.TrimEnd(' ').ToLower();

            // The text is already lowercased, so only the first 24 entries can match. The bound i
            // <= 24 visits indices 0 to 24, and index 24 is an uppercase letter that no longer
            // occurs.
            for (int i = 0; i <= strRD.Length / 2; i++)
            {
                myText = myText.Replace(strRD[i], 
                    str2RD[i]);
            }
            return myText;
        }
        /// <summary>
        /// Same mapping as RemoveDiacritics but over all 48 pairs without lowercasing, so "Čáp"
        /// becomes "Cap". Each pair is a separate Replace pass over the whole string.
        /// </summary>
        public string RemoveDiacriticsNoLower(string myText)
        {
            myText = myText.TrimEnd(' ');
            for (int i = 0; i < strRD.Length; i++)
            {
                myText = myText.Replace(strRD[i],
                    str2RD[i]);
            }
            return myText;
        }

        /// <summary>
        /// Rows are separated by 0x1C and fields by 0x1B, and each row and field is expected to end
        /// with its separator, so the last element of each split is dropped. For example,
        /// "a␛b␛␜c␛d␛␜" yields a 2x2 array [a,b / c,d]. Null input gives a 0x0 array, and so does
        /// an empty string, since its single empty row is dropped.
        /// </summary>
        internal string[,] toArray(string input)
        {
            if (input == null)
                return new string[0, 0];
            string[] row = input.Split((char)0x1C);
            if (row.Length == 0)
                return new string[0, 0];
            string[] col = row[0].Split((char)0x1B);
            // The column count comes from the first row alone.
            string[,] result = new string[row.Length - 1, col.Length - 1];

            for (int ridx = 0; ridx < row.Length - 1; ridx++)
            {
                string[] colb = row[ridx].Split((char)0x1B);
                for (int cidx = 0; cidx < colb.Length - 1; cidx++)
                {
                    // Single quotes are doubled, the form SQL uses for a quote inside a string
                    // literal.
                    result[ridx, cidx] = colb[cidx].Replace("'", "''");
                }
            }
            return result;
        }

        /// <summary>
        /// Runs in three stages: an INFO request, then the database download into a temporary file
        /// that replaces the static file, then extra files depending on configuration. It returns
        /// true only if both the database replacement and the last extra transfer made succeeded.
        /// </summary>
        internal bool performFullSync()
        {
            //1. získat velikost souboru
            frmMain.setSyncState(0, 0, "Připravuji data k synchronizaci...");
            Dictionary<string, string> reqInfo = new Dictionary<string, string>();
            reqInfo.Add("TASK", "OFFLINE");
            reqInfo.Add("ACTION", "INFO");
            System.Xml.XmlDocument xmlInfo = pc.getResponseXMLlong(pc.convertToXml("REQUEST", reqInfo), true);
            // A missing response or a response without an INFO element ends the sync before
            // anything is downloaded or disconnected.
            if (xmlInfo == null)
                return false;
            System.Xml.XmlNodeList des = (xmlInfo.GetElementsByTagName("INFO"));
            if (des.Count == 0)
                return false;
            System.Xml.XmlNode info = des[0];
            double size = conf.getValueDouble(info, "SIZE");
            // The static database connection is closed before its file is deleted and replaced
            // below.
            pc.oiStatic.disconnect();

            //2. stáhnout soubor
            frmMain.setSyncState(0, 0, "Přenáším aktuální data...");
            reqInfo = new Dictionary<string, string>();
            reqInfo.Add("TASK", "OFFLINE");
            reqInfo.Add("ACTION", "DATA");
            // Downloading to a ".new" file leaves the current database untouched unless the
            // transfer succeeds.
            string path = conf.staticFile + ".new";
            bool success = pc.getResponse4(pc.convertToXml("REQUEST", reqInfo), true, frmMain, path);
            if (success)
            {
                // A failed delete is ignored. In that case the Move below fails if the old file is
                // still present, and that marks the sync unsuccessful.
                try
                {
                    //přepsat starý soubor novým
                    System.IO.File.Delete(conf.staticFile);
                }
                catch { }
                try
                {
                    System.IO.File.Move(conf.staticFile + ".new", conf.staticFile);
                }
                catch
                {
                    success = false; //smazání či přesunutí skončilo chybou
                }
            }
            // Keeps the database result, because success is reused for the optional downloads
            // below.
            bool dbSuccess = success;

            // Logos are fetched only when typMobilni is one of 1, 5 or 6.
            if (conf.isIN(conf.typMobilni, "1,5,6"))
            {
                frmMain.setSyncState(0, 0, "Přenáším loga pro tisk...");
                reqInfo = new Dictionary<string, string>();
                reqInfo.Add("TASK", "OFFLINE");
                reqInfo.Add("ACTION", "LOGOHEAD");
                path = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", "XTheader.bmp");
                // success is overwritten by each later download, so the returned value reflects
                // the last transfer made together with the database result kept in dbSuccess.
                success = pc.getResponse4(pc.convertToXml("REQUEST", reqInfo), true, frmMain, path);
                reqInfo = new Dictionary<string, string>();
                reqInfo.Add("TASK", "OFFLINE");
                reqInfo.Add("ACTION", "LOGOFOOT");
                path = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", "XTfooter.bmp");
                success = pc.getResponse4(pc.convertToXml("REQUEST", reqInfo), true, frmMain, path);
            }

            if (conf.eetUse)
            {
                frmMain.setSyncState(0, 0, "Přenáším certifikáty pro EET...");
                reqInfo = new Dictionary<string, string>();
                reqInfo.Add("TASK", "OFFLINE");
                reqInfo.Add("ACTION", "CERT");
                path = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", "cert.cer");
                success = pc.getResponse4(pc.convertToXml("REQUEST", reqInfo), true, frmMain, path);

                reqInfo = new Dictionary<string, string>();
                reqInfo.Add("TASK", "OFFLINE");
                reqInfo.Add("ACTION", "KEY");
                path = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", "cert.key");
                success = pc.getResponse4(pc.convertToXml("REQUEST", reqInfo), true, frmMain, path);
                // Clears conf.certifikat once the new certificate and key files have been written.
                conf.certifikat = null;
            }
            return success && dbSuccess;
        }

        /// <summary>
        /// Left-pads with '0' up to numbers characters, so fillZero(7, 3) gives "007". Values
        /// already that long are returned unchanged.
        /// </summary>
        internal string fillZero(int inp2, int numbers)
        {
            string ret = inp2.ToString();
            while (ret.Length < numbers)
                ret = '0' + ret;
            return ret;
        }

        /// <summary>
        /// Joins day, month and year with dots and without leading zeros.
        /// </summary>
        internal string formatDate(DateTime dt)
        {
            return dt.Day + "." + dt.Month + "." + dt.Year;
        }

        #region escnek a jiné bordel
        /// <summary>
        /// Each helper in this region returns a fixed control sequence built by seq from its
        /// comma-separated list of decimal byte values.
        /// </summary>
        string pCz()
        {
            return seq("27, 116, 18");
        }

        string pSmall()
        {
            return seq("27, 77, 49,29,33,0");
        }
        string pNormal()
        {
            return seq("27, 77, 48,29,33,0");
        }
        string pBig()
        {
            return seq("27, 77, 49,29,33,17");
        }
        string pRight()
        {
            return seq("27, 97, 50");
        }
        string pCenter()
        {
            return seq("27, 97, 49");
        }
        string pLeft()
        {
            return seq("27, 97, 48");
        }
        string pBold()
        {
            return seq("27, 69, 2");
        }
        string pRegular()
        {
            return seq("27, 69, 2");
        }
        string pNL()
        {
            return seq("27, 74, 40");
        }
        string pLine()
        {
            return "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - ";
        }
        string pLine2()
        {
            return "================================================================";
        }


        /// <summary>
        /// Builds a byte list from a fixed prefix, then the code length, then each character's
        /// numeric value, then 10. For "12" this gives "...,2,49,50,10". Each value must fit in a
        /// byte, or seq's byte.Parse throws.
        /// </summary>
        string pBC(string code)
        {
            string retVal = "29, 104,40,29,119,2,29,107,69," + code.Length + ",";
            for (int i = 0; i < code.Length; i++)
                retVal += (int)code[i] + ",";
            retVal += "10";
            return seq(retVal);
        }

        /// <summary>
        /// byte.Parse accepts the spaces around values, so lists such as "27, 116, 18" parse. The
        /// bytes are then decoded as ASCII into a string.
        /// </summary>
        string seq(string sq)
        {
            string[] array = sq.Split(',');
            byte[] buff = new byte[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                buff[i] = byte.Parse(array[i]);
            }
            return Encoding.ASCII.GetString(buff, 0, buff.Length);
        }

        /// <summary>
        /// Pads with spaces on the right and then cuts to exactly length characters: fill("abc", 5)
        /// gives "abc  " and fill("abcdef", 3) gives "abc".
        /// </summary>
        string fill(string input, int length)
        {
            while (input.Length < length)
                input += " ";
            return input.Substring(0, length);
        }

        /// <summary>
        /// Turns '.' into ',', rounds to two decimals, forces two decimal digits and right-aligns.
        /// For example, "3.5" with length 6 becomes 3.5, then "3,500", cut to "3,50", then "
        /// 3,50". Both the parse and the search for ',' assume the current culture uses a comma as
        /// its decimal separator.
        /// </summary>
        string fillNum(string input, int length)
        {
            double num = double.Parse(input.Replace('.', ','));
            double num2 = System.Math.Round(num, 2);
            string outNum = num2.ToString();
            if (!outNum.Contains(","))
                outNum += ",00";
            else
                outNum += "00";
            outNum = outNum.Substring(0, outNum.IndexOf(',') + 3);
            while (outNum.Length < length)
                outNum = " " + outNum;
            return outNum;
        }

        #endregion

        /// <summary>
        /// Fetches a single AD row with a null refad and inserts it into the static database. It
        /// returns false when no row comes back or when any step throws.
        /// </summary>
        internal bool downloadAD(int id)
        {
            try
            {
                //nevybírám nerelevantní položky
                string fields = "AD.ID, AD.ICO, AD.DIC,"
            +"AD.Firma, AD.Jmeno, AD.Ulice, AD.Obec, AD.PSC, "
            +"AD.Firma2, AD.Jmeno2, AD.Ulice2, AD.Obec2, AD.PSC2, "
            +"SkCeny.id, "
            +"AD.ADsplat, "
            +"AD.Pozn, AD.Tel, AD.GSM, AD.Email, "
            +"AD.RelForUh, AD.Cislo, AD.Utvar, AD.Utvar2, AD.ADToler, AD.ADKredit"
            ;

                // Appending either the configured field or a literal 0 keeps the column count
                // fixed. That puts zprava at index 26, which the corrString calls below rely on.
                if (conf.maxSlevaEn)
                    fields += "," + conf.maxSlevaField;
                else
                    fields += ",0";

                fields += ", AD.zprava ";

                string[,] ais = toArray(pc.getResponse("SQL:0:SELECT " + fields + " from AD left join SkCeny on AD.CenyIDS=SkCeny.IDS where ad.refad is null AND AD.ID=" + id + ">"));
                // No matching row, or an empty response, gives a 0x0 array and stops here.
                if (ais.GetLength(0) == 0)
                { return false; }
                ais = prepareADforImport(ais);
                pc.corrString(ais, 1, 10); //ico
                pc.corrString(ais, 3, 64); //firma
                pc.corrString(ais, 4, 64); //jmeno
                pc.corrString(ais, 5, 64); //ulice
                pc.corrString(ais, 6, 64); //obec
                pc.corrString(ais, 8, 64); //firma2
                pc.corrString(ais, 9, 64); //jmeno2
                pc.corrString(ais, 10, 64); //ulice2
                pc.corrString(ais, 11, 64); //obec2
                pc.corrString(ais, 15, 255); //pozn
                pc.corrString(ais, 18, 64); //email
                pc.corrString(ais, 26, 255);//zprava
                pc.rawInsert(pc.oiStatic, "AD", ais, false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Columns 8 to 12 repeat the layout of columns 3 to 7. When all five match pairwise, the
        /// second set is blanked so only a differing second address is kept.
        /// </summary>
        string[,] prepareADforImport(string[,] items)
        {
            for (int i = 0; i < items.GetLength(0); i++)
            {
                if (items[i, 3] == items[i, 8] && items[i, 4] == items[i, 9] && items[i, 5] == items[i, 10] && items[i, 6] == items[i, 11] && items[i, 7] == items[i, 12])
                    items[i, 8] = items[i, 9] = items[i, 10] = items[i,11] = items[i,12] = "";
            }

            return items;
        }
    }
}
