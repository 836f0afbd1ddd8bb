/*
 * Callback that reports a collection change as the affected index and value.
 */
namespace FarsiLibrary.Win.Helpers
{
    public delegate void CollectionChange(int index, object value);
}
