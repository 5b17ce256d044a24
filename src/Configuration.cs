using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.IO.Compression;
using System.Data.SqlServerCe;

namespace WelviVio {
    /// <summary>
    /// Public fields are what saveConf writes through XmlSerializer and what loadConf can overwrite
    /// by name from the server's SETTING attributes. Renaming or retyping a public field therefore
    /// changes both the saved file and which server attribute the field receives.
    /// </summary>
    public class Configuration {
        /// <summary>
        /// Extended window style bit that StopAnimation ORs into a form's style on devices;
        /// GWL_EX_STYLE is the index passed to GetWindowLong and SetWindowLong to reach the
        /// extended style.
        /// </summary>
        private const int WS_EX_NOANIMATION = 0x4000000;
        private const int GWL_EX_STYLE = -20;
        internal const int X = 20;
        internal const int Y = 20;

        internal FrmMain parent;
        internal SimplerAES sas;

        public string DoplnNazev1;
        public string DoplnNazev2;
        public string DoplnNazev3;
        public string DoplnPole1;
        public string DoplnPole2;
        public string DoplnPole3;
        public string DoplnJedn1;
        public string DoplnJedn2;
        public string DoplnJedn3;
        public bool DoplnScitat1;
        public bool DoplnScitat2;
        public bool DoplnScitat3;
        public bool DoplnPoloz1;
        public bool DoplnPoloz2;
        public bool DoplnPoloz3;
        public bool PruvodniSpotrebni;
        public bool eetUse;
        public bool eetTest;
        public bool eetZjednoduseny;
        public bool umistNoAbs;
        public bool evCislaVykryvaniAuto;
        public bool kontrolaPrihlaseni;
        public bool roznos;
        public bool hidePartial;
        public bool noSlevaInd;
        public bool longCreate;
        public bool maxSlevaEn;
        public bool kontrolaVice;
        public bool canAllStores;
        public bool FMtrening;
        public int searchKeyIndexSKz;
        public int searchKeyIndexAD;
        public int searchKeyIndexOBJ;
        public bool syncSend;
        public bool FMvelkoobchod;
        public bool ADsearchDodaci;
        public bool offItemsBarcodeEAN;
        public bool offItemsBarcode;
        public bool offNoPrices;
        public bool offHTML;
        public bool offNoDel;
        public bool lastSearchSkladem;
        public int ceny128;
        public bool povolitTiskNekompletni;
        public bool umisteniEVC;
        public bool noMaskPass;
        public bool useScale;
        public int scaleType;
        public bool nazvyPolozkovych;
        public bool vkladatSvazane;
        public bool serIgnoreZero;
        public bool serIgnoreZero128;
        public bool openDodaci;
        /// <summary>
        /// Rounding step paired with offRoundSmer: 0 whole units, 1 halves, 2 tenths, as read by
        /// getRoundingXML and formatNumberRound. Any other value leaves the number unrounded in
        /// formatNumberRound.
        /// </summary>
        public int offRoundHal;
        public bool pripravaEnable;
        public bool predvyplnovatObjednane;
        public int vychoziHotovost;
        public bool searchObj;
        public bool searchObjVyd;
        public int searchObjPodrTyp;
        public int searchObjVydPodrTyp;
        public bool spisoveFunkce;
        public bool povSecEAN;
        /// <summary>
        /// Scale factor used by resizeFonts and resizeItem. Width scales X positions and widths,
        /// and Height scales Y positions, heights and font sizes. A Width of exactly 1 makes
        /// resizeFonts(Form) return without doing anything.
        /// </summary>
        internal SizeF ratio;
        internal string server;
        public bool offSaldo;
        public int toler;
        public bool dodaciMistoVydejka;
        public int skzSort;
        public bool noSplatnZmena;
        public bool indZakazky;
        public bool useSecondServer;
        public bool easyVrat;
        public bool disableVratka;
        public bool useThirdServer;
        public bool wakeNet;
        public bool warnVNakup;
        public bool centre;
        public bool autoMark;
        internal object lastFocused;
        public bool Adresace;
        public bool Prekroceni;
        public bool PrekroceniNeomezene;
        public double PrekroceniLimit;
        public bool ChybejiciOK;
        public double ChybejiciProcenta;
        public bool ChybejiciNabizet;
        public bool VybranySklad;
        public bool Rozpad;
        public bool ZmenaBaleni;
        public bool ZmenaEAN;
        public bool CenyPrijem;
        public bool CenyVydej;
        public bool SlevyVydej;
        /// <summary>
        /// Created lazily by showKeyb on its first toggle and reused on later calls.
        /// </summary>
        internal InputPanel ip;
        public bool VazeneEAN27;
        public bool dodaci;
        public bool Evidencni;
        public bool Expirace;
        public bool useActivity;
        public bool EvidPovinne;
        public bool EvidPrijem;
        public bool EvidVydej;
        public bool AutoGenerEVC;
        public int checkMissingMode;
        public bool valSerCHECK;
        public bool hidePrice;
        public bool hidePriceInList;
        public bool Umisteni;
        public bool UmistDisableAuto;
        public bool fastCheck;
        public bool CiselnaRada;
        /// <summary>
        /// Rebuilt by loadConf from the server's PAYMETHOD elements; it stays null until loadConf
        /// reaches that step.
        /// </summary>
        internal List<payMethod> payMethods;
        public bool Navic;
        public bool NavicBez;
        public int typPohledavky;
        public bool EAN13add;
        public bool poznList;
        public bool locAuto;
        public bool prvniPolozkou;
        public bool canChangeDate;
        public bool cyclic;
        public bool detailedSearch;
        public bool textSearch;
        public bool noDialog;
        public bool posledniPosunout;
        public bool preskakovatHlavicku;
        public bool autoTextItems;
        public bool autoServItems;
        public bool serialsOnlyOnStock;
        public bool SKzMessage;
        public bool autoFinish;
        public int typUmisteni;
        public bool invNoEVC;
        public int typDB;
        /// <summary>
        /// Filled once in the constructor with display names keyed by document type code, from -1
        /// up to 20.
        /// </summary>
        internal Dictionary<int, string> names;
        public bool searchByLocation;
        public bool disableManualLocation;
        public bool stextList;
        public int printerType;
        public bool zakazKlikSklad;
        public bool ignoreBrackets128;
        public bool disableEAN128;
        public bool nazev2lines;
        public bool searchNazev2radky;
        public bool upozornitPrekroceni;
        public bool lastInt;
        public bool noteIntComp;
        public bool lastOffline;
        public bool filterStores;
        public bool searchEVC;
        public bool printDiscount;
        public DateTime lastDate;
        public int saveDate;
        public bool enableOffline;
        public bool useVirt;
        public bool emptyInv;
        public bool emptyUmi;
        public int scaleCount;
        public bool fastLogout;
        public bool canVyriditNekompl;
        public bool lastPrint;
        public bool createDateToNote;
        public bool tisk;
        public int XTheaderImage;
        public int XTfooterImage;
        /// <summary>
        /// Location that resizeFonts(Form) gives every form when running on an NT system, before
        /// any scaled position is computed.
        /// </summary>
        internal Point corner;
        /// <summary>
        /// When true, resizeItem moves and resizes controls itself and resizeFonts(Form) skips
        /// Form.Scale. When false, the form's own Scale call does the geometry and resizeItem only
        /// touches fonts if runOnPC is set.
        /// </summary>
        internal bool alterScale;
        public bool useBHITdoprava;
        public bool lastAutoWeight;
        public bool balAutoNumber;
        public bool konMereneKusove;
        public bool chybaBlik;
        /// <summary>
        /// Selects the sound in notifyChyba: 0 Exclamation, 1 Asterisk, 2 Beep, 3 Hand, 4 Question.
        /// Any other value falls back to Exclamation.
        /// </summary>
        public int chybaSound;
        /// <summary>
        /// Remaining flash ticks for tmrNotify_Tick; notifyChyba sets it to 24 and each tick lowers
        /// it by one until the timer stops at 0.
        /// </summary>
        internal int blikCount;
        public bool balikPovinny;
        public string altPopis;
        public string altNazev;
        public bool prevodOceneni;
        public bool alertWeight;
        public double weightAlert;
        public double weightBlock;
        public bool balniCisteni;
        public bool balniPredbalovani;
        public bool noFastInsert;
        public bool priplatkyFormyUhrady;
        /// <summary>
        /// Copied into dph[0] by loadConf, together with vat1 to vat3 into the next three slots.
        /// </summary>
        public double vat0;
        public int stockid;
        public int defSrcStock;
        public int defTargetStock;
        public int printFooterFreeLines;
        public bool printHeaderBold1;
        public bool printHeaderBold2;
        public bool printFooterBold1;
        public bool printFooterBold2;
        public bool printCopy;
        public bool offSignature;
        public bool offBarcode;
        public bool textToText;
        /// <summary>
        /// Together with alterScale, decides whether resizeItem scales fonts. When set,
        /// resizeFonts(Form) also scales the form's position but leaves its size unchanged.
        /// </summary>
        internal bool runOnPC;
        public bool prevObjSkladZmena;

        /// <summary>
        /// Native window-long accessors from coredll, used by StopAnimation to read and write a
        /// form's extended style on Windows CE.
        /// </summary>
        [DllImport("Coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        [DllImport("coredll.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        extern static int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// Mirrors the native SYSTEMTIME layout field for field, so the sequential layout and the
        /// order of the Int16 members must stay as they are for SetSystemTime to read the values
        /// correctly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public Int16 wYear;
            public Int16 wMonth;
            public Int16 wDayOfWeek;
            public Int16 wDay;
            public Int16 wHour;
            public Int16 wMinute;
            public Int16 wSecond;
            public Int16 wMilliseconds;
        }

        [DllImport("coredll.dll")]
        extern static void GetSystemTime(ref SYSTEMTIME lpSystemTime);

        /// <summary>
        /// Native clock setter; NastavSystemovyCas fills a SYSTEMTIME in UTC before calling it.
        /// </summary>
        [DllImport("coredll.dll")]
        extern static UInt32 SetSystemTime(ref SYSTEMTIME lpSystemTime);

        [DllImport("Coredll.dll")]
        private static extern int SetSystemPowerState(string psState, int StateFlags, int Options);

        /// <summary>
        /// Fills the passed power-status object; GetBatteryLifePercent treats a return value of 1
        /// as success and anything else as failure.
        /// </summary>
        [DllImport("coredll")]
        private extern static UInt32 GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX lpSystemPowerStatus, bool fUpdate);

