/*
 * Loads the data for an asset relation editing page. After a permission check, it builds a
 * relation controller over a repository. When the AssetID request value parses as an integer, it
 * fills the public parent, child and user relation lists for that asset. Relation types are loaded
 * whether or not the ID parses.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.Models;
using LS.Models.Assets;
using LS.DAL;

public partial class Asset_Relations_EditRelations : LS.NoViewStatePage
{
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return this.Context.Profile as System.Web.Profile.DefaultProfile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance as ASP.global_asax;
        }
    }

    /// <summary>
    /// The lists start empty, so a missing or non-numeric AssetID leaves empty collections rather
    /// than null.
    /// </summary>
    public List<AssetRelation> AssetRelationsChildren = new List<AssetRelation>();
    public List<AssetRelation> AssetRelationsParents = new List<AssetRelation>();
    public List<AssetUserRelation> UserRelations = new List<AssetUserRelation>();
    public List<LS.Models.Assets.AssetRelationType> AssetRelationTypes;
    protected void Page_Load(object sender, EventArgs e)
    {
        
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetView);

        var controller = new AssetRelationController(new AssetRelationRepository());
        int intAssetIDCurrent;
       
        // For example, an AssetID of "42" loads the relations for asset 42, while "abc" or no
        // value keeps the empty lists.
        if(int.TryParse(this.Request["AssetID"], out intAssetIDCurrent)) { 
          
             AssetRelationsParents = controller.GetParentRelations(intAssetIDCurrent);
             AssetRelationsChildren = controller.GetChildRelations(intAssetIDCurrent);
             UserRelations = controller.GetAssetUserRelations(intAssetIDCurrent, LS.Enums.RelationType.None, true, "");
        }
        AssetRelationTypes = controller.GetAssetRelationTypes(LS.Enums.RelationType.AssetRelation);

    }
}
