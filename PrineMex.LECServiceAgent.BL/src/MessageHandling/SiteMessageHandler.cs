/*
 * Applies site update messages to the local CloudConfiguration, and the only value it syncs is
 * CompanyName. HandleUpdate reads the current configuration and logs a warning when the site Name
 * and ClientName differ. If the company names already match, it stops with a successful
 * acknowledgement. Otherwise it loads the configuration through the repository, using a context
 * opened on the message's connection, writes the new CompanyName, and flags the CloudConfiguration
 * cache item. Every path, including an exception, returns a one-element array holding the
 * acknowledgement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.BL;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

[System.CLSCompliant(false)]

public class SiteMessageHandler(
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    IScanConfig scanConfig,
    ILogging logging)
    : MessageHandler<CloudConfiguration, SiteDto>(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
{
    protected override IEnumerable<LecMessageResult> HandleUpdate(SiteDto siteDto, IDbConnection dbConnection)
    {
        try
        {
            // The context is opened on the caller's connection and disposed when the try block
            // ends, through the using declaration.
            using var context = DbContextFactory.Create(dbConnection,
                memberName: nameof(HandleUpdate), sourceFilePath: "SiteMessageHandler.cs");

            var config = GetCurrentCloudConfiguration();
            // A missing configuration is acknowledged with this message and without success: true.
            if (config == null)
            {
                return [CreateAcknowledgement(OnPremToLecMessageAction.Update, siteDto, "No active CloudConfiguration found")];
            }
            
            LogCompanyNameMismatchIfNeeded(config, siteDto);

            // A null on either side is treated as empty, so null and "" count as equal. The
            // comparison is ordinal and case-sensitive: "Acme" against "acme" goes on to the
            // update.
            if ((config.CompanyName ?? string.Empty).Equals(siteDto.CompanyName ?? string.Empty))
            {
                return [CreateAcknowledgement(OnPremToLecMessageAction.Update, siteDto, 
                    "Synced CompanyName from site was already the same as the one stored in within CloudConfiguration", success: true)];
            }

            // The configuration is read a second time, this time through the repository and the
            // context. This instance is the one handed to UpdateMultipleConfigProperties.
            PrineMex.Domain.Lec.CloudConfiguration? cloudConfiguration = CloudConfigurationRepository.GetCloudConfiguration(context);
            if (cloudConfiguration == null)
            {
                return [CreateAcknowledgement(OnPremToLecMessageAction.Update, siteDto, "No active CloudConfiguration found")];
            }

            // Keys are property names. Only CompanyName is included, and a null
            // siteDto.CompanyName is stored as a null value.
            var propertiesToUpdate =
                new Dictionary<string, object?>
                {
                    { nameof(CloudConfiguration.CompanyName), siteDto.CompanyName },
                };

            CloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfiguration,
                propertiesToUpdate, context);
            // The cache item is flagged only after the property update has returned without
            // throwing.
            SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.CloudConfiguration);

            return [CreateAcknowledgement(OnPremToLecMessageAction.Update, siteDto,
                "Updated CompanyName with the one from site", success: true)];
        }
        catch (Exception ex)
        {
            // Any exception raised in the try block, including one from creating the context,
            // becomes an acknowledgement that carries the exception instead of propagating.
            return [CreateAcknowledgement(OnPremToLecMessageAction.Update, siteDto, success: false, exception: ex)];
        }
    }

    /// <summary>
    /// Compares the site's Name against the ClientName in the CloudConfiguration,
    /// and logs a warning if they differ, to help find site to local agent mismatches.
    /// </summary>
    private void LogCompanyNameMismatchIfNeeded(CloudConfiguration config, SiteDto site)
    {
        // The check is skipped when either name is null or empty, so a blank name never produces a
        // warning.
        if (string.IsNullOrEmpty(site.Name) || string.IsNullOrEmpty(config.ClientName))
            return;

        // The comparison ignores case, so "Main" against "MAIN" logs nothing.
        if (!config.ClientName.Equals(site.Name, StringComparison.OrdinalIgnoreCase))
        {
            Logging.LogSection(LogSection.LEC, LogLevel.Warning,
                $"Possible site -> local agent mismatch detected: site.Name '{Sanitize(site.Name)}'" +
                $" differs from CloudConfiguration.ClientName '{Sanitize(config.ClientName)}'");
        }
    }

    /// <summary>
    /// Carriage returns and line feeds become underscores, so a name cannot split the warning
    /// across several log lines.
    /// </summary>
    private static string Sanitize(string s) =>
        s.Replace('\n', '_').Replace('\r', '_');
}
