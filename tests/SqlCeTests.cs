using System;
using System.Data.SqlServerCe;
using System.IO;
using Xunit;

namespace WelviVio.Tests
{
    public class SqlCeTests
    {
        static string TempDb()
        {
            return Path.Combine(Path.GetTempPath(), "sqlce" + Guid.NewGuid().ToString("N") + ".sdf");
        }

        static ODBCinterface EmptyDb(string file)
        {
            new SqlCeEngine("Data Source=" + file).CreateDatabase();
            return new ODBCinterface(file, false);
        }

        const string dRow = "'5','0','0','PR0007','PR','2024-03-05 10:00:00','2099-01-01','-1','-1','-1','','1','-1','-1','','','-1','1','','1.5','0','0','100.5','121.6','','2024-03-05 10:00:00.123','','0','','-1','NULL','NULL','NULL'";
        const string dpolRow = "'5','3','2.5','10','0','True','2','SN1','2025-06-30','x','',''";

        [Fact]
        public void DocumentsDatabase_IsCreatedFromSchema_AndReturnsValuesInDeviceCulture()
        {
            string file = TempDb();
            ODBCinterface oi = new ODBCinterface(file, true);
            Assert.Equal("104", oi.execSQL("SELECT verze from skonfig")[0, 0]);
            Assert.Equal(1, oi.updSQL("INSERT INTO D VALUES (" + dRow + ")"));
            Assert.Equal(1, oi.updSQL("INSERT INTO Dpol VALUES (" + dpolRow + ")"));

            string[,] d = oi.execSQL("select datum, ratio, sent, price, FIK, count(id) from D where sent=0");
            Assert.Equal(new[] { "05.03.2024 10:00:00", "1,5", "False", "100,5", "", "1" }, new[] { d[0, 0], d[0, 1], d[0, 2], d[0, 3], d[0, 4], d[0, 5] });
            string[,] pol = oi.execSQL("SELECT Mnozstvi, Sdph, Expirace from Dpol where refag=5");
            Assert.Equal(new[] { "2,5", "True", "30.06.2025 0:00:00" }, new[] { pol[0, 0], pol[0, 1], pol[0, 2] });

            Assert.Equal(1, oi.updSQL("UPDATE D SET Sent=1 WHERE id=5"));
            Assert.Equal(0, oi.updSQL("DELETE from Dpol where refag not in (select id from d)"));
            Assert.Equal(1, oi.updSQL("DELETE FROM D WHERE ID='5'"));
            oi.Dispose();
        }

        [Fact]
        public void OldDocumentsDatabase_IsUpgradedTo104()
        {
            string file = TempDb();
            ODBCinterface old = EmptyDb(file);
            old.updSQL("CREATE TABLE D (ID int, TypDokladu int, TypDanoveho int, Cislo nvarchar(32), IDScRada nvarchar(16), Datum datetime, DatDo datetime, RefAD int, RefADdod int, RefZAK int, Text nvarchar(255), RelForUh int, RefStr int, RefCin int, Poznamka nvarchar(255), PoznamkaInt nvarchar(255), TargetStock int, SrcStock int, CiziMena nvarchar(8), Ratio float, Sent bit, UseText bit, Price float, PriceVAT float, RefUcet nvarchar(32), Vytvoreno datetime, CisloObj nvarchar(64), Printed bit)");
            old.updSQL("CREATE TABLE Dpol (RefAg int, RefSKz int, Mnozstvi float, PriceMJ float, Discount float, SDPH bit, RelSzDPH int, VCislo nvarchar(64), Expirace datetime, SText nvarchar(90), BalniID nvarchar(255))");
            old.updSQL("CREATE TABLE sCrady (ID int, IDS nvarchar(16), Cislo nvarchar(16), RelCrAg int, RelCRtyp int)");
            old.updSQL("CREATE TABLE skonfig (verze int)");
            old.updSQL("INSERT INTO skonfig VALUES (100)");
            old.Dispose();

            ODBCinterface oi = new ODBCinterface(file, true);
            Assert.Equal("104", oi.execSQL("SELECT verze from skonfig")[0, 0]);
            Assert.Equal(1, oi.updSQL("INSERT INTO D VALUES (" + dRow + ")"));
            Assert.Equal(1, oi.updSQL("INSERT INTO Dpol VALUES (" + dpolRow + ")"));
            Assert.Equal(1, oi.updSQL("INSERT INTO sCrady VALUES ('1','PR','0007','25','0','')"));
            Assert.Equal(1, oi.execSQL("SELECT FIK, BKP, PKP, Rounding, DokladID FROM D").GetLength(0));
            oi.Dispose();
        }

        [Fact]
        public void SqlServerCompactDialect_OfTheProgramsQueries_Runs()
        {
            string dir = Path.GetDirectoryName(TempDb());
            ODBCinterface oi = new ODBCinterface(OfflineTests.StaticDatabase(dir, Guid.NewGuid().ToString("N") + ".sdf",
                "INSERT INTO AD (ID, Firma) VALUES (1, 'Pekárna');" +
                "INSERT INTO sCmeny (ID, Kod, Datum) VALUES (1, 'EUR', '2024-01-01');" +
                "INSERT INTO skonfig VALUES (1, '2024-03-05 09:07:03');"), false);
            DateTime today = DateTime.Today;
            // due 20 days ago (ISO text), 5 days ago (the device's text), in 3 days
            oi.execSQL("INSERT INTO FA (ID, Cislo, Datum, RefAD, RelTpFak, KcLikv, DatSplat) VALUES (1, 'F1', '2024-01-05', 1, 1, 100, @p0)", today.AddDays(-20).ToString("yyyy-MM-dd"));
            oi.execSQL("INSERT INTO FA (ID, Cislo, Datum, RefAD, RelTpFak, KcLikv, DatSplat) VALUES (2, 'F2', '2024-01-03', 1, 1, 30, @p0)", today.AddDays(-5).ToString("d.M.yyyy"));
            oi.execSQL("INSERT INTO FA (ID, Cislo, Datum, RefAD, RelTpFak, KcLikv, DatSplat) VALUES (3, 'F3', '2024-01-04', 1, 1, 7, @p0)", today.AddDays(3).ToString("yyyy-MM-dd"));
            Assert.Equal("130", oi.execSQL(sqlCommandSet.getADsplatInfoSplat("1"))[0, 0]);
            Assert.Equal("100", oi.execSQL(sqlCommandSet.getADsplatInfoToler("1", 14))[0, 0]);
            Assert.Equal(3, oi.updSQL("UPDATE FA SET KcLikv=KcLikv+1"));
            // TOP(n) and ORDER BY a name that sCmeny shares with FA
            string[,] found = oi.execSQL(sqlCommandSet.searchPPD("pek", 2));
            Assert.Equal(new[] { "F2", "F3" }, new[] { found[0, 1], found[1, 1] });

            Assert.Equal("05.03.2024 09:07:03", oi.execSQL("select convert (nvarchar(32),lastFull,104)+ ' '+convert (nvarchar(32),lastFull,108) from skonfig")[0, 0]);

            oi.updSQL("INSERT INTO SKz (ID, RelSKzVC) VALUES (9, 1)");
            oi.updSQL("INSERT INTO SKzVC (ID, RefAG, VCislo, StavVC, DatExp) VALUES (1, 9, 'B1', 2, '2025-06-30')");
            string[,] serial = oi.execSQL(sqlCommandSet.getSerials(9, true));
            Assert.Equal(new[] { "B1", "30", "6", "2025" }, new[] { serial[0, 2], serial[0, 3], serial[0, 4], serial[0, 5] });
            oi.Dispose();
        }
    }
}
