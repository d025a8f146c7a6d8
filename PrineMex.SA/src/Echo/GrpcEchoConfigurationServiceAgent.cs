/*
 * Talks to the relay configuration service over gRPC through one TLS channel that is created per
 * instance. Every call on the channel goes through an interceptor that adds a bearer token. The
 * token comes from a client-credentials request and is cached in static fields that all instances
 * share until shortly before it expires. Each operation creates a fresh generated client over the
 * channel and sends one request. The unary operations that return a success flag throw
 * EchoException with the server's message when it is false. GetAssetData blocks until the response
 * stream ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Auth0.AuthenticationApi;
using Auth0.AuthenticationApi.Models;
using Google.Protobuf;
using Grpc.Core;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.ELinq;

namespace PrineMex.SA.Echo
{
    public class GrpcEchoConfigurationServiceAgent : IEchoConfigurationServiceAgent, IDisposable
    {
        /// <summary>
        /// This is static, so one cached token serves every instance in the AppDomain, together
        /// with _tokenExpiry.
        /// </summary>
        private static string _accessToken;
        /// <summary>
        /// The buffer is subtracted from the token lifetime so the token is renewed early: with
        /// ExpiresIn 3600, the cached expiry becomes now plus 3300 seconds.
        /// </summary>
        private static readonly TimeSpan AccessTokenRefreshBuffer = TimeSpan.FromMinutes(5);
        /// <summary>
        /// MinValue makes the first GetAccessToken call always fetch a token.
        /// </summary>
        private static DateTime _tokenExpiry = DateTime.MinValue;
        private readonly Channel _channel;
        public GrpcEchoConfigurationServiceAgent(bool enableProxy = false, string proxyName = "", int proxyPort = 0, bool enableProxyAuth = false, string proxyLogin = "", string proxyPassword = "", string proxyDomain = "")
        {
            // The interceptor runs on every RPC, so token freshness is checked immediately before
            // each call rather than once at construction.
            var credentials = CallCredentials.FromInterceptor((context, metadata) =>
            {
                metadata.Add("Authorization", $"Bearer {GetAccessToken()}");
                return Task.CompletedTask;
            });
            _channel = new Channel(LsRelaySettings.Url, ChannelCredentials.Create(new SslCredentials(), credentials));
        }

        public List<AssetScan> GetAssetData(Guid relayKey)
        {
            // The async stream read is waited on synchronously. The inner awaits use
            // ConfigureAwait(false), so their continuations do not need the caller's
            // synchronization context.
            IList<GetAssetDataResponseItem> data = GetAssetDataStream(new EchoConfiguration.EchoConfigurationClient(_channel), relayKey.ToString()).ConfigureAwait(false).GetAwaiter().GetResult();
            // An empty or missing result yields a new empty list instead of mapping.
            if (data.IsNullOrEmpty())
            {
                return new List<AssetScan>(0);
            }
            return data.Select(i => i.ToDomain()).ToList();
        }

        /// <summary>
        /// Items are collected until the server ends the stream; the token source is never
        /// cancelled. On an RpcException, or on any other exception (which is logged), the items
        /// read so far are returned, so callers may receive a partial list.
        /// </summary>
        private static async Task<IList<GetAssetDataResponseItem>> GetAssetDataStream(EchoConfiguration.EchoConfigurationClient client, string relayKey)
        {
            var result = new List<GetAssetDataResponseItem>();
            var cts = new CancellationTokenSource();
            try
            {
                using (var call = client.GetAssetData(new GetAssetDataRequest { RelayKey = relayKey }))
                {
                    while (await call.ResponseStream.MoveNext(cts.Token).ConfigureAwait(false))
                    {
                        result.Add(call.ResponseStream.Current);
                    }
                }
            }
            catch (RpcException)
            {
                // ignore
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.BackgroundService, LogLevel.Error, ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return result;
        }

        public void DeleteAssetScanData(Guid relayKey, List<Guid> assetDataIds)
        {
            var request = new DeleteAssetScanDataRequest {RelayKey = relayKey.ToString()};
            // Each Guid is sent as its string form in the repeated AssetDataId field.
            request.AssetDataId.AddRange(assetDataIds.Select(i => i.ToString()));
            DeleteAssetScanDataResponse response = new EchoConfiguration.EchoConfigurationClient(_channel).DeleteAssetScanData(request);
            if (!response.IsSuccess)
            {
                throw new EchoException(response.Message);
            }
        }

        public void UpdateConfiguration(Guid relayKey, Guid? agentKey, List<EchoAsset> updatedAssets, List<EchoGroup> updateAssetGroups, Func<Guid?, Guid, string, byte[]> configMapper)
        {
            // This fallback is used only when the client executable is absent. Otherwise the
            // file's ProductVersion is passed to configMapper.
            string cmdVersion = "0.17.9.2130"; //fallback
            if (File.Exists(EchoClientPath))
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(EchoClientPath);
                cmdVersion = versionInfo.ProductVersion;
            }

            var request = new UpdateConfigurationRequest
            {
                RelayKey = relayKey.ToString()
            };
            // configMapper is invoked once per group with the agent key, the group id and the
            // version. Its byte array is copied into a ByteString.
            request.AssetGroups.AddRange(updateAssetGroups.Select(g => new UpdateConfigurationAssetGroup
            {
                GroupId = g.GroupId.ToString(),
                IsActive = g.IsActive,
                GroupConfig = ByteString.CopyFrom(configMapper(agentKey, g.GroupId, cmdVersion))
            }));
            request.Assets.AddRange(updatedAssets.Select(a => new UpdateConfigurationAsset
            {
                AssetId = a.AssetId.ToString(),
                IsActive = a.IsActive
            }));

            // A false IsSuccess becomes an EchoException. Transport failures surface as
            // RpcException from the generated client.
            UpdateConfigurationResponse response = new EchoConfiguration.EchoConfigurationClient(_channel).UpdateConfiguration(request);
            if (!response.IsSuccess)
            {
                throw new EchoException(response.Message);
            }
        }

        public VerifyRelayDto RequestRelayValidation(Guid relayKey, string licenseKey)
        {
            var client = new EchoConfiguration.EchoConfigurationClient(_channel);
            var request = new VerifyRelayRequest
            {
                RelayKey = relayKey.ToString(),
                LicenseKey = licenseKey
            };
            // RelayAccessibility is cast to the domain enum by numeric value. Guid.Parse throws if
            // AgentKey is empty or malformed, whatever the accessibility value is.
            VerifyRelayResponse response = client.VerifyRelay(request);
            return new VerifyRelayDto
            {
                RelayAccessibility = (Domain.Enums.RelayAccessibilty)response.RelayAccessibility,
                Message = response.Message,
                AgentKey = Guid.Parse(response.AgentKey)
            };
        }

        public OverrideRelayAccessDto OverrideRelayAccess(Guid relayKey, string licenseKey)
        {
            OverrideRelayAccessResponse response = new EchoConfiguration.EchoConfigurationClient(_channel).OverrideRelayAccess(new OverrideRelayAccessRequest
            {
                RelayKey = relayKey.ToString(),
                LicenseKey = licenseKey
            });
            // Both Guid.Parse calls throw on an empty or malformed value. The keys are parsed
            // only when Success is true.
            return new OverrideRelayAccessDto
            {
                Message = response.Message,
                OverriddenRelayKey = response.IsSuccess ? Guid.Parse(response.OverriddenRelayKey) : Guid.Empty,
                Success = response.IsSuccess,
                AgentKey = response.IsSuccess ? Guid.Parse(response.AgentKey) : Guid.Empty
            };
        }

        public void DisableRelay(Guid relayKey)
        {
            // This follows the same pattern as DeleteAssetScanData: one unary call, and an
            // EchoException when IsSuccess is false.
            DisableRelayResponse response = new EchoConfiguration.EchoConfigurationClient(_channel).DisableRelay(new DisableRelayRequest
            {
                RelayKey = relayKey.ToString()
            });
            if (!response.IsSuccess)
            {
                throw new EchoException(response.Message);
            }
        }

        #region Dispose

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        private static string GetAccessToken()
        {
            // While the current time has not passed the stored expiry, the cached token is
            // returned without any network call.
            if (DateTime.UtcNow <= _tokenExpiry)
            {
                return _accessToken;
            }
            var client = new AuthenticationApiClient(LsRelaySettings.Auth0Domain);
            var request = new ClientCredentialsTokenRequest
            {
                ClientId = LsRelaySettings.Auth0ClientId,
                ClientSecret = LsRelaySettings.Auth0ClientSecret,
                Audience = LsRelaySettings.Auth0Audience
            };

            AccessTokenResponse response = client.GetTokenAsync(request).ConfigureAwait(false).GetAwaiter().GetResult();
            // ExpiresIn is in seconds. Subtracting the 300-second buffer means a lifetime of 300
            // seconds or less produces an expiry already in the past, so the next call fetches
            // again.
            _tokenExpiry = DateTime.UtcNow.AddSeconds(response.ExpiresIn - AccessTokenRefreshBuffer.TotalSeconds);
            _accessToken = response.AccessToken;
            return _accessToken;
        }

        #endregion

        #region Public Properties and Fields
        /// <summary>
        /// The path is resolved once, next to the application's base directory. UpdateConfiguration
        /// reads it to find the client's version.
        /// </summary>
        public static readonly string EchoClientPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ralvorix.EchoClient.exe");
        #endregion
    }
}