        /// <summary>
        /// Declared as a class, so the instance itself is handed to the native call, which writes
        /// into its fields. The byte and uint order must match the native structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SYSTEM_POWER_STATUS_EX
        {
            public byte ACLineStatus;
            public byte BatteryFlag;
            public byte BatteryLifePercent;
            public byte Reserved1;
            public uint BatteryLifeTime;
            public uint BatteryFullLifeTime;
            public byte Reserved2;
            public byte BackupBatteryFlag;
            public byte BackupBatteryLifePercent;
            public byte Reserved3;
            public uint BackupBatteryLifeTime;
            public uint BackupBatteryFullLifeTime;
        }

        internal object certifikat { get; set; }

        /// <summary>
        /// Compared as a plain string with the server's VERSION attribute in performUpdate(pc,
        /// onDemand, force). Any difference, not only a higher number, triggers the update prompt.
        /// </summary>
        internal string version = "5.4.5";

        public string eetNazevProvoz = "";
        public string eetNazevPokladny = "";
        public string eetDicPopl = "";
        public string eetDicPover = "";
        public string eetCertPass = "";
        public string eetUrlTest = "https://pg.eet.cz:443/eet/services/EETServiceSOAP/v3";
        public string eetUrlProd = "https://prod.eet.cz:443/eet/services/EETServiceSOAP/v3";

        public string maxSlevaField = "";

        public string offHlavicka = "";
        public string offPaticka = "";
        public string offHTMLpath = "\\\\Flash Card\\Doklady";
        public bool printGroupedSerials = true;
        public bool povolitTiskZkontroly = true;

        public string scalePort = "COM1";
        public bool lastFirst = true;
        /// <summary>
        /// Index loga 1 (-1=žádné, 0-4 SRC logíčka, 41 PHM)
        /// </summary>
        public int offLogo1 = -1;
        /// <summary>
        /// Index loga 2 (-1=žádné, 0-4 SRC logíčka, 41 PHM)
        /// </summary>
        public int offLogo2 = -1;
        /// <summary>
        /// Typ zaokrouhlování na koruny (1 = matematické, 2 = nahoru, 3= dolu)
        /// </summary>
        public int offRoundSmer = 1;
        public bool enableOnline = true;
        public bool onlyUsed128 = true;
        public int vychoziOstatni = 1;
        public bool searchObjShowDates = true;
        public bool searchObjVydShowDates = true;
        public int weighted = 3;
        public DateTime lastExp = DateTime.Today;

        public string serverIP = "203.0.113.10";
        public int serverPort = 3700;
        public string serverName = "Hlavní";
        public string serverName2 = "Alternativní";
        public string serverIP2 = "203.0.113.10";
        public int serverPort2 = 3700;
        public string serverName3 = "Třetí";
        public string serverIP3 = "203.0.113.10";
        public int serverPort3 = 3700;
        public int balniCisteniSklad = -1;

        public string terminalName = "";

        public string company = "Example Systems s.r.o.";
        public string adv = "skladové systémy, vývoj software";
        public string phone = "+420 000 000 000";
        public string mail = "info@company.example";

        public string password = "0000";
        public int netInterval = 1;
        public int numberInterval = 2;

        internal string versionPomoc = "3.4";
        public string currency = "Kč";
        public int timeout = 2;
        public int wait = 2;

        public string Adresa = "";
        public bool Scan128 = true;
        public bool VydejDoZaporu = true;
        public bool useNote = true;
        public bool uvadetSlevu = true;
        public string adresaBT = "";
        public string addressPort = "COM9";
        public string folderHTML = "\\Storage Card";
        public bool cyclicCheck = true;
        public bool markObj = true;
        public bool CiziMena = true;
        public bool EvidNabizet = true;
        public bool Sdruzovani = true;
        public bool canUserUpdate = true;
        public bool VazeneEAN = true;

        public int formaProdejka = 2;
        public int formaFaktura = 1;
        public int splatnostFaktura = 14;

        public bool ShowMessages = true;
        public int typVydej = 2;
        public string selectedSklad = "";
        public string selectedUser = "";
        public bool anonym = true;
        public int locationAuto = 1;
        public bool selectUcet = true;
        public bool skrytEvidStav = true;
        public string altEnter = "";
        public int maxSearchedItems = 30;

        public string skupina = "";

        public int autoFinishInterval = 3;

        public int wEdecimal = 3;

        public int typMobilni = -1;

        public int lastCentre = -1;
        public int lastActivity = -1;

        public string dataFile = "";
        public string staticFile = "";
        public string dokladyFile = "";

        public int defSTR = -1;
        public int defCIN = -1;
        public int defPrice = -1;
        public int defFormUh = -1;

        public string visStores = "";
        public string visibleRady = "";

        public string lastUcet = "";
        public string enabledScales = "";

        public bool usePIN = true;
        public string presnyCas = "";

        //inventura

        public bool checkLargeItemCount = true;

        public bool resFonts = true;
        public double maxFactor = 10;

        public bool ares = true;
        public bool offAD = true;
        public bool offADcn = true;
        public bool offADdod = true;
        public bool offsZak = true;
        public bool offSKzVC = true;
        public bool offSKzNC = true;
        public bool offSKzCn = true;

        public string oddelovacInterni = "-";
        public bool useInterni = true;

        internal float fontRatio = 1.0f;
        public bool useBaliky = true;
        public int vahaBaliky = -1;
        public string balniPrefixy = "";

        public double vat1 = 0.15;
        public double vat2 = 0.21;
        public double vat3 = 0.10;

        /// <summary>
        /// Index 0 holds an empty string, and indexes 1 to 6 hold the stock-type names.
        /// </summary>
        internal string[] typZasoby = { "", "Karta", "Textová", "Služba", "Komplet", "Výrobek", "Souprava" };
        internal string[] ordStates = { "otevřená", "částečně v.", "dokončená" };
        /// <summary>
        /// Rate table indexed 0 to 3. loadConf overwrites all four entries from vat0 to vat3 after
        /// applying server settings, so these initial values only hold until then.
        /// </summary>
        public double[] dph = { 0, 0.15, 0.21, 0.10 };

        public string printHeader1 = "";
        public string printHeader2 = "";
        public string printFooter1 = "";
        public string printFooter2 = "";

        public string mena = "CZK";
        public bool printPartnerOfflineBrief = true;

