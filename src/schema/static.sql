-- Schema of the terminal's static database: the server's copy that OFFLINE ACTION=DATA hands over
-- whole. Column names, order and types follow the offline SQL of the program (sqlCommandSet.cs,
-- phCommSync*.cs, DataStore.cs); types are SQL Server CE names that the SqlCe stand-in maps back.
-- AD takes positional inserts from DataStore.downloadAD (27 columns in that order) and sCrady is
-- copied whole into the documents database (FrmOffline), so neither may gain or reorder columns.
CREATE TABLE AD (ID int PRIMARY KEY, ICO nvarchar(10), DIC nvarchar(20), Firma nvarchar(64), Jmeno nvarchar(64),
  Ulice nvarchar(64), Obec nvarchar(64), PSC nvarchar(10), Firma2 nvarchar(64), Jmeno2 nvarchar(64), Ulice2 nvarchar(64),
  Obec2 nvarchar(64), PSC2 nvarchar(10), CenyIDS int, Splatnost int, Pozn nvarchar(255), Tel nvarchar(40), GSM nvarchar(40),
  Email nvarchar(64), RelFormUh int, Cislo nvarchar(20), Utvar nvarchar(64), Utvar2 nvarchar(64), Toler int, Kredit float,
  MaxSleva float, Zprava nvarchar(255));
CREATE TABLE ADdodaci (ID int PRIMARY KEY, RefAg int, Firma2 nvarchar(64), Utvar2 nvarchar(64), Jmeno2 nvarchar(64),
  Ulice2 nvarchar(64), PSC2 nvarchar(10), Obec2 nvarchar(64), Tel2 nvarchar(40), Email2 nvarchar(64), RefZeme2 int, Vychozi bit);
-- RelAgID 20: individual price of an item (SKzID = SKz.ID); 22: discount on a stock group (SKzID = SkCS.ID).
CREATE TABLE ADcn (ID int PRIMARY KEY, ADID int, RelAgID int, SKzID int, Price float, SDPH bit, Sleva float);
-- RelTpFak 1 invoice, 4 advance invoice, 6 pro forma, 8 credit note.
CREATE TABLE FA (ID int PRIMARY KEY, Cislo nvarchar(20), Datum datetime, DatSplat datetime, RelTpFak int, RefAD int,
  RefCM int, SText nvarchar(255), KcCelkemBez float, KcCelkem float, CmCelkem float, KcLikv float, CmLikv float,
  Kc0 float, Kc1 float, Kc1DPH float, Kc2 float, Kc2DPH float, Kc3 float, Kc3DPH float);
-- One card per item and store. RelSkTyp 1 card, 2 text, 3 service, 4 kit, 5 product, 6 set;
-- RelSKzVC 0 none, 1 serial numbers, 2 batches; RelDPHn/RelDPHp index Configuration.dph.
CREATE TABLE SKz (ID int PRIMARY KEY, IDS nvarchar(20), EAN nvarchar(20), Nazev nvarchar(64), SText nvarchar(255),
  MJ nvarchar(10), MJ2 nvarchar(10), MJ2koef float, MJ3 nvarchar(10), MJ3koef float, RefSklad int, RefSkSkup int,
  RelDPHn int, RelDPHp int, RelSkTyp int, RelSKzVC int, secondaryEAN nvarchar(255), NakupC float, NakupDPH float,
  NakupCM float, Popis ntext);
CREATE TABLE SKzStav (SKzID int PRIMARY KEY, Stav float, StavRez float);
CREATE TABLE SKzVC (ID int PRIMARY KEY, RefAG int, VCislo nvarchar(40), StavVC float, DatExp datetime);
CREATE TABLE SKzNC (ID int PRIMARY KEY, RefAg int, RefAd int, EAN nvarchar(20), MJEAN nvarchar(10), MJkoefEAN float,
  NakupC float, RefCM int, SDPH bit, CmKurs float);
