/*
 * Holds item, barcode and price data. DATitem is a document line whose Equals decides whether two
 * entries count as the same line, and getTotalDiscount combines line, item and payment discounts
 * into one percentage. info128 parses a scanned code into its fields. A code that is itself a
 * valid EAN-8 or EAN-13 is marked invalid. Otherwise the code is read either as
 * identifier-prefixed segments, consumed one at a time by vytez, or as a separator-delimited
 * record. Fields from an earlier valid info128 can be carried over, so several scans can build one
 * result. cena only groups price settings passed to its constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelviVio
{
    public class DATitem
    {
        public int id;
        public int typ;
        public int POLid;
        public int RADid;
        public string ids;
        public string ean;
        public string name;
        public int typVC;
        public string serial;
        public double price;
        public double priceFinal;
        public bool inclVAT;
        public double quantity;
        public double quantityFinal;
        public double discount;
        public int rateVAT;
        public double percentVAT;
        public bool hidden;
        public bool minReached;
        public bool maxReached;
        public bool enough;
        public double maxLimit;
        public double minLimit;
        public bool canBeAdded;
        public DateTime expirace;
        public double quantityDodano;
        public double ratio;
        public bool included;
        public bool isDiscount;
        public itemInfo info;
        public bool original;
        public bool isIndividual;
        public double maxSleva;
        /// <summary>
        /// Text fields start empty rather than null; foreign is compared in Equals.
        /// </summary>
        public String note = "";
        public String vlastni = "";
        public String activity = "";
        public String foreign = "";
        public string expiration = "";
        /// <summary>
        /// Defaults to 1.
        /// </summary>
        public int count = 1; //pocet do nabidky
        /// <summary>
        /// The constructor seeds this list with the pkgID it receives.
        /// </summary>
        public List<int> pkgs = new List<int>();

        public DATitem()
        { }

        /// <summary>
        /// Compares id, price, foreign, ratio, inclVAT, serial, discount, rateVAT, POLid and
        /// expirace. Quantity, name and note are not compared, so lines differing only in those
        /// count as equal. percentVAT is compared only when rateVAT is above 100.
        /// </summary>
        public override bool Equals(object obj)
        {
            DATitem dd = (DATitem)obj;
            if (this.id != dd.id)
                return false;
            if (this.price != dd.price)
                return false;
            if (this.foreign != dd.foreign)
                return false;
            if (this.ratio != dd.ratio)
                return false;
            if (this.inclVAT != dd.inclVAT)
                return false;
            if (this.serial != dd.serial)
                return false;
            if (this.discount != dd.discount)
                return false;
            if (this.rateVAT != dd.rateVAT)
                return false;
            if (this.rateVAT > 100 && this.percentVAT != dd.percentVAT)
                return false;
            if (this.POLid != dd.POLid)
                return false;
            if (this.expirace != dd.expirace)
                return false;
            return true;
        }

        /// <summary>
        /// Multiplies the remaining fractions and converts the result back to a percentage.
        /// Example: discount 10, item 5 and includeDisc true give 0.9 × 0.95 = 0.855, which is 14.5
        /// %. With maxSlevaEn and maxSleva 12 this is capped to 0.88, and zaUhradu 2 then gives
        /// 0.88 × 0.98 = 0.8624, so the method returns 13.76.
        /// </summary>
        public double getTotalDiscount(double item, bool includeDisc, double zaUhradu, bool maxSlevaEn, bool noSlevaInd)
        {
            double Qttl = 1.0;
            Qttl *= (1.0 - this.discount / 100.0);
            if (includeDisc || this.discount == 0.0)
            //jeli vybrano to vylepeni, dvě slevy násobit jen tehdy, není-li na ní ID slevy, nebo se jedná o slevu
            {
                // The item discount is skipped for discount lines, and for individual prices when
                // noSlevaInd is set.
                if (!(this.isIndividual && noSlevaInd) && !this.isDiscount)
                    Qttl *= (1.0 - item / 100.0);
            }
            double Qrct = (1.0 - Qttl) * 100.0;
            if (maxSlevaEn && Qrct > this.maxSleva)
                Qttl = 1.0 - this.maxSleva / 100.0;
            // The zaUhradu reduction is applied after the cap, so the returned total can exceed
            // maxSleva.
            Qttl *= (1.0 - zaUhradu / 100.0);
            return (1.0 - Qttl) * 100.0;
        }

        /// <summary>
        /// Copies the arguments one to one. Fields with no argument, such as priceFinal or
        /// quantityFinal, keep their defaults.
        /// </summary>
        public DATitem(int id, double quantity, double price, bool priceVAT, String serial, double discount, int vatid, itemInfo info, DateTime expirace, bool isDiscount, String note, String foreign, double ratio, int pkgID, bool isIndividual, double maxSleva)
        {
            this.id = id;
            this.inclVAT = priceVAT;
            this.price = price;
            this.quantity = quantity;
            this.serial = serial;
            this.discount = discount;
            this.rateVAT = vatid;
            this.expirace = expirace;
            this.info = info;
            this.note = note;
            this.foreign = foreign;
            this.ratio = ratio;
            this.pkgs.Add(pkgID);
            this.isDiscount = isDiscount;
            this.isIndividual = isIndividual;
            this.maxSleva = maxSleva;
        }
    }

    /// <summary>
    /// Expiration and bestbefore default to DateTime.MaxValue and change only when identifier 17 or
    /// 15 is parsed. Count and netto default to 1.
    /// </summary>
    internal class info128
    {
        internal string SSCC;
        internal string GTIN = "";
        internal string GTINcontained = "";
        internal double count = 1;
        internal string batch;
        internal string serial;
        internal DateTime expiration = System.DateTime.MaxValue;
        internal DateTime bestbefore = System.DateTime.MaxValue;
        internal string note = "";
        internal string x91 = "";
        internal string x92 = "";
        internal bool valid;
        internal bool countSpec;
        internal bool nettoSpec;
        internal int cntInfo;
        internal double netto = 1;
        internal double priceUnit;
        internal double priceTotal;
        internal bool priceSpec;
        internal char interniOddelovac;

        public info128(info128 info, string seq, bool mode128, bool trimZero, bool ignoreBrackets, char interniOddelovac)
        {
            // A plain EAN with a correct check digit is rejected at once, and none of the other
            // fields, including interniOddelovac, is set.
            if (isEAN(seq))
            {
                this.valid = false;
                return;
            }

            this.interniOddelovac = interniOddelovac;
            //zduplikovat všechny platné informace
            if (info != null && info.valid)
            {
                this.GTIN = info.GTIN;
                this.GTINcontained = info.GTINcontained;
                this.SSCC = info.SSCC;
                this.count = info.count;
                this.batch = info.batch;
                this.serial = info.serial;
                this.expiration = info.expiration;
                this.bestbefore = info.bestbefore;
                this.valid = info.valid;
                this.countSpec = info.countSpec;
                this.nettoSpec = info.nettoSpec;
                this.cntInfo = info.cntInfo;
            }

            if (mode128)
            {
                //128 čtení
                if (seq.Length < 8)
                {
                    valid = false;
                    return;
                }

                try
                {
                    // With ignoreBrackets, "(01)00012345678905(30)12" splits into "",
                    // "01)00012345678905" and "30)12". The brackets are then stripped, so GTIN
                    // becomes "12345678905" and count becomes 12, with cntInfo at 2. The empty
                    // leading part matches none of the fixed identifiers. Without stripping, the
                    // ')' would end up inside the GTIN.
                    string[] rozd = seq.Split(new char[] { '%', '(' });
                    foreach (string stest in rozd)
                    { //rozdělit na jednotlivé položky podle identifikátoru
                        string s = stest;
                        if (ignoreBrackets)
                        {
                            s = s.Replace("(", "").Replace(")", "");
                        }
                        bool ok = true;
                        // vytez is called repeatedly on the remaining text until it recognises no
                        // more identifiers; each success increments cntInfo.
                        while (ok)
                        {
                            ok = vytez(s, out s);
                            if (ok)
                                cntInfo++;
                        }
                    }
                    // No recognised identifier at all counts as failure. Any exception thrown
                    // while parsing also sets valid to false, but fields already filled keep their
                    // values.
                    if (cntInfo == 0)
                        throw new Exception();
                }
                catch
                {
                    valid = false;
                }
                //vyčistit nuly u information
                if (this.batch != null)
                {
                    // With trimZero, trailing zeros are cut from batch and serial.
                    if (trimZero)
                        this.batch = this.batch.TrimEnd(new char[] { '0' }); //sarze zprava
                }
                if (this.serial != null)
                {
                    if (trimZero)
                        this.serial = this.serial.TrimEnd(new char[] { '0' }); //serial zprava
                }
            }
            else
            {
                //13/14 čtení
                try
                {
                    // Field 1 becomes both GTIN and GTINcontained, and field 2 sets both netto and
                    // count. With '/' as the separator, the sample in the comment gives GTIN
                    // "15619285" and netto 8. Fewer than three fields throws and marks the code
                    // invalid.
                    string[] seqq = seq.Split(new char[] { interniOddelovac }); //"9000/15619285/00008/210106-10:31:8348"
                    this.GTINcontained = this.GTIN = seqq[1];
                    this.netto = double.Parse(seqq[2].Replace('.', ','));
                    this.count = this.netto;
                    this.nettoSpec = true;
                    this.countSpec = true;
                    try
                    {
                        // A fourth field is optional; when it is absent, batch and serial stay as
                        // they were.
                        this.batch = this.serial = seqq[3];
                    }
                    catch { }
                    this.valid = true;
                }
                catch
                {
                    this.valid = false;
                }
            }
        }

        /// <summary>
        /// Returns the check digit for the first 12 digits. It returns -1 for a wrong length or any
        /// non-digit. Weights are 1 at even positions and 3 at odd positions, counted from 0. For
        /// "400638133393" the weighted sum is 20 + 69 = 89, giving check digit 10 - 9 = 1.
        /// </summary>
        internal int _checksum_ean13(string data)
        {
            if (data.Length != 12 && data.Length != 13)
                return -1;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < '0' || data[i] > '9')
                    return -1;
            }

            int sum = 0;
            for (int i = 11; i >= 0; i--)
            {
                var digit = data[i] - 48;

                if ((i & 1) == 0)
                    sum += digit;
                else
                    sum += digit * 3;
            }

            var check = sum % 10;
            if (check != 0)
                return 10 - check;
            return 0;
        }

        /// <summary>
        /// Same scheme over the first 7 digits, but with weight 3 at even positions. For "9638507"
        /// the sum is 72 + 14 = 86, giving check digit 4.
        /// </summary>
        internal int _checksum_ean8(string data)
        {
            if (data.Length != 7 && data.Length != 8)
                return -1;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] < '0' || data[i] > '9')
                    return -1;
            }

            int sum = 0;
            for (int i = 6; i >= 0; i--)
            {
                var digit = data[i] - 48;

                if ((i & 1) == 1)
                    sum += digit;
                else
                    sum += digit * 3;
            }

            var check = sum % 10;
            if (check != 0)
                return 10 - check;
            return 0;
        }

        /// <summary>
        /// Compares the last character with the first character of the computed check digit's text.
        /// "4006381333931" and "96385074" pass; other lengths fail.
        /// </summary>
        internal bool isEAN(string data)
        {
            if (data.Length != 8 && data.Length != 13)
                return false;
            if (data.Length == 8)
            {
                return data[7] == this._checksum_ean8(data).ToString()[0];
            }
            if (data.Length == 13)
            {
                return data[12] == this._checksum_ean13(data).ToString()[0];
            }
            return false;
        }

        /// <summary>
        /// Reads one identifier from the start of seq into its field and returns the remaining text
        /// through seqOut. Identifiers 00, 01, 02, 15, 17 and 310 have fixed lengths. Identifiers
        /// 240, 91 and 92 take up to 30 characters, 10 and 21 up to 20, and 30 and 37 up to 8, or
        /// the rest of the text if shorter. It returns false with seqOut equal to seq when nothing
        /// matches, which ends the constructor's loop.
        /// </summary>
        public bool vytez(string seq, out string seqOut)
        {
            if (seq.StartsWith("240")) /////240 poznamka
            {
                if (seq.Length > 33)
                    this.note = seq.Substring(3, 30);
                else
                    this.note = seq.Substring(3);
                if (seq.Length > 33)
                    seqOut = seq.Substring(33);
                else
                    seqOut = "";
                return true;
            }
            if (seq.StartsWith("91"))
            {
                if (seq.Length > 32)
                    this.x91 = seq.Substring(2, 30);
                else
                    this.x91 = seq.Substring(2);
                if(seq.Length > 32)
                    seqOut = seq.Substring(32);
                else
                    seqOut = "";
                return true;
            }
            if (seq.StartsWith("92"))
            {
                if (seq.Length > 32)
                    this.x92 = seq.Substring(2, 30);
                else
                    this.x92 = seq.Substring(2);
                if (seq.Length > 32)
                    seqOut = seq.Substring(32);
                else
                    seqOut = "";
                return true;
            }
            /////00 SSCC
            if (seq.StartsWith("00"))
            {
                // Fixed-length identifiers throw when the text is too short; the constructor's
                // catch turns that into valid = false.
                this.SSCC = seq.Substring(2, 18).TrimStart(new char[] { '0' });
                seqOut = seq.Substring(20);
                this.valid = true;
                return true;
            }
            /////01 GTIN - EAN
            if (seq.StartsWith("01"))
            {
                this.GTIN = seq.Substring(2, 14).TrimStart(new char[] { '0' });
                seqOut = seq.Substring(16);
                this.valid = true;
                return true;
            }
            //////02 GTIN v kartonu
            if (seq.StartsWith("02"))
            {
                this.GTINcontained = seq.Substring(2, 14).TrimStart(new char[] { '0' });
                seqOut = seq.Substring(16);
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("15")) //15 yymmdd /6 po datum spotřeby - datum spotřeby v rozmezí 0-23:59:59 dne
            {
                string datum = seq.Substring(2, 6);
                // A day of "00" is read as the last day of the month: day 01 is parsed first, then
                // replaced by DaysInMonth.
                if (datum.EndsWith("00"))
                {
                    datum = datum.Substring(0, 4) + "01";
                    DateTime dt = DateTime.ParseExact(datum, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    this.bestbefore = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
                }
                else
                    this.bestbefore = DateTime.ParseExact(datum, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                seqOut = seq.Substring(8);
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("17")) //17 yymmdd - nejpozději datum spotřeby ve 23:59:59
            {
                string datum = seq.Substring(2, 6);
                if (datum.EndsWith("00"))
                {
                    datum = datum.Substring(0, 4) + "01";
                    DateTime dt = DateTime.ParseExact(datum, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    this.expiration = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
                }
                else
                    this.expiration = DateTime.ParseExact(datum, "yyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                seqOut = seq.Substring(8);
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("310")) //310^nxxxxxx 4 čísla po: čtvrté číslo značí počet desetinnýc hmístu, po něm 6 číslic hodnoty hmotnosti
            {
                // The digit after "310" gives the number of decimal places: "3102001250" yields
                // 1250 / 10², i.e. 12.5.
                int i = int.Parse(((char)seq[3]).ToString());
                string n = seq.Substring(4, 6);
                this.netto = double.Parse(n) / Math.Pow(10, i);
                seqOut = seq.Substring(10);
                this.nettoSpec = true;
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("390")) //390^nxxxxxx 4 čísla po: čtvrté číslo značí počet desetinnýc hmístu, po něm 6 číslic hodnoty cena
            {
                int i = int.Parse(((char)seq[3]).ToString());
                // The value is parsed from everything after the decimal-place digit, while the
                // remainder returned starts at index 15. For example, "3922001250" sets priceUnit
                // to 12.5 and returns an empty remainder.
                string n = seq.Substring(4);
                this.priceTotal = double.Parse(n) / Math.Pow(10, i);
                if (seq.Length > 15)
                    seqOut = seq.Substring(15);
                else
                    seqOut = "";
                this.priceSpec = true;
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("392")) //392^nxxxxxx 4 čísla po: čtvrté číslo značí počet desetinnýc hmístu, po něm 6 číslic hodnoty cena
            {
                int i = int.Parse(((char)seq[3]).ToString());
                string n = seq.Substring(4);
                this.priceUnit = double.Parse(n) / Math.Pow(10, i);
                if (seq.Length > 15)
                    seqOut = seq.Substring(15);
                else
                    seqOut = "";
                this.priceSpec = true;
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("10")) //10 >>>tu někde vyhledat a zastavit 20 znaků od začátku
            {
                if (seq.Length > 22)
                    this.batch = seq.Substring(2, 20);
                else
                    this.batch = seq.Substring(2);
                if (seq.Length > 22)
                    seqOut = seq.Substring(22);
                else
                    seqOut = "";
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("21")) //////21 >>>tu někde vyhledat a zastavit 20 znaků od začátku
            {
                if (seq.Length > 22)
                    this.serial = seq.Substring(2, 20);
                else
                    this.serial = seq.Substring(2);
                if (seq.Length > 22)
                    seqOut = seq.Substring(22);
                else
                    seqOut = "";
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("30"))////////30 >>>tu někde vyhledat a zastavit 8 znaků od začátku
            {
                if (seq.Length > 10)
                    this.count = double.Parse(seq.Substring(2, 8));
                else
                    this.count = double.Parse(seq.Substring(2));
                if(seq.Length > 10)
                    seqOut = seq.Substring(10);
                else
                    seqOut = "";
                this.countSpec = true;
                this.valid = true;
                return true;
            }
            if (seq.StartsWith("37"))///////37 >>>tu někde vyhledat a zastavit 8 znaků od začátku
            {
                if (seq.Length > 10)
                    this.count = double.Parse(seq.Substring(2, 8));
                else
                    this.count = double.Parse(seq.Substring(2));
                if (seq.Length > 10)
                    seqOut = seq.Substring(10);
                else
                    seqOut = "";
                this.countSpec = true;
                this.valid = true;
                return true;
            }
            // Extra prefixes from Configuration.EAN128prefixes only skip the given number of
            // characters. They fill no field but still return true, so they count in cntInfo.
            foreach (KeyValuePair<string, int> sub in Configuration.EAN128prefixes)
            {
                if (seq.StartsWith(sub.Key))
                {
                    if (seq.Length > sub.Value)
                        seqOut = seq.Substring(sub.Value);
                    else
                        seqOut = "";
                    return true;
                }
            }
            seqOut = seq;
            return false;
        }
    }

    /// <summary>
    /// Groups the price settings passed to the constructor, which copies all 13 values one to one.
    /// </summary>
    public class cena
    {
        public double price;
        public int rateVAT;
        public double percentVAT;
        public bool payVAT;
        public double discount;
        public int foreign;
        public string cenaIDS;
        public double infoPrice;
        public double infoPriceVAT;
        public string infoRateVAT;
        public string foreignIDS;
        public double maxSleva;
        public bool isIndividual;

        public cena(double price, int rateVAT, double percentVAT, bool payVAT, double discount, int foreign, string cenaIDS, double infoPrice, double infoPriceVAT, string infoRateVAT, string foreignIDS, double maxSleva, bool isIndividual)
        {
            this.price = price;
            this.rateVAT = rateVAT;
            this.percentVAT = percentVAT;
            this.payVAT = payVAT;
            this.discount = discount;
            this.foreign = foreign;
            this.cenaIDS = cenaIDS;
            this.infoPrice = infoPrice;
            this.infoPriceVAT = infoPriceVAT;
            this.infoRateVAT = infoRateVAT;
            this.foreignIDS = foreignIDS;
            this.isIndividual = isIndividual;
            this.maxSleva = maxSleva;
        }
    }
}
