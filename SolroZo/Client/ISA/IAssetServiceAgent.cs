/*
 * Client-side contract for asset calls keyed by agent key and asset id: uploading scan bytes and
 * fetching group configuration, update info and status.
 */
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using System;

namespace Ralvorix.Echo.Client.ISA
{
	public interface IAssetServiceAgent
	{
		bool CreateScan(Guid agentKey, Guid assetId, byte[] content);

		AssetGroup GetAssetGroup(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem);

		/// <summary>
		/// Fully qualified because a bare Client here would resolve to the Ralvorix.Echo.Client
		/// namespace, not the model type.
		/// </summary>
		Ralvorix.Echo.Server.Domain.Model.Client GetUpdate(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem, string clientVersion);

		AssetStatus GetAssetStatus(Guid agentKey, Guid assetId);
	}
}
