/*
 * Callback signature for handlers given tab strip item closing event data.
 */
namespace FarsiLibrary.Win
{
    public delegate void TabStripItemClosingHandler(TabStripItemClosingEventArgs e);
}
