namespace WelviVio
{
    /// <summary>
    /// A reading of a scale. Without a reading netto stays below -999.
    /// </summary>
    public class weight
    {
        public double netto = -1000;
        public double brutto;
        public double tara;
    }
}
