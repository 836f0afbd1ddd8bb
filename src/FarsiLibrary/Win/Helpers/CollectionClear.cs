/*
 * Parameterless callback signature used to signal that a collection was cleared.
 */
namespace FarsiLibrary.Win.Helpers
{
    public delegate void CollectionClear();
}
