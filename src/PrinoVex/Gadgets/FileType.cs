using System.Linq;

namespace PrinoVex.Gadgets
{/// <summary>
/// The different collections of icons from the resource
/// </summary>
    public enum FileType
    {
        /// <summary>
        /// the icons for the PDF files
        /// </summary>
        PDF
    }

}
