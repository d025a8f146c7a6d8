using System.Windows;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Represents the possible error proivder icon allignments.
    /// </summary>
    public enum ErrorProviderIconAlignment
    {
        /// <summary>
        /// The icon would be alligned in top left
        /// corner of the source element.
        /// </summary>
        TopLeft,
        /// <summary>
        /// The icon would be alligned in top right
        /// corner of the source element.
        /// </summary>
        TopRight,
        /// <summary>
        /// The icon would be middle left
        /// corner of the source element.
        /// </summary>
        MiddleLeft,
        /// <summary>
        /// The icon would be alligned in middle right
        /// corner of the source element.
        /// </summary>
        MiddleRight,
        /// <summary>
        /// The icon would be alligned in bottom left
        /// corner of the source element.
        /// </summary>
        BottomLeft,
        /// <summary>
        /// The icon would be alligned in bottom right
        /// corner of the source element.
        /// </summary>
        BottomRight
    }

}
