/*
 * Builds a document number from a numbering series, and copies string tables into database tables
 * through ODBC. getCislo writes the prefix it finds back into dp.forceCisRada, so later calls take
 * the forced-series lookup first.
 */
using System;

namespace WelviVio
{
    public partial class phCommSync
    {
        internal string getCislo()
        {
            string ret = "";
            // A null forceCisRada also passes this test and is looked up as an empty id.
            if (dp.forceCisRada != "")
            {
                string cisRada = dp.forceCisRada == null ? "" : dp.forceCisRada.Replace("'", "''");
                string[,] data = oiDoklady.execSQL("SELECT Cislo from scRady where ids='" + cisRada + "'");
                if (data.GetLength(0) > 0)
                {
                    // The number is the prefix followed by the series' Cislo, so prefix "FA" and
                    // Cislo "0005" give "FA0005".
                    ret = dp.forceCisRada + data[0, 0];
                }
            }
            if (ret == "")
            {
                string[,] data = oiDoklady.execSQL(sqlCommandSet.getCiselneRady(this.getIdRady(dp.dokladType, dp.prodejType), dp.prodejType, true));
                if (data.GetLength(0) > 0)
                {
                    ret = data[0, 0] + data[0, 1];
                    // Column 0 is the prefix and column 1 the number.
                    dp.forceCisRada = data[0, 0];
                }
            }
            if (ret == "")
            {
                ret = "neuvedeno";
            }
            return ret;
        }
        internal int rawInsert(ODBCinterface oi, string tableName, string[,] data, bool deleteFirst)
        {
            // Clears every row, even when data is null and nothing is inserted.
            if (deleteFirst)
            {
                oi.updSQL("DELETE FROM " + tableName);
            }
            if (data == null)
            {
                return 0;
            }
            int ret = 0;
            for (int i = 0; i < data.GetLength(0); i++)
            {
                string t = "";
                for (int x = 0; x < data.GetLength(1); x++)
                {
                    // Each value is sent as a quoted string literal, with null becoming an empty
                    // string and single quotes doubled.
                    string y = data[i, x] == null ? "" : data[i, x].Replace("'", "''");
                    t += "'" + y + "',";
                }
                t = t.TrimEnd(',');
                // One INSERT per row, and the method returns the sum of the updSQL results.
                ret += oi.updSQL("INSERT INTO " + tableName + " VALUES (" + t + ")");
            }
            return ret;
        }
    }
}
