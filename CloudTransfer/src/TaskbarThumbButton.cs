/// <summary>
/// Keeps the state of one taskbar thumbnail toolbar button (id, icon, tooltip and acy flags) and
/// turns it into a cff record. Each instance takes its id from a static counter. A setter calls
/// UpdateThumbButton only when its value changes, and that call sends the record through
/// ThumbBarUpdateButtons only after SetThumbBarHandle and SetAttached(true); before that, changes
/// are just stored. Click handlers are added and removed without locks, and RaiseClicked delivers
/// them a message.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class TaskbarThumbButton : System.IDisposable
{
    public TaskbarThumbButton(System.Drawing.Icon icon, string tooltip)
    {
        // Set during construction so the setters below do not try to push an update.
        initializing = true;
        SetButtonId(nextButtonId);
        // Ids run from 101 up to 2147483647 and then wrap back to 101. For example, the button
        // created while the counter is 2147483647 takes that id, and the next button gets 101.
        if (nextButtonId == 2147483647u)
        {
            nextButtonId = 101u;
        }
        else
        {
            nextButtonId++;
        }

        Icon = icon;
        SetTooltip(tooltip);
        SetEnabled(true);
        thumbButton = default(cff);
        initializing = false;
    }

    /// <summary>
    /// Uses a compare-and-swap loop: the combined delegate is stored only if clicked still holds
    /// the value read; otherwise the loop retries with the newer value, so concurrent adds are not
    /// lost. RemoveClicked does the same with Delegate.Remove.
    /// </summary>
    public void AddClicked(System.EventHandler<uw> handler)
    {
        System.EventHandler<uw> current = clicked;
        System.EventHandler<uw> previous;
        do
        {
            previous = current;
            System.EventHandler<uw> combined = (System.EventHandler<uw>)System.Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange<System.EventHandler<uw>>(ref clicked, combined, previous);
        }
        while ((object)current != (object)previous);
    }

    public void RemoveClicked(System.EventHandler<uw> handler)
    {
        System.EventHandler<uw> current = clicked;
        System.EventHandler<uw> previous;
        do
        {
            previous = current;
            System.EventHandler<uw> remaining = (System.EventHandler<uw>)System.Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange<System.EventHandler<uw>>(ref clicked, remaining, previous);
        }
        while ((object)current != (object)previous);
    }

    internal uint GetButtonId()
    {
        return buttonId;
    }

    internal void SetButtonId(uint value)
    {
        buttonId = value;
    }

    public System.Drawing.Icon Icon
    {
        get
        {
            return icon;
        }
        set
        {
            // Icon defines no equality operator, so this compares references; assigning the same
            // icon object again sends no update.
            if (icon != value)
            {
                icon = value;
                UpdateThumbButton();
            }
        }
    }

    public string GetTooltip()
    {
        return tooltip;
    }

    public void SetTooltip(string value)
    {
        if (tooltip != value)
        {
            tooltip = value;
            UpdateThumbButton();
        }
    }

    public bool IsVisible()
    {
        return (GetFlags() & acy.Hidden) == 0;
    }

    /// <summary>
    /// The visible field only detects changes, while IsVisible reads the Hidden bit, so both are
    /// updated before the state is pushed.
    /// </summary>
    public void SetVisible(bool value)
    {
        if (visible != value)
        {
            visible = value;
            if (value)
            {
                SetFlags(GetFlags() & ~acy.Hidden);
            }
            else
            {
                SetFlags(GetFlags() | acy.Hidden);
            }

            UpdateThumbButton();
        }
    }

    public bool IsEnabled()
    {
        return (GetFlags() & acy.Disabled) == 0;
    }

    public void SetEnabled(bool value)
    {
        if (value != enabled)
        {
            enabled = value;
            if (value)
            {
                SetFlags(GetFlags() & ~acy.Disabled);
            }
            else
            {
                SetFlags(GetFlags() | acy.Disabled);
            }

            UpdateThumbButton();
        }
    }

    public bool IsStayOpenOnClick()
    {
        return (GetFlags() & acy.DismissOnClick) == 0;
    }

    public void SetStayOpenOnClick(bool value)
    {
        if (value != stayOpenOnClick)
        {
            stayOpenOnClick = value;
            if (value)
            {
                SetFlags(GetFlags() | acy.DismissOnClick);
            }
            else
            {
                SetFlags(GetFlags() & ~acy.DismissOnClick);
            }

            UpdateThumbButton();
        }
    }

    public bool IsInteractive()
    {
        return (GetFlags() & acy.NonInteractive) == 0;
    }

    public void SetInteractive(bool value)
    {
        if (value != interactive)
        {
            interactive = value;
            if (value)
            {
                SetFlags(GetFlags() & ~acy.NonInteractive);
            }
            else
            {
                SetFlags(GetFlags() | acy.NonInteractive);
            }

            UpdateThumbButton();
        }
    }

    internal acy GetFlags()
    {
        return flags;
    }

    internal void SetFlags(acy value)
    {
        flags = value;
    }

    /// <summary>
    /// Refills the cached cff on each call. The abat mask always has yw.Flags and gains yw.Tooltip
    /// and yw.Icon only when a tooltip or icon is set; a missing icon sends a zero handle.
    /// </summary>
    internal cff ToThumbButton()
    {
        thumbButton.abau = GetButtonId();
        thumbButton.abax = GetTooltip();
        thumbButton.abaw = Icon != null ? Icon.Handle : System.IntPtr.Zero;
        thumbButton.abay = GetFlags();
        thumbButton.abat = yw.Flags;
        if (GetTooltip() != null)
        {
            thumbButton.abat = thumbButton.abat | yw.Tooltip;
        }

        if (Icon != null)
        {
            thumbButton.abat = thumbButton.abat | yw.Icon;
        }

        return thumbButton;
    }

    /// <summary>
    /// Does nothing without handlers or a message. A non-zero hkj() is preferred, and a non-null
    /// hkl() is used only when hkj() is zero, so handlers run at most once per call.
    /// </summary>
    internal void RaiseClicked(ph message)
    {
        if (clicked != null && message != null)
        {
            if (message.hkj() != System.IntPtr.Zero)
            {
                clicked.Invoke(this, new uw(message.hkj(), this));
                return;
            }

            if (message.hkl() != null)
            {
                clicked.Invoke(this, new uw(message.hkl(), this));
            }
        }
    }

    internal System.IntPtr GetThumbBarHandle()
    {
        return thumbBarHandle;
    }

    internal void SetThumbBarHandle(System.IntPtr value)
    {
        thumbBarHandle = value;
    }

    internal bool IsAttached()
    {
        return attached;
    }

    internal void SetAttached(bool value)
    {
        attached = value;
    }

    /// <summary>
    /// Returns early while constructing or when not attached. Otherwise it updates only this button
    /// (count 1) on the stored thumb bar handle, and any status that HResultHelper.agga rejects
    /// becomes a ComException, so setters can throw once the button is attached.
    /// </summary>
    internal void UpdateThumbButton()
    {
        if (initializing || !IsAttached())
        {
            return;
        }

        cff[] buttons = new cff[1];
        buttons[0] = ToThumbButton();
        ComStatus status = iz.gbx().ThumbBarUpdateButtons(GetThumbBarHandle(), 1u, buttons);
        if (!HResultHelper.agga(status))
        {
            throw new ComException(status);
        }
    }

    ~TaskbarThumbButton()
    {
        DisposeResources(false);
    }

    public void Dispose()
    {
        DisposeResources(true);
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only an explicit Dispose releases the icon passed in and clears the tooltip; the finalizer
    /// passes false and releases nothing.
    /// </summary>
    public void DisposeResources(bool disposing)
    {
        if (disposing)
        {
            if (Icon != null)
            {
                Icon.Dispose();
            }

            tooltip = null;
        }
    }

    /// <summary>
    /// Shared by all instances; holds the id the next button will receive.
    /// </summary>
    private static uint nextButtonId = 101u;
    private cff thumbButton;
    private System.EventHandler<uw> clicked;
    private bool initializing;
    private System.Drawing.Icon icon;
    private string tooltip;
    private bool visible = true;
    private bool enabled = true;
    private bool stayOpenOnClick;
    private bool interactive = true;
    private uint buttonId;
    private acy flags;
    private System.IntPtr thumbBarHandle;
    private bool attached;
}
