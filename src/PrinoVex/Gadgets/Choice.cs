namespace PrinoVex.Gadgets
{/// <summary>
/// Custom message box options
/// </summary>
    public enum Choice
    {
        /// <summary>
        /// Displays both the sets of options
        /// </summary>
        YESNO,
        /// <summary>
        /// Displays YES options
        /// </summary>
        YES,
        /// <summary>
        /// Displays NO options
        /// </summary>
        NO,
        /// <summary>
        /// Displays Ok options
        /// </summary>
        OK
    }
}
