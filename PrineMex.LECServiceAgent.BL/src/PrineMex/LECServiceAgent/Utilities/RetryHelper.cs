using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Domain.Lec;
using System.Net;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.LECServiceAgent.Utilities;

/// <summary>
/// Synchronous retry helpers. Every delay blocks the calling thread with Wait.
/// </summary>
public static class RetryHelper
{
    /// <summary>
    /// Will retry an operation if the return RequestSuccess field is false and ErrorCode is not a specific server error
    /// </summary>
    /// <param name="times">The amount of times to retry</param>
    /// <param name="delay">The delay in milliseconds between each time</param>
    /// <param name="operation">The function to perform the GraphQl operation</param>
    /// <param name="memberName">The method where this method is being used</param>
    /// <typeparam name="T">An object of type ILecRequest</typeparam>
    /// <returns>An object of type ILecRequest</returns>
    public static T RetryGraphQlOperationCallOnFalseAndError<T>(int times, TimeSpan delay, Func<T> operation, [CallerMemberName] string memberName = "UnknownMethod") where T : ILecRequest
    {
        var retryCounter = 0;
        while (true)
        {
            retryCounter++;

            var lecResponse = operation();

            // SpecificServerError ends the loop at once, because retrying it is not expected to
            // help.
            if (lecResponse.RequestResult || lecResponse.ErrorCode == ErrorCode.SpecificServerError || retryCounter == times)
            {
                return lecResponse;
            }

            Logger.Warn($"{memberName} was retried {retryCounter} times with a delay of {delay} since it failed without exception");
            Task.Delay(delay).Wait();
        }
    }

    /// <summary>
    /// Will retry an operation if an exception is thrown
    /// </summary>
    /// <param name="times">The amount of times to retry</param>
    /// <param name="delay">The delay in milliseconds between each time</param>
    /// <param name="operation">The method containing the operation to be performed</param>
    /// <param name="memberName">The method where this method is being used</param>
    public static void RetryVoidOperationCallUponException(int times, TimeSpan delay, Action operation, [CallerMemberName] string memberName = "UnknownMethod")
    {
        var retryCounter = 0;
        while (true)
        {
            try
            {
                retryCounter++;
                operation();
                break;
            }
            catch (Exception ex)
            {
                if (retryCounter == times)
                {
                    throw;
                }

                Logger.Error($"{memberName} was retried {retryCounter} times with a delay of {delay} since it failed with exception", ex);
                Task.Delay(delay).Wait();
            }
        }
    }

    /// <summary>
    /// Will retry an operation if an exception is thrown
    /// </summary>
    /// <param name="times">The amount of times to retry</param>
    /// <param name="cloudApiManager">Instance of cloudapimanager, will request new credentials if exception called is an forbidden 403 exception</param>
    /// <param name="cloudConfig">Current cloud configuration, required to request new credentials</param>
    /// <param name="delay">The delay in milliseconds between each time</param>
    /// <param name="operation">The method containing the operation to be performed</param>
    /// <param name="memberName">The method where this method is being used</param>
    public static bool RetryBoolOperationCallUponAuthorizationException(int times, ICloudApiManager cloudApiManager, CloudConfiguration cloudConfig, TimeSpan delay, Func<bool> operation, [CallerMemberName] string memberName = "UnknownMethod")
    {
        var retryCounter = 0;

        if(cloudApiManager == null || cloudConfig == null)
        {
            // Return false early as there are no manager or config.
            return false;
        }

        while (true)
        {
            try
            {
                retryCounter++;
                return operation();
            }
            catch (Exception ex)
            {
                // On the last attempt even a 403 is rethrown, without asking for new credentials.
                if (retryCounter == times)
                {
                    throw;
                }

                Logger.Error($"{memberName} was retried {retryCounter} times with a delay of {delay} since it failed with exception", ex);
                var rootException = ex.GetInnermostException();
                if (rootException is WebException { Response: HttpWebResponse webResponse } && webResponse.StatusCode == HttpStatusCode.Forbidden)
                {
                    // New credentials are requested before the delay, so the next attempt uses
                    // them.
                    cloudApiManager.RequestNewDynamicCredentials(cloudConfig);
                }
                else
                {
                    throw;
                }
                Task.Delay(delay).Wait();
            }
        }
    }
}
