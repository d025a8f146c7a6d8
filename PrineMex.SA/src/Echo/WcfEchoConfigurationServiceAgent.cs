/*
 * A client agent that calls a remote configuration service over WCF basic HTTP. The constructors
 * build the binding from the endpoint scheme and any proxy settings, then attach a signing
 * behaviour that uses the relay credentials. Each public operation turns domain objects into
 * service contract objects where needed and runs the remote call through one fault-handling
 * wrapper. That wrapper turns relay-auth faults into RelayAuthRejectedException and every other
 * failure into EchoException, so callers see only those two types. Dispose releases the WCF client
 * when this instance created one.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.SA.EchoConfigurationServiceReference;
using PrineMex.Utilities;
using System.ServiceModel;
using System.Net;
using EchoAssetInfo = PrineMex.SA.EchoConfigurationServiceReference.AssetInfo;
using EchoAssetGroupInfo = PrineMex.SA.EchoConfigurationServiceReference.AssetGroupInfo;

namespace PrineMex.SA.Echo
{
    public partial class WcfEchoConfigurationServiceAgent : IEchoConfigurationServiceAgent, IDisposable
    {
        private readonly EchoConfigurationServiceClient _client;
        /// <summary>
        /// Every call goes through this field; _client is kept only so it can be disposed, and it
        /// stays null when the internal test constructor injects a service.
        /// </summary>
        private readonly IEchoConfigurationService _service;

        /// <summary>
        /// Resolved against the application's base directory, not the working directory;
        /// UpdateConfiguration reads this file's product version.
        /// </summary>
        public static readonly string EchoClientPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "EchoClient.exe");

        internal WcfEchoConfigurationServiceAgent(IEchoConfigurationService service)
        {
            _service = service;
        }

        /// <summary>
        /// Reads the endpoint from configuration, falling back to the configured default, then
        /// hands off to the constructor that takes an explicit endpoint.
        /// </summary>
        public WcfEchoConfigurationServiceAgent(IRelayCredentialProvider credentialProvider, bool enableProxy = false, string proxyName = "", int proxyPort = 0, bool enableProxyAuth = false, string proxyLogin = "", string proxyPassword = "", string proxyDomain = "")
            : this(credentialProvider,
            ConfigurationReader.GetStringSetting(Configuration.Constants.ZaldeLiaConfigItems.LsRelaySvcConfiguration, Configuration.Constants.ZaldeLiaConfigItems.LsRelaySvcConfigurationDefault),
            enableProxy, proxyName, proxyPort, enableProxyAuth, proxyLogin, proxyPassword, proxyDomain)
        {
        }

        internal WcfEchoConfigurationServiceAgent(
            IRelayCredentialProvider credentialProvider, 
            string lsRelaySvcConfigEndpoint, 
            bool enableProxy = false, 
            string proxyName = "", 
            int proxyPort = 0, 
            bool enableProxyAuth = false, 
            string proxyLogin = "", 
            string proxyPassword = "", 
            string proxyDomain = "")
        {
            var basicHttpEndpointBinding = lsRelaySvcConfigEndpoint.StartsWith("https:", StringComparison.InvariantCultureIgnoreCase) ? new BasicHttpBinding { Security = { Mode = BasicHttpSecurityMode.Transport } } : new BasicHttpBinding { Security = { Mode = BasicHttpSecurityMode.None } };
            // 314572800 bytes is 300 × 1024 × 1024, so replies up to 300 MiB are accepted.
            basicHttpEndpointBinding.MaxReceivedMessageSize = 314572800;
            basicHttpEndpointBinding.SendTimeout = TimeSpan.FromMinutes(5);
            basicHttpEndpointBinding.ReceiveTimeout = TimeSpan.FromMinutes(5);

            if (enableProxy)
            {
                // Turning off the default proxy is what makes the binding use the explicit
                // ProxyAddress set below.
                basicHttpEndpointBinding.UseDefaultWebProxy = false;
                var webProxy = new WebProxy(proxyName, proxyPort);
                basicHttpEndpointBinding.ProxyAddress = webProxy.Address;
                SetProxySecurityCredentials(enableProxyAuth, proxyLogin, proxyPassword, proxyDomain, basicHttpEndpointBinding);
            }

            _client = new EchoConfigurationServiceClient(basicHttpEndpointBinding, new EndpointAddress(lsRelaySvcConfigEndpoint));

            _client.Endpoint.Binding = basicHttpEndpointBinding;
            // WCF reads endpoint behaviours when the channel opens, which happens on the first
            // call, so this must be added before any operation runs.
            _client.Endpoint.EndpointBehaviors.Add(new RelaySigningBehavior(credentialProvider));

            _service = _client;

            // Uses the same conditions as SetProxySecurityCredentials, so credentials are set only
            // when a proxy credential type was chosen. With domain "corp" and login "svc", the
            // user name becomes "corp\svc".
            if (enableProxy && enableProxyAuth && !string.IsNullOrWhiteSpace(proxyLogin) && !string.IsNullOrWhiteSpace(proxyPassword))
            {
                if (string.IsNullOrWhiteSpace(proxyDomain))
                {
                    _client.ClientCredentials.UserName.UserName = proxyLogin;
                    _client.ClientCredentials.UserName.Password = proxyPassword;
                }
                else
                {
                    _client.ClientCredentials.UserName.UserName = proxyDomain +  "\\" + proxyLogin;
                    _client.ClientCredentials.UserName.Password = proxyPassword;
                }

            }
        }

        /// <summary>
        /// Picks Basic proxy authentication without a domain and Windows authentication with one.
        /// If auth is disabled or the login or password is blank, the binding keeps its default
        /// proxy credential type.
        /// </summary>
        private static void SetProxySecurityCredentials(bool enableProxyAuth, string proxyLogin, string proxyPassword, string proxyDomain, BasicHttpBinding basicHttpEndpointBinding)
        {
            if (enableProxyAuth && !string.IsNullOrWhiteSpace(proxyLogin) && !string.IsNullOrWhiteSpace(proxyPassword))
            {
                if (string.IsNullOrWhiteSpace(proxyDomain))
                {
                    basicHttpEndpointBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                }
                else
                {
                    basicHttpEndpointBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Windows;
                }
            }
        }
            
        /// <summary>
        /// Catch order matters. RelayAuthRejectedException is rethrown as is so the general catch
        /// does not wrap it. The filters run their Try methods while the exception is caught, which
        /// fills reason, detail and expected through out parameters. Any other failure becomes an
        /// EchoException that carries the method label and the original message.
        /// </summary>
        private static T CallAndHandleFault<T>(Func<T> func, string methodName)
        {
            string reason = null;
            string detail = null;
            string expected = null;

            try
            {
                return func();
            }
            catch (RelayAuthRejectedException)
            {
                throw;
            }
            catch (FaultException fault) when (RelayAuthFaults.TryGetReason(fault, out reason))
            {
                throw new RelayAuthRejectedException(reason);
            }
            catch (FaultException fault) when (RelayAuthFaults.TryGetUnrecognisedDetail(fault, out detail, out expected))
            {
                // The detail and expected values go only to the file log; the thrown exception
                // carries just the fault message.
                Logger.LogSection(LogSection.Echo, LogLevel.Error, $"The relay configuration service did not recognise the relay. Detail: {detail}. Expected: {expected}.", LoggingType.File);
                throw new EchoException($"Error while calling service method {methodName}: {fault.Message}");
            }
            catch (Exception exception)
            {
                throw new EchoException($"Error while calling service method {methodName}: {exception.Message}");
            }
        }


        public void DeleteAssetScanData(Guid relayKey, List<Guid> assetDataIds)
        {
             // The second argument is only the label used in error text.
             CallAndHandleFault(() => _service.DeleteAssetScanData(relayKey, assetDataIds), "DeleteAssetScan");
        }

        public void UpdateConfiguration(Guid relayKey, Guid? agentKey, List<EchoAsset> updatedAssets, List<EchoGroup> updateAssetGroups, Func<Guid?, Guid, string, DalteLorConfig> configMapper)
        {
            string dalteLorVersion = "2.0.0.0";
            if (File.Exists(EchoClientPath))
            {
                dalteLorVersion = FileVersionInfo.GetVersionInfo(EchoClientPath).ProductVersion;
            }

            // The enum cast maps by underlying value, so the domain and contract status enums must
            // keep matching numbers.
            var assetInfos = updatedAssets.Select(e => new EchoAssetInfo
            {
                AssetId = e.Id,
                Status = (AssetStatus)e.Status
            }).ToList();

            var assetgroupInfos = new List<EchoAssetGroupInfo>();
            foreach (EchoGroup eg in updateAssetGroups)
            {
                // Called once per group; agentKey may be null. Exceptions thrown here happen
                // before the remote call and are not wrapped by CallAndHandleFault.
                DalteLorConfig dalteLorConfig = configMapper(agentKey, eg.Id, dalteLorVersion);

                var assetgroupInfo = new EchoAssetGroupInfo
                {
                    AssetGroupId = eg.Id,


                    Status = (AssetGroupStatus)eg.Status,
                    IsDefault = eg.Default,

                    Config = dalteLorConfig.Config,
                    ConfigV2 = dalteLorConfig.ConfigV2
                };
                assetgroupInfos.Add(assetgroupInfo);
            }

            // All assets and groups go to the service in a single request.
            CallAndHandleFault(() => _service.UpdateConfiguration(relayKey, assetInfos, assetgroupInfos), "UpdateConfiguration");
        }

        public void DisableRelay(Guid relayKey)
        {
            CallAndHandleFault(() => _service.DisableRelay(relayKey), "DisableRelay");
        }


       
        #region IDisposable Support

        /// <summary>
        /// With disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose managed state (managed objects).
                ((IDisposable)_client)?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The client is already disposed, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
