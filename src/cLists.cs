/*
 * Small holder classes for printers, reports, payment methods, warehouses, code lists and items to
 * insert. Most override ToString to return the text that should be shown, which is the text a
 * WinForms list or combo box uses when it displays such an object without a DisplayMember.
 */
using System;

namespace WelviVio
{
    public class printItem
    {
        internal int id;
        internal int dokladType;
        internal int dokladSubType;
        internal string cislo;

        internal printItem(int dokladType, int dokladSubType, string cislo, int id)
        {
            this.dokladType = dokladType;
            this.dokladSubType = dokladSubType;
            this.cislo = cislo;
            this.id = id;
        }
    }

    /// <summary>
    /// origName and userName are stored separately; ToString shows only userName.
    /// </summary>
    internal class myPrinter
    {
        internal string origName;
        internal string userName;

        public myPrinter(string origName, string userName)
        {
            this.origName = origName;
            this.userName = userName;
        }

        public override string ToString()
        {
            return userName;
        }
    }

    /// <summary>
    /// Pairs a report ID and name with a myPrinter; the name is what ToString shows.
    /// </summary>
    internal class reportPrinter
    {
        internal int reportID;
        internal string reportName;
        internal myPrinter printer;

        internal reportPrinter(int reportID, string reportName, myPrinter printer)
        {
            this.reportID = reportID;
            this.reportName = reportName;
            this.printer = printer;
        }

        public override string ToString()
        {
            return reportName;
        }
    }

    internal class pairByItem
    {
        internal string pairBy;
        internal string representation;

        public override string ToString()
        {
            return representation;
        }

        internal pairByItem(string pairBy, string representation)
        {
            this.pairBy = pairBy;
            this.representation = representation;
        }
    }

    internal class payMethod
    { 
        internal int id;
        internal string nazev;
        internal bool paragon;
        internal string poznamka;

        public override string ToString()
        {
 	        return nazev;
        }

        internal payMethod(int id, string nazev, bool paragon, string poznamka)
        {
            this.id = id;
            this.nazev = nazev;
            this.paragon = paragon;
            this.poznamka = poznamka;
        }
    }

    /// <summary>
    /// Keeps the CZ and XML texts side by side; only CZ is shown by ToString.
    /// </summary>
    public class payMethodOff
    {
        internal int id;
        internal string CZ;
        internal string XML;
        internal bool paragon;

        public payMethodOff(int id, string cz, string XML, bool paragon)
        {
            this.id = id;
            this.CZ = cz;
            this.XML = XML;
            this.paragon = paragon;
        }
        public override string ToString()
        {
            return CZ;
        }
    }

    internal class sklad
    {
        internal int id;
        internal string IDS;
        internal string nazev;
        /// <summary>
        /// The shown text depends on IDS: "@" shows the name alone, "#" gives "# name", and
        /// anything else gives "IDS - name", e.g. "01 - X".
        /// </summary>
        public override string ToString()
        {
            if(IDS == "@")
                return nazev;
            if(IDS == "#")
                return IDS + " " + nazev;
            return IDS + " - " + nazev;
        }

        internal sklad(int id, string IDS, string nazev)
        {
            this.id = id;
            this.IDS = IDS;
            this.nazev = nazev;
        }
    }

    internal class ciselnik
    {
        internal int ID;
        internal string IDS;
        internal string stext;

        /// <summary>
        /// Always joins IDS and stext with " - ".
        /// </summary>
        public override string ToString()
        {
            return this.IDS + " - " + this.stext;
        }

        internal ciselnik(int id, string IDS, string nazev)
        {
            this.ID = id;
            this.IDS = IDS;
            this.stext = nazev;
        }
    }

    internal class cbItem
    {
        internal int id;
        internal string text;
        public override string ToString()
        {
            return this.text;
        }

        internal cbItem(int id, string text)
        {
            this.id = id;
            this.text = text;
        }
    }

    /// <summary>
    /// Holds a quantity with its serial and expiry; the constructor copies all three values.
    /// </summary>
    internal class itemToInsert
    {
        internal double qty;
        internal string serial;
        internal DateTime expirace;

        public itemToInsert(double qty, string serial, DateTime expirace)
        {
            this.qty = qty;
            this.serial = serial;
            this.expirace = expirace;
        }
    }
}
