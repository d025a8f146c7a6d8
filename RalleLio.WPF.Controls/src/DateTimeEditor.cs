using System;
using System.ComponentModel;
using System.Windows;

namespace RalleLio.WPF.Controls
{
    #region Enums

    /// <summary>
    /// Represents an editing item type that is part of the date time editor.
    /// </summary>
    public enum DateTimeItemType
    {
        /// <summary>
        /// The year component is edited
        /// </summary>
        Year,
        /// <summary>
        /// The Month component is edited
        /// </summary>
        Month,
        /// <summary>
        /// The day component is edited
        /// </summary>
        Day,
        /// <summary>
        /// The minutes component is edited
        /// </summary>
        Minute,
        /// <summary>
        /// The seconds component is edited
        /// </summary>
        Second,
        /// <summary>
        /// The milliseconds component is edited
        /// </summary>
        Millisecond,
        /// <summary>
        /// The hours component is edited when hh format is used
        /// </summary>
        FORMAT_hh,
        /// <summary>
        /// The hours component is edited when HH format is used
        /// </summary>
        FORMAT_HH,
        /// <summary>
        /// The A/P PM component is edited
        /// </summary>
        FORMAT_AMPM,
        /// <summary>
        /// A simple character
        /// </summary>
        Character,
        /// <summary>
        /// A readonly item type
        /// </summary>
        ReadOnly
    }
    /// <summary>
    /// Represents the default DateTimeEditor application default formats.
    /// </summary>
    public enum DefaultDateTimePatterns
    {
        /// <summary>
        /// The RFC1123 pattern "r"
        /// </summary>
        RFC1123Pattern,
        /// <summary>
        /// The sortable date time pattern "s"     
        /// </summary>
        SortableDateTimePattern,
        /// <summary>
        /// The universal sortable date time pattern "u"
        /// </summary>
        UniversalSortableDateTimePattern,
        /// <summary>
        /// The year month pattern y" ***** "Y"
        /// </summary>
        YearMonthPattern,
        /// <summary>
        /// The short date pattern "d"
        /// </summary>
        ShortDatePattern,
        /// <summary>
        /// The long date pattern "D"
        /// </summary>
        LongDatePattern,
        /// <summary>
        /// The short time pattern "t"
        /// </summary>
        ShortTimePattern,
        /// <summary>
        /// The long time pattern "T"
        /// </summary>
        LongTimePattern,
        /// <summary>
        /// The full date time pattern "f", "F", "g" and "G"
        /// </summary>
        FullDateTimePattern,
        /// <summary>
        /// The month day pattern "m" and "M"
        /// </summary>
        MonthDayPattern,
        /// <summary>
        /// The custom format
        /// </summary>
        Custom
    }

    #endregion

    #region IDateTimeEditor Interface

    /// <summary>
    /// Defines the base contract for a class that supports
    /// editing of a date time value
    /// </summary>
    public interface IDateTimeEditor
    {
        /// <summary>
        /// Returns the date time item associatiated with the current editor.
        /// </summary>
        /// <returns><see cref="DateTimeEditorFormatItem"/> item. </returns>
        DateTimeEditorFormatItem GetDateTimeItem();
        /// <summary>
        /// Gets the text value for the current editor.
        /// </summary>
        string TextValue { get; }
        /// <summary>
        /// Inserts the specified string value.
        /// </summary>
        /// <param name="inserted">The string value to be inserted.</param>
        /// <returns>True if the string was correctly inserted, false otherwise.</returns>
        bool InsertString(string inserted);
        /// <summary>
        /// Gets the text value as long.
        /// </summary>
        /// <returns>The text value as long.</returns>
        long GetTextValue();
        /// <summary>
        /// Increases the current value of the editor.
        /// </summary>
        /// <returns>True if the value was successfully increased.</returns>
        bool Up();
        /// <summary>
        /// Decreases current value of the editor.
        /// </summary>
        /// <returns>True if the value was successfully decreased.</returns>
        bool Down();
    }

    #endregion

    #region IFormatEditItem Interface

    /// <summary>
    /// Defines the base contract for a class that supports
    /// format editing.
    /// </summary>
    interface IFormatEditItem
    {
        /// <summary>
        /// Sets the current item editor.
        /// </summary>
        /// <param name="editedDateTime">The edited date time.</param>
        /// <returns>The <see cref="IDateTimeEditor"/> that allows
        /// the editing of the current part of the format.</returns>
        IDateTimeEditor SetItemEditor(DateTime editedDateTime);
        /// <summary>
        /// Sets the item editing value.
        /// </summary>
        /// <param name="offset">The offset value to increase or decrease.</param>
        /// <param name="editedDateTime">The currently editing date time.</param>
        /// <returns>The new <see cref="DateTime"/> value.</returns>
        DateTime SetItem(int offset, DateTime editedDateTime);
    }

    #endregion

    #region Delegates

    /// <summary>
    /// Represents a method that will handle the
    /// <see cref="ValueChangedEvent"/>
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="args">The actual <see cref="ValueChangedEditorEventArgs"/> instance
    /// containing the event data.</param>
    public delegate void ValueChangedEditorEventHandler(object sender, ValueChangedEditorEventArgs args);

    /// <summary>
    /// Represents a method that will handle a value changing notification.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="args">The actual <see cref="ValueChangingEditorEventArgs"/> instance
    /// containing the event data.</param>
    public delegate void ValueChangingEditorEventHandler(object sender, ValueChangingEditorEventArgs args);
    
    #endregion
}
