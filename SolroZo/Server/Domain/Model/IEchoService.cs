/*
 * WCF contract for per-asset calls keyed by agent key and asset id: uploading scan bytes, reading
 * asset status, and fetching group config or update info for an OS family.
 */
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace Ralvorix.Echo.Server.Domain.Model
{
	[ComVisible(false)]
	[ServiceContract(Namespace = "")]
	public interface IEchoService
	{
		[OperationContract]
		void AddAssetScan(Guid agentKey, Guid assetId, byte[] assetScan);

		/// <summary>
		/// Takes System.Version, whereas IAssetServiceAgent.GetUpdate takes the client version as a
		/// string.
		/// </summary>
		[OperationContract]
		Client GetUpdate(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem, Version version);

		[OperationContract]
		AssetStatus GetAssetStatus(Guid agentKey, Guid assetId);

		[OperationContract]
		AssetGroup GetAssetGroupConfig(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem);
	}
}
