/*
 * Callback signature for handlers notified of a tab strip item change.
 */
namespace FarsiLibrary.Win
{
    public delegate void TabStripItemChangedHandler(TabStripItemChangedEventArgs e);
}
