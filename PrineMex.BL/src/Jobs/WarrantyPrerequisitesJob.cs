/*
 * Checks whether the machine can reach the internet for warranty lookups. It probes a fixed list
 * of addresses in parallel and writes Done or Failed into the prerequisites record's
 * HasInternetAccess, then logs the result. The base job receives the repository, scan config,
 * clock, log section, a label and the value 1 * 60.
 */
using PrineMex.Domain.Enums;
using PrineMex.Logging;

namespace PrineMex.BL.Jobs;

public class WarrantyPrerequisitesJob : PrerequisitesJob<Domain.Warranty.WarrantyPrerequisites>
{
    /// <summary>
    /// All of these are probed at once, and reaching any single one is enough for the check to
    /// pass.
    /// </summary>
    private static readonly string[] _addresses = { "http://se.hp.com", "http://support.dell.com" };
    private readonly Utilities.HttpClient.IUrlChecker _urlChecker;

    public WarrantyPrerequisitesJob(Ralvorix.EF.Toolkit.IDbContextFactory dbContextFactory,
        IDL.Warranty.IWarrantyPrerequisitesRepository warrantyPrerequisitesRepository,
        IScanConfig scanConfig, Utilities.HttpClient.IUrlChecker urlChecker,
        Utilities.IDateTimeService dateTimeService) :
        base(dbContextFactory, warrantyPrerequisitesRepository, scanConfig, dateTimeService, LogSection.WARRANTY_JOBS,
            "warranty prerequisites", 1 * 60)
    {
        _urlChecker = urlChecker;
    }

    protected override async Task PerformCheck(Domain.Warranty.WarrantyPrerequisites warrantyPrerequisites)
    {
        Logger.LogSection(LogSection.WARRANTY_JOBS, LogLevel.INFO, "Checking warranty prerequisites");
        warrantyPrerequisites.HasInternetAccess = await GetHasInternetableAccess();
        LogResult("hasInternetAccess", warrantyPrerequisites.HasInternetAccess);
    }

    private async Task<PrerequisiteResultStatus> GetHasInternetableAccess()
    {
        // Task.WhenAll starts every probe concurrently and waits for all of them, so the check
        // lasts as long as the slowest address.
        var results = await Task.WhenAll(_addresses.Select(GetIsReachableAsync));

        // One reachable address out of two gives Done; Failed comes only when every probe returned
        // false.
        if (results.Any(r => r)) return PrerequisiteResultStatus.Done;

        return PrerequisiteResultStatus.Failed;
    }

    private Task<bool> GetIsReachableAsync(string address) =>
        _urlChecker.IsUrlReachable(LogSection.WARRANTY_JOBS, address, "warranty");
}
