namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Enumerates the kinds of numeric editors.
    /// </summary>
    public enum EditorType
    {
        /// <summary>
        /// A currency editor
        /// </summary>
        Currency = 0,
        /// <summary>
        /// A number editor
        /// </summary>
        Number = 1,
        /// <summary>
        /// A percentage editor
        /// </summary>
        Percentage = 2,
        /// <summary>
        /// A fixed point editor
        /// </summary>
        FixedPoint = 3
    }
}
