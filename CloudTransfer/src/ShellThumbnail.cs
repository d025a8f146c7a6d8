/*
 * Produces bitmaps, WPF bitmap sources and icons for one shell item through its native image
 * factory. The requested size, format, retrieval option and bigger-size flag are stored state, and
 * GetFlags turns them into factory flags. GetHBitmap requests a native bitmap, and CreateBitmap or
 * CreateBitmapSource copy it into a managed image before deleting the handle. SetSize checks
 * against the current format and SetFormat may shrink the stored size, so the order of those two
 * calls changes the result.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using Microsoft.WindowsAPICodePack.Shell;

/// <summary>
/// Represents a thumbnail or icon of a shell item, such as a file, folder, and link.
/// </summary>
[ComVisible(false)]
public sealed class ShellThumbnail
{
    #region Private Fields

    /// <summary>
    /// Native shell item taken from the ShellObject; it is cast to IShellItemImageFactory on every
    /// image request.
    /// </summary>
    private ItemEntry shellItemImageFactory;

    private ThumbnailFormatOption format;

    private ThumbnailRetrievalOption options;

    private bool biggerSizeOk;

    /// <summary>
    /// Default requested size of 256 by 256, used by GetBitmap, GetBitmapSource and Icon; the
    /// size-named getters ignore it.
    /// </summary>
    private System.Windows.Size requestedSize = new System.Windows.Size(256, 256);
    #endregion

    #region Construction

    internal ShellThumbnail(ShellObject shellObject)
    {
        if (shellObject == null || shellObject.NativeShellItem == null)
        {
            throw new ArgumentNullException(StringLookup.GetString(-588416113));
        }

        this.shellItemImageFactory = shellObject.NativeShellItem;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Gets the requested size. This size represents the maximum width and maximum height.
    /// </summary>
    public System.Windows.Size GetSize()
    {
        return this.requestedSize;
    }

    /// <summary>
    /// Sets the requested size. The size may not be zero or larger than the maximum size for the current format.
    /// </summary>
    public void SetSize(System.Windows.Size value)
    {
        if (value.Height == 0 || value.Width == 0)
        {
            throw new ArgumentOutOfRangeException(
                StringLookup.GetString(-588416102), ResourceStrings.ShellThumbnailRequestedSizeZero());
        }

        // The limit depends on the current format: ThumbnailOnly uses the thumbnail maximum and
        // every other format uses the icon maximum. Going over the limit in width or height throws
        // and leaves the stored size unchanged.
        System.Windows.Size maxReturnableSize = (this.GetFormat() == ThumbnailFormatOption.ThumbnailOnly)
            ? DefaultThumbnailSize.Maximum
            : DefaultIconSize.Maximum;

        // check if the requested size is bigger then MAX allowed size.
        if (value.Height > maxReturnableSize.Height || value.Width > maxReturnableSize.Width)
        {
            throw new ArgumentOutOfRangeException(
                StringLookup.GetString(-588416415),
                string.Format(CultureInfo.InvariantCulture, ResourceStrings.ShellThumbnailRequestedSizeTooLarge(), maxReturnableSize.ToString()));
        }

        this.requestedSize = value;
    }

    #region Image Retrieval

    /// <summary>
    /// Gets the requested icon or thumbnail as a Bitmap.
    /// </summary>
    /// <returns>Bitmap of current thumbnail/icon</returns>
    public Bitmap GetBitmap()
    {
        return this.CreateBitmap(this.GetSize());
    }

    /// <summary>
    /// Gets the requested icon or thumbnail as a BitmapSource.
    /// </summary>
    /// <returns>BitmapSource of current thumbnail/icon</returns>
    public BitmapSource GetBitmapSource()
    {
        return this.CreateBitmapSource(this.GetSize());
    }

    /// <summary>
    /// Each read builds a new bitmap at the requested size and turns it into a new icon, which the
    /// caller owns.
    /// </summary>
    public System.Drawing.Icon Icon
    {
        get
        {
            return CreateIcon(this.GetBitmap());
        }
    }

    /// <summary>
    /// The size-named getters choose the thumbnail size when the format is ThumbnailOnly and the
    /// icon size otherwise, ignoring the stored requested size.
    /// </summary>
    public Bitmap GetSmallBitmap()
    {
        return this.GetBitmap(DefaultThumbnailSize.Small, DefaultIconSize.Small);
    }

    public BitmapSource GetSmallBitmapSource()
    {
        return this.GetBitmapSource(DefaultThumbnailSize.Small, DefaultIconSize.Small);
    }

    public System.Drawing.Icon GetSmallIcon()
    {
        return CreateIcon(this.GetSmallBitmap());
    }

    public Bitmap GetMediumBitmap()
    {
        return this.GetBitmap(DefaultThumbnailSize.Medium, DefaultIconSize.Medium);
    }

    public BitmapSource GetMediumBitmapSource()
    {
        return this.GetBitmapSource(DefaultThumbnailSize.Medium, DefaultIconSize.Medium);
    }

    public System.Drawing.Icon GetMediumIcon()
    {
        return CreateIcon(this.GetMediumBitmap());
    }

    public Bitmap GetLargeBitmap()
    {
        return this.GetBitmap(DefaultThumbnailSize.Large, DefaultIconSize.Large);
    }

    public BitmapSource GetLargeBitmapSource()
    {
        return this.GetBitmapSource(DefaultThumbnailSize.Large, DefaultIconSize.Large);
    }

    public System.Drawing.Icon GetLargeIcon()
    {
        return CreateIcon(this.GetLargeBitmap());
    }

    public Bitmap GetExtraLargeBitmap()
    {
        return this.GetBitmap(DefaultThumbnailSize.ExtraLarge, DefaultIconSize.ExtraLarge);
    }

    public BitmapSource GetExtraLargeBitmapSource()
    {
        return this.GetBitmapSource(DefaultThumbnailSize.ExtraLarge, DefaultIconSize.ExtraLarge);
    }

    public System.Drawing.Icon GetExtraLargeIcon()
    {
        return CreateIcon(this.GetExtraLargeBitmap());
    }

    #endregion

    public ThumbnailRetrievalOption GetOptions()
    {
        return this.options;
    }

    public void SetOptions(ThumbnailRetrievalOption value)
    {
        this.options = value;
    }

    public ThumbnailFormatOption GetFormat()
    {
        return this.format;
    }

    public void SetFormat(ThumbnailFormatOption value)
    {
        // The format is stored first because SetSize, called below, validates against the current
        // format. When switching to ThumbnailOnly with a stored size beyond the thumbnail maximum,
        // the size is set to exactly that maximum instead of throwing.
        this.format = value;

        // a thumbnail may not be larger than the maximum thumbnail size.
        if (this.GetFormat() == ThumbnailFormatOption.ThumbnailOnly)
        {
            if (this.GetSize().Height > DefaultThumbnailSize.Maximum.Height ||
                this.GetSize().Width > DefaultThumbnailSize.Maximum.Width)
            {
                this.SetSize(DefaultThumbnailSize.Maximum);
            }
        }
    }

    public bool GetBiggerSizeOk()
    {
        return this.biggerSizeOk;
    }

    public void SetBiggerSizeOk(bool value)
    {
        this.biggerSizeOk = value;
    }

    #endregion

    #region Private methods

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DestroyIcon(IntPtr hIcon);

    /// <summary>
    /// Consumes the given bitmap, which is disposed on exit. Icon.FromHandle does not own the
    /// HICON, so the clone gives an independent icon, and the finally block destroys the native
    /// handle even if cloning fails.
    /// </summary>
    private static System.Drawing.Icon CreateIcon(Bitmap bitmap)
    {
        using (bitmap)
        {
            IntPtr hicon = bitmap.GetHicon();
            try
            {
                using (System.Drawing.Icon temp = System.Drawing.Icon.FromHandle(hicon))
                {
                    return (System.Drawing.Icon)temp.Clone();
                }
            }
            finally
            {
                DestroyIcon(hicon);
            }
        }
    }

    /// <summary>
    /// Builds factory flags from the stored settings. It adds BiggerSizeOk when allowed, at most
    /// one of InCacheOnly or MemoryOnly from the retrieval option, and at most one of ThumbnailOnly
    /// or IconOnly from the format; other option or format values add nothing.
    /// </summary>
    private ShellNativeMethods.ImageFactoryFlags GetFlags()
    {
        ShellNativeMethods.ImageFactoryFlags flags = ShellNativeMethods.ImageFactoryFlags.None;

        if (this.GetBiggerSizeOk())
        {
            flags |= ShellNativeMethods.ImageFactoryFlags.BiggerSizeOk;
        }

        if (this.GetOptions() == ThumbnailRetrievalOption.CacheOnly)
        {
            flags |= ShellNativeMethods.ImageFactoryFlags.InCacheOnly;
        }
        else if (this.GetOptions() == ThumbnailRetrievalOption.MemoryOnly)
        {
            flags |= ShellNativeMethods.ImageFactoryFlags.MemoryOnly;
        }

        if (this.GetFormat() == ThumbnailFormatOption.ThumbnailOnly)
        {
            flags |= ShellNativeMethods.ImageFactoryFlags.ThumbnailOnly;
        }
        else if (this.GetFormat() == ThumbnailFormatOption.IconOnly)
        {
            flags |= ShellNativeMethods.ImageFactoryFlags.IconOnly;
        }

        return flags;
    }

    /// <summary>
    /// Get image as a bitmap
    /// </summary>
    /// <returns>Currently selected image</returns>
    private IntPtr GetHBitmap(System.Windows.Size size)
    {
        IntPtr bmp = IntPtr.Zero;
        IconHandles.NativeSize nativeSize = default(IconHandles.NativeSize);
        // Convert.ToInt32 rounds fractional sizes to the nearest integer and sends halves to the
        // even value, so 32.5 becomes 32 and 33.5 becomes 34.
        nativeSize.Width = Convert.ToInt32(size.Width);
        nativeSize.SetHeight(Convert.ToInt32(size.Height));

        ComStatus hr = ((IShellItemImageFactory)this.shellItemImageFactory).GetImage(
            nativeSize,
            this.GetFlags(),
            out bmp);

        if (hr == ComStatus.Ok)
        {
            return bmp;
        }

        // An extraction failure while only icons are requested becomes InvalidOperationException,
        // and an unregistered class becomes NotSupportedException, each wrapping the exception for
        // the HRESULT. Any other failure throws ComException.
        if (hr == ComStatus.ExtractionFailed && this.GetFormat() == ThumbnailFormatOption.IconOnly)
        {
            throw new InvalidOperationException(
                ResourceStrings.ShellThumbnailOnlyThumbnail(),
                Marshal.GetExceptionForHR((int)hr));
        }

        if (hr == ComStatus.ClassNotRegistered)
        {
            throw new NotSupportedException(
                ResourceStrings.ShellThumbnailNonexistentPath(),
                Marshal.GetExceptionForHR((int)hr));
        }

        throw new ComException(hr);
    }

    private Bitmap GetBitmap(System.Windows.Size thumbnailSize, System.Windows.Size iconSize)
    {
        return this.CreateBitmap(this.GetFormat() == ThumbnailFormatOption.ThumbnailOnly ? thumbnailSize : iconSize);
    }

    private Bitmap CreateBitmap(System.Windows.Size size)
    {
        // The native bitmap is copied into a managed Bitmap, so the handle is deleted right after
        // the copy and the returned Bitmap belongs to the caller.
        IntPtr hbitmap = this.GetHBitmap(size);

        // return a System.Drawing.Bitmap from the hbitmap on shellItem
        Bitmap bitmap = System.Drawing.Image.FromHbitmap(hbitmap);

        // delete HBitmap to avoid memory leaks
        ShellNativeMethods.DeleteObject(hbitmap);

        return bitmap;
    }

    private BitmapSource GetBitmapSource(System.Windows.Size thumbnailSize, System.Windows.Size iconSize)
    {
        return this.CreateBitmapSource(this.GetFormat() == ThumbnailFormatOption.ThumbnailOnly ? thumbnailSize : iconSize);
    }

    private BitmapSource CreateBitmapSource(System.Windows.Size size)
    {
        IntPtr hBitmap = this.GetHBitmap(size);

        // No palette, the full bitmap area and default size options are used, so the source keeps
        // the native bitmap's full size; the handle is deleted once the copy is made.
        BitmapSource image = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
            hBitmap,
            IntPtr.Zero,
            System.Windows.Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());

        ShellNativeMethods.DeleteObject(hBitmap);

        return image;
    }

    #endregion
}
