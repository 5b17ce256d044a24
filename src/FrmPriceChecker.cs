/*
 * Holds the state of a Windows Forms window: price, discount and VAT values, display flags, an
 * all-items and a filtered item dictionary keyed by int, arrays of row labels and controls, and
 * references to other forms, configuration and a scale interface. Only Dispose carries logic here.
 */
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
		private int typVC;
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
		private Dictionary<int, DATitem> items; // Vsechny polozky
		private Dictionary<int, DATitem> itemsFiltered; // Jen ty, ktere odpovidaji filtru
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
		private string table;
		private bool vratka;
		private FrmChoose fch;
		private bool balikNotEmpty;
		private DateTime exp;
		private string serial;
		private bool qtySpec;
		private bool isWeight;
		private info128 info;
		private double maxSleva;
		private bool isIndividual;
		#endregion
		private ScaleInterface sci;

		/// <summary>
		/// When disposing is true, the designer container is disposed too; either way the base Form
		/// then releases its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing){
				// The null check skips disposal when no container was ever assigned.
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
