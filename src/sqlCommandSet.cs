/*
 * Builds SQL Server Compact query text for the program's tables; every method only returns a
 * string and runs nothing. Values are spliced in as literals: free text goes through escText,
 * which doubles single quotes, ids passed as strings go through numText, which reparses them as
 * long, key column names go through escName, which brackets them, and int parameters are appended
 * as they are. Search methods split input on spaces, require every term within one column, and OR
 * several columns together by copying a ### placeholder group. A typDokladu of 10 switches several
 * item lookups to the rows of one inventory list given by invID.
 */
using System;
using System.Data.SqlServerCe;
using System.Globalization;

namespace WelviVio
{
    public static class sqlCommandSet
    {

    /* STAVEBNI BLOKY SQL  */
    /* stredisko */
    internal static String getStrediska()
    {
        // Returns ID, IDS and STEXT of every sSTR row sorted by IDS; getCinnosti and getStocks
        // return the same three-column shape.
        string csql;
        csql = "SELECT ID, IDS, STEXT FROM sSTR order by IDS";
        return csql;
    }
    /* forma uhrady
     * UseInAgPH urcuje jii-li doklad je ctiteny
     */
    internal static String getFormyUhrady()
    {
        string csql;
        // Sorted by ID, unlike the other lookup lists here, which sort by IDS.
        csql = "SELECT ID, IDS, UseInAgPH, Pozn FROM sFormUh order by ID";
        return csql;
    }
    /* cinnost */
    internal static String getCinnosti()
    {
        string csql;
        csql = "SELECT ID, IDS, STEXT FROM sCIN order by IDS";
        return csql;
    }
    /* ucty */
    internal static String getUcty()
    {
        string csql;
        // No ORDER BY, so row order is whatever the engine returns.
        csql = "SELECT IDS FROM sUcet";
        return csql;
    }
    /* sklady */
    internal static String getStocks()
    {
        string csql;
        csql = "SELECT ID, IDS, SText from sSklad order by IDS";
        return csql;
    }
    /* serial number */
    internal static String getSerials(int id, bool all)
    {
        string csql;
        // With all false only serials whose stavvc is above zero are listed; the expiry date comes
        // back split into day, month and year columns, so readers get three integers instead of
        // one date.
        if (all)
        {
            csql = "select skz.relskzvc, skzvc.stavvc, skzvc.vcislo, datepart(day,skzvc.datexp),datepart(month,skzvc.datexp),datepart(year,skzvc.datexp) from skzvc, skz where";
            csql += " skz.id=skzvc.refag and skzvc.refag=" + id + " order by skzvc.vcislo";
        }
        else
        {
            csql = "select skz.relskzvc, skzvc.stavvc, skzvc.vcislo, datepart(day,skzvc.datexp),datepart(month,skzvc.datexp),datepart(year,skzvc.datexp) from skzvc, skz where";
            csql += " skz.id=skzvc.refag and skzvc.stavvc>0 and skzvc.refag=" + id + " order by skzvc.vcislo";
        }
        return csql;
    }

    /* serial number */
    internal static String getSerialsInv(int SKZinvID)
    {
        string csql;
        // The left join keeps serials of the inventory line that have no matching skzvc row; for
        // those the three expiry columns are NULL. Quantity comes from skzinvvc.StavZsk, not from
        // skzvc.
        csql = "select skz.relskzvc, skzinvvc.StavZsk, skzinvvc.vcislo, datepart(day,skzvc.datexp),datepart(month,skzvc.datexp),datepart(year,skzvc.datexp) from skzinvvc";
        csql += " left join skzvc on skzvc.refag=skzinvvc.refskz and skzvc.vcislo=skzinvvc.vcislo";
        csql += ", skz where skz.id=skzinvvc.refskz and skzinvvc.refinvpol=" + SKZinvID + " order by skzinvvc.vcislo";
        return csql;
    }

    /* serial quantity */
    internal static String getSNqty(int id, string serial)
    {
        string csql;
        // Matches the serial exactly with =, so % or _ in serial are compared literally; getExpiry
        // uses the same filter.
        csql = "SELECT SKzVC.StavVC from SKzVC where RefAG=" + id + " AND VCislo='" + escText(serial) + "'";
        return csql;
    }

    /* serial expirydate */
    internal static String getExpiry(int id, string serial)
    {
        string csql;
        csql = "SELECT SKzVC.DatExp from SKzVC where RefAG=" + id + " AND VCislo='" + escText(serial) + "'";
        return csql;
    }

