namespace RalleLio.WPF.Controls
{
    #region SpinType enum

    /// <summary>
    /// Represents the defined spin types available in the  editors
    /// </summary>
    public enum SpinType
    {
        /// <summary>
        /// No spindig
        /// </summary>
        None = 0,
        /// <summary>
        /// Spin only the current digit
        /// </summary>
        SpinDigit,
        /// <summary>
        /// Spin the number before the digit
        /// </summary>
        SpinValueBeforeDigit,
        /// <summary>
        /// Spin the digit. If it exceeds its maximum value reset to its minimum and vice versa
        /// </summary>
        SpinDigitWithWrap
    }
    #endregion
}
