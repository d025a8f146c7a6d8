/// <summary>
/// Supplies a Windows shell stock icon, chosen by identifier, size, selection state and link
/// overlay, as a GDI+ Bitmap, a WPF BitmapSource or an Icon. The native icon handle is cached. Each
/// setter only marks it invalid, and the next conversion calls RefreshHandle, which destroys the
/// old handle and asks SHGetStockIconInfo for a new one. Dispose or the finalizer destroys the
/// cached handle.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class StockIcon : System.IDisposable {
    private bool isLinkOverlay;
    private bool isSelected;
    private Microsoft.WindowsAPICodePack.Shell.StockIconIdentifier identifier = Microsoft.WindowsAPICodePack.Shell.StockIconIdentifier.Application;
    private StockIconSize size = StockIconSize.Large;
    /// <summary>
    /// Starts true so the first conversion fetches a handle; setters set it again so changes take
    /// effect lazily.
    /// </summary>
    private bool invalidated = true;
    /// <summary>
    /// Owned by this object and destroyed on refresh, Dispose or finalization.
    /// </summary>
    private System.IntPtr hIcon = System.IntPtr.Zero;
    public StockIcon(Microsoft.WindowsAPICodePack.Shell.StockIconIdentifier identifier) {
        this.identifier = identifier;
        invalidated = true;
    }
    public StockIcon(Microsoft.WindowsAPICodePack.Shell.StockIconIdentifier identifier, StockIconSize size, bool isLinkOverlay, bool isSelected) {
        this.identifier = identifier;
        this.isLinkOverlay = isLinkOverlay;
        this.isSelected = isSelected;
        this.size = size;
        invalidated = true;
    }
    public bool IsSelected() {
        return isSelected;
    }
    public void SetSelected(bool value) {
        isSelected = value;
        invalidated = true;
    }
    public bool IsLinkOverlay() {
        return isLinkOverlay;
    }
    public void SetLinkOverlay(bool value) {
        isLinkOverlay = value;
        invalidated = true;
    }
    public StockIconSize GetSize() {
        return size;
    }
    public void SetSize(StockIconSize value) {
        size = value;
        invalidated = true;
    }
    public Microsoft.WindowsAPICodePack.Shell.StockIconIdentifier GetIdentifier() {
        return identifier;
    }
    public void SetIdentifier(Microsoft.WindowsAPICodePack.Shell.StockIconIdentifier value) {
        identifier = value;
        invalidated = true;
    }
    public System.Drawing.Bitmap ToBitmap() {
        RefreshHandle();
        // A zero handle means the shell call failed with a status other than invalid arguments, so
        // the caller gets null instead of an exception.
        if (!(hIcon != System.IntPtr.Zero)) {
            return null;
        }
        return System.Drawing.Bitmap.FromHicon(hIcon);
    }
    public System.Windows.Media.Imaging.BitmapSource ToBitmapSource() {
        RefreshHandle();
        if (!(hIcon != System.IntPtr.Zero)) {
            return null;
        }
        return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(hIcon, System.Windows.Int32Rect.Empty, (System.Windows.Media.Imaging.BitmapSizeOptions)null);
    }
    public System.Drawing.Icon Icon {
        get {
            RefreshHandle();
            if (!(hIcon != System.IntPtr.Zero)) {
                return null;
            }
            // Icon.FromHandle wraps the cached handle without owning it, so the returned Icon
            // stops being valid once this object refreshes or releases the handle.
            return System.Drawing.Icon.FromHandle(hIcon);
        }
    }
    private void RefreshHandle() {
        if (invalidated) {
            // The previous handle is destroyed before it is replaced, so a refresh does not leak
            // an icon handle.
            if (hIcon != System.IntPtr.Zero) {
                IconHandles.DestroyIcon(hIcon);
            }
            hIcon = GetStockIconHandle();
            invalidated = false;
        }
    }
    private System.IntPtr GetStockIconHandle() {
        // Handle is always requested; Large adds no size flag because a large icon is what the API
        // returns by default.
        NativeIconApi.IconFlags flags = NativeIconApi.IconFlags.Handle;
        if (GetSize() == StockIconSize.Small) {
            flags |= NativeIconApi.IconFlags.SmallIcon;
        } else if (GetSize() == StockIconSize.ShellSize) {
            flags |= NativeIconApi.IconFlags.ShellIconSize;
        }
        if (IsSelected()) {
            flags |= NativeIconApi.IconFlags.Selected;
        }
        if (IsLinkOverlay()) {
            flags |= NativeIconApi.IconFlags.LinkOverlay;
        }
        NativeIconApi.ShellIconInfo info;
        info = default(NativeIconApi.ShellIconInfo);
        // SHGetStockIconInfo requires the structure's size field to be filled in before the call.
        info.StructureSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(NativeIconApi.ShellIconInfo));
        ComStatus status = NativeIconApi.SHGetStockIconInfo(identifier, flags, ref info);
        if (status != ComStatus.Ok) {
            // Only an invalid identifier becomes an exception, with its message formatted in the
            // invariant culture; any other failure yields a zero handle.
            if (status == ComStatus.InvalidArguments) {
                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
                string format = ResourceStrings.GetStockIconInvalidIdentifier();
                object[] args = new object[1];
                args[0] = identifier;
                throw new System.InvalidOperationException(string.Format((System.IFormatProvider)culture, format, args));
            }
            return System.IntPtr.Zero;
        }
        return info.IconHandle;
    }
    protected void ReleaseHandle(bool disposing) {
        // Resetting to zero makes a repeated Dispose harmless. Because invalidated stays false
        // afterwards, conversions return null until a setter marks the icon invalid again.
        if (hIcon != System.IntPtr.Zero) {
            IconHandles.DestroyIcon(hIcon);
            hIcon = System.IntPtr.Zero;
        }
    }
    public void Dispose() {
        ReleaseHandle(true);
        System.GC.SuppressFinalize((object)this);
    }
    ~StockIcon() {
        ReleaseHandle(false);
    }
}
