using PrineMex.LECServiceAgent.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.LECServiceAgent.BL.Managers;

/// <summary>
/// Deals with communication between enterprise and the site installations
/// </summary>
public class CloudSiteInstallationsManager : ICloudSiteInstallationsManager
{
    private readonly IEnterpriseServiceAgent enterpriseServiceAgent;
    private readonly IDateTimeService dateTimeService;
    private readonly ICloudSiteInstallationRepository cloudSiteInstallationRepository;
    private readonly IDbContextFactory dbContextFactory;
    private readonly IScanConfig scanConfig;
    private readonly IMultiregionManager multiregionManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="CloudSiteInstallationsManager"/> class.
    /// </summary>
    /// <param name="dateTimeService">Used for checking local time from the Service</param>
    /// <param name="cloudSiteInstallationRepository">Used to CRU on CloudSiteInstallations Table</param>
    /// <param name="dbContextFactory">Used as a dependency where needed</param>
    /// <param name="enterpriseServiceAgent">Used for communication with the cloud</param>
    /// <param name="scanConfig">Interface implementation of IScanConfig</param>
    /// <param name="multiregionManager">Used to handle multiregion communication with the cloud</param>
    public CloudSiteInstallationsManager(IDateTimeService dateTimeService, ICloudSiteInstallationRepository cloudSiteInstallationRepository, IDbContextFactory dbContextFactory, IEnterpriseServiceAgent enterpriseServiceAgent, IScanConfig scanConfig, IMultiregionManager multiregionManager)
    {
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.cloudSiteInstallationRepository = cloudSiteInstallationRepository ?? throw new ArgumentNullException(nameof(cloudSiteInstallationRepository));
        this.enterpriseServiceAgent = enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.multiregionManager = multiregionManager ?? throw new ArgumentNullException(nameof(multiregionManager));
    }

    /// <summary>
    /// Requests the site installations over for an installation.
    /// </summary>
    /// <param name="cloudConfig">The cloud configuration</param>
    public void UpdateSiteInstallations(CloudConfiguration cloudConfig)
    {
        // Without a configuration or an access token the cloud cannot be queried, so the local
        // table is left untouched.
        if (cloudConfig == null || string.IsNullOrEmpty(cloudConfig.AccessToken))
        {
            return;
        }

        using ContextManager contextManager = new(dbContextFactory);
        List<CloudSiteInstallation> siteInstallationsToBeRemoved = [];
        List<CloudSiteInstallation> siteInstallationsToBeAddedOrUpdated = [];

        // The lists built above are discarded, because this call assigns both out parameters.
        GetCloudSiteInstallations(cloudConfig, contextManager, out siteInstallationsToBeRemoved, out siteInstallationsToBeAddedOrUpdated);

        // Deletes run before add/update; both use the same context, so they work on the same
        // tracked entities.
        if (siteInstallationsToBeRemoved?.Count > 0)
        {
            cloudSiteInstallationRepository.BulkDeleteAndSave(siteInstallationsToBeRemoved, contextManager.Context);
        }

        if (siteInstallationsToBeAddedOrUpdated?.Count > 0)
        {
            cloudSiteInstallationRepository.AddOrUpdateAndSave(siteInstallationsToBeAddedOrUpdated, contextManager.Context);
        }
    }
    /// <summary>
    /// Requests the site installations from the cloud api.
    /// </summary>
    /// <param name="cloudConfiguration">The cloud configuration to communicate with the cloud</param>
    /// <returns>The site installations</returns>
    private IEnumerable<CloudSiteInstallation> requestSiteInstallations(CloudConfiguration cloudConfiguration)
    {
        IEnumerable<CloudSiteInstallation> siteInstallations = [];
        // The client is disposed when the block ends. The endpoint comes from the multiregion
        // config each call, so a region change takes effect on the next sync.
        using (IGraphQLClient graphQLClient = this.enterpriseServiceAgent.CreateClient(this.multiregionManager.GetConfig().EdgeGraphQLUrl, scanConfig))
        {
            // A null result counts as an empty list. Callers then treat every local installation
            // as gone from the cloud and delete it.
            siteInstallations = this.enterpriseServiceAgent.ReadSiteInstallations(graphQLClient, cloudConfiguration) ?? [];

            if (siteInstallations.Count() > 0)
            {
                DateTime requestTime = dateTimeService.GetUtcDateTime();
                // The Fqdn is set on the objects in the sequence. This lasts only if the sequence
                // returns the same objects each time it is enumerated, which holds for a
                // materialized collection.
                siteInstallations.ToList().ForEach(installation =>
                {
                    installation.Fqdn = PropertyIdentifierConverter.GetPropertyIdentifierFqdn(installation.PropertyIdentifiers);
                });
            }
        }

        return siteInstallations;
    }

    /// <summary>
    /// Gets information about site installations that need to be removed or added/updated in the database.
    /// </summary>
    /// <param name="cloudConfig">The cloud configuration used for communicating with the cloud</param>
    /// <param name="contextManager">The context manager for updating the database</param>
    /// <param name="siteInstallationsToBeRemoved">List of site installations to be removed</param>
    /// <param name="siteInstallationsToBeAddedOrUpdated">List of site installations to be added or updated</param>
    private void GetCloudSiteInstallations(CloudConfiguration cloudConfig, ContextManager contextManager, out List<CloudSiteInstallation> siteInstallationsToBeRemoved, out List<CloudSiteInstallation> siteInstallationsToBeAddedOrUpdated)
    {
        List<CloudSiteInstallation> localSiteInstallations = [.. this.cloudSiteInstallationRepository.GetAll(contextManager.Context)];
        List<CloudSiteInstallation> cloudSiteInstallations = [.. requestSiteInstallations(cloudConfig)];
        // Matching is by CloudId only. Example: local {A,B}, cloud {B,C} gives removed {A},
        // updated B, added C. Each check scans the cloud list, so the cost grows as local × cloud.
        siteInstallationsToBeRemoved = [.. localSiteInstallations.Where(localSiteInstallation => !cloudSiteInstallations.Any(siteInstallation => siteInstallation.CloudId == localSiteInstallation.CloudId))];
        siteInstallationsToBeAddedOrUpdated = [];
        foreach (CloudSiteInstallation newSiteInstallation in cloudSiteInstallations)
        {
            // If the cloud returns a CloudId twice, both entries resolve to the same tracked
            // entity and the last one wins. A new duplicate CloudId is added twice.
            CloudSiteInstallation existingSiteInstallation = localSiteInstallations.FirstOrDefault(localSiteInstallation => localSiteInstallation.CloudId == newSiteInstallation.CloudId);
            if (existingSiteInstallation != null)
            {
                // Only these fields are copied. The tracked entity keeps its key and any other
                // stored columns.
                existingSiteInstallation.Status = newSiteInstallation.Status;
                existingSiteInstallation.DisplayName = newSiteInstallation.DisplayName;
                existingSiteInstallation.Description = newSiteInstallation.Description;
                existingSiteInstallation.Type = newSiteInstallation.Type;
                existingSiteInstallation.License = newSiteInstallation.License;
                existingSiteInstallation.Fqdn = newSiteInstallation.Fqdn;
                siteInstallationsToBeAddedOrUpdated.Add(existingSiteInstallation);
            }
            else
            {
                siteInstallationsToBeAddedOrUpdated.Add(newSiteInstallation);
            }
        }
    }
}
