/*
 * Client-side facade over the remote IEchoService. Each public method wraps its arguments in a
 * lambda and runs it through a WcfServiceInvoker bound to the URL given at construction, which
 * opens a channel per call and closes it afterwards. Service exceptions reach the caller
 * unchanged, except that GetAssetStatus turns the server's missing-asset error into a client-side
 * asset-not-found exception. No state is kept between calls beyond the invoker.
 */
using System;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Client.SA.Wcf;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Client.SA
{
    /// <summary>
    /// Asset service agent.
    /// </summary>
    public class AssetServiceAgent : IAssetServiceAgent
    {
        /// <summary>
        /// Holds only the target URL; each call creates and closes its own channel through it.
        /// </summary>
        readonly WcfServiceInvoker _wcfServiceInvoker;

        /// <summary>
        /// Initializes a new instance of the <see cref="AssetServiceAgent"/> class.
        /// </summary>
        /// <param name="url">URL.</param>
        public AssetServiceAgent(string url)
        {
            this._wcfServiceInvoker = new WcfServiceInvoker(url);
        }

        /// <summary>
        /// Saves the scan on the external Echo server.
        /// </summary>
        /// <returns>The scan.</returns>
        /// <param name="agentKey">The Agent Key.</param>
        /// <param name="assetId">The asset Id.</param>
        /// <param name="content">Content to be saved.</param>
        public bool CreateScan(Guid agentKey, Guid assetId, byte[] content)
        {
            // Any service failure throws out of this call, so true is the only value this method
            // ever returns.
            this.InvokeService(x => x.AddAssetScan(agentKey, assetId, content));
            return true;
        }

        /// <summary>
        /// Gets the update.
        /// </summary>
        /// <returns>The update.</returns>
        /// <param name="agentKey">Agent key.</param>
        /// <param name="assetId">Asset identifier.</param>
        /// <param name="operatingSystem">Operating system.</param>
        /// <param name="clientVersion"></param>
        public Ralvorix.Echo.Server.Domain.Model.Client GetUpdate(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem, string clientVersion)
        {
            // clientVersion is parsed with the Version constructor before the call, so a null or
            // malformed string such as "abc" throws locally before anything is sent. "2.1.0"
            // parses to major 2, minor 1, build 0.
            return this.InvokeService(x => x.GetUpdate(agentKey, assetId, operatingSystem, new Version(clientVersion)));
        }

        /// <summary>
        /// Gets the asset status.
        /// </summary>
        /// <returns>The asset status.</returns>
        /// <param name="agentKey">Agent key.</param>
        /// <param name="assetId">Asset identifier.</param>
        public AssetStatus GetAssetStatus(Guid agentKey, Guid assetId)
        {
            try
            {
                return this.InvokeService(x => x.GetAssetStatus(agentKey, assetId));
            }
            catch (EchoException e)
            {
                Log.Info(e.Message);
                // The server's error is recognised only by comparing its message text with that of
                // a freshly built AssetDoesNotExists exception. Any other EchoException is
                // rethrown with its original stack.
                if (e.Message == EchoException.AssetDoesNotExists().Message)
                    throw EchoClientException.AssetNotFound();
                throw;
            }
           

        }

        /// <summary>
        /// Gets the asset group.
        /// </summary>
        /// <returns>The asset group.</returns>
        /// <param name="agentKey">Agent key.</param>
        /// <param name="assetId">Asset identifier.</param>
        /// <param name="operatingSystem">Operating system.</param>
        public AssetGroup GetAssetGroup(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem)
        {
            return this.InvokeService(x => x.GetAssetGroupConfig(agentKey, assetId, operatingSystem));
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <returns>The service.</returns>
        /// <param name="invokeHandler">Invoke handler.</param>
        /// <typeparam name="R">The 1st type parameter.</typeparam>
        private R InvokeService<R>(Func<IEchoService, R> invokeHandler)
        {
            // T is inferred as IEchoService from the handler's parameter, so the invoker derives
            // its endpoint name from that interface.
            return this._wcfServiceInvoker.InvokeService(invokeHandler);
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <returns>The service.</returns>
        /// <param name="invokeHandler">Invoke handler.</param>
        private void InvokeService(Action<IEchoService> invokeHandler)
        {
            // Same path as the overload above, for handlers that return nothing.
            this._wcfServiceInvoker.InvokeService(invokeHandler);
        }



    }
}