    /* skz id */
    internal static String getSkzIDevc(string value, int stockID, bool onlyVyrob, int typDokladu, int invID, int maxItems, bool jenSkladem)
    {
        string csql;
        // typDokladu 10 searches only items on inventory list invID and ignores stockID, onlyVyrob
        // and jenSkladem; otherwise those filters apply, with stockID of zero or below meaning no
        // warehouse filter. value goes into LIKE with only quotes doubled, so any % or _ it
        // carries acts as a wildcard. Example: stockID 3, jenSkladem true, onlyVyrob false appends
        // " AND skzStav.Stav-skzStav.StavRez>0 AND skz.refSklad=3".
        if (typDokladu == 10)
        {
            csql = "SELECT top(" + maxItems + ") SKz.ID FROM SKzInv, skzinvlst, skz, SKzVC ";
            csql = csql + "WHERE skz.id=skzinv.refskz and skzinvlst.id=" + invID + " and skzvc.refag=skz.id and skzinvlst.id=skzinv.refag and skzvc.vcislo like '" + escText(value) + "'";
        }
        else
        {
            csql = "SELECT top(" + maxItems + ")  SKz.ID FROM SKz, SKzVC, skzStav WHERE SKzStav.SKzID=SKz.ID AND SKz.id=skzvc.refag and skzvc.vcislo like '" + escText(value) + "'";
            // Available quantity is Stav minus StavRez, so fully reserved items are dropped even
            // when Stav is positive.
            if (jenSkladem)
            csql = csql + " AND skzStav.Stav-skzStav.StavRez>0";
            if (onlyVyrob)
            csql = csql + " AND skz.RelSkTyp=" + 5;
            if (stockID > 0)
                csql = csql + " AND skz.refSklad=" + stockID;

        }
        return csql;
    }
    /// <summary>
    /// id is reparsed by numText, so a non-numeric id throws before any SQL exists; with typDokladu
    /// 10 the item must also be on inventory list invID.
    /// </summary>
    internal static String getSkzID(String id, int typDokladu, int invID)
    {
        if (typDokladu == 10)
        {
            return "SELECT SKzInv.RefSKz FROM SKzInv WHERE skzinv.refskz=" + numText(id) + " and skzinv.RefAg=" + invID;
        }
        else
        {
            return "SELECT SKz.ID FROM SKz WHERE SKz.id=" + numText(id);
        }
    }

    /* SkZeans from multiple eans */

    internal static String getSkzIDsecondEANtext(string EAN, int stockID, bool onlyVyrob, int typDokladu, int invID, int maxItems, bool jenSkladem)
    {
        string csql;

        // An item matches when its secondaryEAN text holds the code preceded by '/' and followed
        // by ':' or '/'. Example: EAN 123 matches text containing /123: or /123/ but not /1234:,
        // because the next character must be ':' or '/'. The constant 'bal' fills the third
        // column.
        if (typDokladu == 10)
        {
            csql = "SELECT top(" + maxItems + ") skz.ID, SKz.secondaryEAN,'bal' FROM SKzInv, SKzInvLst, skz WHERE skz.id=skzinv.refskz and skzinvlst.id=skzinv.refag and (SKz.secondaryEAN like '%/" + escText(EAN) + ":%' OR SKz.secondaryEAN like '%/" + escText(EAN) + "/%') AND SKzInv.refAg=" + invID;
        }
        else
        {
            csql = "SELECT top(" + maxItems + ") SKz.ID, SKz.secondaryEAN, 'bal' FROM SKz, sSklad, skzstav WHERE skzstav.skzid=skz.id and SKz.Refsklad=ssklad.id and (SKz.secondaryEAN like '%/" + escText(EAN) + ":%' OR SKz.secondaryEAN like '%/" + escText(EAN) + "/%')";
            if (jenSkladem)
            csql = csql + " AND skzStav.Stav-skzStav.StavRez>0";
            if (stockID > 0)
                csql = csql + " AND skz.refSklad=" + stockID;
            if (onlyVyrob)
                csql += " AND skz.RelSkTyp=" + 5;
        }

        return csql;

    }

