/*
 * A named item holding a caption, an enabled flag and a selected flag. Each setter wraps its
 * assignment in the base's property-changing and property-changed notifications, while a separate
 * Changed event fires only when RaiseChanged is called.
 */
using System;

/// <summary>
/// A named item with a caption, an enabled state and a selected state that notifies about changes.
/// </summary>
internal abstract class ObservableItem : NamedBase
{
    private string caption;

    private bool selected;

    /// <summary>
    /// Items start enabled; the parameterless constructor leaves the caption null and the item
    /// unselected.
    /// </summary>
    private bool enabled = true;

    private event EventHandler changed;

    protected ObservableItem()
    {
    }

    protected ObservableItem(string name, string caption)
        : base(name)
    {
        this.caption = caption;
    }

    public void AddChangedHandler(EventHandler handler)
    {
        this.changed += handler;
    }

    public void RemoveChangedHandler(EventHandler handler)
    {
        this.changed -= handler;
    }

    internal void RaiseChanged()
    {
        // A disabled item suppresses the Changed event entirely; the property notifications in the
        // setters do not depend on this flag.
        if (!this.enabled)
        {
            return;
        }

        if (this.changed != null)
        {
            this.changed.Invoke(this, EventArgs.Empty);
        }
    }

    public string GetCaption()
    {
        return this.caption;
    }

    public void SetCaption(string caption)
    {
        // Both notifications fire even when the new value equals the old one, since there is no
        // equality check.
        this.RaisePropertyChanging(StringLookup.GetString(-588394135));
        this.caption = caption;
        this.RaisePropertyChanged(StringLookup.GetString(-588394135));
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool enabled)
    {
        this.RaisePropertyChanging(StringLookup.GetString(-588471572));
        this.enabled = enabled;
        this.RaisePropertyChanged(StringLookup.GetString(-588471572));
    }

    public bool IsSelected()
    {
        return this.selected;
    }

    public void SetSelected(bool selected)
    {
        this.RaisePropertyChanging(StringLookup.GetString(-588462459));
        this.selected = selected;
        this.RaisePropertyChanged(StringLookup.GetString(-588462459));
    }

    public override string ToString()
    {
        // A null caption yields an empty string rather than null.
        return this.caption ?? string.Empty;
    }
}
