using System.ComponentModel;

namespace FarsiLibrary.Win
{
    /// <summary>
    /// Raised before a tab item closes; set Cancel to keep it open.
    /// </summary>
    public class TabStripItemClosingEventArgs : CancelEventArgs
    {
    }
}