    /// <summary>
    /// Looks the code up exactly in SKzNC.EAN and returns the item with its MJkoefEAN and MJEAN;
    /// the inner joins drop items lacking an sSklad or skzstav row.
    /// </summary>
    internal static String getSkzIDsecondEANE1(string EAN, int stockID, bool onlyVyrob, int typDokladu, int invID, int maxItems, bool jenSkladem)
    {
        string csql;
        csql = "SELECT top(" + maxItems + ") SKz.ID, SKzNC.MJkoefEAN, SKzNC.MJEAN FROM SKz, sSklad, skznc, skzstav WHERE skzstav.skzid=skz.id and skz.id=skznc.refag and SKz.Refsklad=ssklad.id and SKzNC.EAN='" + escText(EAN) + "'";
        if (stockID > 0)
            csql = csql + "AND skz.refSklad=" + stockID;
        if (jenSkladem)
            csql = csql + " AND skzStav.Stav-skzStav.StavRez>0";
        if (onlyVyrob)
            csql += " AND skz.RelSkTyp=" + 5;

        return csql;
    }



    /* skz id */
    internal static String getSkzID(String key, String value, bool exact, int stockID, bool onlyVyrob, int typDokladu, int invID, int maxItems, bool jenSkladem)
    {
        // Asterisks become hyphens before splitting, and every space-separated term must match,
        // since terms are joined with AND.
        if (value != null) value = value.Replace('*', '-');
        string[] q = value.Split(' ');
        string vyraz = "(";
        // For key ID each term is reparsed with numText, so any non-numeric term throws; exact
        // compares each term with =, otherwise a contains LIKE is used and empty terms from
        // repeated spaces are skipped.
        if (key == "ID")
        {
            foreach (string s in q)
                vyraz += " SKz." + escName(key) + "=" + numText(s) + " AND ";
        }
        else
        {
            if (exact == true)
            {
                foreach (string s in q)
                    vyraz += " SKz." + escName(key) + " = '" + escText(s) + "' AND ";
            }
            else
            {
                foreach (string s in q)
                {
                    if (s != "")
                        vyraz += " SKz." + escName(key) + " like '%" + escText(s) + "%' AND ";
                }
            }
        }
        // Drops the trailing "AND " and closes the group. Only the LIKE branch with all-empty
        // terms adds nothing, and then the group becomes (1=1) and matches every item. Example:
        // key Nazev, value "ab*c d", exact false gives "( SKz.[Nazev] like '%ab-c%' AND
        // SKz.[Nazev] like '%d%' )".
        if (vyraz.EndsWith("AND "))
            vyraz = vyraz.Substring(0, vyraz.Length - 4) + ")";
        else
            vyraz += "1=1)";


        String csql;
        if (typDokladu == 10)
        {
            csql = "SELECT top(" + maxItems + ") SKz.ID FROM SKzInv, skzinvlst, skz WHERE skz.id=skzinv.refskz and skzinvlst.id=" + invID + " and skzinvlst.id=skzinv.refag and " + vyraz;
        }
        else
        {
            // The left join keeps items without a SKzStav row, but jenSkladem then drops them,
            // because a NULL difference is never above zero.
            csql = "SELECT top(" + maxItems + ") SKz.ID FROM SKz left join SKzStav on skz.id=skzstav.SKzID WHERE " + vyraz;
            if (jenSkladem)
            csql = csql + " AND skzStav.Stav-skzStav.StavRez>0";
            if (onlyVyrob)
                csql = csql + " AND skz.RelSkTyp=" + 5;

            if (stockID > 0)
                csql = csql + " AND skz.refSklad=" + stockID;
        }
        return csql;
    }

    /* skz info  IDS, EAN, Nazev, Stav, RelSKzVC, SText, MJ, */
    internal static String getSkzInfoID(string skzID)
    {
        // The implicit join on SKzStav means an item without a stock row returns no row.
        string csql;
        csql = "SELECT SKz.ID, SKz.IDS, SKz.EAN, SKz.Nazev, SKzStav.Stav,SKzStav.StavRez,skz.relskzvc, SKz.SText, SKz.MJ, SKz.RelSkTyp, SKz.MJ2, SKz.MJ2koef, SKz.MJ3, SKz.MJ3koef FROM SKz, SKzStav WHERE SKz.id=SKzStav.SKzID and SKz.ID=" + numText(skzID);
        return csql;
    }

