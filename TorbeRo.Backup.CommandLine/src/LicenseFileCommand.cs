/*
 * Provides a hidden command that downloads the product into a folder given with a required switch.
 * It has no extra validation step. When the folder parameter is filled, it builds an activation
 * request if the product settings require one, downloads through the activation service, then logs
 * and prints a success message.
 */
using System;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;

/// <summary>
/// Command for downloading the product
/// </summary>
public class LicenseFileCommand : CommandBase
{
	CommandParameter _paramDestinationFolder;

	/// <summary>
	/// Get command parameters
	/// </summary>
	public override CommandParameter GetParameter()
	{
		CommandParameter parameter = new CommandParameter(Resources.cmd_parameter_downloadproduct_name, Resources.cmd_parameter_downloadproduct_description);
		// Marked not visible, so the command is registered but not shown like the others.
		parameter.SetVisible(false);
		return parameter;
	}

	/// <summary>
	/// Fill Parameters collection.
	/// </summary>
	protected override void PrepareRun()
	{
		_paramDestinationFolder = new CommandParameter("folder", Resources.cmd_parameter_restore_folder_desc, false);
		_paramDestinationFolder.Switches().Add(StringTable.LoadString408());
		// Required, so the parameter layer demands the folder switch before RunCommand is reached.
		_paramDestinationFolder.SetRequired(true);
		ParameterList().Add(_paramDestinationFolder);
	}

	/// <summary>
	/// Validate the parameters.
	/// </summary>
	protected override bool CheckMasterPassword()
	{
		// Always passes: this command has no pre-run check.
		return true;
	}

	/// <summary>
	/// Run the command.
	/// </summary>
	protected override void RunCommand()
	{
		if (_paramDestinationFolder.IsFilled())
		{
			if (!PathValidator.IsDirectoryExist(_paramDestinationFolder.GetString()))
			{
				ConsoleWriter.WriteError(Resources.strFolderNotExist, _paramDestinationFolder.GetString());
			}

            ActivationRequest productInfo = null;
            // Built only when IsMbs is set. Otherwise productInfo stays null and null is passed to
            // ActivationService.Instance below.
            if (ProductSettings.GetInstance().IsMbs)
                productInfo = ActivationRequest.Init(EngineSettings.ProductID, EngineSettings.GetEngineVersionObject(false), EngineSettings.SGOwnerID, LicenseManager<LicenseService>.GetGuid(), string.Empty, _paramDestinationFolder.GetString(), EngineSettings.Instance.RebrandedServicesEndpoint);

			// No exception is caught here, so the success log and console lines below appear only
			// if the download returns normally.
			ActivationService.Instance(productInfo).DownloadProduct(_paramDestinationFolder.GetString());

			AppLog.LogNotice(Resources.strDownloadProductSuccess);
			Console.WriteLine(Resources.strDownloadProductSuccess);
		}
	}
}
