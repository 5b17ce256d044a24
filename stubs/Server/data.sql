-- Stand-in for the program's server: its small data set (static tables and the server's own).
INSERT INTO sSklad VALUES (1,'HL','Hlavní sklad'),(2,'PRO','Prodejna');
INSERT INTO sSTR VALUES (1,'CEN','Centrála'),(2,'POB','Pobočka Brno');
INSERT INTO sCIN VALUES (1,'PRODEJ','Prodej zboží'),(2,'SERVIS','Servis');
INSERT INTO sUcet VALUES (1,'KB','Komerční banka 123456789/0100'),(2,'CS','Česká spořitelna 987654321/0800');
INSERT INTO sFormUh VALUES (1,'Hotově',1,'0',1),(2,'Převodem',0,'0',0),(3,'Kartou',1,'-2',1);
INSERT INTO sCmeny VALUES (1,'EUR',25.0,'2026-01-02 00:00:00'),(2,'USD',23.0,'2026-01-02 00:00:00');
INSERT INTO sCrady VALUES (1,'PR','260001',25,0,NULL),(2,'FV','260001',22,1,NULL),(3,'VY','260001',27,0,NULL),
  (4,'PJ','260001',26,0,NULL),(5,'OP','260001',21,0,NULL),(6,'OV','260001',10,0,NULL),(7,'VR','260001',32,0,NULL),
  (8,'PV','260001',33,0,NULL),(9,'IN','260001',51,0,NULL),(10,'PD','260001',3,0,NULL),(11,'ZF','260001',22,8,NULL),
  (12,'NA','260001',24,0,NULL);
INSERT INTO sCompany VALUES ('Vzorový sklad s.r.o.','','Skladová 1','11000','Praha','24681351','CZ24681351',
  '+420 000 000 001','sklad@example.cz','Zapsáno v OR u MS v Praze, C 000000','www.example.cz');
INSERT INTO skonfig VALUES (104,'2026-01-02 06:00:00');
INSERT INTO AD VALUES
  (1,'12345679','CZ12345679','Alfa Stavby s.r.o.','Jan Novák','Dlouhá 12','Praha','11000','','','','','',1,14,'',
   '+420 111 111 111','','alfa@example.cz',2,'AD001','','',5,50000,10,''),
  (2,'87654326','CZ87654326','Beta Obchod a.s.','Eva Malá','Masarykova 3','Brno','60200','Beta Obchod a.s.',
   'Sklad Beta','Průmyslová 8','Brno','62700',2,30,'',  '+420 222 222 222','','beta@example.cz',2,'AD002','','',0,NULL,5,
   'Zboží předávat jen proti podpisu.'),
  (3,'','','','Karel Dvořák','Polní 5','Kolín','28002','','','','','',1,0,'','','','',1,'AD003','','',0,NULL,0,'');
INSERT INTO ADdodaci VALUES (1,1,'Alfa Stavby s.r.o.','','stavba Škola','Školní 1','25001','Brandýs nad Labem','','',NULL,1),
  (2,1,'Alfa Stavby s.r.o.','','sklad Alfa','Skladová 9','19000','Praha','','',NULL,0),
  (3,2,'Beta Obchod a.s.','','prodejna Beta','Náměstí 1','66401','Bílovice','','',NULL,0);
INSERT INTO sZAK VALUES (1,'ZAK001','Rekonstrukce školy',1,'Alfa Stavby s.r.o.','Jan Novák','Dlouhá 12','11000','Praha',
  '12345679','CZ12345679','','',NULL,'Alfa Stavby s.r.o.','stavba Škola','Školní 1','25001','Brandýs nad Labem','','',NULL),
  (2,'ZAK002','Vybavení prodejny',2,'Beta Obchod a.s.','Eva Malá','Masarykova 3','60200','Brno','87654326','CZ87654326',
  '','',NULL,'','','','','','','',NULL);
INSERT INTO SkCS VALUES (1,'SPOJ','Spojovací materiál',NULL,0,NULL),(2,'NAR','Nářadí',NULL,0,NULL),
  (3,'POTR','Potraviny',NULL,0,NULL),(4,'KNIHY','Knihy',NULL,0,NULL);
INSERT INTO SkCeny VALUES (1,'ZAKL','Základní',0,NULL,0,-2,NULL),(2,'VO','Velkoobchod',0,NULL,1,-2,NULL);
INSERT INTO SkCSPol VALUES (1,1,1,0,0,NULL,-2,NULL),(2,2,1,0,0,NULL,-2,NULL),(3,3,1,0,0,NULL,-2,NULL),
  (4,4,1,0,0,NULL,-2,NULL),(5,1,2,0,0,NULL,-2,NULL),(6,2,2,0,0,NULL,-2,NULL),(7,3,2,0,0,NULL,-2,NULL),(8,4,2,0,0,NULL,-2,NULL);
