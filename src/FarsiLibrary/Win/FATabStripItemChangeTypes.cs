namespace FarsiLibrary.Win
{
    /// <summary>
    /// Defines change types occured in a FATabStrip
    /// </summary>
    public enum FATabStripItemChangeTypes
    {
        /// <summary>
        /// Kind of change reported for tab strip items.
        /// </summary>
        Added,
        Removed,
        Changed,
        SelectionChanged
    }

}
