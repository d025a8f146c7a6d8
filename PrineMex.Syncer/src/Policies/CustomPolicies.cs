/*
 * Builds a Polly retry policy for gRPC calls that catches RpcException and retries up to three
 * times, waiting 2, 4 and then 8 seconds (2 to the power of the attempt number). Before each retry
 * it records the attempt number in the Polly context. On an Unauthenticated status it fetches a
 * new access token into the configuration and, when header data is given, copies the token and
 * keys into it so the next attempt sends them.
 */
using Grpc.Core;
using PrineMex.Logging;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.GrpcSender;
using Polly;
using Polly.Retry;

namespace PrineMex.Syncer.Policies;

internal class CustomPolicies
{
    public static AsyncRetryPolicy GetGrpcPolicy(SyncConfiguration syncConfiguration, int retryNumber = 0, GrpcHeadersData? grpcHeadersData = null)
    {
        return Policy
            .Handle<RpcException>()
            .WaitAndRetryAsync(retryCount: 3,
                sleepDurationProvider: (retryAttempt) => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)), onRetryAsync: async (exception, timeSpan, retryCount, context) =>
                {
                    context["RetryCount"] = retryCount;

                    // The cast always holds because the policy only handles RpcException.
                    if (((RpcException)exception).StatusCode == StatusCode.Unauthenticated)
                    {
                        Logger.LogSection(LogSection.Syncer, LogLevel.Error, exception, "Invalid token");
                        syncConfiguration.AuthToken = await syncConfiguration.GetAccessTokenAsync();

                        if (grpcHeadersData != null)
                        {
                            grpcHeadersData.AuthToken = syncConfiguration.AuthToken;
                            grpcHeadersData.InstallKey = syncConfiguration.InstallKey;
                            grpcHeadersData.ClientKey = syncConfiguration.ClientKey;
                        }
                    }
                    else
                    {
                        Logger.LogSection(LogSection.Syncer, LogLevel.Warning, exception, $"Retrying call ({retryCount})");
                    }
				});
    }
}
