using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// Provides data for the <see cref="VirtualTerminal.ClipboardWriteRequest"/> event.
    /// </summary>
    [ComVisible(false)]
    public class ClipboardOperationEventArgs : EventArgs
    {
        string text;

        /// <summary>
        /// The text is settable, so a handler can replace it after construction.
        /// </summary>
        internal ClipboardOperationEventArgs(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Text of the clipboard operation.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
