/*
 * Checks that a documents database with an old schema is upgraded on opening. The test writes a
 * file with version 100 in skonfig and reopens it. It then expects version 104 and the columns
 * that the upgrade adds.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using Xunit;

namespace WelviVio.Tests
{
    public class SqlCeTests
    {
        [Fact]
        public void OldDocumentsDatabase_IsUpgradedTo104()
        {
            string file = Path.Combine(Path.GetTempPath(), "sqlce" + Guid.NewGuid().ToString("N") + ".sdf");
            // The file has a fresh name for each run, so CreateDatabase never meets an existing
            // file.
            new SqlCeEngine("Data Source=" + file).CreateDatabase();
            // Opened with false, the hand-made tables below stay as written, at version 100.
            ODBCinterface old = new ODBCinterface(file, false);
            old.updSQL("CREATE TABLE D (ID int, TypDokladu int, TypDanoveho int, Cislo nvarchar(32), IDScRada nvarchar(16), Datum datetime, DatDo datetime, RefAD int, RefADdod int, RefZAK int, Text nvarchar(255), RelForUh int, RefStr int, RefCin int, Poznamka nvarchar(255), PoznamkaInt nvarchar(255), TargetStock int, SrcStock int, CiziMena nvarchar(8), Ratio float, Sent bit, UseText bit, Price float, PriceVAT float, RefUcet nvarchar(32), Vytvoreno datetime, CisloObj nvarchar(64), Printed bit)");
            old.updSQL("CREATE TABLE Dpol (RefAg int, RefSKz int, Mnozstvi float, PriceMJ float, Discount float, SDPH bit, RelSzDPH int, VCislo nvarchar(64), Expirace datetime, SText nvarchar(90), BalniID nvarchar(255))");
            old.updSQL("CREATE TABLE sCrady (ID int, IDS nvarchar(16), Cislo nvarchar(16), RelCrAg int, RelCRtyp int)");
            old.updSQL("CREATE TABLE skonfig (verze int)");
            old.updSQL("INSERT INTO skonfig VALUES (100)");
            old.Dispose();

            // Reopened with true, the upgrade runs and skonfig reads 104.
            ODBCinterface oi = new ODBCinterface(file, true);
            Assert.Equal("104", oi.execSQL("SELECT verze from skonfig")[0, 0]);
            // D was created with 28 columns and this row has 33 values, so the insert succeeds
            // only once the upgrade has added five columns, the ones the select below names.
            Assert.Equal(1, oi.updSQL("INSERT INTO D VALUES ('5','0','0','PR0007','PR','2024-03-05 10:00:00','2099-01-01','-1','-1','-1','','1','-1','-1','','','-1','1','','1.5','0','0'," +
                "'100.5','121.6','','2024-03-05 10:00:00.123','','0','','-1','NULL','NULL','NULL')"));
            // Dpol has 11 columns as created and sCrady has 5; each row here carries one value
            // more, so each needs one column added by the upgrade.
            Assert.Equal(1, oi.updSQL("INSERT INTO Dpol VALUES ('5','3','2.5','10','0','True','2','SN1','2025-06-30','x','','')"));
            Assert.Equal(1, oi.updSQL("INSERT INTO sCrady VALUES ('1','PR','0007','25','0','')"));
            Assert.Equal(1, oi.execSQL("SELECT FIK, BKP, PKP, Rounding, DokladID FROM D").GetLength(0));
            oi.Dispose();
            File.Delete(file);
        }
    }
}
