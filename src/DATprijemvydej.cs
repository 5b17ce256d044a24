using System;
using System.Collections.Generic;

namespace WelviVio
{
    /// <summary>
    /// Doklad porizovany offline: hlavicka a polozky, ktere saveDP zapise do tabulek D a Dpol.
    /// </summary>
    public class DATprijemvydej
    {
        private Configuration conf;
        private ODBCinterface oiStatic;
        /// <summary>
        /// "sdružovat": an added line joins an equal line (DATitem.Equals) already on the document.
        /// </summary>
        private bool group;

        public int cislo;
        public int dokladType;
        public int prodejType;
        public int customer = -1;
        public int dodaciID = -1;
        public int zakazka = -1;
        public int targetStore = -1;
        public int srcStore = -1;
        public int dokladID = -1;
        public int paymentMethod = -1;
        public int srcCentre = -1;
        public int activity = -1;
        public bool print;
        public bool userText;
        public bool noVAT;
        public string foreign = "";
        public string forceCisRada = "";
        public string ucet = "";
        public string text = "";
        public string poznamka = "";
        public string intPoznamka = "";
        public string numberOrder = "";
        public string cenyID = "";
        public double ratio = 1;
        /// <summary>
        /// Document discount in percent, kept on the document as discount lines (updateDiscounts).
        /// </summary>
        public double slevaDoklad;
        /// <summary>
        /// Line discount in percent for every line, joined with each line's own discount by
        /// DATitem.getTotalDiscount; slevaPolozkyZlevnene applies it to discounted lines too, and
        /// slevaPolozkyForma is the payment method's discount on top.
        /// </summary>
        public double slevaPolozky;
        public bool slevaPolozkyZlevnene;
        public double slevaPolozkyForma;
        /// <summary>
        /// Paid amount of a cash receipt (type 18), which has no lines.
        /// </summary>
        public double amount;
        public DateTime date;
        public DateTime dateDue;
        public List<DATitem> items = new List<DATitem>();

        /// <summary>
        /// Cash receipt (type 18) paying invoice dokladId; the partner is the invoice's.
        /// </summary>
        public DATprijemvydej(Configuration conf, ODBCinterface oiStatic, int dokladId, string poznamka, DateTime date, string foreign, double amount, string rada, bool print)
        {
            this.conf = conf;
            this.oiStatic = oiStatic;
            this.cislo = conf.getXMLno();
            this.dokladType = 18;
            this.dokladID = dokladId;
            this.poznamka = poznamka;
            this.date = date;
            this.foreign = foreign;
            this.amount = amount;
            this.forceCisRada = rada;
            this.print = print;
            string[,] fa = oiStatic.execSQL("SELECT RefAD FROM FA WHERE ID=@p0", dokladId);
            if (fa.GetLength(0) > 0 && fa[0, 0] != "") customer = conf.parseInt(fa[0, 0]);
        }

        public DATprijemvydej(ODBCinterface oiStatic, int customer, string dic, int dodaciID, int dokladID, int dokladType, int srcCentre, int activity, bool userText, string text, Configuration conf, int zakazka, int cislo, bool group, int srcStore, int targetStore, bool overLimit, string table, DateTime date, bool rozpad, string foreign, double ratio, bool noVAT, string numberOrder)
        {
            this.conf = conf;
            this.oiStatic = oiStatic;
            this.customer = customer;
            this.dodaciID = dodaciID;
            this.dokladID = dokladID;
            this.dokladType = dokladType;
            this.srcCentre = srcCentre;
            this.activity = activity;
            this.userText = userText;
            this.text = text;
            this.zakazka = zakazka;
            this.cislo = cislo;
            this.group = group;
            this.srcStore = srcStore;
            this.targetStore = targetStore;
            this.date = date;
            this.foreign = foreign;
            // Without a foreign currency the rate is 1.
            this.ratio = foreign == "" ? 1 : ratio;
            this.noVAT = noVAT;
            this.numberOrder = numberOrder;
            // The partner's price list, read by getPriceFromKompletForCustomer.
            if (customer > -1)
            {
                string[,] ad = oiStatic.execSQL("SELECT CenyIDS FROM AD WHERE ID=@p0", customer);
                if (ad.GetLength(0) > 0) cenyID = ad[0, 0];
            }
        }

        /// <summary>
        /// Adds a line. On a grouping document an equal article line only raises the quantity of
        /// the line already there (and takes over its packages), unless newLine is set. Text lines
        /// (id -1) always stay apart.
        /// </summary>
        public void addItem(DATitem item, bool newLine)
        {
            DATitem same = null;
            if (group && !newLine && item.id != -1)
                same = items.Find(delegate (DATitem d) { return d.Equals(item); });
            if (same == null)
                items.Add(item);
            else
            {
                same.quantity += item.quantity;
                foreach (int p in item.pkgs)
                    if (!same.pkgs.Contains(p)) same.pkgs.Add(p);
            }
            if (slevaDoklad != 0) updateDiscounts();
        }

