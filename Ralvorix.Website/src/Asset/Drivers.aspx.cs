/*
 * Loads driver details for the request's AssetID only for users allowed to create and edit assets;
 * for other users DriverInfo stays null.
 */
using System;
using LS;
using LS.Models.DriverScanning;
using LS.WS;

public class Asset_Drivers : NoViewStatePage
{
	public DriverInfo DriverInfo { get; set; }

	protected void Page_Load(Object sender, EventArgs e)
	{
		if (!LS.User.Current().IsInRole(LS.Enums.Permission.CreateAndEditMaterialsAndAssets))
		{
			return;
		}

		int assetId = int.Parse(Request["AssetID"]);
		DriverInfo = DriverData.Load(new DriverInfo { AssetId = assetId });
	}
}