        /// <summary>
        /// Builds the lookup tables and timers. The battery timer is created only when the OS
        /// string lacks "NT", so tmrTO stays null on a desktop.
        /// </summary>
        public Configuration() {

            sas = new SimplerAES();
            names = new Dictionary<int, string>();
            names.Clear();
            // Each document type code maps to its display name. Dictionary.Add throws on a
            // duplicate key, so each code can appear only once in this list.
            names.Add(-1, "Kontrola zboží");
            names.Add(0, "Daňový doklad");
            names.Add(1, "Příjemka");
            names.Add(2, "Výdejka");
            names.Add(3, "Přijatá obj.");
            names.Add(4, "Výroba");
            names.Add(5, "Převodka");
            names.Add(6, "Vydaná obj.");
            names.Add(7, "Výdej na obj.");
            names.Add(8, "Příjem z obj.");
            names.Add(9, "Kontrola dokladu");
            names.Add(10, "Inventura");
            names.Add(11, "Výdej k fakt.");
            names.Add(12, "Převodka dle obj.");
            names.Add(13, "Nabídka");
            names.Add(14, "Inv. seznam");
            names.Add(15, "Balní list");
            names.Add(16, "Převod dle obj.");
            names.Add(17, "Příprava");
            names.Add(18, "Pokladna");
            names.Add(19, "Kontrola dokladů");
            names.Add(20, "Pick-up listy");

            // Flash timer for notifyChyba, ticking every 200 ms while enabled; 24 ticks give about
            // 4.8 seconds of flashing.
            tmrNotify = new System.Windows.Forms.Timer();
            tmrNotify.Interval = 200;
            tmrNotify.Tick += tmrNotify_Tick;

            // The static prefix table is replaced with a fresh dictionary on every construction.
            // These entries are therefore shared by all instances and reset whenever another
            // Configuration is created. Keys are digit prefixes of two, three or four characters,
            // and values are integer lengths, several written as sums in the literal.
            EAN128prefixes = new Dictionary<string, int>();
            EAN128prefixes.Add("00", 20);
            EAN128prefixes.Add("01", 16);
            EAN128prefixes.Add("02", 16);
            EAN128prefixes.Add("10", 22);
            EAN128prefixes.Add("11", 8);
            EAN128prefixes.Add("12", 8);
            EAN128prefixes.Add("13", 8);
            EAN128prefixes.Add("15", 8);
            EAN128prefixes.Add("17", 8);
            EAN128prefixes.Add("20", 4);
            EAN128prefixes.Add("21", 23);
            EAN128prefixes.Add("22", 31);
            EAN128prefixes.Add("23", 14 + 7);
            EAN128prefixes.Add("240", 30 + 3);
            EAN128prefixes.Add("241", 30 + 3);
            EAN128prefixes.Add("242", 6 + 3);
            EAN128prefixes.Add("250", 30 + 3);
            EAN128prefixes.Add("251", 30 + 3);
            EAN128prefixes.Add("253", 17 + 3);
            EAN128prefixes.Add("254", 20 + 3);
            EAN128prefixes.Add("255", 12 + 3 + 13);
            EAN128prefixes.Add("30", 10);
            EAN128prefixes.Add("310", 6 + 4);
            EAN128prefixes.Add("311", 6 + 4);
            EAN128prefixes.Add("312", 6 + 4);
            EAN128prefixes.Add("313", 6 + 4);
            EAN128prefixes.Add("314", 6 + 4);
            EAN128prefixes.Add("315", 6 + 4);
            EAN128prefixes.Add("316", 6 + 4);
            EAN128prefixes.Add("320", 6 + 4);
            EAN128prefixes.Add("321", 6 + 4);
            EAN128prefixes.Add("322", 6 + 4);
            EAN128prefixes.Add("323", 6 + 4);
            EAN128prefixes.Add("324", 6 + 4);
            EAN128prefixes.Add("325", 6 + 4);
            EAN128prefixes.Add("326", 6 + 4);
            EAN128prefixes.Add("327", 6 + 4);
            EAN128prefixes.Add("328", 6 + 4);
            EAN128prefixes.Add("329", 6 + 4);
            EAN128prefixes.Add("330", 6 + 4);
            EAN128prefixes.Add("331", 6 + 4);
            EAN128prefixes.Add("332", 6 + 4);
            EAN128prefixes.Add("333", 6 + 4);
            EAN128prefixes.Add("334", 6 + 4);
            EAN128prefixes.Add("335", 6 + 4);
            EAN128prefixes.Add("336", 6 + 4);
            EAN128prefixes.Add("340", 6 + 4);
            EAN128prefixes.Add("341", 6 + 4);
            EAN128prefixes.Add("342", 6 + 4);
            EAN128prefixes.Add("343", 6 + 4);
            EAN128prefixes.Add("344", 6 + 4);
            EAN128prefixes.Add("345", 6 + 4);
            EAN128prefixes.Add("346", 6 + 4);
            EAN128prefixes.Add("347", 6 + 4);
            EAN128prefixes.Add("348", 6 + 4);
            EAN128prefixes.Add("349", 6 + 4);
            EAN128prefixes.Add("350", 6 + 4);
            EAN128prefixes.Add("351", 6 + 4);
            EAN128prefixes.Add("352", 6 + 4);
            EAN128prefixes.Add("353", 6 + 4);
            EAN128prefixes.Add("354", 6 + 4);
            EAN128prefixes.Add("355", 6 + 4);
            EAN128prefixes.Add("356", 6 + 4);
            EAN128prefixes.Add("357", 6 + 4);
            EAN128prefixes.Add("360", 6 + 4);
            EAN128prefixes.Add("361", 6 + 4);
            EAN128prefixes.Add("362", 6 + 4);
            EAN128prefixes.Add("363", 6 + 4);
            EAN128prefixes.Add("364", 6 + 4);
            EAN128prefixes.Add("365", 6 + 4);
            EAN128prefixes.Add("366", 6 + 4);
            EAN128prefixes.Add("367", 6 + 4);
            EAN128prefixes.Add("368", 6 + 4);
            EAN128prefixes.Add("369", 6 + 4);
            EAN128prefixes.Add("37", 10);
            EAN128prefixes.Add("390", 15 + 4);
            EAN128prefixes.Add("391", 18 + 4);
            EAN128prefixes.Add("392", 15 + 4);
            EAN128prefixes.Add("393", 18 + 4);
            EAN128prefixes.Add("400", 30 + 3);
            EAN128prefixes.Add("401", 30 + 3);
            EAN128prefixes.Add("402", 17 + 3);
            EAN128prefixes.Add("403", 30 + 3);
            EAN128prefixes.Add("410", 13 + 3);
            EAN128prefixes.Add("411", 13 + 3);
            EAN128prefixes.Add("412", 13 + 3);
            EAN128prefixes.Add("413", 13 + 3);
            EAN128prefixes.Add("414", 13 + 3);
            EAN128prefixes.Add("420", 20 + 3);
            EAN128prefixes.Add("421", 15 + 3);
            EAN128prefixes.Add("422", 3 + 3);
            EAN128prefixes.Add("423", 15 + 3);
            EAN128prefixes.Add("424", 3 + 3);
            EAN128prefixes.Add("425", 3 + 3);
            EAN128prefixes.Add("426", 3 + 3);
            EAN128prefixes.Add("7001", 13 + 4);
            EAN128prefixes.Add("7002", 30 + 4);
            EAN128prefixes.Add("7003", 10 + 4);
            EAN128prefixes.Add("7004", 4 + 4);
            EAN128prefixes.Add("703", 30 + 4);
            EAN128prefixes.Add("8001", 14 + 4);
            EAN128prefixes.Add("8002", 20 + 4);
            EAN128prefixes.Add("8003", 30 + 4);
            EAN128prefixes.Add("8004", 30 + 4);
            EAN128prefixes.Add("8005", 6 + 4);
            EAN128prefixes.Add("8006", 18 + 4);
            EAN128prefixes.Add("8007", 30 + 4);
            EAN128prefixes.Add("8008", 12 + 4);
            EAN128prefixes.Add("8018", 18 + 4);
            EAN128prefixes.Add("8020", 25 + 4);
            EAN128prefixes.Add("8100", 6 + 4);
            EAN128prefixes.Add("8101", 10 + 4);
            EAN128prefixes.Add("8102", 2 + 4);
            EAN128prefixes.Add("8110", 30 + 4);
            EAN128prefixes.Add("8200", 70 + 4);
            EAN128prefixes.Add("90", 30 + 2);
            EAN128prefixes.Add("91", 30 + 2);
            EAN128prefixes.Add("92", 30 + 2);
            EAN128prefixes.Add("93", 30 + 2);
            EAN128prefixes.Add("94", 30 + 2);
            EAN128prefixes.Add("95", 30 + 2);
            EAN128prefixes.Add("96", 30 + 2);
            EAN128prefixes.Add("97", 30 + 2);
            EAN128prefixes.Add("98", 30 + 2);
            EAN128prefixes.Add("99", 30 + 2);

            // lbList collects battery labels from StopAnimation and AddBattery so that tmrTO_Tick
            // can refresh them.
            lbList = new List<Label>();
            // Only off NT: reads the battery once now and then every 60 000 ms through tmrTO_Tick.
            if (!Environment.OSVersion.ToString().Contains("NT")) {
                battery = (int)GetBatteryLifePercent();
                tmrTO = new System.Windows.Forms.Timer();
                tmrTO.Interval = 1000 * 60;
                tmrTO.Tick += tmrTO_Tick;
                tmrTO.Enabled = true;
            }
        }

        /// <summary>
        /// In the default unchecked context the cast keeps only the low 32 bits of the tick count.
        /// The result can therefore be negative, and two calls within the same clock tick return
        /// the same number.
        /// </summary>
        public int getXMLno() {
            return (int)DateTime.Now.Ticks;
        }



        /// <summary>
        /// Static and shared by all instances. The constructor replaces it, and loadConf empties it
        /// when onlyUsed128 is set.
        /// </summary>
        internal static Dictionary<string, int> EAN128prefixes = new Dictionary<string, int>();

        /// <summary>
        /// Plays the sound chosen by chybaSound. If chybaBlik is on and a form is given, it also
        /// starts flashing that form's background with color. Calling again while a flash is
        /// running restarts the count of 24 and switches to the new form and color.
        /// </summary>
        public void notifyChyba(Form back, Color color) {

            switch (chybaSound) {
                case 0:
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
                case 1:
                    System.Media.SystemSounds.Asterisk.Play();
                    break;
                case 2:
                    System.Media.SystemSounds.Beep.Play();
                    break;
                case 3:
                    System.Media.SystemSounds.Hand.Play();
                    break;
                case 4:
                    System.Media.SystemSounds.Question.Play();
                    break;
                default:
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
            }

            if (chybaBlik && back != null) {
                notifyForm = back;
                notifyColor = color;
                // 24 ticks at 200 ms: ticks with an even count show color, and ticks with an odd
                // count show LightSteelBlue.
                blikCount = 24;
                tmrNotify.Enabled = true;
            }
        }

        /// <summary>
        /// Alternates the background once per tick. The last tick runs at count 1, an odd value, so
        /// the form is left LightSteelBlue rather than its earlier color when the timer stops.
        /// Exceptions during a tick are swallowed.
        /// </summary>
        void tmrNotify_Tick(object sender, EventArgs e) {
            try {
                if (blikCount % 2 == 0) {
                    notifyForm.BackColor = notifyColor;
                } else {
                    notifyForm.BackColor = Color.LightSteelBlue;
                }
                blikCount--;
                if (blikCount == 0) {
                    tmrNotify.Enabled = false;
                }
            } catch {

            }
        }

        /// <summary>
        /// Encodes offRoundSmer and offRoundHal as one token: a direction word plus "2" plus a step
        /// word. For example, offRoundSmer 2 with offRoundHal 1 gives "up2half", and offRoundSmer 0
        /// gives "none" whatever the step is. A direction outside 0 to 3 yields just the step word,
        /// and a step outside 0 to 2 yields just the direction part.
        /// </summary>
        internal string getRoundingXML() {
            if (offRoundSmer == 0) {
                return "none";
            }
            string output = "";
            if (offRoundSmer == 1) {
                output = "math2";
            } else if (offRoundSmer == 2) {
                output = "up2";
            } else if (offRoundSmer == 3) {
                output = "down2";
            }
            if (offRoundHal == 0) {
                output += "one";
            } else if (offRoundHal == 1) {
                output += "half";
            } else if (offRoundHal == 2) {
                output += "tenth";
            }
            return output;
        }
        /// <summary>
        /// Inverse of getRoundingXML for the direction. It reads only the prefix, so "down2tenth"
        /// gives 3, and unrecognized text falls back to 1 (mathematical). A null argument throws.
        /// </summary>
        internal int getRoundingSmer(string xml) {
            if (xml == "none") return 0;
            if (xml.StartsWith("math")) return 1;
            if (xml.StartsWith("up")) return 2;
            if (xml.StartsWith("down")) return 3;
            return 1;
        }
        /// <summary>
        /// Inverse of getRoundingXML for the step. It reads only the suffix, so "math2half" gives
        /// 1, while "none" and unrecognized text both give 0.
        /// </summary>
        internal int getRoundingHal(string xml) {
            if (xml == "none") return 0;
            if (xml.EndsWith("one")) return 0;
            if (xml.EndsWith("half")) return 1;
            if (xml.EndsWith("tenth")) return 2;
            return 0;
        }


