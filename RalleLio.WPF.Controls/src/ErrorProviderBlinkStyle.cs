namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Represents the possible blink styles of an <see cref="ErrorProvider"/>.
    /// </summary>
    public enum ErrorProviderBlinkStyle
    {
        /// <summary>
        /// The error provider icon will blink only if a
        /// different error is set for the current element
        /// </summary>
        BlinkIfDifferentError,
        /// <summary>
        /// The error provider icon will always blink
        /// </summary>
        AlwaysBlink,
        /// <summary>
        /// The error provider icon will not blink
        /// </summary>
        NeverBlink
    }

}
