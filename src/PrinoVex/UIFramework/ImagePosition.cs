/*
 * Nine anchor positions for placing an image in an area: four corners, four edge centers and the
 * middle.
 */
using System.Windows.Forms; 

namespace PrinoVex.UIFramework
{
    public enum ImagePosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        CenterRight,
        AbsoluteMiddle,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