        /// <summary>
        /// Name, codes, unit, note and type of a stock card, for lines the user did not scan.
        /// </summary>
        public itemInfo getItemInfo(int id)
        {
            itemInfo info = new itemInfo();
            string[,] skz = oiStatic.execSQL("SELECT IDS, EAN, Nazev, MJ, SText, RelSkTyp FROM SKz WHERE ID=@p0", id);
            if (skz.GetLength(0) > 0)
            {
                info.ids = skz[0, 0];
                info.ean = skz[0, 1];
                info.name = skz[0, 2];
                info.unit = skz[0, 3];
                info.note = skz[0, 4];
                info.typ = conf.parseInt(skz[0, 5]);
            }
            return info;
        }

        /// <summary>
        /// Removes the lines at the given positions (IDRADEK of getList); they must come from the
        /// highest down, so the positions still to remove stay valid.
        /// </summary>
        public void deleteRows(List<int> rows)
        {
            foreach (int r in rows)
                items.RemoveAt(r);
            if (slevaDoklad != 0) updateDiscounts();
        }

        /// <summary>
        /// The lines in the shape of phCommSync.getListHistory; IDRADEK is the line's position,
        /// DISCOUNT the total discount as saveDP stores it. onlyAdd leaves out the original lines.
        /// </summary>
        public List<Dictionary<string, string>> getList(bool onlyAdd)
        {
            List<Dictionary<string, string>> rval = new List<Dictionary<string, string>>();
            for (int i = 0; i < items.Count; i++)
            {
                DATitem it = items[i];
                if (onlyAdd && it.original) continue;
                double discount = lineDiscount(it, slevaPolozkyForma);
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("IDRADEK", i.ToString());
                dict.Add("RADID", it.RADid.ToString());
                dict.Add("ID", it.id.ToString());
                dict.Add("QTY", it.quantity.ToString());
                dict.Add("DISCOUNT", discount.ToString());
                dict.Add("QTYFINAL", it.quantityFinal.ToString());
                dict.Add("IDS", it.info.ids ?? "");
                dict.Add("EAN", it.info.ean ?? "");
                dict.Add("NAZEV", it.info.name ?? "");
                dict.Add("POZN", it.note);
                dict.Add("HIDDEN", it.hidden.ToString());
                dict.Add("PRICE", it.price.ToString());
                dict.Add("PRICEF", foreign);
                dict.Add("PRICEFINAL", (it.price * it.quantity * (1 - discount / 100)).ToString());
                dict.Add("PRICEINCLVAT", it.inclVAT.ToString());
                dict.Add("SERIAL", it.serial);
                dict.Add("VATID", it.rateVAT.ToString());
                rval.Add(dict);
            }
            return rval;
        }

        private double lineDiscount(DATitem it, double forma)
        {
            return it.getTotalDiscount(slevaPolozky, slevaPolozkyZlevnene, forma, conf.maxSlevaEn, conf.noSlevaInd);
        }

        /// <summary>
        /// VAT fraction of a line: conf.dph by its VAT id, its own percent for ids above 100.
        /// </summary>
        private double vatOf(DATitem it)
        {
            return it.rateVAT > 100 ? it.percentVAT / 100 : conf.dph[it.rateVAT];
        }

        /// <summary>
        /// Sum of the lines of VAT id rateVAT (-1 all) after discounts, with or without VAT. A
        /// price with VAT is split as gross/(1+rate), as solveEET does.
        /// </summary>
        private double total(int rateVAT, bool withVAT, double forma)
        {
            double sum = 0;
            foreach (DATitem it in items)
            {
                if (rateVAT != -1 && it.rateVAT != rateVAT) continue;
                double line = it.price * it.quantity * (1 - lineDiscount(it, forma) / 100);
                double v = vatOf(it);
                if (it.inclVAT && !withVAT) line /= 1 + v;
                else if (!it.inclVAT && withVAT) line *= 1 + v;
                sum += line;
            }
            return sum;
        }

        /// <summary>
        /// Total without VAT; rounded gives whole hundredths.
        /// </summary>
        public double getTotalPrice_CE(int rateVAT, bool rounded)
        {
            double sum = total(rateVAT, false, slevaPolozkyForma);
            return rounded ? Configuration.myRound(sum, 2) : sum;
        }

        /// <summary>
        /// Total with VAT; rounded applies the document rounding of the settings (offRoundSmer 1
        /// nearest, 2 up, 3 down; offRoundHal 0 whole units, 1 halves, 2 tenths), as
        /// Configuration.formatNumberRound shows it.
        /// </summary>
        public double getTotalPriceVAT_CE(int rateVAT, bool rounded)
        {
            double sum = total(rateVAT, true, slevaPolozkyForma);
            if (!rounded || conf.offRoundSmer == 0) return sum;
            double step = conf.offRoundHal == 1 ? 2 : conf.offRoundHal == 2 ? 10 : 1;
            if (conf.offRoundSmer == 2) return Math.Ceiling(sum * step) / step;
            if (conf.offRoundSmer == 3) return Math.Floor(sum * step) / step;
            return Configuration.myRound(sum * step) / step;
        }

