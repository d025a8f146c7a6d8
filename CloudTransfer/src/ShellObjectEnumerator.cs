using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.WindowsAPICodePack.Shell;

/// <summary>
///     Enumerates the items of a shell folder
/// </summary>
internal sealed class ShellObjectEnumerator : IEnumerator, IEnumerator<ShellObject>, IDisposable
{
    private IEnumIdList enumIdList;
    private ShellObject currentChild;
    private ShellContainer targetFolder;

    #region Constructors

    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="folder">The enumeration target</param>
    internal ShellObjectEnumerator(ShellContainer folder)
    {
        this.targetFolder = folder;
        // Both folders and non-folders are requested, so every child of the folder is enumerated.
        ComStatus hr = folder.GetNativeShellFolder().EnumObjects(
            IntPtr.Zero,
            ShellNativeMethods.ShellFolderEnumerationOptions.Folders | ShellNativeMethods.ShellFolderEnumerationOptions.NonFolders,
            out this.enumIdList);
        if (!HResultHelper.Succeeded(hr))
        {
            // A canceled enumeration is reported as a missing file rather than as a COM error.
            if (hr == ComStatus.Canceled)
            {
                throw new FileNotFoundException();
            }

            throw new ComException(hr);
        }
    }

    #endregion

    #region Enumerator Members

    /// <summary>
    ///     Provides access to the <see cref="ShellObject"/> at the current position.
    /// </summary>
    public ShellObject Current
    {
        get { return this.currentChild; }
    }

    /// <summary>
    ///     Releases the native enumerator.
    /// </summary>
    public void Dispose()
    {
        // After disposal MoveNext returns false and Reset does nothing, so calling Dispose twice
        // is harmless.
        if (this.enumIdList != null)
        {
            Marshal.ReleaseComObject(this.enumIdList);
            this.enumIdList = null;
        }
    }

    object IEnumerator.Current
    {
        get { return this.currentChild; }
    }

    /// <summary>
    ///     Advances the enumerator to the next element of the collection.
    /// </summary>
    /// <returns>
    ///     Whether an element was retrieved
    /// </returns>
    public bool MoveNext()
    {
        if (this.enumIdList == null)
        {
            return false;
        }

        // Items are fetched one at a time.
        uint celt = 1;

        IntPtr pidlPtr;
        uint fetched;
        ComStatus hr = this.enumIdList.Next(celt, out pidlPtr, out fetched);

        // We have fewer than we requested or the last item we retrieved.
        if (fetched < celt || hr != ComStatus.Ok)
        {
            return false;
        }

        this.currentChild = ShellObjectFactory.Create(pidlPtr, this.targetFolder);
        return true;
    }

    /// <summary>
    ///     Sets the enumerator to its initial position,
    ///            which is before the first element in the collection.
    ///    </summary>
    public void Reset()
    {
        if (this.enumIdList != null) this.enumIdList.Reset();
    }

    #endregion
}