    internal static String getSkzNCsDPH(String skzID)
    {
        string csql;
        // Returns SDPHNC of the skcs row that the item's refskskup points at.
        csql = "SELECT SkCS.SDPHNC FROM SKz,skcs WHERE skcs.id=skz.refskskup and SKz.ID=" + numText(skzID);
        return csql;
    }

    internal static String getPrice(int customerID, int itemID)
    {
        string csql;
        // Finds the price list that the customer's AD.cenyids points at and returns the item's
        // price there with sdph, IDS and RelTpCeny; there is no row when the item has no price in
        // that list.
        csql = "select SKzCn.Price, skceny.sdph,SkCeny.IDS, skCeny.RelTpCeny from ad, skzcn, skceny where skzcn.PriceID=skceny.id and skzcn.SKzID=" + itemID + " and ad.cenyids=skceny.id and ad.id=" + customerID;
        return csql;
    }

    internal static String getINDDiscountGroup(int customerID, int itemID)
    {
        string csql;
        // Takes adcn rows of relagid 22 that tie the customer to the item's group through
        // skz.refskskup, returning the discount with the fixed label 'Ind. skup.'.
        csql = "select adcn.sleva,'Ind. skup.' from adcn, skz, skcs where adcn.relagid=" + 22 + " and skz.id=" + itemID + " and skcs.id=skz.refskskup  and skcs.id=adcn.skzid and adcn.adid=" + customerID;
        return csql;
    }

    internal static String getTypVedlejsiCeny(int customerID)
    {
        // Returns only RelTpCeny of the price list linked to the customer.
        string sql = "select skceny.reltpceny from skceny, ad where ad.cenyids=skceny.ids and ad.id=" + customerID;
        return sql;
    }

    internal static String getINDPrice(int customerID, int itemID)
    {
        string csql;
        // Per-item adcn row of relagid 20 for this customer: price, sdph, the label 'Ind.' and
        // sleva, so its column order differs from getINDDiscountGroup.
        csql = "select adcn.price, adcn.sdph,'Ind.', adcn.sleva from ad, adcn, skz where ad.id=adcn.adid and skz.id=adcn.skzid and adcn.relagid=" + 20 + " and skz.id=" + itemID + " and ad.id=" + customerID;
        return csql;
    }


    /* ad info */
    internal static String getADInfoID(String adID, int dodID)
    {
        String csql;
        // dodID -1 reads both addresses from AD; any other dodID takes the second address block
        // from that ADdodaci row and joins AD through its refag, so adID is then not read. Both
        // branches return the same 17 columns in the same order.
        if (dodID == -1)
        {
            csql = "SELECT AD.ID, AD.Cislo, AD.Firma, AD.Jmeno, AD.Ulice, AD.PSC, AD.Obec, AD.ICO, AD.DIC, AD.Firma2, AD.Jmeno2, AD.Ulice2, AD.PSC2, AD.Obec2, AD.Zprava, ad.toler, ad.kredit FROM AD WHERE AD.ID=" + numText(adID);
        }
        else
        {
            csql = "SELECT AD.ID, AD.Cislo, AD.Firma, AD.Jmeno, AD.Ulice, AD.PSC, AD.Obec, AD.ICO, AD.DIC, ADdodaci.Firma2, ADdodaci.Jmeno2, ADdodaci.Ulice2, ADdodaci.PSC2, ADdodaci.Obec2, AD.Zprava, ad.toler, ad.kredit FROM ADdodaci left join AD on ADdodaci.refag=AD.ID WHERE ADdodaci.ID=" + dodID;
        }
        return csql;
    }

    internal static String getADsplatInfoID(String adID, int days)
    {
        String csql;
        // adID is parsed once and reused in all four subqueries.
        String ad = numText(adID);
        // One row with four sums of kclikv for the customer: reltpfak 1 invoices overdue today,
        // those overdue by more than days, all reltpfak 1, and all reltpfak 8. DATEADD over
        // DATEDIFF truncates GETDATE to midnight. Example: with days 5 and a due date at midnight
        // of day D, an invoice enters the second sum only from day D+6. A sum over no rows is
        // NULL.
        csql = "select (select sum(kclikv) from fa where DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0)>dateadd(d,0,fa.datsplat) and fa.reltpfak=1 and FA.RefAD=" + ad + "),(select sum(kclikv) from fa where DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0)>dateadd(d," + days + ",fa.datsplat) and fa.reltpfak=1 and FA.RefAD=" + ad + "),(select sum(kclikv) from fa where fa.reltpfak=1 and FA.RefAD=" + ad + "),(select sum(kclikv) from fa where fa.reltpfak=8 and FA.RefAD=" + ad + ")";
        return csql;
    }


