/*
 * Implements the ICommunicationSender operations by forwarding each one to an AssetServiceAgent,
 * supplying the agent key, asset id and OS family captured at construction. It is the relay route,
 * as opposed to talking to the asset directly. Each method returns the service result with light
 * conversion: config bytes become a UTF-8 string and an update package becomes a MemoryStream.
 */
using System;
using System.IO;
using System.Text;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Client.SA
{
    public class RelayCommunicationSender : ICommunicationSender
    {
        public Guid AgentKey { get; set; }
        public Guid AssetId { get; set; }

        public OperatingSystemFamily OperatingSystem { get; set; }

        private readonly AssetServiceAgent _serviceAgent;
        public RelayCommunicationSender(AssetServiceAgent serviceAgent,Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem)
        {
            _serviceAgent = serviceAgent;
            AgentKey = agentKey;
            AssetId = assetId;
            OperatingSystem = operatingSystem;
        }

        /// <summary>
        /// Gets the asset status.
        /// </summary>
        /// <returns>The asset status.</returns>
        public AssetStatus GetAssetStatus()
        {
            var communicatonServiceProxy = _serviceAgent;
            return communicatonServiceProxy.GetAssetStatus(AgentKey,AssetId);
        }

        /// <summary>
        /// Gets the config file.
        /// </summary>
        /// <returns>The config file.</returns>
        public string GetConfigFile()
        {
            var communicatonServiceProxy = _serviceAgent;
            var config = communicatonServiceProxy.GetAssetGroup(AgentKey, AssetId,OperatingSystem);
            // A missing group, a missing config or a zero-length config all yield null rather than
            // an empty string.
            if (config?.Config == null || config.Config.Length == 0)
                return null;
            return Encoding.UTF8.GetString(config.Config);

        }

        /// <summary>
        /// Creates the and send scan to Echo Server.
        /// </summary>
        /// <returns><c>true</c>, if and send scan was created, <c>false</c> otherwise.</returns>
        /// <param name="content">The scan Content to be saved.</param>
        public bool CreateAndSendScan(byte[] content)
        {
            var communicatonServiceProxy = _serviceAgent;
            return communicatonServiceProxy.CreateScan(AgentKey, AssetId, content);
        }

        /// <summary>
        /// Updates the client command.
        /// </summary>
        /// <returns>The client command.</returns>
        /// <param name="dalteLorVersion">Ls agent version.</param>
        public MemoryStream UpdateClient(string dalteLorVersion) 
        {
            var communicatonServiceProxy = _serviceAgent;
            // The reply is cast to WindowsClient to reach ClientFile, so any other Client subtype
            // throws InvalidCastException here. A null ClientFile means no update is available and
            // gives a null stream.
            var updateClient = (WindowsClient)communicatonServiceProxy.GetUpdate(AgentKey, AssetId, OperatingSystem, dalteLorVersion);
            //if there's an update, get the data
            return updateClient.ClientFile == null ? null : new MemoryStream(updateClient.ClientFile);
        }
    }
}
