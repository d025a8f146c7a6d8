namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Specifies the direction of an up/down change.
    /// </summary>
    public enum UpDownDirection
    {
        /// <summary>
        /// The value is increased
        /// </summary>
        Increase = 0,
        /// <summary>
        /// The value is decreased
        /// </summary>
        Decrease = 1
    }
}