    internal static String getADsplatInfoSplat(String adID)
    {
        String csql;
        // Same as the first column of getADsplatInfoID, as a query of its own.
        csql = "select sum(kclikv) from fa where DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0)>dateadd(d,0,fa.datsplat) and fa.reltpfak=1 and FA.RefAD=" + numText(adID);
        return csql;
    }


    internal static String getADsplatInfoToler(String adID, int days)
    {
        String csql;
        // Same as the second column of getADsplatInfoID, as a query of its own.
        csql = "select sum(kclikv) from fa where DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0)>dateadd(d," + days + ",fa.datsplat) and fa.reltpfak=1 and FA.RefAD=" + numText(adID);
        return csql;
    }


    internal static String getADsplatInfoFA(String adID)
    {
        String csql;
        // Same as the third column of getADsplatInfoID, as a query of its own.
        csql = "select sum(kclikv) from fa where fa.reltpfak=1 and FA.RefAD=" + numText(adID);
        return csql;
    }

    /* zak info */
    internal static String getZAKInfoID(String zakID)
    {
        String csql;
        // zakID goes through numText, so it must be an integer string.
        csql = "SELECT sZAK.ID, sZAK.Cislo, sZAK.Firma, sZAK.Jmeno, sZAK.Ulice, sZAK.PSC, sZAK.Obec, sZAK.ICO, sZAK.DIC, sZAK.Firma2, sZAK.Jmeno2, sZAK.Ulice2, sZAK.PSC2, sZAK.Obec2, sZAK.RefAD, sZAK.SText FROM sZAK WHERE sZAK.ID=" + numText(zakID);
        return csql;
    }

    /* ad id */
    internal static String getADID(String key, String value, bool exact)
    {
        String csql;
        String vyraz = "";
        String klic = "";

        // ID compares a number after numText; otherwise exact uses equality and non-exact a
        // contains LIKE, so an empty value with exact false matches every non-null entry of the
        // column. The key column is bracketed by escName.
        if (key == "ID")
        {
            klic = "AD." + escName(key);
            vyraz = "=" + numText(value);
        }
        else
        {
            if (exact == true)
            {
                klic = "AD." + escName(key);
                vyraz = "='" + escText(value) + "'";
            }
            else
            {
                klic = "AD." + escName(key);
                vyraz = "like '%" + escText(value) + "%'";
            }
        }

        csql = "SELECT AD.ID FROM AD WHERE " + klic + " " + vyraz;
        return csql;
    }


    /* zak id */
    internal static String getZAKID(String key, String value, bool exact)
    {
        String csql;
        String vyraz = "";

        // Same three cases as getADID, but against sZAK, with the column bracketed by escName in
        // the final statement.
        if (key == "ID")
        {
            vyraz = "=" + numText(value);
        }
        else
        {
            if (exact == true)
            {
                vyraz = "='" + escText(value) + "'";
            }
            else
            {
                vyraz = "like '%" + escText(value) + "%'";
            }
        }

        csql = "SELECT sZAK.ID FROM sZAK WHERE sZAK." + escName(key) + " " + vyraz;
        return csql;
    }

    internal static String getADpocetDodacichID(String adID)
    {
        string csql;
        // Counts only ADdodaci rows with Vychozi 0 for the address.
        csql = "SELECT count(ADdodaci.ID) FROM ADdodaci WHERE Vychozi=0 AND ADdodaci.RefAg=" + numText(adID);
        return csql;
    }

    internal static String getADdodaci(String ADid, int DODid)
    {
        // DODid -1 lists all delivery rows of ADid ordered by Vychozi ascending; otherwise it
        // returns the single row DODid and ADid is not read.
        if (DODid == -1)
            return "SELECT ID, Firma2, Jmeno2, Ulice2, PSC2, Obec2 , Vychozi from ADdodaci WHERE RefAg=" + numText(ADid) + " ORDER BY Vychozi";
        else
            return "SELECT ID, Firma2, Jmeno2, Ulice2, PSC2, Obec2 , Vychozi from ADdodaci WHERE ID=" + DODid;
    }

