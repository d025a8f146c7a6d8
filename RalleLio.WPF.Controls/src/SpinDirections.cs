using System;

namespace RalleLio.WPF.Controls
{
    #region SpinDirections Enum

    /// <summary>
    /// Specifys the spinning directions of the editor.
    /// </summary>
    [Flags]
    public enum SpinDirections
    {
        /// <summary>
        /// The editor does not spin
        /// </summary>
        None = 0,
        /// <summary>
        /// Increasable spin directions only
        /// </summary>
        Increase = 1,
        /// <summary>
        /// Decreasable spin directions only
        /// </summary>
        Decrease = 2
    }

    #endregion
}