-- Items: one card per store (the IDS repeats in store 2).
INSERT INTO SKz VALUES
  (101,'SRB-M6','8594000100010','Šroub M6x40','pozinkovaný','ks','krt',100,NULL,NULL,1,1,2,2,1,0,'/8594000100997:100/',1.5,1.82,NULL,'Šroub s šestihrannou hlavou M6, délka 40 mm.'),
  (102,'VRT-8','8594000100027','Vrták do betonu 8 mm','SDS plus','ks',NULL,NULL,NULL,NULL,1,2,2,2,1,0,NULL,45,54.45,NULL,NULL),
  (103,'BAR-B1','8594000100034','Barva bílá 1 l','vnitřní','l',NULL,NULL,NULL,NULL,1,2,2,2,1,2,NULL,120,145.2,NULL,NULL),
  (104,'AKU-18','8594000100041','Vrtačka AKU 18V','2 baterie','ks',NULL,NULL,NULL,NULL,1,2,2,2,1,1,NULL,2100,2541,NULL,'Aku vrtačka 18 V, 2 baterie, kufr.'),
  (105,'CHL-K','8594000100058','Chléb kmínový','1 kg','ks',NULL,NULL,NULL,NULL,1,3,1,1,1,0,NULL,30,33.6,NULL,NULL),
  (106,'KNI-S','8594000100065','Kniha Skladník','','ks',NULL,NULL,NULL,NULL,1,4,0,0,1,0,NULL,200,200,NULL,NULL),
  (107,'SYR-E','2801070000000','Sýr eidam 30%','vážený','kg',NULL,NULL,NULL,NULL,1,3,1,1,1,0,NULL,120,134.4,NULL,NULL),
  (201,'SRB-M6','8594000100010','Šroub M6x40','pozinkovaný','ks','krt',100,NULL,NULL,2,1,2,2,1,0,'/8594000100997:100/',1.5,1.82,NULL,NULL),
  (204,'AKU-18','8594000100041','Vrtačka AKU 18V','2 baterie','ks',NULL,NULL,NULL,NULL,2,2,2,2,1,1,NULL,2100,2541,NULL,NULL);
INSERT INTO SKzStav VALUES (101,500,20),(102,40,0),(103,30,0),(104,3,0),(105,25,0),(106,8,0),(107,12.5,0),(201,100,0),(204,1,0);
INSERT INTO SKzVC VALUES (1,103,'B2601',20,'2027-06-30 00:00:00'),(2,103,'B2602',10,'2027-12-31 00:00:00'),
  (3,104,'SN1001',1,NULL),(4,104,'SN1002',1,NULL),(5,104,'SN1003',1,NULL),(6,204,'SN2001',1,NULL);
INSERT INTO SKzNC VALUES (1,101,NULL,'8594000100980','krt',100,NULL,NULL,NULL,NULL),(2,102,2,NULL,NULL,NULL,42,NULL,0,NULL);
INSERT INTO SKzCn VALUES (101,1,2.9),(102,1,89),(103,1,199),(104,1,3490),(105,1,39.9),(106,1,299),(107,1,179.9),(201,1,2.9),(204,1,3490),
  (101,2,2.5),(102,2,79),(103,2,179),(104,2,3190),(105,2,35),(106,2,279),(107,2,159),(201,2,2.5),(204,2,3190);
-- Partner 1 has its own price of item 101, partner 2 a 10 % discount on tools.
INSERT INTO ADcn VALUES (1,1,20,101,2.4,0,NULL),(2,2,22,2,NULL,0,10);
INSERT INTO FA VALUES
  (1,'FV250101','2025-12-01 00:00:00','2025-12-15 00:00:00',1,1,NULL,'Materiál stavba',1000,1210,NULL,1210,NULL,0,0,0,1000,210,0,0),
  (2,'FV250102','2025-12-10 00:00:00','2026-12-24 00:00:00',1,2,NULL,'Nářadí',2000,2420,NULL,420,NULL,0,0,0,2000,420,0,0),
  (3,'ZF250001','2025-12-20 00:00:00','2026-01-03 00:00:00',4,1,NULL,'Záloha',500,605,NULL,605,NULL,0,0,0,500,105,0,0);
