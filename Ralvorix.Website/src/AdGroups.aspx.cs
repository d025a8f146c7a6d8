/*
 * Loads the Active Directory groups for the request's assetId into AdGroups, which stays empty
 * before Page_Load; a missing or non-numeric id throws.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models.ActiveDirectory;

public class Asset_AdGroups : NoViewStatePage
{
    public List<AdGroup> AdGroups = new List<AdGroup>();

    protected void Page_Load(object sender, EventArgs e)
    {
        var assetId = int.Parse(Request["assetId"]);
        AdGroups = new ActiveDirectoryController(new ActiveDirectoryRepository()).GetAssetAdGroups(assetId);
    }
}
