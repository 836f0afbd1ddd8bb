namespace PrinoVex.Gadgets
{/// <summary>
/// Custom message box icons
/// </summary>
    public enum IconType
    {
        /// <summary>
        /// Displays the error icon
        /// </summary>
        ERROR,
        /// <summary>
        /// Displays the warning icon
        /// </summary>
        WARNING,
        /// <summary>
        /// Displays the information icon
        /// </summary>
        INFORMATION,
        /// <summary>
        /// Displays the question icon
        /// </summary>
        QUESTION
    }
}
