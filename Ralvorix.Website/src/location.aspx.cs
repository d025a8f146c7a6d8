using System;
using System.Data;

/// <summary>Code-behind of location.aspx: the floor map of the location the asset (AssetID) is placed in.</summary>
public partial class location : LS.NoViewStatePage
{
    protected DataTable childassets = new DataTable();
    protected DataTable assetdata = new DataTable();
    /// <summary>The asset's pin offset on the map, "x;y" ("0;0" for none).</summary>
    protected string relationoffset = "0;0";

    /// <summary>The location (parent asset) the asset is placed in, as the asset master found it.</summary>
    protected object ParentAssetId
    {
        get { return ((assetmaster)Master).location.Rows[0]["AssetID"]; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.AssetPageActions.LoadLocation(sender, e, ref childassets, ref assetdata, ref relationoffset);
    }
}