CREATE TABLE SKzCn (SKzID int, PriceID int, Price float);
-- Price of a kit component: RefAg = SKzPol.ID of the component, RefSkCeny = SkCeny.ID.
CREATE TABLE SKzCnPol (ID int PRIMARY KEY, RefAg int, RefSkCeny int, ProdejC float);
-- RelTypPol 0 component of a kit or set, 1 attached item.
CREATE TABLE SKzPol (ID int PRIMARY KEY, RefAg int, RefSKz int, Mnozstvi float, RelTypPol int, OrderFld int,
  PrijemSZ bit, NevysklSZ bit);
CREATE TABLE SKzInvLst (ID int PRIMARY KEY, Cislo nvarchar(20), SText nvarchar(64), Datum datetime, RefSklad int);
CREATE TABLE SKzInv (ID int PRIMARY KEY, RefAg int, RefSKz int, StavZ float, StavZsk float);
CREATE TABLE SKzInvVC (ID int PRIMARY KEY, RefInvPol int, RefSKz int, VCislo nvarchar(40), StavZsk float);
CREATE TABLE SkCS (ID int PRIMARY KEY, IDS nvarchar(20), SText nvarchar(64), RefCm int, SDPHNC bit, CmKurs float);
CREATE TABLE SkCSPol (ID int PRIMARY KEY, RefAg int, RefSkCeny int, UpravSEx bit, SDPH bit, RefCm int, RelTpZkr int,
  CmKurs float);
-- RelTpCeny 0 the base price list; RelTpZkr -2 rounds to two decimals (Configuration.myRound).
CREATE TABLE SkCeny (ID int PRIMARY KEY, IDS nvarchar(10), SText nvarchar(64), SDPH bit, RefCm int, RelTpCeny int,
  RelTpZkr int, CmKurs float);
CREATE TABLE sSklad (ID int PRIMARY KEY, IDS nvarchar(10), SText nvarchar(64));
CREATE TABLE sSTR (ID int PRIMARY KEY, IDS nvarchar(10), SText nvarchar(64));
CREATE TABLE sCIN (ID int PRIMARY KEY, IDS nvarchar(10), SText nvarchar(64));
CREATE TABLE sUcet (ID int PRIMARY KEY, IDS nvarchar(20), SText nvarchar(64));
-- UseInAgPH: paid at once (receipt); Pozn: surcharge in percent, negative adds; ForEET: registered sale.
CREATE TABLE sFormUh (ID int PRIMARY KEY, IDS nvarchar(20), UseInAgPH bit, Pozn nvarchar(64), ForEET bit);
CREATE TABLE sCmeny (ID int PRIMARY KEY, Kod nvarchar(3), Kurs float, Datum datetime);
-- RelCrAg: agenda of phCommSync.getIdRady; RelCRtyp 1 invoice, 8 receipt (agenda 22).
CREATE TABLE sCrady (ID int PRIMARY KEY, IDS nvarchar(10), Cislo nvarchar(20), RelCrAg int, RelCRtyp int, RefCrUc int);
CREATE TABLE sZAK (ID int PRIMARY KEY, Cislo nvarchar(20), SText nvarchar(64), RefAD int, Firma nvarchar(64),
  Jmeno nvarchar(64), Ulice nvarchar(64), PSC nvarchar(10), Obec nvarchar(64), ICO nvarchar(10), DIC nvarchar(20),
  Tel nvarchar(40), Email nvarchar(64), RefZeme int, Firma2 nvarchar(64), Jmeno2 nvarchar(64), Ulice2 nvarchar(64),
  PSC2 nvarchar(10), Obec2 nvarchar(64), Tel2 nvarchar(40), Email2 nvarchar(64), RefZeme2 int);
CREATE TABLE sCompany (Firma nvarchar(64), Jmeno nvarchar(64), Ulice nvarchar(64), PSC nvarchar(10), Obec nvarchar(64),
  IC nvarchar(10), DIC nvarchar(20), Tel nvarchar(40), mail nvarchar(64), registr nvarchar(255), web nvarchar(64));
-- Packages with their content; BalniPol.IDS is the item code (SKz.IDS).
CREATE TABLE Balni (ID int PRIMARY KEY, Cislo nvarchar(20), RefSklad int);
CREATE TABLE BalniPol (ID int PRIMARY KEY, RefAg int, IDS nvarchar(20), Mnozstvi float, VCislo nvarchar(40));
CREATE TABLE skonfig (verze int, lastFull datetime);