INSERT INTO SKzInvLst VALUES (1,'INV2601','Inventura 2026 hlavní sklad','2026-01-02 00:00:00',1);
INSERT INTO SKzInv VALUES (1,1,101,500,0),(2,1,102,40,0),(3,1,103,30,0),(4,1,104,3,0);
INSERT INTO SKzInvVC VALUES (1,3,103,'B2601',0),(2,3,103,'B2602',0),(3,4,104,'SN1001',0),(4,4,104,'SN1002',0),(5,4,104,'SN1003',0);
INSERT INTO Balni VALUES (1,'BAL001',1);
INSERT INTO BalniPol VALUES (1,1,'SRB-M6',50,''),(2,1,'VRT-8',10,'');
-- The server's own tables.
INSERT INTO Users VALUES (1,'admin','1234'),(2,'novak','heslo');
INSERT INTO Settings VALUES ('vat0','0'),('vat1','0.12'),('vat2','0.21'),('vat3','0'),('mena','CZK'),('currency','Kč'),
  ('stockid','1'),('defSrcStock','1'),('defTargetStock','2'),('kontrolaPrihlaseni','True'),('enableOnline','True'),
  ('enableOffline','True'),('roznos','True'),('pripravaEnable','True'),('kontrolaVice','True'),('useBaliky','True'),
  ('balniPredbalovani','True'),('balniCisteni','True'),('Umisteni','True'),('Evidencni','True'),('Expirace','True'),
  ('CiselnaRada','True'),('centre','True'),('useActivity','True'),('dodaci','True'),('searchEVC','True'),('povSecEAN','True'),
  ('offSaldo','True'),('toler','7'),('ares','True'),('enabledScales','1'),('vahaBaliky','1'),('useVirt','True'),('ZmenaEAN','True'),('SlevyVydej','True'),('maxSlevaEn','True'),('balAutoNumber','True'),('company','Vzorový sklad s.r.o.'),
  ('formaProdejka','1'),('printerType','1'),('detailedSearch','True'),('checkerZaznam','True'),('eetUse','True'),('eetTest','True'),('eetDicPopl','CZ00000019'),('eetNazevProvoz','11'),('eetNazevPokladny','Pokl1'),
  ('eetCertPass','Es3R5/EgAWRRjLz6zL/pDodwbLmJEJKtia6NSRdETlI='),('eetUrlTest','http://127.0.0.1:3701/'),('eetUrlProd','http://127.0.0.1:3701/');
INSERT INTO Ares VALUES ('13579240','CZ13579240','Gama Technik s.r.o.','Nová 7','37001','České Budějovice'),
  ('97531863','','Delta Služby, z.s.','Lipová 2','50002','Hradec Králové');
INSERT INTO Obj VALUES (1,'OBP','OP250010','2025-12-28 00:00:00','2026-01-05 00:00:00','2026-01-10 00:00:00',1,2,-1,'Objednávka materiálu','',1,0,'',2),
  (2,'OBV','OV250004','2025-12-29 00:00:00','2026-01-08 00:00:00',NULL,2,-1,-1,'Doplnění nářadí','',1,0,'',1),
  (3,'FA','FV250101','2025-12-01 00:00:00',NULL,NULL,1,-1,-1,'Materiál stavba','',1,0,'',1),
  (4,'FA','FV250102','2025-12-10 00:00:00',NULL,NULL,2,-1,-1,'Nářadí','',1,0,'',1),
  (5,'FA','ZF250001','2025-12-20 00:00:00',NULL,NULL,1,-1,-1,'Záloha','',1,0,'',1);
INSERT INTO ObjPol VALUES (1,1,101,200,0,2.9,0,2,0),(2,1,103,5,0,199,0,2,0),(3,2,102,20,0,45,0,2,0),(4,2,104,2,0,2100,0,2,0),
  (5,3,101,130,0,2.9,0,2,0),(6,3,102,7,0,89,0,2,0),(7,4,102,18,0,89,0,2,0),(8,4,103,2,0,199,0,2,0),(9,5,101,200,0,2.5,0,2,0);
INSERT INTO Doklad (ID,Typ,Cislo,Datum,RefAD,Sklad,Stav) VALUES (1,2,'VY250099','2025-12-30 10:00:00',1,1,1);
INSERT INTO DokladPol (RefAg,RefSKz,Mnozstvi,Cena,SDPH,RelDPH) VALUES (1,101,10,2.9,0,2),(1,102,2,89,0,2);
INSERT INTO Obaly VALUES (1,'OB001','Přepravka malá',20,1,1),(2,'OB002','Paleta',200,0,2),(3,'OB003','Přepravka malá',20,1,1);
INSERT INTO ObalyObsah VALUES (2,101,200,'',NULL);
INSERT INTO Baliky VALUES (1,'BL001',1,0,'','','',0),(2,'BL002',2,0,'','','',0);
INSERT INTO Prepravci VALUES ('PPL'),('DPD'),('Česká pošta');
INSERT INTO Umisteni VALUES (1,'A-01-01','Regál A, police 1','A0101'),(2,'A-01-02','Regál A, police 2','A0102');
INSERT INTO UmistStav VALUES (1,101,'',300),(2,101,'',200),(2,103,'B2601',20);
INSERT INTO Sestavy VALUES (1,'Dodací list',2,'Kancelar'),(2,'Prodejka',0,'Kancelar'),(3,'Příjemka',1,'Sklad'),(4,'Doklad',-1,'Kancelar');
INSERT INTO Tiskarny VALUES ('Kancelar','Kancelář'),('Sklad','Sklad');
