namespace WelviVio
{
    /// <summary>
    /// Holds one entry of a selection list: an id and the text lines shown for it.
    /// </summary>
    class chooseItem
    {
        /// <summary>
        /// Položka seznamu pro výběr
        /// </summary>
        public chooseItem() { }
        internal string id;
        internal string line1;
        internal string line2full;
        internal string line2right;
       
    }
}
