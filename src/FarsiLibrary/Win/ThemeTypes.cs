namespace FarsiLibrary.Win
{
    /// <summary>
    /// Visual themes available to the tab strip.
    /// </summary>
    public enum ThemeTypes
    {

        WindowsXP,

        /// <summary>
        /// OFFICE 2000 Suite Theme
        /// </summary>
        Office2000,

        Office2003
        
    }
}
