-- Stand-in for the program's server: the server's own tables, kept apart from the static database
-- (src/schema/static.sql) that it hands to the terminal whole.
CREATE TABLE Users (ID int PRIMARY KEY, Jmeno nvarchar(32), Heslo nvarchar(32));
-- Each row becomes an attribute of the SETTING reply (a public field of Configuration).
CREATE TABLE Settings (Nazev nvarchar(64) PRIMARY KEY, Hodnota nvarchar(255));
-- The business register that ARES looks up.
CREATE TABLE Ares (ICO nvarchar(10) PRIMARY KEY, DIC nvarchar(20), Firma nvarchar(64), Ulice nvarchar(64),
  PSC nvarchar(10), Obec nvarchar(64));
-- Orders and invoices whose lines documents are made from. Druh OBP received order (types 7, 16,
-- 20), OBV issued order (8), FA invoice (11, Cislo = FA.Cislo). Vyrizeno 1 when fulfilled.
CREATE TABLE Obj (ID int PRIMARY KEY, Druh nvarchar(4), Cislo nvarchar(20), Datum datetime, DatOd datetime,
  DatDo datetime, RefAD int, RefDod int, RefZAK int, SText nvarchar(64), Mena nvarchar(3), Kurs float,
  Vyrizeno int DEFAULT 0, Storno nvarchar(32) DEFAULT '', Cil int DEFAULT 1);
CREATE TABLE ObjPol (ID int PRIMARY KEY, RefAg int, RefSKz int, Mnozstvi float, Plneno float DEFAULT 0, Cena float,
  SDPH bit, RelDPH int, Sleva float DEFAULT 0);
-- Documents: Stav 0 while in progress on a terminal, 1 finished; Kontrola: check state of
-- ASKCHECKER (0 unchecked, 1 incomplete, 2 checked).
CREATE TABLE Doklad (ID INTEGER PRIMARY KEY, Typ int, Podtyp int DEFAULT 0, Cislo nvarchar(20) DEFAULT '',
  Datum datetime, DatSplat datetime, RefAD int DEFAULT -1, RefDod int DEFAULT -1, RefZAK int DEFAULT -1,
  Sklad int, SkladCil int DEFAULT -1, RefObj int DEFAULT -1, Tabulka nvarchar(8) DEFAULT '', FormUh int DEFAULT -1,
  Str int DEFAULT -1, Cin int DEFAULT -1, Mena nvarchar(3) DEFAULT '', Kurs float DEFAULT 1, Text nvarchar(64) DEFAULT '',
  Pozn nvarchar(255) DEFAULT '', PoznInt nvarchar(255) DEFAULT '', Ucet nvarchar(20) DEFAULT '',
  CisloObj nvarchar(32) DEFAULT '', Rada nvarchar(10) DEFAULT '', SlevaDoklad float DEFAULT 0, SlevaPolozky float DEFAULT 0, SlevaZlevnene bit DEFAULT 0,
  Kontrola int DEFAULT 0, Stav int DEFAULT 0, Vytisteno bit DEFAULT 0, Sledovani nvarchar(64) DEFAULT '');
CREATE TABLE DokladPol (ID INTEGER PRIMARY KEY, RefAg int, RefSKz int, RadID int DEFAULT -1, Mnozstvi float,
  Cena float, SDPH bit, Sleva float DEFAULT 0, RelDPH int, VCislo nvarchar(40) DEFAULT '', Expirace datetime,
  SText nvarchar(255) DEFAULT '', Pozn nvarchar(64) DEFAULT '', BalniID nvarchar(64) DEFAULT '');
-- Crates filled by the bulk screens (BALIK CASE/FILL/TRANSFER), their kind (Druh), and their content.
CREATE TABLE Obaly (ID int PRIMARY KEY, IDS nvarchar(20), Nazev nvarchar(64), Kapacita float, CanOpen bit, Druh int);
CREATE TABLE ObalyObsah (RefObal int, RefSKz int, Mnozstvi float, VCislo nvarchar(40), Expirace datetime);
-- Parcels paired with carriers (BALIK VALIDATE/PAIR).
CREATE TABLE Baliky (ID int PRIMARY KEY, Cislo nvarchar(20), RefAD int, Brutto float, External nvarchar(40),
  Prepravce nvarchar(32), Pozn nvarchar(64), Sparovano bit DEFAULT 0);
CREATE TABLE Prepravci (Nazev nvarchar(32));
CREATE TABLE Umisteni (ID int PRIMARY KEY, IDS nvarchar(20), Nazev nvarchar(64), EAN nvarchar(20));
CREATE TABLE UmistStav (RefUmist int, RefSKz int, VCislo nvarchar(40) DEFAULT '', Stav float);
-- Wrong locations reported by the put-away screen (LOCATION BAD).
CREATE TABLE ChybnaUmisteni (Datum datetime, RefSKz int, Umisteni nvarchar(20));
-- Reports of PRINT (Typ -1 serves every document type), each printed on a printer's OrigName.
CREATE TABLE Sestavy (ID int PRIMARY KEY, Nazev nvarchar(64), Typ int, Tiskarna nvarchar(64));
CREATE TABLE Tiskarny (OrigName nvarchar(64), UserName nvarchar(64));
