using System;
using System.Data;

/// <summary>
/// Widgets/ScanStatus.aspx: the scan status widget (control 9, a stateless widget): the scan queue
/// and the database's size bar LS.Widgets.ScanStatus fills.
/// </summary>
public partial class Widgets_ScanStatus : LS.BaseControl
{
    public bool serverdown;
    public long totalsize;
    public long used;
    public long free;
    public long barsize;
    public string barcolor = "";
    public DataTable DsScanqueue = new DataTable();
    public bool assetRecommedation;
    public bool showSizeWarning;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.ScanStatus.Load(sender, e, ref serverdown, ref totalsize, ref used, ref free, ref barsize, ref barcolor, ref DsScanqueue,
            ref assetRecommedation, ref showSizeWarning);
    }
}