    internal static String searchPPD(String value, int maxItems)
    {
        // Only FA rows with KcLikv above zero are listed, ordered by Datum; the left join keeps
        // rows with no sCmeny match, giving a NULL Kod, and the two '' columns fill fixed
        // positions.
        string SQL = "";
        string[] q = value.Split(' ');
        string vyraz = "(";
        // Each term must appear within one column (AND); the ### group is then copied for Firma,
        // Jmeno, Firma2 and Jmeno2 and joined with OR. Example: "ab 12" gives (Firma like '%ab%'
        // AND Firma like '%12%') OR the same for Jmeno, and so on.
        foreach (string s in q)
            vyraz = vyraz + " ### like '%" + escText(s) + "%' AND ";
        // Cuts the trailing "AND "; Split always yields at least one term, so there is always one
        // to cut.
        vyraz = vyraz.Substring(0, vyraz.Length - 4) + ")";

        // maximalni pocet polozek v SQLke
        SQL = "SELECT top(" + maxItems + ") FA.ID, FA.Cislo, FA.Datum, FA.RelTpFak, sCmeny.Kod, FA.KcCelkem, FA.CmCelkem, FA.KcLikv, FA.CmLikv, AD.Firma, '', AD.Jmeno, AD.Obec, AD.Firma2, '', AD.Jmeno2, AD.Obec2 FROM FA left join sCmeny on sCmeny.ID=fa.refcm, AD WHERE AD.ID=FA.RefAD AND KcLikv > 0 and ( " +
            vyraz.Replace("###", "Firma") + " OR  " +
            vyraz.Replace("###", "Jmeno") + " OR  " +
            vyraz.Replace("###", "Firma2") + " OR  " +
            vyraz.Replace("###", "Jmeno2") +
            ") ORDER BY DATUM";

        return SQL;
    }
    /* search ad */
    internal static String searchAD(String value, bool exact, int maxItems)
    {
        // exact compares every term with =, otherwise contains; one column must hold all terms,
        // and the groups for Firma, Jmeno, ICO and Cislo are joined with OR. With exact and two
        // different words, no column can equal both, so nothing matches.
        string[] q = value.Split(' ');
        string vyraz = "(";
        foreach (string s in q)
        {
            if (exact)
                vyraz = vyraz + " ###='" + escText(s) + "' AND ";
            else
                vyraz = vyraz + " ### like '%" + escText(s) + "%' AND ";
        }
        vyraz = vyraz.Substring(0, vyraz.Length - 4) + ")";

        // maximalni pocet polozek v SQLke
        string q2 = "SELECT top(" + maxItems + ") AD.ID, AD.Firma, AD.Utvar, AD.Jmeno, AD.Ulice, AD.PSC, AD.Obec FROM AD WHERE ( " +
            vyraz.Replace("###", "Firma") + " OR  " +
            vyraz.Replace("###", "Jmeno") + " OR " +
            vyraz.Replace("###", "ICO") + " OR " +
            vyraz.Replace("###", "Cislo") +
            ")";
        return q2;
    }

    /* search addR */
    internal static String searchADdodaci(String value, bool exact, int maxItems)
    {
        // Same term logic as searchAD over Firma2, Utvar2 and Jmeno2 of ADdodaci; RefAg leads the
        // columns and the row's own ID comes last.
        string[] q = value.Split(' ');
        string vyraz = "(";
        foreach (string s in q)
        {
            if (exact)
                vyraz = vyraz + " ###='" + escText(s) + "' AND ";
            else
                vyraz = vyraz + " ### like '%" + escText(s) + "%' AND ";
        }
        vyraz = vyraz.Substring(0, vyraz.Length - 4) + ")";

        // maximalni pocet polozek v SQLke
        return "SELECT top(" + maxItems + ") ADdodaci.RefAg, ADdodaci.Firma2, ADdodaci.Utvar2, ADdodaci.Jmeno2, ADdodaci.Ulice2, ADdodaci.PSC2, ADdodaci.Obec2, ADdodaci.ID FROM ADdodaci WHERE ( " +
            vyraz.Replace("###", "Firma2") + " OR   " +
            vyraz.Replace("###", "Utvar2") + " OR  " +
            vyraz.Replace("###", "Jmeno2") +
            ")";
    }


