/*
 * Wraps a cfc item list and exposes its properties through a bv that is created on first use. The
 * cfc constructor stores the list and fetches the item at index 0 into the base field anzy. The
 * chf constructor leaves the list null, so GetItemProperties derives it from the base handle,
 * creating that handle from anzy when it is still zero. Every property accessor goes through
 * GetItemProperties. Dispose releases the COM list on both dispose paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(false)]
public sealed class ShellFolderItems : ii, IEnumerable, IEnumerable<Microsoft.WindowsAPICodePack.Shell.ShellObject>, IDisposable, art
{
    private cfc folderItems;
    private bv itemProperties;

    internal ShellFolderItems(chf item) : base(item) { }
    internal ShellFolderItems(cfc items)
    {
        folderItems = items;
        Guid shellItemId = new Guid(StringLookup.GetString(-588393763));
        // Requests index 0 with a GUID parsed from a lookup string; the output lands in the base
        // field anzy.
        folderItems.GetShellItem(0, ref shellItemId, out anzy);
    }

    private bv GetItemProperties()
    {
        if (folderItems == null)
        {
            // The handle is created from anzy only when it is still zero, so repeated calls do not
            // recreate it.
            if (anzy != null && base.__n486877ea4c192c5c56a04f3d() == IntPtr.Zero)
            {
                base.__ne37dfbae2b34a0192770ebe7(cxv.agnn(anzy));
            }

            if (base.__n486877ea4c192c5c56a04f3d() != IntPtr.Zero)
            {
                folderItems = rp.ikc(base.__n486877ea4c192c5c56a04f3d());
            }
        }

        // The bv is built once and reused by every accessor. If neither anzy nor a handle was
        // available, it is built from a null folderItems.
        if (itemProperties == null)
        {
            itemProperties = new bv(folderItems);
        }

        return itemProperties;
    }

    public override string Name()
    {
        return GetItemProperties().ejf();
    }

    public HandleKind ShellProperties()
    {
        return GetItemProperties().ejg();
    }

    public string Description()
    {
        return GetItemProperties().ejh();
    }

    public string FileSystemPath()
    {
        return GetItemProperties().eji();
    }

    public Guid FormatId()
    {
        return GetItemProperties().ejj();
    }

    public string ItemType()
    {
        return GetItemProperties().ejk();
    }

    public override string ParsingName
    {
        get { return base.ParsingName; }
    }

    public string EditingName()
    {
        return GetItemProperties().ejl();
    }

    public string InfoTip()
    {
        return GetItemProperties().ejm();
    }

    public string Tooltip()
    {
        return GetItemProperties().ejn();
    }

    public string ParentPath()
    {
        return GetItemProperties().ejo();
    }

    public string Comment()
    {
        return GetItemProperties().ejp();
    }

    public FileAttributes Attributes()
    {
        return GetItemProperties().ejq();
    }

    public ValueInfo Thumbnail()
    {
        return GetItemProperties().ejr();
    }

    public Guid ShellId()
    {
        return GetItemProperties().ejs();
    }

    public string SortName()
    {
        return GetItemProperties().ejt();
    }

    public Guid ContainerId()
    {
        return GetItemProperties().eju();
    }

    public bool IsFolder()
    {
        return GetItemProperties().ejv();
    }

    public cag ShellIcon()
    {
        return GetItemProperties().ejw();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The cached bv is dropped only on explicit disposal.
            itemProperties = null;
        }

        // The COM list is released on both the disposing and finalizing paths, and the field is
        // nulled so a second Dispose does not release it again.
        if (folderItems != null)
        {
            Marshal.ReleaseComObject(folderItems);
            folderItems = null;
        }

        base.Dispose(disposing);
    }
}
