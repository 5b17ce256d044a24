/*
 * A plain field holder for table, cislo, dokladID, dokladTyp, adresa, a disabled flag and stav,
 * with no behaviour.
 */
namespace WelviVio
{
    public class CheckerDoklad
    {
        internal string table;
        internal string cislo;
        internal int dokladID;
        internal string dokladTyp;
        internal string adresa;

        internal bool disabled;
        internal int stav;
    }
}
