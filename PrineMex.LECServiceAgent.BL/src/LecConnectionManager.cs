/*
 * Imports cloud connection details from a JSON file of string values. These values become a new
 * CloudConfiguration with push to cloud enabled, and the CloudEnvironment value is written to the
 * application's config file. The record is then saved and the cloud-config cache updated, both
 * through one database context. The file is deleted only once the saved record has a positive id.
 * A failure before that point is logged as a warning and leaves the file in place.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using Newtonsoft.Json;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.BL.Helper;

namespace PrineMex.LECServiceAgent.BL;

public class LecConnectionManager : ILecConnectionManager
{
    #region PrivateFields
    private readonly IDbContextFactory _dbContextFactory;
    private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
    private readonly ISystemUpdateRepository _systemUpdateRepository;
    #endregion
    
    #region Constructors
    public LecConnectionManager(IDbContextFactory dbContextFactory, ICloudConfigurationRepository cloudConfigurationRepository, ISystemUpdateRepository systemUpdateRepository) : base()
    {
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
        _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
    }
    #endregion

    #region Methods
    /// <summary>
    /// Import data from a LEC file
    /// </summary>
    public void ImportLecConnectionDetails(string lecDetailsFilePath)
    {
        try
        {
            // A missing file is not treated as an error: the method returns without logging.
            if (File.Exists(lecDetailsFilePath))
            {
                Logger.LogSection(LogSection.CloudConfiguration_Wizard, LogLevel.trace,$"Details file exists. Import to {Constants.CloudAbbreviation} Configuration.");

                // Every key read below must be present. A missing key throws KeyNotFoundException,
                // and a malformed Guid or Status number throws FormatException; both are caught at
                // the end.
                var cloudDetails = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(lecDetailsFilePath));

                // Status is stored in the file as the enum's integer value, and the cast accepts
                // an integer even when no member matches it.
                CloudConfiguration cloudConfiguration = new CloudConfiguration()
                {
                    EnablePushToCloud = true,
                    ClientKey = Guid.Parse(cloudDetails["ConsumerKey"]),
                    InstallKey = Guid.Parse(cloudDetails["ScanningServerKey"]),
                    ClientName = cloudDetails["ClientName"],
                    ScanningServerName = cloudDetails["ScanningServerName"],
                    FeedbackMessage = cloudDetails["FeedbackMessage"],
                    Status = (CloudConfigurationStatus)int.Parse(cloudDetails["Status"]),
                    ClientId = cloudDetails["ClientId"],
                    ClientSecret = cloudDetails["ClientSecret"],
                    UserName = cloudDetails["UserName"],
                    UserDomain = cloudDetails["UserDomain"],
                    InstallationName = cloudDetails["InstallationName"]
                };

                //Update the app.config to identify the cloud connected system
                var cloudEnvironment = cloudDetails["CloudEnvironment"];
                // Runs before the database save, so the config file change stays even if the save
                // below fails.
                UpdateAppConfigCloudEnvironment(cloudEnvironment);

                // Import Lec Connection Details: Add new to Database
                using (var db = _dbContextFactory.Create())
                {
                    cloudConfiguration = _cloudConfigurationRepository.AddAndSave(cloudConfiguration, db);
                    // The cache is updated through the same context, right after the save.
                    _systemUpdateRepository.UpdateCacheItems(db, SystemUpdate.CloudConfig);

                    // A null result, or an id of 0 or less, leaves the file on disk.
                    if (cloudConfiguration?.CloudConfigurationId > 0)
                    {
                        Logger.LogSection(LogSection.CloudConfiguration_Wizard, LogLevel.trace,$"Details file imported to {Constants.CloudAbbreviation} Configuration.");

                        // Delete the file
                        File.Delete(lecDetailsFilePath);
                        Logger.LogSection(LogSection.CloudConfiguration_Wizard, LogLevel.trace,$"{Constants.CloudAbbreviation} detail file deleted.");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception, whether from reading, parsing, the config file or the database, ends
            // the import here. The file is left in place unless it was already deleted.
            Logger.LogSection(LogSection.CloudConfiguration_Wizard, LogLevel.warning, ex,$"Problem importing the {Constants.CloudAbbreviation} configuration values.");
        }
    }

    //Update the AppSettings in the app.config
    private void UpdateAppConfigCloudEnvironment(string cloudEnvironment)
    {
        // Open App.Config
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        // Remove for the old appSetting
        config.AppSettings.Settings.Remove("CloudEnvironment");

        // For example, "Staging" is stored as "staging", while "Production" in any casing leaves
        // the key removed. A null value passes this test and throws on ToLowerInvariant before
        // Save, so the config file is left unchanged.
        if(!string.Equals(cloudEnvironment, "production", StringComparison.InvariantCultureIgnoreCase))
        {
            // Add the new appSetting
            config.AppSettings.Settings.Add("CloudEnvironment", cloudEnvironment.ToLowerInvariant());
        }

        // Save the App.Config
        config.Save(ConfigurationSaveMode.Modified);
    }
    #endregion
}
