/*
 * Checks Internet access by first asking whether any network interface is available and only then
 * testing each given URL concurrently through IUrlChecker. Each unreachable URL is logged to the
 * console under the caller's section and level. One variant returns a single bool, the other also
 * returns the list of failing URLs. The TLS 1.2 check takes its answer from the registry manager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using PrineMex.Logging;
using System;
using PrineMex.IBL.Helper;
using PrineMex.Utilities;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL.Helper;

/// <summary>
/// Helper component that helps with the verification of whether there is Internet access on the job machine.
/// </summary>
public class InternetAccessHelper : IInternetAccessHelper
{
    private readonly IUrlChecker urlChecker;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="urlChecker">URL checker instance.</param>
    public InternetAccessHelper(IUrlChecker urlChecker)
    {
        this.urlChecker = urlChecker;
    }

    /// <summary>
    /// Starts one check per URL, blocks until every check ends, and returns false if any failed; an
    /// empty array returns true. Because the checks overlap, log lines appear in completion order.
    /// </summary>
    private bool TestUrls(string[] urls, LogSection logSection, string error, LogLevel logLevel, string callingClass)
    {
        var valid = true;
        // Task.WaitAll rethrows an exception from a check wrapped in an AggregateException, rather
        // than counting that URL as unreachable.
        Task.WaitAll(urls.Select(async url =>
        {
            var res = await urlChecker.IsUrlReachable(logSection, url, callingClass);
            if (!res)
            {
                var errorMessage = error + "." + url + Texts.WebsiteMightBeDownOrNetworkConnection;
                Logger.LogSection(logSection,
                                  logLevel,
                                  errorMessage,
                                  LoggingType.ConsoleOnly);
                valid = false;
            }
        }).ToArray());

        return valid;
    }
    
    private KeyValuePair<bool, List<string>> TestUrlsReturnUnreachables(string[] urls, LogSection logSection, string error, LogLevel logLevel, string callingClass)
    {
        bool valid = true;
        var unreachables = new List<string>();
        Task.WaitAll(urls.Select(async url =>
        {
            var res = await urlChecker.IsUrlReachable(logSection, url, callingClass);
            if (!res)
            {
                var errorMessage = $"{error} {Texts.FailedMandatoryCriteria}cs The following URL cannot be reached currently: {url}{Texts.WebsiteMightBeDownOrNetworkConnection}";
                Logger.LogSection(logSection,
                                  logLevel,
                                  errorMessage,
                                  LoggingType.ConsoleOnly);
                valid = false;
                // Failing URLs are added as their checks finish, so the list order can differ from
                // the input order.
                unreachables.Add(url);
            }
        }).ToArray());

        return new KeyValuePair<bool, List<string>>(valid, unreachables);
    }

    /// <inheritdoc />
    public bool ServiceHasInternetAccess(string[] urlsToTest, LogSection logSection, LogLevel logLevel, string messagePrefix, string callingClass)
    {
        // With no network available, the URLs are not tested and the result is false.
        var res = NetworkInterface.GetIsNetworkAvailable();
        var result = true;
        if (res)
        {
            result = TestUrls(urlsToTest, logSection, messagePrefix + Texts.InternetAccessCheck, logLevel, callingClass);
        }

        return res && result;
    }

    /// <inheritdoc />
    public KeyValuePair<bool, List<string>> ServiceHasInternetAccessWithUnreachableUrls(string[] urlsToTest, LogSection logSection, LogLevel logLevel, string messagePrefix, string callingClass)
    {
        var res = NetworkInterface.GetIsNetworkAvailable();
        // A default pair holds a null list, so a host with no network gets false together with a
        // null list rather than an empty one.
        KeyValuePair<bool, List<string>> result = new();
        
        if (res)
        {
            result = TestUrlsReturnUnreachables(urlsToTest, logSection, messagePrefix + Texts.InternetAccessCheck_unreachable, logLevel, callingClass);
        }

        return new KeyValuePair<bool, List<string>>(res && result.Key, result.Value);
    }


    /// <inheritdoc />
    public bool ServiceHasTls1Dot2Available(IRegistryManager registryManager, LogSection logSection, LogLevel logLevel)
    {
        // A false result is logged to the console before the value is returned.
        if (!registryManager.GetTlsResult(Texts.TLS12CheckRegistryKey))
        {
            Logger.LogSection(logSection,
                              logLevel,
                              Texts.TLS12CheckLocallyEnabled,
                              LoggingType.ConsoleOnly);
        }

        return registryManager.GetTlsResult(Texts.TLS12CheckRegistryKey);
    }
}