        /// <summary>
        /// Serializes this object twice: to phm_conf.xml in the current directory and to a .conf
        /// file named after the executable. Each write is tried on its own, and the error dialog
        /// appears only when both fail, so one successful copy is enough.
        /// </summary>
        public void saveConf() {
            try {
                int error = 0;
                XmlSerializer ser = new XmlSerializer(this.GetType());
                FileStream fs;
                try {
                    fs = new FileStream("phm_conf.xml", FileMode.Create);
                    ser.Serialize(fs, this);
                    fs.Close();
                } catch {
                    error++;
                }
                try {
                    string path = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace(".exe", ".conf").Replace(".EXE", ".conf").Replace("file://", "").Replace("/", "\\");
                    fs = new FileStream(path, FileMode.Create);
                    ser.Serialize(fs, this);
                    fs.Close();
                } catch {
                    error++;
                }


                // error counts failed writes; only the value 2, meaning both writes failed,
                // reaches the dialog.
                if (error > 1) {
                    throw new System.Exception();
                }
            } catch (System.Exception) {
                FrmDialog fd = new FrmDialog(this, "Chyba ukládání nastavení", "Nepodařilo se uložit nastavení aplikace, které je uloženo přímo v terminálu. Příčinou může být například vícekrát spuštěná aplikace LorsaTor.", 2);
                fd.ShowDialog();
                fd.Dispose();
            }
        }

        /// <summary>
        /// Downloads either the full application (DLL empty) or one named component (DLL set). For
        /// a full update the user confirms first, and declining opens FrmUserSett and returns. On
        /// success, the new executable, an optional zp_sdk.dll and updTool.exe are written beside
        /// the running executable. updTool.exe is then started and this process kills itself, so
        /// nothing after Process.Start runs.
        /// </summary>
        internal void performUpdate(phCommSync pc, string versionS, string DLL) {
            FrmDialog fd = null;
            if (DLL == "") {
                fd = new FrmDialog(this, "Aktualizace systému", "Nyní bude provedena povinná aktualizace systému na verzi " + versionS + ".", 1);
                if (fd.ShowDialog() == DialogResult.No) {
                    fd.Dispose();
                    FrmUserSett f = new FrmUserSett(this, pc, false);
                    f.ShowDialog();
                    f.Dispose();
                    return;
                } else {
                    fd = new FrmDialog(this, "Aktualizace systému", "Probíhá aktualizace software, vyčkejte, po provedení se aplikace restartuje. Případné dotazy na zabezpečení potvrďte Ano/Yes.", 0);
                    fd.Show();
                }
            } else {
                fd = new FrmDialog(this, "Stažení komponent", "Probíhá stažení povinné komponenty aplikace " + DLL, 0);
                fd.Show();
            }
            // Lets the non-modal progress dialog paint before the blocking network request.
            Application.DoEvents();
            if (DLL == "") {

                    Dictionary<string, string> param = new Dictionary<string, string>();

                    bool veA4 = false;
                    // Removes dots and "BETA" from versionS and reads what is left as one number.
                    // For example, "2.8.6" gives 286, which is below 287, so the FILE task and
                    // getResponseXML are used, while "2.8.7" gives 287 and selects FILE4 with
                    // getResponseXML4. A version containing other letters makes int.Parse throw.
                    if (int.Parse(versionS.Replace(".", "").Replace("BETA","")) < 287) {

                        veA4 = true;
                    }
                    if (veA4) {
                        param.Add("TASK", "FILE");
                    } else {
                        param.Add("TASK", "FILE4");
                    }
                    XmlDocument xd;
                    if (veA4) {
                        xd = pc.getResponseXML(pc.convertToXml("REQUEST", param), false);
                    } else {
                        xd = pc.getResponseXML4(pc.convertToXml("REQUEST", param), false, null);
                    }
                    // A missing response or a missing FILE element closes the progress dialog and
                    // stops before any file is written.
                    if (xd == null || xd.GetElementsByTagName("FILE").Count < 1) {
                        fd.Close();
                        MessageBox.Show("Není spojení se serverem");
                        return;
                    }
                    XmlNodeList xnl = xd.GetElementsByTagName("FILE");
                    XmlNode xn = xnl[0];
                    string update = getValue(xn, "UPDATE");
                    string tool = getValue(xn, "TOOL");
                    string xt = getValue(xn, "XT");
                    // The replacement executable is saved as the current path plus ".new", which
                    // leaves the running file untouched.
                    string path = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\") + ".new";
                    FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                    // Each payload string is written through code page 437, a single-byte
                    // encoding, so every character becomes one byte in the file.
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding(437));
                    sw.Write(update);
                    sw.Close();
                    fs.Close();

                    // zp_sdk.dll is written only when the XT attribute is non-empty.
                    if (xt != "") {
                        // The target path is the executable's path with the executable file name
                        // replaced by zp_sdk.dll; the name match is case-sensitive.
                        path = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", "zp_sdk.dll");

                        fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                        sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding(437));
                        sw.Write(xt);
                        sw.Close();
                        fs.Close();
                    }


