using System;

/// <summary>
/// Thumbnail.aspx: a user's or an asset's picture
/// (?user=&amp;domain=&amp;size=, ?uid=, ?assetid=), which LS.WS.Thumbnailaspx.Load writes as a JPEG.
/// </summary>
public partial class Thumbnail : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.Thumbnailaspx.Load(sender, e);
    }
}
