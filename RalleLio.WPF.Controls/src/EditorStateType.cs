using System;

namespace RalleLio.WPF.Controls
{
    #region EditorStateType Enum

    /// <summary>
    /// Enumerates the available editor states that are kept in the 
    /// undo/redo stack.
    /// </summary>
    public enum EditorStateType
    {
        /// <summary>
        /// A insert operation has been performed
        /// </summary>
        Insert,
        /// <summary>
        /// A delete operation has been performed.
        /// </summary>
        Delete,
        /// <summary>
        /// A selection has occured.
        /// </summary>
        Selection
    }

    #endregion
}
