using System;

namespace WelviVio
{
    /// <summary>
    /// One line of a bulk package fill: item, quantity, expiry and serial or batch number.
    /// </summary>
    public class hromItem
    {
        public int id;
        public int qty;
        public DateTime exp;
        public string serial;
        public string name;
    }
}