    /* search zak */
    internal static String searchZAK(String value, int maxItems)
    {
        // Contains-only variant over Firma, Jmeno, Cislo and SText of sZAK.
        string[] q = value.Split(' ');
        string vyraz = "(";
        foreach (string s in q)
            vyraz = vyraz + " ### like '%" + escText(s) + "%' AND ";
        vyraz = vyraz.Substring(0, vyraz.Length - 4) + ")";

        // maximalni pocet polozek v SQLke

        string q3 = "SELECT top (" + maxItems + ") sZAK.ID, sZAK.Cislo, sZAK.Firma, sZAK.Jmeno, sZAK.SText FROM sZAK WHERE (" +
            vyraz.Replace("###", "Firma") + " OR " +
            vyraz.Replace("###", "Jmeno") + " OR  " +
            vyraz.Replace("###", "Cislo") + " OR  " +
            vyraz.Replace("###", "SText") +
            ")";
        return q3;
    }

    /* search skz */
    internal static String searchSKZ(String[,] skzID, int sort)
    {
        // sort 0 orders by IDS and any other value by Nazev. The two literal 0 columns keep a
        // layout shared with searchSKZevc, which puts StavVC in column 8 where this query puts
        // SKzStav.Stav.
        String csql;
        csql = "SELECT SKz.ID, SKz.IDS, SKz.EAN,SKz.Nazev, SSklad.IDS,0,0, SKz.RelSKzVC, SKzStav.Stav, SKz.SText FROM SKz, sSklad, skzstav WHERE skzstav.skzid=skz.id and sSklad.id=skz.refsklad and skz.id in " + getInCond(skzID);
        if (sort == 0)
        {
            csql += " ORDER BY SKz.IDS";
        }
        else
        {
            csql += " ORDER BY SKz.Nazev";
        }
        return csql;
    }

    /* search skzevc */
    internal static string searchSKZevc(string[,] skzID, string evc, bool exact, int sort)
    {

        string csql;
        csql = "SELECT SKz.ID, SKz.IDS, SKz.EAN,SKz.Nazev, SSklad.IDS,0,0, SKz.RelSKzVC, SKzVC.StavVC, SKz.SText FROM SKz, sSklad, skzvc WHERE skzvc.refag=skz.id and skzvc.vcislo like #EVC# AND sSklad.id=skz.refsklad and skz.id in " + getInCond(skzID);
        if (sort == 0)
        {
            csql += " ORDER BY SKz.IDS";
        }
        else
        {
            csql += " ORDER BY SKz.Nazev";
        }
        // The #EVC# placeholder is filled after ORDER BY is appended; exact still uses LIKE, so %
        // or _ inside evc act as wildcards, while non-exact wraps evc in %...%.
        if (exact)
            csql = csql.Replace("#EVC#", "'" + escText(evc) + "'");
        else
            csql = csql.Replace("#EVC#", "'%" + escText(evc) + "%'");

        return csql;
    }

    /// <summary>
    /// Reads only column 0 of each row of skzID, reparses it with numText and joins with commas.
    /// Example: rows starting "5" and "12" give (5,12); with zero rows the result is ().
    /// </summary>
    private static String getInCond(string[,] skzID)
    {
        string sid = "";
        for (int i = 0; i < skzID.GetLength(0); i++)
            sid += numText(skzID[i, 0]) + ",";

        sid = sid.TrimEnd(',');
        return "(" + sid + ")";
    }

    /// <summary>
    /// Doubles each single quote so the text stays one SQL string literal: it's becomes it''s. A
    /// null input returns null, and C# concatenation treats null as empty, so the literal becomes
    /// ''.
    /// </summary>
    private static String escText(String text)
    {
        if (text == null)
            return null;
        return text.Replace("'", "''");
    }

    /// <summary>
    /// Parses as a long allowing surrounding whitespace and a leading sign, in invariant culture,
    /// then prints it back, so " +42 " becomes 42. Non-numeric text throws FormatException, values
    /// beyond the long range throw OverflowException, and null fails on Trim.
    /// </summary>
    private static String numText(String text)
    {
        long n = long.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        return n.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Wraps a column name in brackets and doubles any ], so Nazev becomes [Nazev] and a]b becomes
    /// [a]]b]; the result is always read as one identifier.
    /// </summary>
    private static String escName(String name)
    {
        return "[" + name.Replace("]", "]]") + "]";
    }

