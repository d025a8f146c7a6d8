namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Specifies where a position lies relative to the decimal separator.
    /// </summary>
    public enum InsertType
    {
        /// <summary>
        /// The position is before the separator
        /// </summary>
        BeforeSeparator = 0,
        /// <summary>
        /// The position is after the separator
        /// </summary>
        AfterSeparator = 1
    }
}
