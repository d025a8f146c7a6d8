/*
 * Checks the RunScanning permission, then builds an AssetController from fresh repositories and
 * controllers and passes it, together with a ScanningTargetRepository, to LS.WS.Rescan.Load.
 */
using System;
using LS;
using LS.Enums;
using LS.Controllers;
using LS.DAL;
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Controllers.Aws;


public partial class Rescan : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The role check comes before any repository or controller is created.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.RunScanning);
        var assetController = new AssetController(
            new AssetRepository(), 
            new VmwareRepository(), 
            new DalteLorRepository(),
            new AssetMacAddressRepository(), 
            new OidRepository(), 
            new AzureController(new AzureRepository()), 
            new IntuneController(new IntuneRepository()),
            new AwsController(new AwsRepository())
        );
        var stRepository = new ScanningTargetRepository();
        LS.WS.Rescan.Load(sender, e, assetController, stRepository);
    }

}