    internal static String getFormaUhradyAD(int id)
    {
        String csql;
        // The inner join drops customers whose RelFormUh has no sFormUh row.
        csql = "SELECT AD.RelFormUh, AD.Splatnost, sFormUh.UseInAgPH FROM AD INNER JOIN sFormUh ON AD.RelFormUh = sFormUh.ID WHERE (AD.ID = " + id + ")";
        return csql;
    }

    internal static String getZakazkaDetailInfo(int zakID)
    {
        // Column 0 is sZAK.RefAD; Tel2, Email2 and RefZeme2 come before RefZeme, Tel and Email.
        string csql;
        // vracim zak.firma, zak.jmeno, zak_ulice, zak_psc, zak_obec, zak_ico, zak_dic
        // zak_firma2, zak_jmeno2, zak_ulice2, zak_psc2, zak_obec2, zak_tel, zak_email
        // zak_zeme, zak_zeme2, zak_tel2, zak_email2
        csql = "SELECT sZAK.RefAD, sZAK.Firma, sZAK.Jmeno, sZAK.Ulice, sZAK.PSC, sZAK.Obec, sZAK.ico, sZAK.dic, sZAK.Firma2, sZAK.Jmeno2, sZAK.Ulice2, sZAK.PSC2, sZAK.Obec2, sZAK.Tel2, sZAK.Email2, sZAK.RefZeme2, sZAK.RefZeme, sZAK.Tel, sZAK.Email FROM sZAK WHERE sZAK.ID =" + zakID;
        return csql;
    }

    internal static String getDodaciDetailInfo(int dodID)
    {
        string csql;
        csql = "SELECT Firma2, Utvar2, Jmeno2, Ulice2, PSC2, Obec2, Tel2, Email2, RefZeme2 FROM ADdodaci WHERE ID =" + dodID;
        return csql;
    }


    internal static String getCiziMeny()
    {
        string csql;
        // Code, rate and date of every sCmeny row, sorted by Kod.
        csql = "SELECT Kod, Kurs, Datum from sCmeny order by Kod";
        return csql;
    }

    internal static String getCiselneRady(int agenda, int podtyp, bool first)
    {
        string csql;
        // $$$ becomes TOP(1) when first is true and empty otherwise. Only agenda 22 adds a subtype
        // filter: podtyp 1 maps to RelCRtyp 1, podtyp 2 to RelCRtyp 8, any other podtyp adds none.
        // Example: agenda 22, podtyp 2, first true gives SELECT TOP(1) IDS, Cislo FROM sCrady
        // where RelCrAg=22 AND RelCRtyp=8 ORDER BY IDS.
        csql = "SELECT $$$ IDS, Cislo FROM sCrady where RelCrAg=" + agenda;
        if (first)
            csql = csql.Replace("$$$", "TOP(1)");
        else
            csql = csql.Replace("$$$", "");
        if (agenda == 22)
        {
            if (podtyp == 1)
                csql += " AND RelCRtyp=" + 1;
            if (podtyp == 2)
                csql += " AND RelCRtyp=" + 8;
        }
        return (csql + " ORDER BY IDS");
    }

    internal static String getCiziMenyKod(string id)
    {
        string csql;
        // id goes through numText, so only an integer string yields a query.
        csql = "SELECT sCmeny.kod FROM sCmeny where sCmeny.id=" + numText(id);
        return csql;
    }

    internal static String getReceiptDetailInfo(string cislo, int id)
    {
        String csql;

        csql = "SELECT FA.ID, FA.Cislo, AD.Firma, AD.Jmeno, AD.Ulice, AD.PSC, AD.Obec, FA.Datum, FA.KcCelkemBez, FA.KcCelkem, AD.Firma2, AD.Jmeno2, AD.Ulice2, AD.PSC2, AD.Obec2,FA.RefCM, FA.CmCelkem, FA.SText, FA.KcLikv, FA.CmLikv, FA.RelTpFak FROM FA, AD WHERE FA.RefAd=AD.ID AND FA.RelTpFak in (1,4,6) ";
        // Only FA rows of RelTpFak 1, 4 or 6 that join an AD row qualify. id -1 matches Cislo with
        // LIKE, so wildcards in cislo act as patterns; any other id matches FA.ID and cislo is
        // ignored.
        if (id == -1)
        {
            csql = csql + " AND FA.Cislo LIKE '" + escText(cislo) + "'";
        }
        else
        {
            csql = csql + " AND FA.ID = " + id;
        }

        return csql;
    } // getReciptDetailInfo
    } // End SQLCommandSet
} // End Namespace
