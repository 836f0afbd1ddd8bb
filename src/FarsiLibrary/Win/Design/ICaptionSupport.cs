namespace FarsiLibrary.Win.Design
{
    /// <summary>
    /// Indicates that implemented item has caption entry
    /// </summary>
    public interface ICaptionSupport
    {
        /// <summary>
        /// Caption text shown for an implementing item.
        /// </summary>
        string Caption
        {
            get;
        }
    }
}
