using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

namespace WelviVio
{
	public partial class FrmPriceChecker : System.Windows.Forms.Form
	{
		#region Private variables	
		private FrmSlipSummary frmSumm;
		private Configuration conf;
		private phCommSync pc;
		private System.ComponentModel.IContainer components;
		private TextBox tbEAN;
		private TextBox tbName;
		private Button btnVaha;
		private Button btnSave;
		private Button btnClose;
		private LinkLabel llStock;
		private Label lbStockCapt;
		private Label lbDescription;
		private Button btnKeyb;
		private Button btnFind;
		private Label lbBatch;
		private Label lbIDS;
		private Panel panel1;
		private Panel panel2;
		private Panel pnlPrice;
		private Label lbCaptVAT;
		private Label lbDiscCapt;
		private LinkLabel llDiscount;
		private LinkLabel llCenaIDS;
		private Label lbCaption;
		private LinkLabel label1;
		private Panel panel3;
		private Panel pnlInsert;
		private TextBox tbNumber;
		private Label lbVlozit;
		private Label lbLeft;
		private Button btnNext;
		private Panel pnlQueue;
		private TrackBar tbList;
		private Button btnAll;
		private Button btnHidden;
		private Button btnAktual;
		private Panel pnlList;
		private Button btnVykryte;
		private Panel panel4;
		private CheckBox cbAutoInsert;
		private LinkLabel llEAN;
		private Panel pnlChange;
		private Label label3;
		private Button btnStorno;
		private TextBox tbNewValue;
		private Panel pnlInventura;
		private Label label7;
		private Label label8;
		private Label lbSkut;
		private Label lbEvid;
		private Label lbEvidCapt;		
		private Button btnReset;
		private LinkLabel llBal;
		private LinkLabel llSNcapt;
		private LinkLabel lbPrice;
		private LinkLabel lbPriceVAT;
		private TextBox tbPriceVAT;
		private TextBox tbPrice;
		private int typVC;
		private LinkLabel llTypKarty;
		private TextBox tbDiscount;
		private int typ;
		private double price;
		private double vnakup;
		private double discount;
		private bool priceInclVAT;
		private int levelVAT;
		private double percentVAT;
		private int lastfrom;
		private bool showHidden;
		private bool showEnough;
		private bool showAdd;
		private bool qtyMode;
		private bool showMinReached;
		/// <summary>
		/// Both dictionaries use the same int key, so an item taken from itemsFiltered can be found
		/// again in items by that key.
		/// </summary>
		private Dictionary<int, DATitem> items; // Vsechny polozky
		private Dictionary<int, DATitem> itemsFiltered; // Jen ty, ktere odpovidaji filtru
		/// <summary>
		/// This may be null while no item is selected, so code that reads it has to allow for that.
		/// </summary>
		private DATitem actualItem; // Polozka, kvraz evidujeme pocet
		private System.Xml.XmlNode xn;
		private Label[] lbListQty;
		private Label[] lbListUnitPrice;
		private Label[] lbListPrice;
		private Label[] lbListPriceVAT;
		private Label[] lbListQtyFinal;
		private Label[] lbListDiscount;
		private Label[] lbListSerial;
		private Label[] lbListPozn;
		private LinkLabel[] llListNazev;
		private CheckBox[] cbListHide;
		private Label lbMJ;
		private string table;
		private bool vratka;
		private FrmChoose fch;
		private Label lbTaraCapt;
		private Label lbBruttoCapt;
		private Label lbBrutto;
		private Label lbTara;
		private bool balikNotEmpty;
		private Label lbNacitam;
		private DateTime exp;
		private string serial;
		private bool qtySpec;
		private bool isWeight;
		private info128 info;
		private double maxSleva;
		private Panel pnlBal;
		private Panel pnlBalik;
		private LinkLabel llBalik;
		private Label label2;
		private TextBox tbBalik;
		private Button btnNovy;
		private Button btnAdvanced;
		private Label lbVahaBaliku;
		private Button btnVrat;
		private Panel pnlPrepravka;
		private CheckBox cbPlneBaliky;
		private bool isIndividual;
		#endregion
		private ScaleInterface sci;

		/// <summary>
		/// Components are released only on an explicit Dispose, where disposing is true. On the
		/// finalizer path they may already be collected and must not be touched.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing){
				// The container may never have been created, so it is checked for null before it
				// is disposed.
				if(components != null){
					components.Dispose();
				}
			}
			// The base call runs on both paths, so the form's own handle and resources are
			// released even when disposing is false.
			base.Dispose(disposing);
		}
	}
}
