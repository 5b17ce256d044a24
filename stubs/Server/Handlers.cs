// Stand-in for the program's server: the answers to the terminal's requests, computed from its
// databases (replies carry the element and attribute names that the client reads).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace WelviVio.Server
{
    internal class Cena
    {
        public double price, disc, maxSleva;
        public bool sdph, ind;
        public int vat;
        public string ids = "", mena;
    }

    internal static partial class Program
    {
        static readonly int[] outTypes = { 0, 2, 5, 7, 11, 16, 20 }, inTypes = { 1, 4, 8 }, orderTypes = { 7, 8, 11, 16, 20 };

        static Dictionary<string, object> Doc(long id) { return Q("SELECT * FROM Doklad WHERE ID=@p0", id).FirstOrDefault(); }

        static double Rate(int vat) { return D(Setting("vat" + vat)); }

        static string Druh(int t) { return t == 8 ? "OBV" : t == 11 ? "FA" : "OBP"; }

        /// <summary>The title of an invoice by its kind (FA.RelTpFak 4 advance, 6 pro forma).</summary>
        static string Faktura(object tp) { return I(tp) == 4 ? "Zálohovka" : I(tp) == 6 ? "Proforma" : "Faktura"; }

        static string Day(object o) { long t = Ticks(o, -1); return t < 0 ? "" : new DateTime(t).ToString("d.M.yyyy", Inv); }

        /// <summary>The number series of a document type (phCommSync.getIdRady on the client; the
        /// terminal has none for 13, 16 and 20: a quote has its own, the others are a transfer and an issue).</summary>
        static int Agenda(int t, int sub)
        {
            switch (t)
            {
                case 0: return sub == 0 ? 25 : sub == 1 || sub == 2 ? 22 : sub == 3 ? 27 : -1;
                case 7: return sub == 0 ? 25 : sub == 1 ? 22 : sub == 2 ? 27 : -1;
                case 1: case 8: return 26;
                case 2: case 11: case 20: return 27;
                case 3: return 21;
                case 4: return 32;
                case 5: case 16: return 33;
                case 6: return 10;
                case 13: return 24;
                case 14: return 51;
                case 18: return 3;
            }
            return -1;
        }

        static List<Dictionary<string, object>> Series(int agenda, int sub)
        {
            string f = agenda == 22 && sub == 1 ? " AND RelCRtyp=1" : agenda == 22 && sub == 2 ? " AND RelCRtyp=8" : "";
            return Q("SELECT * FROM sCrady WHERE RelCrAg=@p0" + f + " ORDER BY IDS", agenda);
        }

        /// <summary>Takes the next number of the chosen series (or the type's first one) and moves
        /// the series on, keeping the width: PJ260001 leaves 260002.</summary>
        static string NextNumber(string rada, int t, int sub)
        {
            var s = rada != "" ? Q("SELECT * FROM sCrady WHERE IDS=@p0", rada).FirstOrDefault() : Series(Agenda(t, sub), sub).FirstOrDefault();
            if (s == null) return null;
            string c = S(s["Cislo"]);
            X("UPDATE sCrady SET Cislo=@p0 WHERE ID=@p1", (long.Parse(c) + 1).ToString().PadLeft(c.Length, '0'), s["ID"]);
            return S(s["IDS"]) + c;
        }

        static string Sklady(Session ss, XmlElement r)
        {
            if (AB(r, "SELECT")) { ss.stock = AI(r, "STOCKID"); return State("OK"); }
            bool def = AB(r, "DEFAULT");
            int src = I(Setting("defSrcStock")), tgt = I(Setting("defTargetStock"));
            return Reply("SKLADY", "SKLAD", Q("SELECT * FROM sSklad ORDER BY IDS").Where(x => !def || I(x["ID"]) == ss.stock).Select(x =>
                Row("ID", x["ID"], "IDS", x["IDS"], "NAZEV", x["SText"], "DEFAULT", I(x["ID"]) == ss.stock, "DEFSRC", I(x["ID"]) == src, "DEFTARGET", I(x["ID"]) == tgt)));
        }

        /// <summary>Partner header of ASKHEADER and the documents' headers; the second address is
        /// the delivery address when one is given.</summary>
        static Dictionary<string, string> Partner(int adId, int dodId, int typ)
        {
            var a = Q("SELECT * FROM AD WHERE ID=@p0", adId).FirstOrDefault();
            if (a == null) return Row("ADID", -1, "DODID", -1, "ZAKID", -1, "CHECKSPLAT", false, "KREDIT", -1, "DODACI", 0);
            var d = dodId > 0 ? Q("SELECT * FROM ADdodaci WHERE ID=@p0", dodId).FirstOrDefault() : null;
            var b = d ?? a;
            var p = Row("ADID", a["ID"], "DODID", d == null ? -1 : dodId, "ADCISLO", a["Cislo"], "FIRMA", a["Firma"], "JMENO", a["Jmeno"],
                "ULICE", a["Ulice"], "PSC", a["PSC"], "OBEC", a["Obec"], "ICO", a["ICO"], "DIC", a["DIC"], "FIRMA2", b["Firma2"],
                "JMENO2", b["Jmeno2"], "ULICE2", b["Ulice2"], "PSC2", b["PSC2"], "OBEC2", b["Obec2"], "ZPRAVA", a["Zprava"],
                "KREDIT", a["Kredit"] ?? -1, "DODACI", V("SELECT count(*) FROM ADdodaci WHERE Vychozi=0 AND RefAg=@p0", adId),
                "FOREIGN", "", "RATIO", 1, "ZAKID", -1);
            bool check = B(Setting("offSaldo")) && typ != 1 && typ != 4;
            p["CHECKSPLAT"] = S(check);
            if (check)
            {
                int toler = I(a["Toler"], I(Setting("toler"), 0));
                var fa = Q("SELECT DatSplat, KcLikv FROM FA WHERE RelTpFak=1 AND RefAD=@p0", adId);
                p["POSPLAT"] = S(fa.Where(x => Ticks(x["DatSplat"], 0) < DateTime.Today.Ticks).Sum(x => D(x["KcLikv"])));
                p["POTOLER"] = S(fa.Where(x => Ticks(x["DatSplat"], 0) < DateTime.Today.AddDays(-toler).Ticks).Sum(x => D(x["KcLikv"])));
                p["SALDO"] = S(fa.Sum(x => D(x["KcLikv"])));
            }
            return p;
        }

        static string AskHeader(XmlElement r)
        {
            int typ = AI(r, "TYPDOKLADU"), dod = AI(r, "DODID");
            string look = A(r, "LOOKUP"), found = "AD";
            List<Dictionary<string, object>> ad = new List<Dictionary<string, object>>(), zak = ad;
            if (A(r, "ADID") != "") ad = Q("SELECT ID FROM AD WHERE ID=@p0", AI(r, "ADID"));
            else if (A(r, "ZAKID") != "") zak = Q("SELECT * FROM sZAK WHERE ID=@p0", AI(r, "ZAKID"));
            else
                foreach (string w in new[] { "ICO=@p0", "Cislo=@p0", "Firma LIKE @p1", "Jmeno LIKE @p1" })
                    if (ad.Count == 0 && look != "") ad = Q("SELECT ID FROM AD WHERE " + w, look, "%" + look + "%");
            if (ad.Count == 0 && zak.Count == 0 && A(r, "ADID") == "" && A(r, "ZAKID") == "" && look != "")
            {
                found = "ZAK";
                zak = Q("SELECT * FROM sZAK WHERE Cislo=@p0", look);
            }
            if (ad.Count > 0)
            {
                var p = Partner(I(ad[0]["ID"]), dod, typ);
                p["MORERESULTS"] = S(ad.Count);
                p["FOUNDBY"] = found;
                return One("PARTNERS", "PARTNER", p);
            }
            return Reply("PARTNERS", "PARTNER", zak.Take(1).Select(z => Row("ZAKID", z["ID"], "ZAKCISLO", z["Cislo"], "FIRMA", z["Firma"],
                "JMENO", z["Jmeno"], "ULICE", z["Ulice"], "PSC", z["PSC"], "OBEC", z["Obec"], "ICO", z["ICO"], "DIC", z["DIC"],
                "FIRMA2", z["Firma2"], "JMENO2", z["Jmeno2"], "ULICE2", z["Ulice2"], "PSC2", z["PSC2"], "OBEC2", z["Obec2"],
                "REFAD", z["RefAD"], "STEXT", z["SText"], "MORERESULTS", zak.Count, "FOUNDBY", found, "DODID", -1)));
        }

        /// <summary>LOOKUP gives ADID 0 and the address from the register (-2 not found); CREATE
        /// adds the register's entry to the partners and answers its ADID.</summary>
        static string Ares(XmlElement r)
        {
            var a = Q("SELECT * FROM Ares WHERE ICO=@p0", A(r, "ICO")).FirstOrDefault();
            if (A(r, "ACTION") == "LOOKUP")
                return One("PARTNERS", "PARTNER", a == null ? Row("ADID", -2) : Row("ADID", 0, "DODID", -1, "ZAKID", -1, "ICO", a["ICO"], "DIC", a["DIC"],
                    "FIRMA", a["Firma"], "JMENO", "", "ULICE", a["Ulice"], "PSC", a["PSC"], "OBEC", a["Obec"], "KREDIT", -1, "DODACI", 0,
                    "CHECKSPLAT", false, "MORERESULTS", 1, "FOUNDBY", "ARES"));
            object id = V("SELECT ID FROM AD WHERE ICO=@p0", A(r, "ICO"));
            if (id == null && a != null)
            {
                id = I(V("SELECT max(ID) FROM AD"), 0) + 1;
                X("INSERT INTO AD (ID, ICO, DIC, Firma, Jmeno, Ulice, Obec, PSC, Firma2, Jmeno2, Ulice2, Obec2, PSC2, CenyIDS, Splatnost, " +
                  "RelFormUh, Cislo, Toler) VALUES (@p0, @p1, @p2, @p3, '', @p4, @p5, @p6, '', '', '', '', '', 1, 14, 2, @p7, 0)",
                  id, a["ICO"], a["DIC"], a["Firma"], a["Ulice"], a["Obec"], a["PSC"], "AD" + S(id).PadLeft(3, '0'));
            }
            return One("ARESS", "ARES", Row("ADID", id ?? -2));
        }

        static string Search(Session ss, XmlElement r)
        {
            string ag = A(r, "AGENDA"), key = A(r, "KEY"), look = A(r, "LOOKUP");
            string like = "%" + look.Replace(' ', '%') + "%";
            if (ag == "AD" && key == "DOD")
                return Reply("SEARCHS", "RESULT", Q("SELECT * FROM ADdodaci WHERE Firma2 LIKE @p0 OR Utvar2 LIKE @p0 OR Jmeno2 LIKE @p0 LIMIT 30", like).Select(x =>
                    Row("ADID", x["RefAg"], "DODID", x["ID"], "FIRMA", Join(x["Firma2"], x["Utvar2"], x["Jmeno2"]), "ADRESA", Join(x["Ulice2"], x["PSC2"], x["Obec2"]))));
            if (ag == "AD" && key == "ZAK")
                return Reply("SEARCHS", "RESULT", Q("SELECT * FROM sZAK WHERE Cislo LIKE @p0 OR Firma LIKE @p0 OR Jmeno LIKE @p0 OR SText LIKE @p0 LIMIT 30", like).Select(x =>
                    Row("ZAKID", x["ID"], "CISLO", x["Cislo"], "FIRMA", S(x["Firma"]) == "" ? x["Jmeno"] : x["Firma"], "TEXT", x["SText"])));
            if (ag == "AD")
                return Reply("SEARCHS", "RESULT", Q("SELECT * FROM AD WHERE Firma LIKE @p0 OR Jmeno LIKE @p0 OR ICO LIKE @p0 OR Cislo LIKE @p0 LIMIT 30", like).Select(x =>
                    Row("ADID", x["ID"], "FIRMA", Join(x["Firma"], x["Utvar"], x["Jmeno"]), "ADRESA", Join(x["Ulice"], x["PSC"], x["Obec"]))));
            if (ag == "PPD")
                return Reply("SEARCHS", "RESULT", Q("SELECT f.*, m.Kod, a.Firma, a.Jmeno FROM FA f LEFT JOIN sCmeny m ON m.ID=f.RefCM JOIN AD a ON a.ID=f.RefAD " +
                    "WHERE f.KcLikv>0 AND (a.Firma LIKE @p0 OR a.Jmeno LIKE @p0 OR f.Cislo LIKE @p0) ORDER BY f.Datum LIMIT 30", like).Select(x =>
                    Row("FAID", x["ID"], "CISLO", x["Cislo"], "DATUM", Day(x["Datum"]), "RELTPFAK", x["RelTpFak"], "FOREIGN", x["Kod"],
                        "CELKEM", x["Kod"] == null ? x["KcCelkem"] : x["CmCelkem"], "LIKV", x["Kod"] == null ? x["KcLikv"] : x["CmLikv"], "FIRMA", Join(x["Firma"], x["Jmeno"]))));
            if (ag == "OBJ")
            {
                string w = key == "POL" ? "o.ID IN (SELECT p.RefAg FROM ObjPol p JOIN SKz s ON s.ID=p.RefSKz WHERE s.IDS LIKE @p1 OR s.EAN=@p2 OR s.Nazev LIKE @p1)"
                    : "(o.Cislo LIKE @p1 OR a.Firma LIKE @p1 OR a.Jmeno LIKE @p1 OR o.SText LIKE @p1)";
                return Reply("SEARCHS", "RESULT", Q("SELECT o.*, a.Firma, a.Jmeno FROM Obj o LEFT JOIN AD a ON a.ID=o.RefAD WHERE o.Druh=@p0 AND o.Vyrizeno=0 AND " + w +
                    " ORDER BY o.Datum LIMIT 30", Druh(AI(r, "TYPDOKLADU")), like, look).Select(x => Row("OBJID", x["ID"], "CISLO", x["Cislo"], "DATUM", Day(x["Datum"]),
                        "FIRMA", x["Firma"], "JMENO", x["Jmeno"], "TEXT", x["SText"], "DATOD", Day(x["DatOd"]), "DATDO", Day(x["DatDo"]))));
            }
            // SKZ and INV: items of the store (or of the stock-take list) by the chosen key.
            string col = key == "EAN" ? "s.EAN" : key == "NAZEV" || key == "OBJNAZEV" ? "s.Nazev" : "s.IDS";
            string cond = AB(r, "EXACT") ? col + "=@p0" : col + " LIKE @p1";
            if (key == "EAN") cond = "(" + cond + " OR s.ID IN (SELECT RefAg FROM SKzNC WHERE EAN=@p0))";
            if (key == "EVC") cond = "s.ID IN (SELECT RefAG FROM SKzVC WHERE VCislo " + (AB(r, "EXACT") ? "=@p0)" : "LIKE @p1)");
            if (key == "LOCATION") cond = "s.ID IN (SELECT u.RefSKz FROM UmistStav u JOIN Umisteni m ON m.ID=u.RefUmist WHERE m.IDS=@p0 OR m.EAN=@p0)";
            bool inv = ag == "INV";
            var doc = AI(r, "TYPDOKLADU") != -1 && AI(r, "TYPDOKLADU") != 10 ? Doc(ss.doc) : null;
            string sql = "SELECT s.*, w.IDS AS Sklad, t.Stav, t.StavRez, i.StavZsk, n.MJkoefEAN, n.MJEAN FROM SKz s LEFT JOIN SKzStav t ON t.SKzID=s.ID " +
                "LEFT JOIN sSklad w ON w.ID=s.RefSklad LEFT JOIN SKzNC n ON n.RefAg=s.ID AND n.EAN=@p0 " +
                (inv ? "JOIN SKzInv i ON i.RefSKz=s.ID AND i.RefAg=@p2 " : "LEFT JOIN SKzInv i ON 0 ") + "WHERE " + cond +
                (inv ? "" : " AND s.RefSklad=@p3") + (AB(r, "JENSKLADEM") ? " AND t.Stav-t.StavRez>0" : "") + " ORDER BY s.IDS LIMIT 30";
            return Reply("SEARCHS", "RESULT", Q(sql, look, like, AI(r, "INVID"), doc == null ? ss.stock : I(doc["Sklad"])).Select(x =>
                Row("SKZID", x["ID"], "IDS", x["IDS"], "EAN", x["EAN"], "NAZEV", x["Nazev"], "STEXT", x["SText"], "SKLAD", x["Sklad"],
                    "TYPVC", x["RelSKzVC"], "QTY", x["Stav"] ?? 0, "STAVZ", x["Stav"] ?? 0, "STAVZSK", x["StavZsk"] ?? 0, "HIGHLIGHT", "",
                    "PACKAGESIZE", x["MJkoefEAN"] ?? 1, "PACKAGEMJ", x["MJEAN"] ?? x["MJ"])));
        }

        static string Join(params object[] parts) { return string.Join(", ", parts.Select(S).Where(x => x != "")); }

        /// <summary>Selling price from the partner's price list (individual prices and group
        /// discounts of ADcn win); purchase price for receipts and issued orders.</summary>
        static Cena Price(int id, Dictionary<string, object> doc)
        {
            var k = Q("SELECT * FROM SKz WHERE ID=@p0", id).First();
            int typ = doc == null ? -1 : I(doc["Typ"]), ad = doc == null ? -1 : I(doc["RefAD"]);
            Cena c = new Cena();
            if (typ == 1 || typ == 6 || typ == 8)
            {
                c.vat = I(k["RelDPHn"], 0);
                c.price = D(V("SELECT NakupC FROM SKzNC WHERE RefAg=@p0 AND RefAd=@p1", id, ad) ?? k["NakupC"]);
                c.ids = "Nákupní";
            }
            else
            {
                c.vat = I(k["RelDPHp"], 0);
                int list = I(V("SELECT CenyIDS FROM AD WHERE ID=@p0", ad), 1);
                string sql = "SELECT z.Price, c.SDPH, c.IDS FROM SKzCn z JOIN SkCeny c ON c.ID=z.PriceID WHERE z.SKzID=@p0 AND z.PriceID=@p1";
                var p = Q(sql, id, list).FirstOrDefault() ?? Q(sql, id, 1).FirstOrDefault();
                if (p != null) { c.price = D(p["Price"]); c.sdph = B(p["SDPH"]); c.ids = S(p["IDS"]); }
                var ind = Q("SELECT Price, SDPH FROM ADcn WHERE RelAgID=20 AND ADID=@p0 AND SKzID=@p1", ad, id).FirstOrDefault();
                if (ind != null) { c.price = D(ind["Price"]); c.sdph = B(ind["SDPH"]); c.ids = "Ind."; c.ind = true; }
                object sk = V("SELECT Sleva FROM ADcn WHERE RelAgID=22 AND ADID=@p0 AND SKzID=@p1", ad, I(k["RefSkSkup"]));
                if (sk != null) { c.disc = D(sk); c.ids = "Ind. skup."; c.ind = true; }
                c.maxSleva = D(V("SELECT MaxSleva FROM AD WHERE ID=@p0", ad));
            }
            c.mena = doc == null || S(doc["Mena"]) == "" ? Setting("mena") : S(doc["Mena"]);
            if (doc != null && S(doc["Mena"]) != "" && D(doc["Kurs"]) > 0) c.price = Math.Round(c.price / D(doc["Kurs"]), 4);
            // A document made from an order or invoice takes the price of the item's line there,
            // a check or preparation that of the checked slip's line.
            var o = orderTypes.Contains(typ) ? Q("SELECT Cena, SDPH, Sleva, RelDPH FROM ObjPol WHERE RefAg=@p0 AND RefSKz=@p1 ORDER BY Plneno>=Mnozstvi, ID",
                doc["RefObj"], id).FirstOrDefault() : typ == 9 || typ == 17 || typ == 19 ? SlipLines(doc).FirstOrDefault(l => I(l["RefSKz"]) == id) : null;
            if (o != null) { c.price = D(o["Cena"]); c.sdph = B(o["SDPH"]); c.disc = D(o["Sleva"]); c.vat = I(o["RelDPH"], 0); c.ids = orderTypes.Contains(typ) ? Druh(typ) : S(doc["Tabulka"]); c.ind = false; }
            return c;
        }

        static double InDoc(long doc, int id, string vc)
        {
            return D(V("SELECT sum(Mnozstvi) FROM DokladPol WHERE RefAg=@p0 AND RefSKz=@p1" + (vc == null ? "" : " AND VCislo=@p2"), doc, id, vc));
        }

        static string AskItem(Session ss, XmlElement r)
        {
            int typ = AI(r, "TYPDOKLADU"), inv = AI(r, "INVID");
            string look = A(r, "LOOKUP").Replace('#', '-').Replace('*', '-'), found = "", size = null, mj = null, serial = A(r, "SERIAL"), batch = A(r, "BATCH");
            var doc = typ != -1 && typ != 10 ? Doc(ss.doc) : null;
            string scope = typ == 10 && inv > 0 ? " AND s.ID IN (SELECT RefSKz FROM SKzInv WHERE RefAg=@p3)" : " AND s.RefSklad=@p4";
            List<Dictionary<string, object>> f = new List<Dictionary<string, object>>();
            if (A(r, "ID") != "")
            {
                string[] part = A(r, "ID").Split('x', ':');
                f = Q("SELECT ID FROM SKz WHERE ID=@p0", I(part[0]));
                if (part.Length > 2) { size = part[1]; mj = part[2]; }
            }
            else if (look != "")
            {
                foreach (var w in new[] { new[] { "EAN", "s.EAN=@p0" }, new[] { "IDS", "s.IDS=@p0" }, new[] { "EAN", "n.EAN=@p0" },
                    new[] { "EAN", "(s.secondaryEAN LIKE @p1 OR s.secondaryEAN LIKE @p2)" }, new[] { "EVC", "v.VCislo=@p0" } })
                    if (f.Count == 0)
                    {
                        found = w[0];
                        f = Q("SELECT DISTINCT s.ID, s.secondaryEAN, n.MJkoefEAN, n.MJEAN, v.VCislo FROM SKz s LEFT JOIN SKzNC n ON n.RefAg=s.ID AND n.EAN=@p0 " +
                            "LEFT JOIN SKzVC v ON v.RefAG=s.ID AND v.VCislo=@p0 WHERE " + w[1] + scope, look, "%/" + look + ":%", "%/" + look + "/%",
                            inv, doc == null ? ss.stock : I(doc["Sklad"]));
                    }
                if (f.Count == 1 && f[0]["MJkoefEAN"] != null) { size = S(f[0]["MJkoefEAN"]); mj = S(f[0]["MJEAN"]); }
                else if (f.Count == 1 && S(f[0]["secondaryEAN"]).Contains("/" + look + ":"))
                {
                    string t = S(f[0]["secondaryEAN"]);
                    t = t.Substring(t.IndexOf("/" + look + ":") + look.Length + 2);
                    size = t.Substring(0, t.IndexOf('/') < 0 ? t.Length : t.IndexOf('/'));
                }
                if (f.Count == 1 && f[0]["VCislo"] != null) serial = batch = look;
            }
            if (f.Count > 1) return One("ITEMS", "ITEM", Row("MORERESULTS", f.Count, "FOUNDBY", found));
            return Reply("ITEMS", "ITEM", f.Select(x =>
            {
                var d = ItemInfo(ss, I(x["ID"]), typ, doc, serial, batch, A(r, "LOCATION"), size, mj, found);
                // A stock-take shows what has been counted so far.
                if (typ == 10) d["CONTAINED"] = S(V("SELECT StavZsk FROM SKzInv WHERE ID=@p0", InvLine(inv, I(x["ID"]))) ?? 0);
                return d;
            }));
        }

        /// <summary>The full item answer (the attributes of phCommSync.getItemInfo).</summary>
        static Dictionary<string, string> ItemInfo(Session ss, int id, int typ, Dictionary<string, object> doc, string serial, string batch,
            string location, string size, string mj, string found)
        {
            var k = Q("SELECT s.*, t.Stav, t.StavRez FROM SKz s LEFT JOIN SKzStav t ON t.SKzID=s.ID WHERE s.ID=@p0", id).First();
            Cena c = Price(id, doc);
            double stav = D(k["Stav"]), rez = D(k["StavRez"]), inDoc = doc == null ? 0 : InDoc(ss.doc, id, null), rate = Rate(c.vat);
            double avail = doc != null && outTypes.Contains(typ) ? stav - rez - inDoc : doc != null && inTypes.Contains(typ) ? stav + inDoc : stav - rez;
            var res = Row("MORERESULTS", 1, "FOUNDBY", found, "ID", id, "IDS", k["IDS"], "EAN", k["EAN"], "NAZEV", k["Nazev"], "STEXT", k["SText"],
                "MJ", k["MJ"], "TYP", k["RelSkTyp"], "MJ2", k["MJ2"], "MJ2KOEF", k["MJ2koef"], "MJ3", k["MJ3"], "MJ3KOEF", k["MJ3koef"],
                "TYPVC", k["RelSKzVC"] ?? 0, "CENA", c.price, "CENASDPH", c.sdph, "CENADPH", c.vat, "DISCOUNT", c.disc, "CENAIDS", c.ids,
                "KURZ", doc == null ? 1 : D(doc["Kurs"]), "INFOPRICE", c.sdph ? c.price / (1 + rate) : c.price,
                "INFOPRICEVAT", c.sdph ? c.price : c.price * (1 + rate), "INFORATEVAT", "s DPH " + rate * 100 + "%", "MENA", c.mena,
                "PERCENTVAT", rate * 100, "STAVZ", stav, "STAVZDOSTUPNE", avail, "REZER", rez, "CONTAINED", inDoc, "MAXSLEVA", c.maxSleva,
                "ISINDIVIDUAL", c.ind, "VNAKUP", doc != null && S(doc["Mena"]) != "" && D(doc["Kurs"]) > 0 ? D(k["NakupC"]) / D(doc["Kurs"]) : D(k["NakupC"]),
                "PACKAGESIZE", size ?? "1", "PACKAGEMJ", mj ?? S(k["MJ"]),
                "LOCATIONS", string.Join("^", Q("SELECT m.IDS FROM UmistStav u JOIN Umisteni m ON m.ID=u.RefUmist WHERE u.RefSKz=@p0", id).Select(x => S(x["IDS"]))),
                "STAVLOC", D(V("SELECT sum(u.Stav) FROM UmistStav u JOIN Umisteni m ON m.ID=u.RefUmist WHERE u.RefSKz=@p0 AND (m.IDS=@p1 OR m.EAN=@p1)", id, location)));
            int vc = I(k["RelSKzVC"], 0);
            if (vc != 0)
            {
                string code = vc == 2 ? batch : serial;
                var v = Q("SELECT StavVC, DatExp FROM SKzVC WHERE RefAG=@p0 AND VCislo=@p1", id, code).FirstOrDefault();
                double inVc = doc == null ? 0 : InDoc(ss.doc, id, code);
                res["EVCISLO"] = code;
                res["STAVVC"] = S((v == null ? 0 : D(v["StavVC"])) + (outTypes.Contains(typ) ? -inVc : inTypes.Contains(typ) ? inVc : 0));
                res["EXPIRY"] = S(v == null ? DateTime.MaxValue.Ticks : Ticks(v["DatExp"], DateTime.MaxValue.Ticks));
                res["QTYEVCCONTAINED"] = S(inVc);
            }
            return res;
        }

        static string Create(Session ss, XmlElement r)
        {
            if (B(Setting("kontrolaPrihlaseni")) && ss.user == null) return State("NOTLOGGED");
            int t = AI(r, "TYPDOKLADU"), zak = AI(r, "ZAKID"), ad = AI(r, "ADID"), src = AI(r, "SRCSTORE");
            if (zak > 0 && ad <= 0) ad = I(V("SELECT RefAD FROM sZAK WHERE ID=@p0", zak));
            double kurs = AD(r, "RATIO");
            X("INSERT INTO Doklad (Typ, Datum, RefAD, RefDod, RefZAK, Sklad, SkladCil, RefObj, Tabulka, Str, Cin, Mena, Kurs, Text, CisloObj) " +
              "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14)", t, DateTime.Now, ad, AI(r, "ADDODACIID"), zak,
              src > 0 ? src : ss.stock, AI(r, "TARGETSTORE"), AI(r, "OBJID"), A(r, "TABLE"), AI(r, "CENTRE"), AI(r, "ACTIVITY"), A(r, "FOREIGN"),
              kurs > 0 ? kurs : 1, t == 19 ? A(r, "DOKLADY") : AB(r, "USETEXT") ? A(r, "TEXT") : "", A(r, "NUMORDER"));
            ss.doc = LastId();
            return State("OK");
        }

        static string AddItem(Session ss, XmlElement r)
        {
            int t = AI(r, "TYPDOKLADU"), id = AI(r, "ID");
            double q = AD(r, "QTY");
            string vc = A(r, "SERIAL");
            if (t == 10)
            {
                // Stock-take: the count goes to the item's line of the list (INVRESET replaces it,
                // the counts of its serial numbers too).
                object pol = InvLine(AI(r, "SKZINVID"), id);
                if (pol == null) return One("ADDITEM", "ITEM", Row("INSERTOK", false));
                string set = AB(r, "INVRESET") ? "StavZsk=@p0" : "StavZsk=ifnull(StavZsk,0)+@p0";
                X("UPDATE SKzInv SET " + set + " WHERE ID=@p1", q, pol);
                if (AB(r, "INVRESET") && vc == "") X("UPDATE SKzInvVC SET StavZsk=0 WHERE RefInvPol=@p0", pol);
                if (vc != "" && X("UPDATE SKzInvVC SET " + set + " WHERE RefInvPol=@p1 AND VCislo=@p2", q, pol, vc) == 0)
                    X("INSERT INTO SKzInvVC VALUES ((SELECT ifnull(max(ID),0)+1 FROM SKzInvVC), @p0, @p1, @p2, @p3)", pol, id, vc, q);
                return One("ADDITEM", "ITEM", Row("INSERTOK", true));
            }
            var doc = Doc(ss.doc);
            if (doc == null) return State("ERR");
            Cena c = Price(id, doc);
            double price = A(r, "PRICE") == "" || double.IsNaN(AD(r, "PRICE")) ? c.price : AD(r, "PRICE");
            bool sdph = A(r, "PRICEINCLVAT") == "" ? c.sdph : AB(r, "PRICEINCLVAT");
            int vat = AI(r, "VATID") >= 0 ? AI(r, "VATID") : c.vat;
            double disc = A(r, "DISCOUNT") == "" ? c.disc : AD(r, "DISCOUNT");
            long exp;
            object expiry = long.TryParse(A(r, "EXPIRY"), out exp) && exp > 0 && exp < DateTime.MaxValue.Ticks ? (object)new DateTime(exp) : null;
            // The line goes into the current package of a packing list (BALIK); the document's
            // goods go to the target store given with the line.
            object same = V("SELECT ID FROM DokladPol WHERE RefAg=@p0 AND RefSKz=@p1 AND VCislo=@p2 AND Cena=@p3 AND Sleva=@p4 AND RadID=@p5 AND BalniID=@p6",
                ss.doc, id, vc, price, disc, AI(r, "RADID"), A(r, "BALIK"));
            if (same != null && B(Setting("Sdruzovani") ?? "True"))
                X("UPDATE DokladPol SET Mnozstvi=Mnozstvi+@p0 WHERE ID=@p1", q, same);
            else
                X("INSERT INTO DokladPol (RefAg, RefSKz, RadID, Mnozstvi, Cena, SDPH, Sleva, RelDPH, VCislo, Expirace, Pozn, BalniID) " +
                  "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)", ss.doc, id, AI(r, "RADID"), q, price, sdph, disc, vat, vc, expiry, A(r, "NOTE"), A(r, "BALIK"));
            if (AI(r, "TARGETSTORE") > 0) X("UPDATE Doklad SET SkladCil=@p0 WHERE ID=@p1", AI(r, "TARGETSTORE"), ss.doc);
            return One("ADDITEM", "ITEM", Row("INSERTOK", true));
        }

        static void Amount(Dictionary<string, object> l, out double net, out double gross)
        {
            double v = D(l["Cena"]) * D(l["Mnozstvi"]) * (1 - D(l["Sleva"]) / 100), r = Rate(I(l["RelDPH"], 0));
            if (B(l["SDPH"])) { gross = v; net = v / (1 + r); } else { net = v; gross = v * (1 + r); }
        }

        static List<Dictionary<string, object>> Lines(long doc)
        {
            return Q("SELECT p.*, s.IDS, s.EAN, s.Nazev, s.SText AS SkzText, o.Mnozstvi AS Obj, o.Plneno FROM DokladPol p LEFT JOIN SKz s ON s.ID=p.RefSKz " +
                "LEFT JOIN ObjPol o ON o.ID=p.RadID WHERE p.RefAg=@p0 ORDER BY p.ID", doc);
        }

        static string List(Session ss, XmlElement r)
        {
            long d = AI(r, "DOKLADID") == -1 ? ss.doc : AI(r, "DOKLADID");
            var doc = Doc(d);
            return Reply("LIST", "ITEM", Lines(d).Select(l =>
            {
                double net, gross;
                Amount(l, out net, out gross);
                return Row("IDRADEK", d == ss.doc ? l["ID"] : -1, "RADID", l["RadID"], "ID", l["RefSKz"], "IDS", l["IDS"], "EAN", l["EAN"],
                    "NAZEV", l["Nazev"] ?? l["SText"], "STEXT", l["SkzText"], "QTY", l["Mnozstvi"], "QTYMIN", D(l["Obj"]) - D(l["Plneno"]), "QTYFINAL", 0,
                    "PRICE", l["Cena"], "PRICEFINAL", B(l["SDPH"]) ? gross : net, "PRICEINCLVAT", B(l["SDPH"]), "DISCOUNT", l["Sleva"],
                    "SERIAL", l["VCislo"], "VATID", l["RelDPH"], "POZN", l["Pozn"], "HIDDEN", false, "PRICEF", doc["Mena"]);
            }));
        }

        /// <summary>Lines of the order, invoice or checked slip that the document is made from
        /// (RefAg the order or slip), with what the document holds against each line (Hotovo,
        /// its lines with that RADID) and what the line asks for (Plan, what is left of an order).</summary>
        static List<Dictionary<string, object>> SlipLines(Dictionary<string, object> doc)
        {
            int t = I(doc["Typ"]);
            if (t == 9 || t == 17 || t == 19)
            {
                string ids = t != 19 ? S(doc["RefObj"]) : string.Join(",", SlipIds(doc));
                return Q("SELECT p.ID, p.RefAg, p.RefSKz, p.Mnozstvi AS Plan, p.Cena, p.SDPH, p.Sleva, p.RelDPH, p.VCislo, p.Pozn, s.IDS, s.EAN, s.Nazev, s.SText, " +
                    "s.RelSKzVC, (SELECT sum(Mnozstvi) FROM DokladPol d WHERE d.RefAg=@p0 AND d.RadID=p.ID) AS Hotovo FROM DokladPol p " +
                    "JOIN SKz s ON s.ID=p.RefSKz WHERE instr(',' || @p1 || ',', ',' || p.RefAg || ',') > 0 ORDER BY p.ID", doc["ID"], ids);
            }
            return Q("SELECT p.ID, p.RefAg, p.RefSKz, p.Mnozstvi-p.Plneno AS Plan, p.Cena, p.SDPH, p.Sleva, p.RelDPH, '' AS VCislo, '' AS Pozn, s.IDS, s.EAN, " +
                "s.Nazev, s.SText, s.RelSKzVC, (SELECT sum(Mnozstvi) FROM DokladPol d WHERE d.RefAg=@p0 AND d.RadID=p.ID) AS Hotovo FROM ObjPol p " +
                "JOIN SKz s ON s.ID=p.RefSKz WHERE p.RefAg=@p1 ORDER BY p.ID", doc["ID"], orderTypes.Contains(t) ? doc["RefObj"] : -1);
        }

        /// <summary>The slips of a multi-document check: DOKLADY of its CREATE, "table.id,table.id".</summary>
        static IEnumerable<int> SlipIds(Dictionary<string, object> doc)
        {
            return S(doc["Text"]).Split(',').Select(x => I(x.Substring(x.LastIndexOf('.') + 1))).Where(x => x > 0);
        }

        /// <summary>The document's lines that belong to no line of its order or slip.</summary>
        static List<Dictionary<string, object>> Extra(Dictionary<string, object> doc, List<Dictionary<string, object>> slip)
        {
            return Lines(I(doc["ID"])).Where(l => I(l["RefSKz"]) > 0 && !slip.Any(x => I(x["ID"]) == I(l["RadID"]))).ToList();
        }

        /// <summary>An order is complete when every line has what it asks for; a checked slip
        /// when every line was found in its quantity and nothing else was.</summary>
        static bool Complete(Dictionary<string, object> doc)
        {
            var slip = SlipLines(doc);
            if (I(doc["Typ"]) != 9 && I(doc["Typ"]) != 19) return slip.All(l => D(l["Hotovo"]) >= D(l["Plan"]));
            return slip.All(l => D(l["Hotovo"]) == D(l["Plan"])) && Extra(doc, slip).Count == 0;
        }

        /// <summary>QTYFINAL what the line asks for, QTY what the document holds of it, QTYMIN
        /// the least that counts as complete (ChybejiciProcenta may be missing); lines beyond the
        /// order or slip follow with RADID -1.</summary>
        static string ListSlip(Session ss)
        {
            var doc = Doc(ss.doc);
            var slip = SlipLines(doc);
            double min = 1 - D(Setting("ChybejiciProcenta")) / 100;
            return Reply("LIST", "ITEM", slip.Select(l => Row("IDRADEK", -1, "RADID", l["ID"], "POLID", l["RefAg"], "ID", l["RefSKz"], "IDS", l["IDS"],
                "EAN", l["EAN"], "NAZEV", l["Nazev"], "STEXT", l["SText"], "POZN", l["Pozn"], "SERIAL", l["VCislo"], "TYPVC", l["RelSKzVC"] ?? 0,
                "QTY", D(l["Hotovo"]), "QTYMIN", D(l["Plan"]) * min, "QTYFINAL", l["Plan"], "PRICE", l["Cena"],
                "PRICEFINAL", D(l["Cena"]) * D(l["Plan"]) * (1 - D(l["Sleva"]) / 100), "PRICEINCLVAT", B(l["SDPH"]), "DISCOUNT", l["Sleva"], "HIDDEN", false))
                .Concat(Extra(doc, slip).Select(l => Row("IDRADEK", -1, "RADID", -1, "POLID", -1, "ID", l["RefSKz"], "IDS", l["IDS"], "EAN", l["EAN"],
                "NAZEV", l["Nazev"], "STEXT", l["SkzText"], "POZN", l["Pozn"], "SERIAL", l["VCislo"], "TYPVC", V("SELECT RelSKzVC FROM SKz WHERE ID=@p0", l["RefSKz"]) ?? 0,
                "QTY", l["Mnozstvi"], "QTYMIN", 0, "QTYFINAL", 0, "PRICE", l["Cena"], "PRICEFINAL", D(l["Cena"]) * D(l["Mnozstvi"]) * (1 - D(l["Sleva"]) / 100),
                "PRICEINCLVAT", B(l["SDPH"]), "DISCOUNT", l["Sleva"], "HIDDEN", false))));
        }

        static string Update(Session ss, XmlElement r)
        {
            var doc = Doc(ss.doc);
            string mena = A(r, "FOREIGN");
            double kurs = AD(r, "RATIO") > 0 ? AD(r, "RATIO") : 1, old = D(doc["Kurs"]);
            // Prices go over to the new currency through the home one.
            if (mena != S(doc["Mena"]))
                X("UPDATE DokladPol SET Cena=Cena*@p0/@p1 WHERE RefAg=@p2", S(doc["Mena"]) == "" ? 1 : old, mena == "" ? 1 : kurs, ss.doc);
            long date;
            X("UPDATE Doklad SET Mena=@p0, Kurs=@p1, Rada=@p2, SlevaDoklad=@p3, Ucet=@p4, Datum=ifnull(@p5, Datum), SlevaPolozky=@p7, SlevaZlevnene=@p8 WHERE ID=@p6", mena, mena == "" ? 1 : kurs,
                A(r, "CRADA"), AD(r, "SLEVADOKLAD"), A(r, "UCET"), long.TryParse(A(r, "DATE"), out date) && date > 0 ? (object)new DateTime(date) : null, ss.doc,
                AD(r, "SLEVAPOLOZKY"), AB(r, "SLEVAZLEVNENE"));
            return State("OK");
        }

        static string Summary(Session ss)
        {
            var doc = Doc(ss.doc);
            int t = I(doc["Typ"]);
            var lines = Lines(ss.doc);
            double net, gross;
            Totals(doc, out net, out gross);
            bool sklad = !outTypes.Contains(t) || lines.Where(l => I(l["RefSKz"]) > 0).All(l =>
                D(V("SELECT Stav FROM SKzStav WHERE SKzID=@p0", l["RefSKz"])) >= InDoc(ss.doc, I(l["RefSKz"]), null));
            bool total = Complete(doc);
            var res = Row("ITEMS", lines.Count, "QTY", lines.Sum(l => D(l["Mnozstvi"])), "PRICE", net, "PRICEVAT", gross,
                "FOREIGN", doc["Mena"], "RATIO", doc["Kurs"], "DATE", Ticks(doc["Datum"], DateTime.Now.Ticks), "COMPLETESKLAD", sklad, "COMPLETETOTAL", total,
                "BALIKY", lines.Select(l => S(l["BalniID"])).Where(x => x != "").Distinct().Count(), "CRADA", doc["Rada"], "UCET", doc["Ucet"],
                "SLEVADOKLAD", doc["SlevaDoklad"], "SLEVAPOLOZKY", doc["SlevaPolozky"], "SLEVAZLEVNENE", B(doc["SlevaZlevnene"]));
            if (t == 0 || t == 7)
            {
                var a = Q("SELECT RelFormUh, Splatnost FROM AD WHERE ID=@p0", doc["RefAD"]).FirstOrDefault();
                res["UHRADA"] = S(a == null || a["RelFormUh"] == null ? (object)1 : a["RelFormUh"]);
                res["TYPDOKL"] = S(B(V("SELECT UseInAgPH FROM sFormUh WHERE ID=@p0", I(res["UHRADA"]))) ? 0 : 1);
                res["SPLATNOST"] = S(a == null || a["Splatnost"] == null ? (object)14 : a["Splatnost"]);
            }
            return One("SUMMARYS", "SUMMARY", res);
        }

        /// <summary>The document's totals after the line discount for every line (SlevaPolozky, on
        /// lines with a discount of their own only with SlevaZlevnene, as DATitem.getTotalDiscount
        /// joins them) and the document discount (SlevaDoklad).</summary>
        static void Totals(Dictionary<string, object> doc, out double net, out double gross)
        {
            net = gross = 0;
            double pol = D(doc["SlevaPolozky"]) / 100, sleva = 1 - D(doc["SlevaDoklad"]) / 100;
            foreach (var l in Lines(I(doc["ID"])))
            {
                double n, g, k = (D(l["Sleva"]) == 0 || B(doc["SlevaZlevnene"]) ? 1 - pol : 1) * sleva;
                Amount(l, out n, out g);
                net += n * k;
                gross += g * k;
            }
        }

        /// <summary>A total with VAT rounded as the terminal rounds it (offRoundSmer 0 none, 1 nearest,
        /// 2 up, 3 down; offRoundHal 0 whole units, 1 halves, 2 tenths: Configuration.formatNumberRound).</summary>
        static double Rounded(double v)
        {
            int smer = I(Setting("offRoundSmer"), 1), hal = I(Setting("offRoundHal"), 0);
            double step = hal == 1 ? 2 : hal == 2 ? 10 : 1;
            return smer == 1 ? Math.Round(v * step, MidpointRounding.AwayFromZero) / step : smer == 2 ? Math.Ceiling(v * step) / step : smer == 3 ? Math.Floor(v * step) / step : v;
        }

        static string Finish(Session ss, XmlElement r)
        {
            var doc = Doc(ss.doc);
            if (doc == null) return State("ERR");
            int t = I(doc["Typ"]);
            X("UPDATE Doklad SET Pozn=@p0, PoznInt=@p1, Sledovani=@p2, Podtyp=@p3, FormUh=@p4, DatSplat=@p5, Vytisteno=@p7 WHERE ID=@p6", A(r, "NOTE"), A(r, "INTNOTE"),
                A(r, "TRACKING"), Math.Max(0, AI(r, "DDTYPE")), AI(r, "PAYMETHOD"), DateTime.Today.AddDays(Math.Max(0, AI(r, "DUE"))), ss.doc, AB(r, "PRINT"));
            string res = "OK";
            if (t == 9 || t == 19)
            {
                // The checked slips are marked checked (2) or incomplete (1): something missing,
                // over or not on the slip; each slip of a multi-document check by its own lines.
                var slip = SlipLines(doc);
                foreach (int id in t == 9 ? new[] { I(doc["RefObj"]) } : SlipIds(doc))
                    X("UPDATE Doklad SET Kontrola=@p0 WHERE ID=@p1", (t == 9 ? Complete(doc) : slip.Where(l => I(l["RefAg"]) == id).All(l => D(l["Hotovo"]) == D(l["Plan"]))) ? 2 : 1, id);
                X("UPDATE Doklad SET Stav=1 WHERE ID=@p0", ss.doc);
            }
            else if (t == 15 || t == 17)
            {
                // The packages of a packing list become packages with content (Balni), which the
                // terminal puts whole into an issue offline (the static database).
                foreach (var l in Lines(ss.doc).Where(x => S(x["BalniID"]) != "" && I(x["RefSKz"]) > 0))
                {
                    object bal = V("SELECT ID FROM Balni WHERE Cislo=@p0", l["BalniID"]);
                    if (bal == null)
                    {
                        bal = I(V("SELECT max(ID) FROM Balni"), 0) + 1;
                        X("INSERT INTO Balni VALUES (@p0, @p1, @p2)", bal, l["BalniID"], doc["Sklad"]);
                    }
                    X("INSERT INTO BalniPol VALUES ((SELECT ifnull(max(ID),0)+1 FROM BalniPol), @p0, @p1, @p2, @p3)", bal, l["IDS"], l["Mnozstvi"], l["VCislo"]);
                }
                X("UPDATE Doklad SET Stav=1 WHERE ID=@p0", ss.doc);
            }
            else res = Close(ss.doc, AB(r, "VYRIZENO"));
            ss.doc = -1;
            return State(res);
        }

        /// <summary>Finishes a document: its number from the series, the stock moves (serial and
        /// batch numbers too) and the order's fulfilment. A trailing "*" means an issue ran short.</summary>
        static string Close(long id, bool vyridit)
        {
            var doc = Doc(id);
            int t = I(doc["Typ"]), obj = I(doc["RefObj"]);
            string cislo = S(doc["Cislo"]);
            if (cislo == "") cislo = NextNumber(S(doc["Rada"]), t, I(doc["Podtyp"], 0)) ?? t + "-" + id;
            // An order made on the terminal goes into the order table, to be fulfilled like the others.
            int nova = t == 3 || t == 6 ? I(V("SELECT max(ID) FROM Obj"), 0) + 1 : -1;
            if (nova > 0)
                X("INSERT INTO Obj (ID, Druh, Cislo, Datum, RefAD, RefDod, RefZAK, SText, Mena, Kurs) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                    nova, t == 3 ? "OBP" : "OBV", cislo, doc["Datum"], doc["RefAD"], doc["RefDod"], doc["RefZAK"], doc["Text"], doc["Mena"], doc["Kurs"]);
            bool missing = false;
            foreach (var l in Lines(id).Where(x => I(x["RefSKz"]) > 0))
            {
                int skz = I(l["RefSKz"]);
                double q = D(l["Mnozstvi"]);
                if (outTypes.Contains(t)) missing |= Move(skz, -q, S(l["VCislo"]), l["Expirace"]);
                if (inTypes.Contains(t)) Move(skz, q, S(l["VCislo"]), l["Expirace"]);
                if ((t == 5 || t == 16) && I(doc["SkladCil"]) > 0) Move(Card(skz, I(doc["SkladCil"])), q, S(l["VCislo"]), l["Expirace"]);
                if (nova > 0)
                    X("INSERT INTO ObjPol VALUES ((SELECT ifnull(max(ID),0)+1 FROM ObjPol), @p0, @p1, @p2, 0, @p3, @p4, @p5, @p6)", nova, skz, q, l["Cena"], l["SDPH"], l["RelDPH"], l["Sleva"]);
                if (obj > 0 && orderTypes.Contains(t))
                {
                    object pol = I(l["RadID"]) > 0 ? l["RadID"] : V("SELECT ID FROM ObjPol WHERE RefAg=@p0 AND RefSKz=@p1 ORDER BY Plneno>=Mnozstvi, ID", obj, skz);
                    if (pol != null) X("UPDATE ObjPol SET Plneno=Plneno+@p0 WHERE ID=@p1", q, pol);
                }
            }
            if (obj > 0 && orderTypes.Contains(t))
                X("UPDATE Obj SET Vyrizeno=CASE WHEN @p0 OR NOT EXISTS (SELECT 1 FROM ObjPol WHERE RefAg=@p1 AND Plneno<Mnozstvi) THEN 1 ELSE 0 END WHERE ID=@p1", vyridit, obj);
            X("UPDATE Doklad SET Cislo=@p0, Stav=1 WHERE ID=@p1", cislo, id);
            Console.WriteLine("Document " + cislo + " (type " + t + ") finished");
            return cislo + (missing ? "*" : "");
        }

        static bool Move(int skz, double q, string vc, object exp)
        {
            object stav = V("SELECT Stav FROM SKzStav WHERE SKzID=@p0", skz);
            if (stav == null) X("INSERT INTO SKzStav VALUES (@p0, 0, 0)", skz);
            X("UPDATE SKzStav SET Stav=Stav+@p0 WHERE SKzID=@p1", q, skz);
            if (vc != "" && X("UPDATE SKzVC SET StavVC=StavVC+@p0 WHERE RefAG=@p1 AND VCislo=@p2", q, skz, vc) == 0)
                X("INSERT INTO SKzVC VALUES ((SELECT ifnull(max(ID),0)+1 FROM SKzVC), @p0, @p1, @p2, @p3)", skz, vc, q, exp);
            return q < 0 && D(stav) + q < 0;
        }

        /// <summary>The item's card in another store (same IDS), made from this one when missing.</summary>
        static int Card(int skz, int store)
        {
            object id = V("SELECT b.ID FROM SKz a JOIN SKz b ON b.IDS=a.IDS WHERE a.ID=@p0 AND b.RefSklad=@p1", skz, store);
            if (id != null) return I(id);
            int n = I(V("SELECT max(ID) FROM SKz")) + 1;
            X("CREATE TEMP TABLE IF NOT EXISTS karta AS SELECT * FROM SKz WHERE 0");
            X("DELETE FROM temp.karta");
            X("INSERT INTO temp.karta SELECT * FROM SKz WHERE ID=@p0", skz);
            X("UPDATE temp.karta SET ID=@p0, RefSklad=@p1", n, store);
            X("INSERT INTO SKz SELECT * FROM temp.karta");
            return n;
        }

        /// <summary>A document made offline on the terminal (FrmOffline.sendSlip).</summary>
        static string Upload(XmlElement r)
        {
            DateTime dat;
            if (!DateTime.TryParse(A(r, "DATUM"), new CultureInfo("cs-CZ"), DateTimeStyles.None, out dat)) dat = DateTime.Now;
            int src = AI(r, "SRCSTORE");
            X("INSERT INTO Doklad (Typ, Podtyp, Cislo, Datum, RefAD, RefDod, RefZAK, Sklad, SkladCil, RefObj, FormUh, Str, Cin, Mena, Kurs, Text, Pozn, " +
              "PoznInt, Ucet, CisloObj, Rada) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20)",
              AI(r, "TYPDOKLADU"), Math.Max(0, AI(r, "DDTYPE")), A(r, "CISLO"), dat, AI(r, "ADID"), AI(r, "ADDODACIID"), AI(r, "ZAKID"),
              src > 0 ? src : I(Setting("stockid"), 1), AI(r, "TARGETSTORE"), AI(r, "DOKLADID"), AI(r, "PAYMETHOD"), AI(r, "CENTRE"), AI(r, "ACTIVITY"),
              A(r, "FOREIGN"), AD(r, "RATIO") > 0 ? AD(r, "RATIO") : 1, A(r, "TEXT"), A(r, "POZNAMKA"), A(r, "POZNAMKAINT"), A(r, "UCET"), A(r, "NUMORDER"), A(r, "IDSRADA"));
            long id = LastId();
            foreach (string row in A(r, "ITEMS").Split('~').Where(x => x != ""))
            {
                string[] f = row.Split('^');
                DateTime exp;
                X("INSERT INTO DokladPol (RefAg, RefSKz, Mnozstvi, Cena, Sleva, SDPH, RelDPH, VCislo, Expirace, SText, BalniID, Pozn) " +
                  "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)", id, I(f[0]), D(f[1]), D(f[2]), D(f[3]), B(f[4]), I(f[5], 0), f[6],
                  DateTime.TryParseExact(f[7], "yyyy-MM-dd", Inv, DateTimeStyles.None, out exp) ? (object)exp : null, f[8], f[9], f.Length > 10 ? f[10] : "");
            }
            if (AI(r, "TYPDOKLADU") == 18)
            {
                X("UPDATE FA SET KcLikv=KcLikv-@p0 WHERE ID=@p1", AD(r, "PRICEVAT"), AI(r, "DOKLADID"));
                Paid(id, AI(r, "DOKLADID"), AD(r, "PRICEVAT"));
            }
            // The terminal took its number from the series: the series moves on past it.
            string rada = A(r, "IDSRADA"), cis = A(r, "CISLO");
            var sr = Q("SELECT * FROM sCrady WHERE IDS=@p0", rada).FirstOrDefault();
            long n;
            if (sr != null && cis.StartsWith(rada) && long.TryParse(cis.Substring(rada.Length), out n) && n >= long.Parse(S(sr["Cislo"])))
                X("UPDATE sCrady SET Cislo=@p0 WHERE ID=@p1", (n + 1).ToString().PadLeft(S(sr["Cislo"]).Length, '0'), sr["ID"]);
            return State(Close(id, false));
        }

        /// <summary>Cash receipt paying an invoice: the amount lowers what is left to pay.</summary>
        static string Receipt(XmlElement r)
        {
            int fa = AI(r, "DOKLADID");
            double castka = AD(r, "CASTKA");
            if (V("SELECT ID FROM FA WHERE ID=@p0", fa) == null || !(castka > 0)) return State("ERR");
            X("INSERT INTO Doklad (Typ, Datum, RefAD, Sklad, RefObj, Mena, Pozn, Rada, Vytisteno) VALUES (18, @p0, (SELECT RefAD FROM FA WHERE ID=@p1), @p2, @p1, @p3, @p4, @p5, @p6)",
                DateTime.Now, fa, I(Setting("stockid"), 1), A(r, "FOREIGN"), A(r, "POZNAMKA"), A(r, "RADA"), AB(r, "PRINT"));
            long id = LastId();
            Paid(id, fa, castka);
            X("UPDATE FA SET " + (A(r, "FOREIGN") == "" ? "KcLikv=KcLikv" : "CmLikv=CmLikv") + "-@p0 WHERE ID=@p1", castka, fa);
            return State(Close(id, false));
        }

        /// <summary>The paid amount is the cash receipt's one line (no item, no VAT).</summary>
        static void Paid(long id, int fa, double castka)
        {
            X("INSERT INTO DokladPol (RefAg, RefSKz, Mnozstvi, Cena, SDPH, RelDPH, SText) VALUES (@p0, -1, 1, @p1, 1, 0, @p2)",
                id, castka, "Úhrada " + S(V("SELECT Cislo FROM FA WHERE ID=@p0", fa)));
        }

        static Dictionary<string, string> Header(Dictionary<string, string> p, object id, object cislo, string nadpis, string table, object datum,
            double net, double gross, object mena, object kurs, object text)
        {
            foreach (var kv in Row("OBJID", id, "OBJCISLO", cislo, "NADPIS", nadpis, "TABLE", table, "DATUM", Ticks(datum, 0), "PRICE", net,
                "PRICEVAT", gross, "PRICEF", S(mena) == "" ? 0 : gross, "FOREIGN", mena, "RATIO", kurs ?? 1, "STEXT", text, "RELTPXX", 0, "CHECKSPLAT", false))
                p[kv.Key] = kv.Value;
            return p;
        }

        static string AskOrder(XmlElement r)
        {
            int t = AI(r, "TYPDOKLADU");
            string druh = Druh(t);
            // An invoice is looked up in FA; its lines are those of the order table's entry of its number.
            var o = t == 11 ? Q("SELECT o.ID, f.Cislo, f.Datum, f.RefAD, -1 AS RefDod, -1 AS RefZAK, f.SText, m.Kod AS Mena, m.Kurs, ifnull(o.Vyrizeno, 0) AS Vyrizeno, " +
                    "o.Storno, o.Cil, f.KcCelkemBez, f.KcCelkem, f.RelTpFak FROM FA f LEFT JOIN sCmeny m ON m.ID=f.RefCM LEFT JOIN Obj o ON o.Druh=@p1 AND o.Cislo=f.Cislo WHERE f.Cislo=@p0",
                    A(r, "LOOKUP"), druh)
                : AI(r, "OBJID") > 0 ? Q("SELECT * FROM Obj WHERE ID=@p0 AND Druh=@p1", AI(r, "OBJID"), druh)
                : AI(r, "SKZID") > 0 ? Q("SELECT * FROM Obj WHERE Druh=@p1 AND Vyrizeno=0 AND ID IN (SELECT RefAg FROM ObjPol WHERE RefSKz=@p0) ORDER BY Datum", AI(r, "SKZID"), druh)
                : Q("SELECT * FROM Obj WHERE Cislo=@p0 AND Druh=@p1", A(r, "LOOKUP"), druh);
            return Reply(t == 11 ? "INVOICES" : "ORDERS", t == 11 ? "INVOICE" : "ORDER", o.Take(1).Select(x =>
            {
                double net = 0, gross = 0;
                if (t == 11) { net = D(x["KcCelkemBez"]); gross = D(x["KcCelkem"]); }
                else foreach (var l in Q("SELECT Cena, Mnozstvi, Sleva, SDPH, RelDPH FROM ObjPol WHERE RefAg=@p0", x["ID"])) { double n, g; Amount(l, out n, out g); net += n; gross += g; }
                var p = Header(Partner(I(x["RefAD"]), I(x["RefDod"]), t), x["ID"], x["Cislo"], druh == "OBV" ? "Objednávka vydaná" : druh == "FA" ? Faktura(x["RelTpFak"]) : "Objednávka přijatá",
                    druh, x["Datum"], net, gross, x["Mena"], x["Kurs"], x["SText"]);
                p["ZAKID"] = S(x["RefZAK"]);
                p["ZAKCISLO"] = S(V("SELECT Cislo FROM sZAK WHERE ID=@p0", x["RefZAK"]));
                p["VYRIZENO"] = S(I(x["Vyrizeno"]) != 0);
                p["STORNO"] = S(x["Storno"]);
                p["TARGET"] = S(x["Cil"]);
                return p;
            }));
        }

        static readonly string[] names = { "Prodejka", "Příjemka", "Výdejka", "Objednávka přijatá", "Výroba", "Převodka", "Objednávka vydaná", "Výdejka", "Příjemka",
            "Kontrola", "Inventura", "Výdejka", "Převodka", "Nabídka", "Inventurní seznam", "Balní list", "Převodka", "Příprava", "Pokladní doklad", "Kontrola", "Výdejka" };

        static string AskChecker(XmlElement r)
        {
            return Reply("SLIPS", "SLIP", Q("SELECT * FROM Doklad WHERE Cislo=@p0 AND Stav=1 AND Typ NOT IN (9, 15, 17, 18, 19)", A(r, "LOOKUP")).Take(1).Select(x =>
            {
                double net = 0, gross = 0;
                foreach (var l in Lines(I(x["ID"]))) { double n, g; Amount(l, out n, out g); net += n; gross += g; }
                var p = Header(Partner(I(x["RefAD"]), I(x["RefDod"]), 9), x["ID"], x["Cislo"], I(x["Typ"]) < names.Length ? names[I(x["Typ"])] : "Doklad",
                    "SKV", x["Datum"], net, gross, x["Mena"], x["Kurs"], x["Text"]);
                p["VYRIZENO"] = S(x["Kontrola"]);
                return p;
            }));
        }

        static string AskReceipt(XmlElement r)
        {
            var f = Q("SELECT f.*, m.Kod FROM FA f LEFT JOIN sCmeny m ON m.ID=f.RefCM WHERE f.RelTpFak IN (1,4,6) AND " +
                (AI(r, "ID") > 0 ? "f.ID=@p1" : "f.Cislo LIKE @p0"), A(r, "LOOKUP"), AI(r, "ID"));
            return Reply("SLIPS", "SLIP", f.Take(1).Select(x =>
            {
                var p = Header(Partner(I(x["RefAD"]), -1, 18), x["ID"], x["Cislo"], Faktura(x["RelTpFak"]),
                    "FA", x["Datum"], D(x["KcCelkemBez"]), D(x["KcCelkem"]), x["Kod"], 1, x["SText"]);
                p["PRICEF"] = S(x["CmCelkem"]);
                p["RELTPFAK"] = S(x["RelTpFak"]);
                p["LIKV"] = S(x["KcLikv"]);
                p["LIKVF"] = S(x["CmLikv"]);
                p["REFCM"] = S(x["RefCM"]);
                return p;
            }));
        }

        static string Serials(Session ss, XmlElement r)
        {
            int skz = AI(r, "SKZID"), inv = I(InvLine(AI(r, "SKZINVID"), skz));
            object typ = V("SELECT RelSKzVC FROM SKz WHERE ID=@p0", skz) ?? 0;
            var doc = Doc(ss.doc);
            int t = doc == null ? -1 : I(doc["Typ"]);
            var rows = inv > 0 ? Q("SELECT v.VCislo, v.StavZsk AS Stav, z.DatExp FROM SKzInvVC v LEFT JOIN SKzVC z ON z.RefAG=v.RefSKz AND z.VCislo=v.VCislo WHERE v.RefInvPol=@p0", inv)
                : Q("SELECT VCislo, StavVC AS Stav, DatExp FROM SKzVC WHERE RefAG=@p0" + (AB(r, "ALL") ? "" : " AND StavVC>0") + " ORDER BY VCislo", skz);
            if (inTypes.Contains(t))
                rows.AddRange(Q("SELECT DISTINCT VCislo, 0 AS Stav, Expirace AS DatExp FROM DokladPol WHERE RefAg=@p0 AND RefSKz=@p1 AND VCislo<>''", ss.doc, skz)
                    .Where(x => !rows.Any(y => S(y["VCislo"]) == S(x["VCislo"]))));
            return Reply("SERIALS", "SERIAL", rows.Select(x =>
            {
                double d = doc == null || inv > 0 ? 0 : InDoc(ss.doc, skz, S(x["VCislo"]));
                var s = Row("SERIAL", x["VCislo"], "TYP", typ, "STAVVC", D(x["Stav"]) + (outTypes.Contains(t) ? -d : inTypes.Contains(t) ? d : 0));
                if (Ticks(x["DatExp"], -1) > 0) s["EXPIRY"] = S(Ticks(x["DatExp"], -1));
                return s;
            }));
        }

        /// <summary>The item's line of a stock-take list: SKZINVID carries the list (FrmPriceChecker,
        /// FrmSerial), or the line itself.</summary>
        static object InvLine(int inv, int skz)
        {
            return V("SELECT ID FROM SKzInv WHERE RefAg=@p0 AND RefSKz=@p1", inv, skz) ?? V("SELECT ID FROM SKzInv WHERE ID=@p0 AND RefSKz=@p1", inv, skz);
        }

        static string ValidateSerial(Session ss, XmlElement r)
        {
            int skz = AI(r, "SKZID"), t = AI(r, "TYPDOKLADU");
            string vc = A(r, "SERIAL");
            object q = t == 10 ? V("SELECT StavZsk FROM SKzInvVC WHERE RefInvPol=@p0 AND VCislo=@p1", InvLine(AI(r, "SKZINVID"), skz), vc)
                : V("SELECT StavVC FROM SKzVC WHERE RefAG=@p0 AND VCislo=@p1", skz, vc);
            double d = t == 10 || ss.doc < 0 ? 0 : InDoc(ss.doc, skz, vc);
            return One("VALIDATESERIALS", "VALIDATESERIAL", Row("AVAILABLE", D(q) + (outTypes.Contains(t) ? -d : inTypes.Contains(t) ? d : 0), "BELONG", q != null));
        }

        static string Print(XmlElement r)
        {
            string action = A(r, "ACTION");
            int id = AI(r, "ID");
            if (action == "REPORTS")
                return Reply("REPORTS", "REPORT", Q("SELECT s.*, t.UserName FROM Sestavy s LEFT JOIN Tiskarny t ON t.OrigName=s.Tiskarna " +
                    "WHERE s.Typ=@p0 OR s.Typ=-1 OR @p0=-1 ORDER BY s.Typ DESC, s.ID", AI(r, "DOKLADTYPE")).Select(x =>
                    Row("REPORTID", x["ID"], "REPORTNAME", x["Nazev"], "REPORTPRINTERORIG", x["Tiskarna"], "REPORTPRINTERUSER", x["UserName"])));
            if (action == "PRINTERS")
                return Reply("PRINTERS", "PRINTER", Q("SELECT * FROM Tiskarny").Select(x => Row("ORIGNAME", x["OrigName"], "USERNAME", x["UserName"])));
            if (action == "PRINT")
            {
                // Printing takes a report of the server and a printer (the chosen one or the report's own).
                object rep = V("SELECT Nazev FROM Sestavy WHERE ID=@p0", AI(r, "REPORTID")), tisk = A(r, "PRINTER") == "" ?
                    V("SELECT Tiskarna FROM Sestavy WHERE ID=@p0", AI(r, "REPORTID")) : V("SELECT OrigName FROM Tiskarny WHERE OrigName=@p0", A(r, "PRINTER"));
                if (rep == null || tisk == null || X("UPDATE Doklad SET Vytisteno=1 WHERE ID=@p0 AND Stav=1", id) == 0) return State("ERR");
                Console.WriteLine("Printed " + A(r, "CISLO") + ": " + rep + " on " + tisk);
                return State("OK");
            }
            return Reply("PRINTS", "PRINT", Q("SELECT d.*, a.Firma, a.Jmeno FROM Doklad d LEFT JOIN AD a ON a.ID=d.RefAD WHERE d.Stav=1 AND (d.ID=@p0 OR @p0=-1) " +
                "ORDER BY d.ID DESC LIMIT 50", id).Select(x =>
                {
                    // The totals as the terminal lists its own documents (formatted, rounded with VAT; a cash
                    // receipt's amount as paid).
                    double net, gross;
                    Totals(x, out net, out gross);
                    return Row("CISLO", x["Cislo"], "FIRMA", x["Firma"] == null ? "bez vazby" : (S(x["Jmeno"]) + " " + S(x["Firma"])).Trim(), "DATUM", Day(x["Datum"]),
                        "PRICE", net.ToString("#,0.00", Cz), "PRICEVAT", (I(x["Typ"]) == 18 ? gross : Rounded(gross)).ToString("#,0.00", Cz),
                        "FOREIGN", x["Mena"], "PRINTED", B(x["Vytisteno"]), "ID", x["ID"], "DOKLADTYPE", x["Typ"], "DOKLADSUBTYPE", x["Podtyp"], "NOEET", false,
                        "DEFREPORTID", V("SELECT ID FROM Sestavy WHERE Typ=@p0 OR Typ=-1 ORDER BY Typ DESC", x["Typ"]) ?? -1);
                }));
        }

        static string Balik(Session ss, XmlElement r)
        {
            string cislo = A(r, "CISLO").TrimStart('#');
            switch (A(r, "ACTION"))
            {
                case "CASE":
                    return Reply("CASES", "CASE", Q("SELECT * FROM Obaly WHERE IDS=@p0", cislo).Select(x =>
                        Row("IDOBALU", x["Druh"], "IDSOBALU", x["IDS"], "CANOPEN", B(x["CanOpen"]), "NAZEVOBALU", x["Nazev"], "KAPACITA", x["Kapacita"])));
                case "CLEAR":
                    // An emptied crate can be filled again (CANOPEN), a filled one only emptied.
                    foreach (string c in A(r, "CASES").Split(';').Where(x => x != ""))
                    {
                        X("DELETE FROM ObalyObsah WHERE RefObal IN (SELECT ID FROM Obaly WHERE IDS=@p0 OR ID=@p1)", c, I(c));
                        X("UPDATE Obaly SET CanOpen=1 WHERE IDS=@p0 OR ID=@p1", c, I(c));
                    }
                    return State("OK");
                case "TRANSSTART": ss.fill.Clear(); return State("OK");
                case "FILL": ss.fill.Add(new[] { A(r, "CASES"), A(r, "ID"), A(r, "QTY"), A(r, "SERIAL"), A(r, "EXP") }); return State("OK");
                case "TRANSFER":
                    foreach (string[] f in ss.fill)
                        foreach (string c in f[0].Split(';').Where(x => x != ""))
                        {
                            long exp;
                            X("INSERT INTO ObalyObsah SELECT ID, @p1, @p2, @p3, @p4 FROM Obaly WHERE IDS=@p0 OR ID=@p5", c, I(f[1]), D(f[2]), f[3],
                                long.TryParse(f[4], out exp) && exp > 0 ? (object)new DateTime(exp) : null, I(c));
                            X("UPDATE Obaly SET CanOpen=0 WHERE IDS=@p0 OR ID=@p1", c, I(c));
                        }
                    ss.fill.Clear();
                    return State("OK");
                case "NEW":
                    // The next free package number, kept for the document's partner.
                    int n = I(V("SELECT max(ID) FROM Baliky"), 0) + 1, k = n;
                    while (V("SELECT 1 FROM Baliky WHERE Cislo=@p0 UNION SELECT 1 FROM Balni WHERE Cislo=@p0", "BL" + k.ToString("000")) != null) k++;
                    var d = Doc(ss.doc);
                    X("INSERT INTO Baliky VALUES (@p0, @p1, @p2, 0, '', '', '', 0)", n, "BL" + k.ToString("000"), d == null ? -1 : d["RefAD"]);
                    return One("BALIKY", "BALIK", Row("CISLO", "BL" + k.ToString("000")));
                case "CLOSE":
                    // A package of the document's lines gets its weight (a new parcel when unknown).
                    var dc = Doc(ss.doc);
                    if (dc == null || V("SELECT 1 FROM DokladPol WHERE RefAg=@p0 AND BalniID=@p1", ss.doc, cislo) == null) return State("ERR");
                    if (X("UPDATE Baliky SET Brutto=@p0 WHERE Cislo=@p1", AD(r, "WEIGHT"), cislo) == 0)
                        X("INSERT INTO Baliky VALUES ((SELECT ifnull(max(ID),0)+1 FROM Baliky), @p0, @p1, @p2, '', '', '', 0)", cislo, dc["RefAD"], AD(r, "WEIGHT"));
                    return State("OK");
                case "PREPRAVCI": return Reply("PREPRAVCI", "PREPRAVCE", Q("SELECT Nazev FROM Prepravci").Select(x => Row("NAZEV", x["Nazev"])));
                case "VALIDATE":
                    // VARIES: the parcel holds lines of a document for another partner than its own.
                    return Reply("BALIKY", "BALIK", Q("SELECT b.*, a.Firma, a.Jmeno, a.Ulice, a.PSC, a.Obec FROM Baliky b LEFT JOIN AD a ON a.ID=b.RefAD WHERE b.Cislo=@p0", cislo).Select(x =>
                        Row("ID", x["ID"], "FIRMA", x["Firma"], "JMENO", x["Jmeno"], "ULICE", x["Ulice"], "PSC", x["PSC"], "OBEC", x["Obec"], "BRUTTO", x["Brutto"],
                            "EXTERNAL", x["External"], "PREPRAVCE", x["Prepravce"], "POZNAMKA", x["Pozn"], "VARIES",
                            V("SELECT 1 FROM DokladPol p JOIN Doklad d ON d.ID=p.RefAg WHERE p.BalniID=@p0 AND d.RefAD<>@p1", x["Cislo"], x["RefAD"]) != null)));
                case "PAIR":
                    return State(X("UPDATE Baliky SET Brutto=@p0, External=@p1, Pozn=@p2, Prepravce=@p3, Sparovano=1 WHERE ID=@p4", AD(r, "BRUTTO"), A(r, "EXTERNAL"),
                        A(r, "POZNAMKA"), A(r, "PREPRAVCE"), AI(r, "ID")) > 0 ? "OK" : "ERR");
                case "VYPRAZDNI":
                    return State(X("UPDATE Baliky SET Brutto=0, External='', Prepravce='', Pozn=@p0, Sparovano=0 WHERE ID=@p1", A(r, "POZNAMKA"), AI(r, "ID")) > 0 ? "OK" : "ERR");
            }
            return State("ERR");
        }

        /// <summary>A new EAN of the item (its cards in every store); refused when empty or
        /// carried by another item.</summary>
        static bool ChangeEan(int id, string ean)
        {
            object ids = V("SELECT IDS FROM SKz WHERE ID=@p0", id);
            if (ids == null || ean.Trim() == "" ||
                V("SELECT 1 FROM SKz WHERE IDS<>@p0 AND (EAN=@p1 OR ID IN (SELECT RefAg FROM SKzNC WHERE EAN=@p1))", ids, ean) != null) return false;
            X("UPDATE SKz SET EAN=@p0 WHERE IDS=@p1", ean, ids);
            return true;
        }

        static string Location(XmlElement r)
        {
            string loc = A(r, "LOCATION"), vc = A(r, "EVCISLO");
            int id = AI(r, "ID");
            object umist = V("SELECT ID FROM Umisteni WHERE IDS=@p0 OR EAN=@p0", loc);
            switch (A(r, "OPERATION"))
            {
                case "ADD":
                    if (umist != null && V("SELECT 1 FROM UmistStav WHERE RefUmist=@p0 AND RefSKz=@p1", umist, id) == null)
                        X("INSERT INTO UmistStav (RefUmist, RefSKz, Stav) VALUES (@p0, @p1, 0)", umist, id);
                    return One("LOCATIONS", "LOCATION", Row("INSERTOK", umist != null));
                case "VAL":
                    return One("LOCATIONS", "LOCATION", Row("INSERTOK", V("SELECT 1 FROM UmistStav WHERE RefUmist=@p0 AND RefSKz=@p1", umist, id) != null));
                case "BAD":
                    // A scan of a location that the item is not placed in, kept for the store.
                    X("INSERT INTO ChybnaUmisteni VALUES (@p0, @p1, @p2)", DateTime.Now, id, loc);
                    return State("OK");
            }
            var rows = id != -1
                ? Q("SELECT m.ID, m.Nazev, m.IDS, m.EAN, u.Stav, u.VCislo FROM UmistStav u JOIN Umisteni m ON m.ID=u.RefUmist WHERE u.RefSKz=@p0 ORDER BY m.IDS", id)
                : Q("SELECT s.ID, s.Nazev, s.IDS, s.EAN, u.Stav, u.VCislo FROM UmistStav u JOIN SKz s ON s.ID=u.RefSKz WHERE u.RefUmist=@p0 ORDER BY s.IDS", umist);
            return Reply("LOCATIONS", "ITEM", rows.Select(x => Row("ID", x["ID"], "NAZEV", x["Nazev"], "IDS", x["IDS"], "EAN", x["EAN"], "STAV", x["Stav"],
                "EVCISLO", x["VCislo"], "HIGH", vc != "" && S(x["VCislo"]) == vc)));
        }
    }
}