        /// <summary>
        /// Number of article lines; text and discount lines (id -1) do not count.
        /// </summary>
        public int getTotalItems_CE()
        {
            return items.FindAll(delegate (DATitem d) { return d.id != -1; }).Count;
        }

        public double getTotalPieces_CE()
        {
            double sum = 0;
            foreach (DATitem it in items)
                if (it.id != -1) sum += it.quantity;
            return sum;
        }

        /// <summary>
        /// Quantity of article id on the document.
        /// </summary>
        public double getTotalQuantity(int id)
        {
            double sum = 0;
            foreach (DATitem it in items)
                if (it.id == id) sum += it.quantity;
            return sum;
        }

        /// <summary>
        /// Quantity of article id with this serial or batch number on the document.
        /// </summary>
        public double getTotalQuantity(int id, string serial)
        {
            double sum = 0;
            foreach (DATitem it in items)
                if (it.id == id && it.serial == serial) sum += it.quantity;
            return sum;
        }

        public double getItemsSerial(int id, string serial)
        {
            return getTotalQuantity(id, serial);
        }

        /// <summary>
        /// Rebuilds the document discount: the old discount lines go, and for slevaDoklad other
        /// than 0 each VAT id gets one line of minus slevaDoklad percent of its total without VAT
        /// (after line discounts), so the VAT breakdown of the saved lines stays right.
        /// </summary>
        public void updateDiscounts()
        {
            items.RemoveAll(delegate (DATitem d) { return d.isDiscount; });
            if (slevaDoklad == 0) return;
            List<int> rates = new List<int>();
            foreach (DATitem it in items)
                if (!rates.Contains(it.rateVAT)) rates.Add(it.rateVAT);
            foreach (int rate in rates)
            {
                double zaklad = Configuration.myRound(total(rate, false, 0) * slevaDoklad / 100, 2);
                if (zaklad == 0) continue;
                itemInfo info = new itemInfo();
                info.ids = "";
                info.ean = "";
                info.name = "Sleva " + slevaDoklad + " %";
                info.note = "";
                DATitem sleva = new DATitem(-1, 1, -zaklad, false, "", 0, rate, info, DateTime.MaxValue, true, "", foreign, ratio, -1, false, 0);
                sleva.percentVAT = items.Find(delegate (DATitem d) { return d.rateVAT == rate; }).percentVAT;
                items.Add(sleva);
            }
        }

        /// <summary>
        /// MOZNO of BALIK ASK: whether the package's lines not yet on any document (BalniPol.ID
        /// outside idInDoklad) can be issued. Issuing documents (0, 2, 5) need the available stock,
        /// or the serial's stock, unless issuing below zero is allowed. items: SKz.ID, Mnozstvi,
        /// VCislo, RelSKzVC, BalniPol.ID.
        /// </summary>
        public bool validateBalik(string[,] items, string cislo, phCommSync pc, List<int> idInDoklad)
        {
            if (!conf.isIN(dokladType, "0,2,5") || conf.VydejDoZaporu) return true;
            Dictionary<int, double> potreba = new Dictionary<int, double>();
            for (int i = 0; i < items.GetLength(0); i++)
            {
                if (idInDoklad.Contains(int.Parse(items[i, 4]))) continue;
                int id = int.Parse(items[i, 0]);
                double qty = conf.parseDouble(items[i, 1]);
                if (conf.parseInt(items[i, 3]) > 0 && items[i, 2] != "")
                {
                    if (pc.zjistiStavVC(items[i, 2], id) < qty) return false;
                }
                else
                    potreba[id] = (potreba.ContainsKey(id) ? potreba[id] : 0) + qty;
            }
            foreach (KeyValuePair<int, double> p in potreba)
            {
                Dictionary<string, string> info = pc.getItemInfo(p.Key, customer, "", "", "", null, null, "", null, "1", dokladType, ratio, noVAT);
                if (conf.parseDouble(info["STAVZDOSTUPNE"]) < p.Value) return false;
            }
            return true;
        }

        /// <summary>
        /// BALIK INSERT: every line of package cislo goes on the document at the partner's price
        /// (purchase price for 1 and 6), with the package line's id, its serial and the package
        /// number as note.
        /// </summary>
        public void insertBalik(string[,] items, string cislo, phCommSync pc)
        {
            for (int i = 0; i < items.GetLength(0); i++)
            {
                int id = int.Parse(items[i, 0]);
                itemInfo info = getItemInfo(id);
                cena c;
                if (conf.isIN(dokladType, "1,6"))
                    c = pc.getNakupPrice(id, this, info.typ);
                else
                    c = pc.getPriceForCustomer(id, this, info.typ);
                addItem(new DATitem(id, conf.parseDouble(items[i, 1]), c.price, c.payVAT, items[i, 2], c.discount, c.rateVAT, info, DateTime.MaxValue, false, cislo, foreign, ratio, int.Parse(items[i, 4]), c.isIndividual, c.maxSleva), false);
            }
        }
    }
}
