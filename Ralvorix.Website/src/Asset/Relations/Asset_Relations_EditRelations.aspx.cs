/*
 * Reads the AssetID from the request, loads that asset's parent, child and user relations, and
 * loads the software relation types, exposing all four as public fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using LS.Models.Assets;
using LS.Controllers;
using LS.DAL;
using LS.Enums;

public partial class Asset_Relations_EditRelations : LS.NoViewStatePage
{
    /// <summary>
    /// These lists start empty so they are never null when AssetID is missing or not an integer,
    /// because only AssetRelationTypes is assigned on every load.
    /// </summary>
    public List<AssetRelation> AssetRelationsChildren = new List<AssetRelation>();
    public List<AssetRelation> AssetRelationsParents = new List<AssetRelation>();
    public List<AssetUserRelation> UserRelations = new List<AssetUserRelation>();
    public List<AssetRelationType> AssetRelationTypes;

    protected void Page_Load(object sender, EventArgs e)
    {
        var assetRelationController = new AssetRelationController(new AssetRelationRepository());
        int assetId;

        // A missing or non-numeric AssetID skips all three lookups and leaves the lists empty.
        if (int.TryParse(Request["AssetID"], out assetId))
        {
            AssetRelationsParents = assetRelationController.GetParentRelations(assetId);
            AssetRelationsChildren = assetRelationController.GetChildRelations(assetId);
            UserRelations = assetRelationController.GetAssetUserRelations(assetId, (RelationType)(-1), true, "");
        }

        // This runs outside the ID check, so relation types load even without a valid asset.
        AssetRelationTypes = assetRelationController.GetAssetRelationTypes(RelationType.Software);
    }
}
