/*
 * Assembles a LicenseCache and all its collaborators. The trial license factory combines three
 * trial-start lookups (first scan, first ticket and a registry value) in an
 * EarliestTrialStartLookup. The main license factory decodes license data from the Tsys config and
 * the registry and screens orders through the blacklist checker. Each factory gets its own
 * LicensedAssetCounter, and the same value 20 is given to the trial factory and the agent trial
 * checker.
 */
using PrineMex.IBL.Privacy;
using PrineMex.IDL;

namespace PrineMex.BL.Licenses;

[SupportedOSPlatform("windows")]
public static class LicenseCacheBuilder
{
    public static PrineMex.Utilities.License.ILicenseCache BuildLicenseCache(Utilities.Encryption.PasswordEncoder staticKeyDecoder,
        string serverName, DL.Infrastructure.ISqlRepository sqlRepository, IDateTimeService dateTimeService, IPrivacyManager privacyManager, ISystemUpdateRepository systemUpdateRepository)
    {
        var firstScanLookup = new Licenses.LicenseFactories.TrialStart.FirstScanTrialStartLookup(sqlRepository);
        var firstTicketLookup = new Licenses.LicenseFactories.TrialStart.FirstTicketTrialStartLookup(sqlRepository);
        // Uses the same registry key as the agent trial checker below and as AlphaTrialChecker,
        // but each gets its own lookup instance.
        var registryLookup = new Licenses.LicenseFactories.TrialStart.RegistryTrialStartLookup("SOFTWARE\\Ralvorix", staticKeyDecoder);

        var trialFact = new Utilities.License.LicenseFactories.TrialLicenseFactory(
            new Utilities.License.TrialStart.EarliestTrialStartLookup(firstScanLookup, firstTicketLookup,
                registryLookup),
            dateTimeService, 20, new Counters.LicensedAssetCounter());
        var tsysConfigSource = new Licenses.LicenseFactories.TsysConfigLicenseInformationSource();
        var decoder = new Licenses.LicenseFactories.LicenseInformationDecoder(tsysConfigSource, new BL.Registry.RegistryManager());

        var lsLicFact = new Utilities.License.LicenseFactories.RalvorixLicenseFactory(decoder, new LicenseBlackListChecker(),
            new Licenses.Counters.LicensedAssetCounter(), dateTimeService);

        var agentTrialChecker = new Utilities.License.AgentTrialChecker(
            new Licenses.LicenseFactories.TrialStart.RegistryTrialStartLookup("SOFTWARE\\Ralvorix", staticKeyDecoder),
            dateTimeService, 20);
        
        var alphaTrialChecker = new Licenses.AlphaTrialChecker(staticKeyDecoder, dateTimeService);

        // serverName becomes the scanServer tag used when a failed refresh is logged to the
        // database.
        return new LicenseCache(lsLicFact, trialFact, agentTrialChecker, alphaTrialChecker, staticKeyDecoder,
            dateTimeService, serverName, privacyManager, systemUpdateRepository);
    }
}
