using System;
using System.Windows;
using System.Windows.Controls;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// A list box of <see cref="CheckedListBoxItem"/>s: with CheckOnClick a click toggles an item's check, otherwise a
    /// click on an already selected item does. Raises CheckedChanged when an item's IsChecked changes.
    /// </summary>
    public class CheckedListBox : ListBox
    {
        public static readonly DependencyProperty CheckOnClickProperty = DependencyProperty.Register
        (
            "CheckOnClick",
            typeof(bool),
            typeof(CheckedListBox),
            new PropertyMetadata(false));

        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        public bool CheckOnClick
        {
            get { return (bool)GetValue(CheckOnClickProperty); }
            set { SetValue(CheckOnClickProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CheckedListBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CheckedListBoxItem;
        }

        protected internal virtual void OnCheckedChanged(CheckedChangedEventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }
    }

    /// <summary>The item whose IsChecked changed.</summary>
    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(CheckedListBoxItem item)
        {
            Item = item;
        }

        public CheckedListBoxItem Item { get; }
    }

    /// <summary>One part of a date-time editor's format: what it edits and the format text it stands for.</summary>
    public class DateTimeEditorFormatItem
    {
        public DateTimeEditorFormatItem(DateTimeItemType type, string format)
        {
            Type = type;
            Format = format;
        }

        public DateTimeItemType Type { get; }
        public string Format { get; }
    }

    /// <summary>The value an editor changed to.</summary>
    public class ValueChangedEditorEventArgs : EventArgs
    {
        public ValueChangedEditorEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    /// <summary>The value an editor is about to take; setting Cancel keeps the old one.</summary>
    public class ValueChangingEditorEventArgs : ValueChangedEditorEventArgs
    {
        public ValueChangingEditorEventArgs(object value) : base(value)
        {
        }

        public bool Cancel { get; set; }
    }
}
