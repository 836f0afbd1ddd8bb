namespace FarsiLibrary.Win
{
     /// <summary>
    /// Return type for hit test operation
    /// </summary>
    public enum HitTestResult
    {
        /// <summary>
        /// Outcome of a hit test against tab strip parts.
        /// </summary>
        CloseButton,
        MenuGlyph,
        TabItem,
        None
    }
}
