/*
 * Declares data-only types shared by the program: enums for text alignment, fill style and measure
 * units, a PrintInfo struct of print settings, several small record structs, and three enums whose
 * members carry explicit 0/1 values. None of the types has methods or validation; they only hold
 * fields.
 */
using System;

namespace WelviVio
{
    /// <summary>
    /// Members without explicit values are numbered from 0 in declaration order, so vTop, hLeft,
    /// Transparent and kPixels are 0 and also each enum's default; inserting or reordering members
    /// changes any stored numbers.
    /// </summary>
    public enum TextVertAlign { vTop, vBottom, vCenter };
    public enum TextHorAlign { hLeft, hRight, hCenter };
    public enum FillStyle { Transparent, Opaque };
    
    public enum MeasureUnit { kPixels, kInches, kMillimeters, kCentimeters, kPoints };

    public struct PrintInfo
    {
        public int printer;
        public int port;
        public int paper;
        public int paper_width;
        public int paper_height;
        public int color_mode;
        public bool portrait;
        public bool draft_mode;
        public int left_margin;
        public int top_margin;
        public int right_margin;
        public int bottom_margin;
        public int start_page;
        public int end_page;
    };


    public struct scale
    {
        public Boolean stable;
        public double wg;
    }

    public struct obal
    {
        public String cislo;
        public String nazevObalu;
        public int idObalu;
        public String idsObalu;
        public Boolean canOpen;
        public int kapacita;
    }


    /// <summary>
    /// Internal, so usable only inside this assembly, as is ididpair.
    /// </summary>
    internal struct printHeader
    {
        internal String caption;
        internal String dodani;
        internal String vystaveni;
        internal int typDokladu;
        internal String partner;
        internal String prijemce;
        internal String mobilniNazev;
        internal int typDanoveho;
    }


    internal struct ididpair
    {
        internal int id1;
        internal int id2;
    }

    public struct itemInfo
    {
        public string ids;
        public string ean;
        public string name;
        public string unit;
        public string note;
        public int typ;
    }

    // opinpad reader constants
    public enum OvereniEnum
    {
        /// <summary>
        /// Values are explicit, so member order does not matter here; in each of these three enums
        /// the member set to 0 is what an unset field of that type holds.
        /// </summary>
        Overovaci = 1,
        Produkcni = 0
    }
    public enum PrvniZaslaniEnum
    {
        Prvni = 1,
        Opakovane = 0
    }
    public enum RezimEnum
    {
        Standardni = 0,
        Zjednoduseny = 1

    }

}
