/*
 * WCF contract for management calls keyed by relay key: fetching company and asset data, deleting
 * scan data by id, pushing updated asset and asset group info, and verifying, overriding or
 * disabling relay access, the first two with a license key.
 */
using Ralvorix.Echo.Server.Domain.Model;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace Ralvorix.Echo.Server.Domain.Model
{
	[ComVisible(false)]
	[ServiceContract(Namespace = "")]
	public interface IEchoConfigurationService
	{
		/// <summary>
		/// Only members marked OperationContract are exposed by WCF, so a new method needs the
		/// attribute to be callable.
		/// </summary>
		[OperationContract]
		void DeleteAssetScanData(Guid relayKey, List<Guid> assetDataIds);

		[OperationContract]
		void UpdateConfiguration(Guid relayKey, List<AssetInfo> updatedAssets, List<AssetGroupInfo> updatedAssetGroups);

		[OperationContract]
		Company GetCompany(Guid relayKey);

		[OperationContract]
		List<AssetData> GetAssetData(Guid relayKey);

		[OperationContract]
		VerifyRelayDto VerifyRelay(Guid relayKey, string licenseKey);

		[OperationContract]
		OverrideRelayAccessDto OverrideRelayAccess(Guid relayKey, string licenseKey);

		[OperationContract]
		void DisableRelay(Guid relayKey);
	}
}
