/*
 * Scans Office 365 tenants through a Graph-based agent and gathers every organization and error
 * into one Office365ScanResult. For each tenant's credential group, ScanTenants asks
 * GetMsGraphCredentialToUse for the first credential the agent accepts, then scans with it. When a
 * collected organization has no mailboxes and the credential carries a certificate thumbprint,
 * ProcessFallbackToV1 runs the V1 client scan into that same result. The agent's endpoint is set
 * once, before any credential check or scan. A tenant that fails is recorded as an error and the
 * loop moves to the next tenant.
 */
using PrineMex.Domain;
using Ralvorix.Scanning;
using PrineMex.Domain.Office365;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Office365;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.BaseClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.MsGraph;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL.Office365
{
    public class Office365V2ScanningManager : IOffice365V2ScanningManager
    {
        /// <summary>
        /// Validates credentials and runs the Graph scan; its endpoint must be set before either is
        /// used.
        /// </summary>
        private readonly IOffice365V2Agent _office365V2Agent;
        /// <summary>
        /// Runs the V1 fallback scan, which writes into the result object it is given.
        /// </summary>
        private readonly IOffice365V2Client _office365ClientV2;
        /// <summary>
        /// Converts stored SystemCredential entries into the MsGraphCredential form the agent and
        /// client take.
        /// </summary>
        private readonly IMsCloudServiceHelper _msCloudServiceHelper;

        public Office365V2ScanningManager(IOffice365V2Agent office365V2Agent, IOffice365V2Client office365V2Client,
                                            IMsCloudServiceHelper msCloudServiceHelper,
                                            IDateTimeService dateTimeService)
        {
            _office365V2Agent = office365V2Agent ?? throw new ArgumentNullException(nameof(office365V2Agent));
            _office365ClientV2 = office365V2Client ?? throw new ArgumentNullException(nameof(office365V2Client));
            _msCloudServiceHelper = msCloudServiceHelper ?? throw new ArgumentNullException(nameof(msCloudServiceHelper));
        }

        /// <summary>
        /// Each inner list holds the credentials for one tenant. Its first entry's username names
        /// the tenant in the logs (none for an empty inner list); an empty inner list throws inside
        /// the loop's try, and the catch below records the error for that tenant only.
        /// </summary>
        public Office365ScanResult ScanTenants(List<List<SystemCredential>> credentialsGroupedByTenantId, Office365V2ScanningTarget target, Office365V2ScanningProperties office365V2ScanningProperties, ExchangeEnvironmentName exchangeEnvironmentName = ExchangeEnvironmentName.Default)
        {
            var scanResult = new Office365ScanResult();

            // With no tenant groups at all, one error naming the target is recorded and the result
            // is returned with no organizations, before any endpoint is set.
            if (!credentialsGroupedByTenantId.Any())
            {
                string error = "No credentials available. Selected target :" + target.Name;
                scanResult.Errors.Add(new Error(ScanningErrorType.ErGeneralError, error,
                    office365V2ScanningProperties.ServerName));
                scanResult.ScanningTargetErrors.Add(error);

                Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, error);

                return scanResult;
            }
            
            // Set once for the whole call, so every tenant in this call uses the same Exchange
            // environment.
            _office365V2Agent.SetEndpoint(exchangeEnvironmentName);

            foreach (var credentialsForTenant in credentialsGroupedByTenantId)
            {
                Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, "Processing tenant " + credentialsForTenant.FirstOrDefault()?.Username);
                try
                {
                    // Passing scanResult lets a generic validation error for this tenant land in
                    // the shared result as well as the log.
                    var msGraphCredential = GetMsGraphCredentialToUse(credentialsForTenant, office365V2ScanningProperties, scanResult);
                    // Null means either every credential was rejected or a generic error stopped
                    // the check early.
                    if (msGraphCredential == null)
                    {
                        var error = "No valid credentials available for tenant " + credentialsForTenant.First().Username;
                        scanResult.Errors.Add(new Error(ScanningErrorType.ErGeneralError, error, office365V2ScanningProperties.ServerName));
                        scanResult.ScanningTargetErrors.Add(error);
                        Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Error, error);
                        continue;
                    }
                    
                    // Organizations accumulate across tenants in one list; the fallback code below
                    // finds its tenant in that list by TenantId.
                    scanResult.Organizations.Add(_office365V2Agent.ScanOffice365(msGraphCredential));

                    // fallback to V1 if no mailboxes were found 
                    if (scanResult.Organizations.Exists(organization => organization.Mailboxes.Count == 0))
                    {
                        // The mailbox check above spans every organization gathered so far, not
                        // only this tenant's. For example, if tenant one had no mailboxes, tenant
                        // two still reaches this branch, and ProcessFallbackToV1 then returns
                        // early because tenant two's own organization has mailboxes. The V1 client
                        // needs the certificate thumbprint, so credentials without one skip the
                        // fallback.
                        if (!string.IsNullOrEmpty(msGraphCredential.CertificateThumbprint))
                        {
                            ProcessFallbackToV1(scanResult, msGraphCredential, office365V2ScanningProperties);
                        }
                        else
                        {
                            Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, "V2 Service principal authentication is not possible, skipping V1");
                        }
                    }
                    else
                    {
                        Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, "No fallback required for tenant " + credentialsForTenant.First().Username);
                    }
                }
                catch (Exception e)
                {
                    // Only the innermost exception message is kept, and it is recorded against
                    // this tenant alone, so the remaining groups are still scanned.
                    var error = e.GetInnermostExceptionMessage(string.Empty);
                    scanResult.Errors.Add(new Error(ScanningErrorType.ErGeneralError, error, office365V2ScanningProperties.ServerName));
                    scanResult.ScanningTargetErrors.Add(error);
                    Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Error, error);
                }
            }

            return scanResult;
        }

        /// <summary>
        /// Tries credentials in list order and returns the first one the agent reports as Success.
        /// Any other non-error result moves on to the next credential. GenericError stops the whole
        /// loop, so later credentials are not tried, and null is returned. scanResult is optional;
        /// when it is null, errors are only logged.
        /// </summary>
        public MsGraphCredential GetMsGraphCredentialToUse(List<SystemCredential> credentialsForTenant,
            Office365V2ScanningProperties office365V2ScanningProperties, Office365ScanResult scanResult = null)
        {
            foreach (var credential in credentialsForTenant)
            {
                Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, "Processing credential " + credential.Name);

                var msGraphCredential = _msCloudServiceHelper.SystemCredentialToMsGraphCredential(credential, LogSection.ScanMicrosoftCloudServices);

                var credentialIsValid = _office365V2Agent.IsValidCredential(msGraphCredential);

                if (credentialIsValid == CredentialCheckResult.GenericError)
                {
                    var error = "Errors occurred while checking validity of credentials, exiting credential check";
                    scanResult?.Errors.Add(new Error(ScanningErrorType.ErGeneralError, error,
                        office365V2ScanningProperties.ServerName));
                    scanResult?.ScanningTargetErrors.Add(error);
                    Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, error);
                    break;
                }
                else if (credentialIsValid == CredentialCheckResult.Success)
                {
                    Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, "Found valid credential " + credential.Name);
                    return msGraphCredential;
                }
            }
            
            return null;
        }

        public void ProcessFallbackToV1(Office365ScanResult scanResultGraph, MsGraphCredential msGraphCredential,
            Office365V2ScanningProperties office365V2ScanningProperties)
        {
            // Looks up the organization scanned with this credential by matching TenantId.
            var graphOrganization = scanResultGraph.Organizations.Find(o => o.TenantId.Equals(msGraphCredential.TenantId));

            // A tenant that already has mailboxes from the Graph scan needs no V1 pass.
            if (graphOrganization.Mailboxes.Any())
            {
                Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, "V1 scan not needed, continue to processing V2");
                return;
            }
            // Without domains the tenant name can't be determined, so V1 is skipped.
            if (!graphOrganization.Domains.Any())
            {
                Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard,
                    "Failed to determine tenant name, V1 scan not needed, continue to processing V2");
                return;
            }

            // The V1 scan only runs on a 64-bit scan server.
            if (!office365V2ScanningProperties.Is64BitServer)
            {
                Logger.LogSection(LogSection.ScanMicrosoftCloudServices, LogLevel.Standard, "32bit scanserver, V1 scan not possible, continue to processing V2");
                return;
            }
            
            // V1 results are written into the same scan result that holds the Graph organizations.
            _office365ClientV2.ScanOffice365FallbackToV1(scanResultGraph, msGraphCredential.ClientId,
                msGraphCredential.TenantId, msGraphCredential.CertificateThumbprint, office365V2ScanningProperties.ServerName, msGraphCredential.GraphEndpoint);
        }
    }
}
