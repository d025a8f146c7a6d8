using LS;
using LS.Enums;
using LS.WS;
using System;
using System.Data;

/// <summary>
/// The load half of hoverasset: the fields its render half reads, filled by LS.WS.HoverAsset.Load
/// from the request's "comp".
/// </summary>
public partial class hoverasset {
    protected DataTable ItemData = new DataTable();
    protected LS.Models.Event ev;
    protected HoverType type;
    protected DataTable lastlogon;
    protected DataTable dsAssetRelations;
    protected DataTable subscribers;
    protected string[] metroimgs;
    protected int children, tasks, notes, agentnotes, subtype, comments, docs, deploym, oids;
    protected bool showpriority, inlocation;
    protected License License;
    protected string FeatureGatingQuerystring;

    protected void Page_Load(object sender, EventArgs e) {
        int assetid = 0;
        string lastnote = null;
        HoverAsset.Load(sender, e, ref ItemData, ref ev, ref children, ref type, ref lastlogon, ref assetid, ref dsAssetRelations,
            ref tasks, ref notes, ref agentnotes, ref metroimgs, ref lastnote, ref subscribers, ref subtype, ref assetrelationsdiv,
            ref userrelationsdiv, ref relationsrepeateruser, ref comments, ref docs, ref deploym, ref showpriority, ref inlocation,
            ref oids, ref License, ref FeatureGatingQuerystring);
    }
}