                    path = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", "updTool.exe");
                    fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                    sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding(437));
                    sw.Write(tool);
                    sw.Close();
                    fs.Close();
                    // The update tool is started before this process is killed, because Kill ends
                    // the process immediately.
                    Process.Start(path, "");
                    Process.GetCurrentProcess().Kill();
            } else {
                // Component branch: sends DLL4 with the requested FILENAME and writes FILECONTENT
                // next to the executable. It uses only the file-name part of DLL, so any directory
                // part is dropped.
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("TASK", "DLL4");
                param.Add("FILENAME", DLL);
                XmlDocument xd = pc.getResponseXML4(pc.convertToXml("REQUEST", param), false, null);
                XmlNodeList xnl = xd.GetElementsByTagName("DLL");
                XmlNode xn = xnl[0];
                string file = getValue(xn, "FILECONTENT");
                string path = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", Path.GetFileName(DLL));
                FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding(437));
                sw.Write(file);
                sw.Close();
                fs.Close();
                // Only the progress dialog is closed here; the application keeps running with the
                // new file on disk.
                fd.Close();
            }
        }


        /// <summary>
        /// Provede kontrolu aktualizace samotnou aplikace. Pokud je vráceno false, je potřeba aplikaci ukončit, spustí se updTool.exe a znovu se připojí.
        /// </summary>
        internal bool performUpdate(phCommSync pc, bool onDemand,bool force) {
            // Returns true only when the server version equals version and force is false. Every
            // other path returns false: no connection, no VERSION element, or an update. On the
            // update path the process is killed in both the Yes and the No branch.
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("TASK", "VERSION");
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", param), false);
            if (xd == null) {
                // Connection errors are shown to the user only for an on-demand check; automatic
                // checks fail silently.
                if (onDemand) {
                    MessageBox.Show("Není spojení se serverem");
                }
                return false;
            }
            XmlNodeList xnl = xd.GetElementsByTagName("VERSION");
            if (xnl.Count < 1) {
                if (onDemand) {
                    MessageBox.Show("Není spojení se serverem");
                }
                return false;
            }
            XmlNode xn = xnl[0];
            string verzeS = getValue(xn, "VERSION");
            if (verzeS != version || force) {
                if (MessageBox.Show("Na serveru je k dispozici aktualizace na verzi " + verzeS + ", kterou je potřeba provést pro správné fungování systému. Pro dokončení aktualizace bude aplikace restartována.", "Automatické aktualizace", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                    param = new Dictionary<string, string>();
                    param.Add("TASK", "FILE");
                    xd = pc.getResponseXMLlong(pc.convertToXml("REQUEST", param), false);
                    if (xd == null) {
                        if (onDemand) {
                            MessageBox.Show("Není spojení se serverem");
                        }
                        return false;
                    }
                    xnl = xd.GetElementsByTagName("FILE");
                    if (xnl.Count < 1) {
                        if (onDemand) {
                            MessageBox.Show("Není spojení se serverem");
                        }
                        return false;
                    }
                    xn = xnl[0];
                    string update = getValue(xn, "UPDATE");
                    string tool = getValue(xn, "TOOL");
                    // Uses the same file layout as the other overload: the executable path plus
                    // ".new", then updTool.exe beside it, both written through code page 437.
                    string path = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\") + ".new";
                    FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding(437));
                    sw.Write(update);
                    sw.Close();
                    fs.Close();

                    path = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", "updTool.exe");
                    fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                    sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding(437));
                    sw.Write(tool);
                    sw.Close();
                    fs.Close();
                    Process.Start(path, "");
                    Process.GetCurrentProcess().Kill();
                } else {
                    // Declining the offered update ends the application.
                    Process.GetCurrentProcess().Kill();
                }
                return false;
            } else {
                if (onDemand) {
                    MessageBox.Show("Používáte aktuální verzi " + version);
                }
                return true;
            }
        }

        /// <summary>
        /// Formátuje zadané číslo, které může obsahovat dekadickou tečku či čárku a může mít jako první otinek hodnotu * (střed K3). Pokud je problém, vrací 0.
        /// </summary>
        internal string FormatNumber(string number) {
            // Only a leading '*' is kept as a prefix. The rest is parsed with the current culture
            // and printed again by double.ToString, so "*007" becomes "*7". If parsing fails the
            // result is "0" and the prefix is dropped.
            string prefix = "";
            if (number.StartsWith("*")) {
                prefix = number[0].ToString();
                number = number.Substring(1);
            }
            double d;
            string output;
            try {
                d = double.Parse(number);
                output = prefix + d.ToString();
            } catch {
                output = "0";
            }
            return output;
        }
        /// <summary>
        /// Zobrazí či skryje klávesnici pro systém WinCE
        /// </summary>
        internal void showKeyb() {
            // On NT the method returns without touching the input panel. Elsewhere each call flips
            // the panel between shown and hidden, and any exception is swallowed.
            if (Environment.OSVersion.ToString().Contains("NT")) {
                return;
            }
            try {
                if (ip == null) {
                    ip = new InputPanel();
                }
                ip.Enabled = !ip.Enabled;
            } catch {

            }
        }
        /// <summary>
        /// Najde atribut v xml. Pokud nenaleze, vrací NaN
        /// </summary>
        internal double getValueDouble(XmlNode xn, string attr) {
            // The dot is replaced by a comma before double.Parse, which uses the current culture,
            // so "12.5" parses as 12.5 where the decimal separator is a comma. A missing attribute
            // and a parse failure both give NaN, which callers must test with double.IsNaN because
            // NaN never equals itself.
            try {
                if (xn.Attributes[attr] != null) {
                    return double.Parse(xn.Attributes[attr].Value.Replace('.', ','));
                }
                return double.NaN;
            } catch {
                return double.NaN;
            }
        }

        /// <summary>
        /// Najde atribut v xml. Pokud nenaleze, vrací -1
        /// </summary>
        public long getValueLong(XmlNode xn, string name) {
            // A missing attribute throws inside the try and also yields -1, so a failure cannot be
            // told apart from a stored -1. Unlike the other getters, this one does no dot-to-comma
            // replacement.
            try {
                return long.Parse(xn.Attributes[name].Value);
            } catch {
                return -1;
            }
        }

        /// <summary>
        /// A missing attribute and unparseable text both fall back to today's date at midnight. The
        /// text is parsed with the current culture's rules.
        /// </summary>
        internal DateTime getValueDate(XmlNode xn, string attr) {
            try {
                if (xn.Attributes[attr] != null) {
                    return DateTime.Parse(xn.Attributes[attr].Value);
                }
                return DateTime.Today;
            } catch {
                return DateTime.Today;
            }
        }

        /// <summary>
        /// With dec of 0 or more, rounds to that many decimals. A negative dec rounds to tens,
        /// hundreds and so on: myRound(1250, -2) divides to 12.5, rounds that to 13 and multiplies
        /// back to 1300.
        /// </summary>
        public static double myRound(double num, int dec) {
            if (dec >= 0)
                return RoundAwayFromZero(num, dec);

            return RoundAwayFromZero(num / Math.Pow(10, -dec), 0) * Math.Pow(10, -dec);
        }

        public static double myRound(double num) {
            return myRound(num, 0);
        }

        /// <summary>
        /// Scales the value so that the first dropped digit becomes the last whole digit, reads
        /// that digit and rounds up when it is 5 or more. For 1.25 with digits 1: 1.25 * 100 = 125,
        /// so lastDigit is 5. Then floor(12.5) = 12, adding 1 gives 13, and dividing by 10 gives
        /// 1.3.
        /// </summary>
        public static double RoundAwayFromZero(double startValue, int digits) {
            startValue *= Math.Pow(10, digits + 1);
            int lastDigit = (int)(Math.Floor(startValue) - Math.Floor(startValue / 10) * 10);
            startValue = Math.Floor(startValue / 10);
            if (lastDigit >= 5)
                startValue += 1;
            startValue /= Math.Pow(10, digits);
            return startValue;
        }

        /// <summary>
        /// Builds a custom format with numDec decimal places. decComp true forces the places
        /// ("#,0.00" for 2), and false makes them optional ("#,0.##"). Separators come from the
        /// current culture. Zero is handled before formatting and returns "0," followed by the
        /// zeros, or just "0", always using a comma.
        /// </summary>
        internal string formatNumber(double number, bool decComp, int numDec) {
            string format = "";
            for (int i = 0; i < numDec; i++) {
                format += "0";
            }
            if (number == 0) {
                if (decComp) {
                    return "0," + format;
                } else {
                    return "0";
                }
            }
            if (!decComp) {
                format = format.Replace('0', '#');
            }
            string ret = String.Format("{0:#,0." + format + "}", number);
            return ret;
        }

        /// <summary>
        /// Rounds according to offRoundSmer (1 mathematical via myRound, 2 up, 3 down) to the step
        /// in offRoundHal (0 whole, 1 half, 2 tenth), then formats exactly like formatNumber. Half
        /// steps work by doubling: 12.3 becomes 24.6, which rounds to 25 (math or up) or 24 (down),
        /// and halving gives 12.5 or 12. An offRoundSmer of 0 or less skips rounding.
        /// </summary>
        internal string formatNumberRound(double number, bool decComp, int numDec) {
            if (offRoundSmer > 0) {
                if (offRoundHal == 0) {
                    if (offRoundSmer == 1) {
                        number = myRound(number, 0);
                    } else if (offRoundSmer == 2) {
                        number = Math.Ceiling(number);
                    } else if (offRoundSmer == 3) {
                        number = Math.Floor(number);
                    }
                } else if (offRoundHal == 1) {
                    if (offRoundSmer == 1) {
                        number = myRound(number * 2, 0) / 2;
                    } else if (offRoundSmer == 2) {
                        number = Math.Ceiling(number * 2) / 2;
                    } else if (offRoundSmer == 3) {
                        number = Math.Floor(number * 2) / 2;
                    }
                } else if (offRoundHal == 2) {
                    if (offRoundSmer == 1) {
                        number = myRound(number * 10, 0) / 10;
                    } else if (offRoundSmer == 2) {
                        number = Math.Ceiling(number * 10) / 10;
                    } else if (offRoundSmer == 3) {
                        number = Math.Floor(number * 10) / 10;
                    }
                }
            }
            string format = "";
            for (int i = 0; i < numDec; i++) {
                format += "0";
            }
            if (number == 0) {
                if (decComp) {
                    return "0," + format;
                } else {
                    return "0";
                }
            }
            if (!decComp) {
                format = format.Replace('0', '#');
            }
            string ret = String.Format("{0:#,0." + format + "}", number);
            return ret;
        }

        /// <summary>
        /// A missing or unparseable attribute is formatted as zero instead of failing, so the
        /// output never signals bad input.
        /// </summary>
        internal string getValueDoubleFormat(XmlNode xn, string attr, bool decComp, int numDec) {
            double val = 0;
            try {
                if (xn.Attributes[attr] != null) {
                    val = double.Parse(xn.Attributes[attr].Value.Replace('.', ','));
                }
            } catch {

            }
            return formatNumber(val, decComp, numDec);
        }

        /// <summary>
        /// Same as getValueDoubleFormat but negates the parsed value; a missing value still prints
        /// as zero.
        /// </summary>
        internal string getValueDoubleFormatNeg(XmlNode xn, string attr, bool decComp, int numDec) {
            double val = 0;
            try {
                if (xn.Attributes[attr] != null) {
                    val = -double.Parse(xn.Attributes[attr].Value.Replace('.', ','));
                }
            } catch {

            }
            return formatNumber(val, decComp, numDec);
        }

        /// <summary>
        /// Reads the attribute as a DateTime tick count, not as date text, and prints
        /// day.month.two-digit-year without leading zeros on day and month. A missing or
        /// non-numeric attribute gives an empty string.
        /// </summary>
        internal string getValueDateFormat(XmlNode xn, string attr) {
            DateTime dt = new DateTime();
            try {
                dt = new DateTime(Int64.Parse(xn.Attributes[attr].Value));
            } catch (Exception e) {
                return "";
            }
            return dt.ToString("d.M.yy");

        }

        /// <summary>
        /// The dot-to-comma replacement turns a decimal such as "1.5" into "1,5", which int.Parse
        /// rejects. Such input therefore yields -1, the same as a missing attribute.
        /// </summary>
        internal int getValueInt(XmlNode xn, string attr) {
            try {
                if (xn.Attributes[attr] != null) {
                    return int.Parse(xn.Attributes[attr].Value.Replace('.', ','));
                }
                return -1;
            } catch {
                return -1;
            }
        }

        /// <summary>
        /// True only for "true" in any letter case or for exactly "1"; a missing attribute or any
        /// other text gives false.
        /// </summary>
        internal bool getValueBool(XmlNode xn, string attr) {
            if (((xn.Attributes[attr] != null) && ((xn.Attributes[attr].Value.ToLower() == "true") || (xn.Attributes[attr].Value == "1")))) {
                return true;
            } else return false;
        }

        /// <summary>
        /// A missing attribute becomes an empty string, so callers cannot tell a missing attribute
        /// from an empty one.
        /// </summary>
        internal string getValue(XmlNode xn, string attr) {
            if (xn.Attributes[attr] != null) {
                return xn.Attributes[attr].Value;
            } else {
                return "";
            }
        }

        /// <summary>
        /// Zjistí, zda se daný klíč vyskytuje v seznamu oddělených čárkama
        /// </summary>
        public bool isIN(string key, string list) {
            // Items are compared exactly, without trimming, so key "2" is not found in "1, 2"
            // because the item there is " 2". An empty list splits into one empty item.
            string[] items = list.Split(',');
            foreach (string item in items) {
                if (key == item) return true;
            }
            return false;
        }
        /// <summary>
        /// Integer overload: compares key.ToString() with each item under the same exact-match
        /// rule.
        /// </summary>
        public bool isIN(int key, string list) {
            string[] items = list.Split(',');
            foreach (string item in items) {
                if (key.ToString() == item) return true;
            }
            return false;
        }


        /// <summary>
        /// Gzips the UTF-8 bytes of text and returns base64 of the following bytes: a 4-byte prefix
        /// holding the uncompressed byte count, in BitConverter's machine byte order, followed by
        /// the gzip data.
        /// </summary>
        public string Compress(string text) {
            byte[] buffer = Encoding.UTF8.GetBytes(text);
            var ms = new MemoryStream();
            // leaveOpen is true so that the memory stream survives when the GZipStream is
            // disposed. Disposing the GZipStream flushes the final compressed block, so the stream
            // must be read only after this using block ends.
            using (var zip = new GZipStream(ms, CompressionMode.Compress, true)) {
                zip.Write(buffer, 0, buffer.Length);
            }

            // Rewinds the stream before copying the compressed bytes out.
            ms.Position = 0;

            byte[] compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);
            byte[] gzBuffer = new byte[compressed.Length + 4];
            System.Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
            System.Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
            return Convert.ToBase64String(gzBuffer);
        }

     

        /// <summary>
        /// Načte konfigurační soubor ze serveru. Pokud není spojení nebo není ID terminálu znám, vrací false.
        /// </summary>
        internal bool loadConf(phCommSync pc,bool off) {
            //načtení typů plateb
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("PAYMETHODS"), false);
            // Payment methods are loaded first; if there is no response the method returns false
            // before touching any settings.
            if (xd == null) {
                return false;
            }
            XmlNodeList xnl = xd.GetElementsByTagName("PAYMETHOD");
            payMethods = new List<payMethod>();
            foreach (XmlNode xn in xnl) {
                // The list is replaced, not appended to, each time loadConf reaches this point.
                payMethods.Add(new payMethod(getValueInt(xn, "ID"), getValue(xn, "NAZEV"), getValueBool(xn, "PARAGON"), getValue(xn, "POZNAMKA")));
            }

            //načtení skladů
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("TASK", "SKLADY");
            // Only the first SKLAD returned for the DEFAULT request becomes selectedSklad, stored
            // as its ToString text. A response with no store at all counts as failure.
            param.Add("DEFAULT", "1");
            xd = pc.getResponseXML(pc.convertToXml("REQUEST", param), true);
            if (xd == null) {
                return false;
            }
            xnl = xd.GetElementsByTagName("SKLAD");
            if (xnl.Count == 0) {
                return false;
            }

            XmlNode xn2 = xnl[0];
            sklad sklad = new sklad(getValueInt(xn2, "ID"), getValue(xn2, "IDS"), getValue(xn2, "NAZEV"));
            selectedSklad = sklad.ToString();
            param.Clear();

            // With off set, loading stops after payment methods and the default store and reports
            // success.
            if (off) {
                return true;
            }
            //-- načtení nastavení

            bool offline = pc.offline;
            // Forces online mode for the SETTINGS request and restores the caller's flag right
            // afterwards, so the settings always come from the server.
            pc.offline = false;
            xd = pc.getResponseXML(pc.convertToXml("SETTINGS"), false);
            pc.offline = offline;
            if (xd == null) {
                pc.offline = offline;
                return false;
            }
            // The list indexer returns null when no SETTING element exists, and the null check
            // turns that into failure.
            xn2 = xd.GetElementsByTagName("SETTING")[0];
            if (xn2 == null) {
                pc.offline = offline;
                return false;
            }
            var t = this.GetType();
            // Each attribute name is looked up as a public field of this type. A bool becomes true
            // only for the exact text "True", an int goes through int.Parse, a double gets the
            // dot-to-comma replacement, and any other type is assigned as text. An unknown name
            // gives a null field and throws, as do bad number text and a string assigned to a
            // non-string field; the catch skips that attribute and keeps the old value. Internal
            // fields such as ratio or version are not found and so are never changed here.
            foreach (XmlAttribute xa in xn2.Attributes) {
                try {
                    var f = t.GetField(xa.Name);
                    if (f.FieldType == typeof(bool)) {
                        f.SetValue(this, xa.Value == "True");
                    } else if (f.FieldType == typeof(int)) {
                        f.SetValue(this, int.Parse(xa.Value));
                    } else if (f.FieldType == typeof(double)) {
                        f.SetValue(this, double.Parse(xa.Value.Replace('.', ',')));
                    } else {
                        f.SetValue(this, xa.Value);
                    }
                } catch {
                }
                // This check runs after every attribute, so skupina keeps a server value only if
                // prvniPolozkou is already true when each later attribute is processed.
                if (!prvniPolozkou) {
                    skupina = "";
                }

            }
            // With onlyUsed128 the static prefix table is emptied, which affects every instance.
            if (onlyUsed128) {
                EAN128prefixes.Clear();
            }
            // Keeps dph in step with the rates just loaded, then saves everything with saveConf,
            // which may show an error dialog.
            dph[0] = vat0;
            dph[1] = vat1;
            dph[2] = vat2;
            dph[3] = vat3;
            saveConf();

            try {
                // presnyCas must match yyyy-MM-dd-HH-mm-ss exactly. It is treated as local time
                // and applied to the device clock, and empty or malformed text is ignored by the
                // catch.
                DateTime dt = DateTime.ParseExact(presnyCas, "yyyy-MM-dd-HH-mm-ss", CultureInfo.InvariantCulture);
                NastavSystemovyCas(dt);
            } catch {

            }

            // pc.offline has already been restored, so a terminal working offline skips the login
            // query and succeeds.
            if (pc.offline) {
                return true;
            } else {
                // Asks the server which user is logged in. A response without a USER element still
                // counts as success and leaves selectedUser unchanged.
                param.Add("TASK", "LOGIN");
                param.Add("INFO", "1");

                xd = pc.getResponseXML(pc.convertToXml("REQUEST", param), false);
                if (xd == null) {
                    pc.offline = offline;
                    return false;
                }
                xnl = xd.GetElementsByTagName("USER");
                if (xnl.Count == 0) {
                    pc.offline = offline;
                    return true;
                }
                xn2 = xnl[0];
                selectedUser = getValue(xn2, "USERNAME");
                pc.offline = offline;
                return true;
            }
        }

        /// <summary>
        /// Expects "#RRGGBB" and reads characters 1 to 6 as three hex pairs: "#FF8000" gives 255,
        /// 128, 0. Shorter text or non-hex digits throw, and no alpha value is read.
        /// </summary>
        public Color getColor(string html) {
            int r = int.Parse(html.Substring(1, 2), NumberStyles.HexNumber);
            int g = int.Parse(html.Substring(3, 2), NumberStyles.HexNumber);
            int b = int.Parse(html.Substring(5, 2), NumberStyles.HexNumber);
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Converts the local time to UTC, which SetSystemTime takes, and copies year to second
        /// into SYSTEMTIME; milliseconds and day of week stay 0. A failing native call is ignored.
        /// </summary>
        void NastavSystemovyCas(DateTime dt) {
            dt = TimeZone.CurrentTimeZone.ToUniversalTime(dt);
            SYSTEMTIME stime = new SYSTEMTIME();
            stime.wYear = (short)dt.Year;
            stime.wMonth = (short)dt.Month;
            stime.wDay = (short)dt.Day;
            stime.wHour = (short)dt.Hour;
            stime.wMinute = (short)dt.Minute;
            stime.wSecond = (short)dt.Second;
            try {
                SetSystemTime(ref stime);
            } catch {

            }
        }

        /// <summary>
        /// Vrací -1 pokud parsing selže
        /// </summary>
        public int parseInt(string input) {
            // A successful parse of "-1" also returns -1, so that value alone cannot signal
            // failure.
            try {
                return int.Parse(input);
            } catch {
                return -1;
            }
        }

        /// <summary>
        /// Normalizes "true" in any case or "1" to "True", and everything else to "False", which is
        /// the exact text loadConf accepts for bool fields. A null input throws.
        /// </summary>
        public string getBool(string input) {
            if (input.ToLower() == "true" || input == "1") {
                return "True";
            } else {
                return "False";
            }
        }
        /// <summary>
        /// Same rule as getBool but returns a bool; a null input throws.
        /// </summary>
        public bool parseBool(string input) {
            if (input.ToLower() == "true" || input == "1") {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Parses with the dot turned into a comma under the current culture. Failure gives 0,
        /// which cannot be told apart from a real zero.
        /// </summary>
        public double parseDouble(string input) {
            try {
                return double.Parse(input.Replace('.',','));
            } catch {
                return 0;
            }
        }

        /// <summary>
        /// Flattens a 2D array row by row: every cell is followed by '^' and every row by '~', so
        /// {{"a","b"},{"c","d"}} becomes "a^b^~c^d^~". A null cell contributes only its '^', and
        /// cell text containing '^' or '~' is not escaped.
        /// </summary>
        public string Arr2Seq2D_CE_safe(string[,] data) {
            StringBuilder sb = new StringBuilder();
            for (int a = 0; a < data.GetLength(0); a++) {
                for (int b = 0; b < data.GetLength(1); b++) {
                    sb.Append(data[a, b] + '^');
                }
                sb.Append('~');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Chooses the printed caption and labels for a document type. dType 0 and 7 branch further
        /// on prodejType. For the priced sale captions, noPrices switches to a delivery-note
        /// caption. For issue slips (dType 2, 11, dType 0 with prodejType 3, dType 7 with
        /// prodejType 2), dodaciMistoVydejka or noPrices picks the delivery-note caption over the
        /// issue caption. A dType or prodejType not listed leaves every label empty, while
        /// typDokladu and typDanoveho are still filled.
        /// </summary>
        internal printHeader getHeader(int dType, int prodejType, bool noPrices) {
            string caption = "";
            string dodani = "";
            string vystaveni = "";
            string partner = "";
            string prijemce = "";
            string name = "";

            switch (dType) {
                case 0:
                    if (prodejType == 0) {
                        if (!noPrices) {
                            caption = "Prodejka č.";
                        } else {
                            caption = "DL k prodejce č.";
                        }
                        dodani = "";
                        vystaveni = "Datum vystavení / DUZP: ";
                        partner = "Odběratel:";
                        prijemce = "";
                        name = "Prodejka";
                    }
                    if (prodejType == 1) {
                        if (!noPrices) {
                            caption = "Faktura č.";
                        } else {
                            caption = "DL k faktuře č.";
                        }
                        dodani = "Datum splatnosti: ";
                        vystaveni = "Datum vystavení / DUZP: ";
                        partner = "Odběratel:";
                        prijemce = "Konečný příjemce:";
                        name = "Faktura";
                    }
                    if (prodejType == 2) {
                        if (!noPrices) {
                            caption = "Opravný daň. dokl. č.";
                        } else {
                            caption = "DL k ODD č.";
                        }
                        dodani = "Datum splatnosti: ";
                        vystaveni = "Datum vystavení / DUZP: ";
                        partner = "Odběratel:";
                        prijemce = "Konečný příjemce:";
                        name = "ODD";
                    }
                    if (prodejType == 3) {
                        // PruvodniSpotrebni adds the "2)" prefix to the delivery-note caption only
                        // here and under dType 2, not under dType 7 or 11.
                        if (dodaciMistoVydejka || noPrices) {
                            if (PruvodniSpotrebni) {
                                caption = "2) Dodací list č.";
                            } else {
                                caption = "Dodací list č.";
                            }
                        } else {
                            caption = "Výdejka č.";
                        }
                        dodani = "";
                        vystaveni = "Datum vystavení: ";
                        partner = "Odběratel:";
                        prijemce = "Konečný příjemce:";
                        name = "Výdejka";
                    }
                    break;
                case 1:
                    caption = "Příjemka č.";
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "Dodavatel:";
                    prijemce = "";
                    name = "Příjemka";
                    break;
                case 2:
                    if (dodaciMistoVydejka || noPrices) {
                        if (PruvodniSpotrebni) {
                            caption = "2) Dodací list č.";
                        } else {
                            caption = "Dodací list č.";
                        }
                    } else {
                        caption = "Výdejka č.";
                    }
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "Odběratel:";
                    prijemce = "Konečný příjemce:";
                    name = "Výdejka";
                    break;
                case 3:
                    caption = "Objednávka přijatá č.";
                    dodani = "Datum dodání: ";
                    vystaveni = "Datum vystavení: ";
                    partner = "Odběratel:";
                    prijemce = "Konečný příjemce:";
                    name = "Obj. přijatá";
                    break;
                case 4:
                    caption = "Výrobní list č.";
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "Odběratel:";
                    prijemce = "Konečný příjemce:";
                    name = "Výroba";
                    break;
                case 5:
                    caption = "Převodka č.";
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "Odběratel:";
                    prijemce = "Konečný příjemce:";
                    name = "Převodka";
                    break;
                case 6:
                    caption = "Objednávka vydaná č.";
                    dodani = "Datum dodání: ";
                    vystaveni = "Datum vystavení: ";
                    partner = "Dodavatel:";
                    prijemce = "Konečný příjemce:";
                    name = "Obj. vydaná";
                    break;
                case 7:
                    if (prodejType == 0) {
                        if (!noPrices) {
                            caption = "Prodejka č.";
                        } else {
                            caption = "DL k prodejce č.";
                        }
                        dodani = "";
                        vystaveni = "Datum vystavení / DUZP: ";
                        partner = "Odběratel:";
                        prijemce = "";
                        name = "Prodejka";
                    }
                    if (prodejType == 1) {
                        if (!noPrices) {
                            caption = "Faktura č.";
                        } else {
                            caption = "DL k faktuře č.";
                        }
                        dodani = "Datum splatnosti: ";
                        vystaveni = "Datum vystavení / DUZP: ";
                        partner = "Odběratel:";
                        prijemce = "Konečný příjemce:";
                        name = "Faktura";
                    }
                    if (prodejType == 2) {
                        if (dodaciMistoVydejka || noPrices) {
                            caption = "Dodací list č.";
                        } else {
                            caption = "Výdejka č.";
                        }
                        dodani = "";
                        vystaveni = "Datum vystavení: ";
                        partner = "Odběratel:";
                        prijemce = "Konečný příjemce:";
                        name = "Výdejka";
                    }
                    break;
                case 8:
                    caption = "Příjemka č.";
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "Dodavatel:";
                    prijemce = "";
                    name = "Příjemka";
                    break;
                case 11:
                    if (dodaciMistoVydejka || noPrices) {
                        caption = "Dodací list č.";
                    } else {
                        caption = "Výdejka č.";
                    }
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "Odběratel:";
                    prijemce = "Konečný příjemce:";
                    name = "Výdejka";
                    break;
                case 13:
                    caption = "Nabídka č.";
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "Odběratel:";
                    prijemce = "Konečný příjemce:";
                    name = "Nabídka";
                    break;
                case 14:
                    caption = "Inv. seznam č.";
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "";
                    prijemce = "";
                    name = "Inv. seznam";
                    break;
                case 16:
                    caption = "Převodka č.";
                    dodani = "";
                    vystaveni = "Datum vystavení: ";
                    partner = "";
                    prijemce = "";
                    name = "Převodka";
                    break;
                case 18:
                    caption = "Příjmový pokl. dokl.  č.";
                    dodani = "";
                    vystaveni = "Datum vystavení / platby: ";
                    partner = "Přijato od:";
                    prijemce = "";
                    name = "Pokladna";
                    break;
            }

            printHeader output = new printHeader();
            output.caption = caption;
            output.dodani = dodani;
            output.vystaveni = vystaveni;
            output.partner = partner;
            output.prijemce = prijemce;
            output.mobilniNazev = name;
            output.typDokladu = dType;
            output.typDanoveho = prodejType;

            return output;

        }

        /// <summary>
        /// Maps invoice type codes "1", "4" and "6" to names; any other code gives an empty string.
        /// </summary>
        internal string getFakturaTyp(string typ) {
            switch (typ) {
                case "1": return "Faktura";
                case "4": return "Zálohovka";
                case "6": return "Proforma";
            }
            return "";
        }

        /// <summary>
        /// Matches on the exact runtime type, so subclasses of these controls are left alone. The
        /// text controls and date pickers get a font scaled by ratio.Height when runOnPC or
        /// alterScale is set. Every listed type, including track bars, picture boxes and panels,
        /// gets its position and size scaled only with alterScale. With ratio.Height 1.5, a 9 pt
        /// font becomes 13.5 pt. Any exception is swallowed.
        /// </summary>
        private void resizeItem(object item) {
            try {
                if (item.GetType() == typeof(System.Windows.Forms.Label)) {
                    if (runOnPC || alterScale) {
                        ((System.Windows.Forms.Label)item).Font = new Font(((System.Windows.Forms.Label)item).Font.Name, ((System.Windows.Forms.Label)item).Font.Size * ratio.Height, ((System.Windows.Forms.Label)item).Font.Style);
                    }
                    if (alterScale) {
                        ((System.Windows.Forms.Label)item).Location = new Point((int)(((System.Windows.Forms.Label)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.Label)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.Label)item).Size = new Size((int)(((System.Windows.Forms.Label)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.Label)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.TrackBar)) {
                    if (alterScale) {
                        ((System.Windows.Forms.TrackBar)item).Location = new Point((int)(((System.Windows.Forms.TrackBar)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.TrackBar)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.TrackBar)item).Size = new Size((int)(((System.Windows.Forms.TrackBar)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.TrackBar)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.PictureBox)) {
                    if (alterScale) {
                        ((System.Windows.Forms.PictureBox)item).Location = new Point((int)(((System.Windows.Forms.PictureBox)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.PictureBox)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.PictureBox)item).Size = new Size((int)(((System.Windows.Forms.PictureBox)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.PictureBox)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.LinkLabel)) {
                    if (runOnPC || alterScale) {
                        ((System.Windows.Forms.LinkLabel)item).Font = new Font(((System.Windows.Forms.LinkLabel)item).Font.Name, ((System.Windows.Forms.LinkLabel)item).Font.Size * ratio.Height, ((System.Windows.Forms.LinkLabel)item).Font.Style);
                    }
                    if (alterScale) {
                        ((System.Windows.Forms.LinkLabel)item).Location = new Point((int)(((System.Windows.Forms.LinkLabel)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.LinkLabel)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.LinkLabel)item).Size = new Size((int)(((System.Windows.Forms.LinkLabel)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.LinkLabel)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.Button)) {
                    if (runOnPC || alterScale) {
                        ((System.Windows.Forms.Button)item).Font = new Font(((System.Windows.Forms.Button)item).Font.Name, ((System.Windows.Forms.Button)item).Font.Size * ratio.Height, ((System.Windows.Forms.Button)item).Font.Style);
                    }
                    if (alterScale) {
                        ((System.Windows.Forms.Button)item).Location = new Point((int)(((System.Windows.Forms.Button)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.Button)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.Button)item).Size = new Size((int)(((System.Windows.Forms.Button)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.Button)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.CheckBox)) {
                    if (runOnPC || alterScale) {
                        ((System.Windows.Forms.CheckBox)item).Font = new Font(((System.Windows.Forms.CheckBox)item).Font.Name, ((System.Windows.Forms.CheckBox)item).Font.Size * ratio.Height, ((System.Windows.Forms.CheckBox)item).Font.Style);
                    }
                    if (alterScale) {
                        ((System.Windows.Forms.CheckBox)item).Location = new Point((int)(((System.Windows.Forms.CheckBox)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.CheckBox)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.CheckBox)item).Size = new Size((int)(((System.Windows.Forms.CheckBox)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.CheckBox)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.TextBox)) {
                    if (runOnPC || alterScale) {
                        ((System.Windows.Forms.TextBox)item).Font = new Font(((System.Windows.Forms.TextBox)item).Font.Name, ((System.Windows.Forms.TextBox)item).Font.Size * ratio.Height, ((System.Windows.Forms.TextBox)item).Font.Style);
                    }
                    if (alterScale) {
                        ((System.Windows.Forms.TextBox)item).Location = new Point((int)(((System.Windows.Forms.TextBox)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.TextBox)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.TextBox)item).Size = new Size((int)(((System.Windows.Forms.TextBox)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.TextBox)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.ComboBox)) {
                    if (runOnPC || alterScale) {
                        ((System.Windows.Forms.ComboBox)item).Font = new Font(((System.Windows.Forms.ComboBox)item).Font.Name, ((System.Windows.Forms.ComboBox)item).Font.Size * ratio.Height, ((System.Windows.Forms.ComboBox)item).Font.Style);
                    }
                    if (alterScale) {
                        ((System.Windows.Forms.ComboBox)item).Location = new Point((int)(((System.Windows.Forms.ComboBox)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.ComboBox)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.ComboBox)item).Size = new Size((int)(((System.Windows.Forms.ComboBox)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.ComboBox)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.RadioButton)) {
                    if (runOnPC || alterScale) {
                        ((System.Windows.Forms.RadioButton)item).Font = new Font(((System.Windows.Forms.RadioButton)item).Font.Name, ((System.Windows.Forms.RadioButton)item).Font.Size * ratio.Height, ((System.Windows.Forms.RadioButton)item).Font.Style);
                    }
                    if (alterScale) {
                        ((System.Windows.Forms.RadioButton)item).Location = new Point((int)(((System.Windows.Forms.RadioButton)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.RadioButton)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.RadioButton)item).Size = new Size((int)(((System.Windows.Forms.RadioButton)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.RadioButton)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.DateTimePicker)) {
                    if (runOnPC || alterScale) {
                        ((System.Windows.Forms.DateTimePicker)item).Font = new Font(((System.Windows.Forms.DateTimePicker)item).Font.Name, ((System.Windows.Forms.DateTimePicker)item).Font.Size * ratio.Height, ((System.Windows.Forms.DateTimePicker)item).Font.Style);
                    }
                    if (alterScale) {
                        ((System.Windows.Forms.DateTimePicker)item).Location = new Point((int)(((System.Windows.Forms.DateTimePicker)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.DateTimePicker)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.DateTimePicker)item).Size = new Size((int)(((System.Windows.Forms.DateTimePicker)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.DateTimePicker)item).Size.Height * ratio.Height));
                    }
                } else if (item.GetType() == typeof(System.Windows.Forms.Panel)) {
                    if (alterScale) {
                        ((System.Windows.Forms.Panel)item).Location = new Point((int)(((System.Windows.Forms.Panel)item).Location.X * ratio.Width), (int)(((System.Windows.Forms.Panel)item).Location.Y * ratio.Height));
                        ((System.Windows.Forms.Panel)item).Size = new Size((int)(((System.Windows.Forms.Panel)item).Size.Width * ratio.Width), (int)(((System.Windows.Forms.Panel)item).Size.Height * ratio.Height));
                    }
                    // Recurses into the panel's children even when alterScale is off, so their
                    // fonts are still scaled under runOnPC.
                    resizeFonts((System.Windows.Forms.Panel)item);
                }
            } catch {
            }
        }
        /// <summary>
        /// Panel children are processed without the ratio.Width and resFonts checks that the Form
        /// overload makes.
        /// </summary>
        private void resizeFonts(System.Windows.Forms.Panel pnl) {
            if (isSpecResolution) {
                return;
            }
            foreach (var c in pnl.Controls) {
                resizeItem(c);
            }
        }

        /// <summary>
        /// Entry point for a form. It returns at once for a special resolution or a width ratio of
        /// exactly 1. Without alterScale, the form's own Scale handles geometry and resizeItem
        /// later only adjusts fonts; with alterScale, this code scales the geometry itself. On NT
        /// the form is first placed at corner and set to Normal, and the scaled position is
        /// computed from that location.
        /// </summary>
        internal void resizeFonts(System.Windows.Forms.Form frm) {
            if (isSpecResolution) {
                return;
            }
            if (ratio.Width == 1) {
                return;
            }
            if (!alterScale) {
                frm.Scale(ratio);
            }
            if (Environment.OSVersion.ToString().Contains("NT")) {
                frm.Location = corner;
                frm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            if (runOnPC || alterScale) {
                frm.Location = new Point((int)(frm.Location.X * ratio.Width), (int)(frm.Location.Y * ratio.Height));
                // On a PC only the position is scaled; the size is left as it is.
                if (!runOnPC) {
                    frm.Size = new Size((int)(frm.Size.Width * ratio.Width), (int)(frm.Size.Height * ratio.Height));
                }
            }

            // With resFonts false the method stops after the form-level changes and leaves the
            // controls untouched.
            if (!resFonts) {
                return;
            }
            foreach (var c in frm.Controls) {
                resizeItem(c);
            }
        }

        /// <summary>
        /// Adds a battery label near the top right and, on devices, turns off window animation for
        /// the form. On NT the label shows "PC" in blue and is not tracked. Elsewhere it shows the
        /// percentage and joins lbList for periodic refreshes. On devices a form named FrmMain does
        /// not get the label added, though the label is still tracked.
        /// </summary>
        internal void StopAnimation(Form form) {
            Label lb = new Label();
            lb.Bounds = new Rectangle(210, 0, 30, 20);
            lb.TextAlign = ContentAlignment.TopCenter;
            if (form.Name != "FrmMain") {
                form.Controls.Add(lb);
            }

            lb.Font = new Font("Tahoma", 11 * fontRatio, FontStyle.Bold);

            if (isSpecResolution) {
                lb.Scale(ratio);
            }

            if (Environment.OSVersion.ToString().Contains("NT")) {
                lb.Text = "PC";
                lb.BackColor = System.Drawing.Color.Blue;
                lb.TextAlign = ContentAlignment.TopCenter;
                lb.Font = new Font("Tahoma", 11, FontStyle.Bold);
                form.Controls.Add(lb);
                return;
            } else {
                // Reads the extended style, ORs in WS_EX_NOANIMATION and writes it back, so the
                // other style bits are kept.
                var exStyle = GetWindowLong(form.Handle, GWL_EX_STYLE);
                exStyle |= WS_EX_NOANIMATION;
                SetWindowLong(form.Handle, GWL_EX_STYLE, exStyle);

                lb.Text = battery.ToString();
                // Color thresholds: above 50 is green, 21 to 50 is orange, 20 or less is red. The
                // same rule appears in AddBattery and tmrTO_Tick.
                if (battery > 50) {
                    lb.BackColor = System.Drawing.Color.Green;
                } else if (battery > 20) {
                    lb.BackColor = System.Drawing.Color.Orange;
                } else {
                    lb.BackColor = System.Drawing.Color.Red;
                }

                lbList.Add(lb);
            }
        }

        /// <summary>
        /// Panel version of StopAnimation's label logic, without the window-style change; every
        /// panel gets the label.
        /// </summary>
        internal void AddBattery(Panel pnl) {
            Label lb = new Label();
            lb.Bounds = new Rectangle(210, 0, 30, 20);
            lb.TextAlign = ContentAlignment.TopCenter;
            pnl.Controls.Add(lb);

            lb.Font = new Font("Tahoma", 11 * fontRatio, FontStyle.Bold);

            if (isSpecResolution) {
                lb.Scale(ratio);
            }
            if (Environment.OSVersion.ToString().Contains("NT")) {
                lb.Text = "PC";
                lb.BackColor = System.Drawing.Color.Blue;
                lb.TextAlign = ContentAlignment.TopCenter;
                lb.Font = new Font("Tahoma", 11, FontStyle.Bold);
                pnl.Controls.Add(lb);
                return;
            } else {
                lb.Text = battery.ToString();
                if (battery > 50) {
                    lb.BackColor = System.Drawing.Color.Green;
                } else if (battery > 20) {
                    lb.BackColor = System.Drawing.Color.Orange;
                } else {
                    lb.BackColor = System.Drawing.Color.Red;
                }

                lbList.Add(lb);
            }
        }

        /// <summary>
        /// Runs every minute on devices: reads the battery once and repaints every tracked label. A
        /// failure on one label is skipped so the other labels still update. Nothing in this class
        /// removes labels from lbList.
        /// </summary>
        void tmrTO_Tick(object sender, EventArgs e) {
            battery = (int)GetBatteryLifePercent();

            foreach (Label lb in lbList) {
                try {
                    lb.Text = battery.ToString();
                    if (battery > 50) {
                        lb.BackColor = System.Drawing.Color.Green;
                    } else if (battery > 20) {
                        lb.BackColor = System.Drawing.Color.Orange;
                    } else {
                        lb.BackColor = System.Drawing.Color.Red;
                    }
                } catch {

                }
            }
        }

        /// <summary>
        /// Last battery percentage read; it stays 0 on NT, where no reading happens.
        /// </summary>
        internal int battery;

        /// <summary>
        /// Makes up to three native calls. A failed call returns 0 at once and a valid percentage
        /// is returned. A reading of 255 counts as unknown and is retried; three unknown readings
        /// give 0, so a result of 0 can mean either an empty battery or no reading.
        /// </summary>
        public static uint GetBatteryLifePercent() {
            SYSTEM_POWER_STATUS_EX pwrStatus = new SYSTEM_POWER_STATUS_EX();
            int retryCount = 0;


            do {

                if (GetSystemPowerStatusEx(pwrStatus, true) == 1) {

                    if (pwrStatus.BatteryLifePercent != 255) {

                        return pwrStatus.BatteryLifePercent;

                    }
                } else {
                    return 0;
                }

                retryCount++;

            }
            while (pwrStatus.BatteryLifePercent == 255 && retryCount < 3);

            return 0;
        }

        internal List<Label> lbList;

        /// <summary>
        /// When true, both resizeFonts overloads skip all scaling, and battery labels are scaled
        /// with lb.Scale(ratio) instead.
        /// </summary>
        internal bool isSpecResolution;

        public bool checkerZaznam;

        /// <summary>
        /// Odstraňuje diakritiku z textu
        /// </summary>
        public static string RemoveDiacritics2(string myText) {
            // Trailing spaces are trimmed first; leading spaces stay.
            myText = myText.TrimEnd(' ');
            // The two strings are parallel: the character at index i in diacritics is replaced by
            // the character at the same index in nonDiacritics, so both must keep equal length and
            // order. Characters not listed pass through unchanged, so "Žluťoučký " becomes
            // "Zlutoucky".
            const string diacritics = "áäčďéěíĺľňóôőöŕšťúůűüýřžÁÄČĎÉĚÍĹĽŇÓÔŐÖŔŠŤÚŮŰÜÝŘŽ";
            const string nonDiacritics = "aacdeeillnoooorstuuuuyrzAACDEEILLNOOOORSTUUUUYRZ";

            var normalizedString = myText;
            var stringBuilder = new StringBuilder();

            for (short i = 0; i < normalizedString.Length; i++) {
                int indexOfDiacritics = diacritics.IndexOf(normalizedString[i]);
                if (indexOfDiacritics != -1) {
                    stringBuilder.Append(nonDiacritics[indexOfDiacritics]);
                } else {
                    stringBuilder.Append(normalizedString[i]);
                }
            }
            return stringBuilder.ToString();
        }

        internal Timer tmrNotify;

        /// <summary>
        /// False for null, empty or whitespace-only text; true otherwise.
        /// </summary>
        public bool valS(string inp) {

            if (inp == null) {
                return false;
            }

            if (inp.Trim() == "") {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Null on NT, where the constructor never creates it.
        /// </summary>
        private System.Windows.Forms.Timer tmrTO;
        /// <summary>
        /// Form and color captured by notifyChyba for the flash timer; only the values from the
        /// latest call are kept.
        /// </summary>
        internal Form notifyForm;
        internal System.Drawing.Color notifyColor;

    }

}
