/*
 * Adds to the generic catalog software repository members for normalizing software against the
 * catalog, split by platform. There are raw Windows, Linux and Mac OS reads, matching saves of
 * catalog software ids, and generic steps typed by an ICatalogSoftwareRelation class. Most members
 * work through a raw IDB instead of an IDbContext. The two generic id reads and
 * LoadCatalogSoftwareData take neither.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Interfaces;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL.Recognition;

public interface ICatalogSoftwareRepository : IRepositoryBase<CatalogSoftware>
{
	/// <summary>
	/// The type parameter must be a class that implements ICatalogSoftwareRelation; this method
	/// takes no arguments at all.
	/// </summary>
	List<int> GetNewSoftwareIdsToNormalize<T>() where T : class, ICatalogSoftwareRelation;
	List<int> GetExistingSoftwareIdsToNormalize<T>(DateTime referenceDateTime) where T : class, ICatalogSoftwareRelation;
	/// <summary>
	/// isUpdate defaults to false and assetIds to null, and the same defaults apply to the Linux
	/// and Mac OS reads; assetIds are strings although software ids are ints.
	/// </summary>
	List<SoftwareInventoryLookup> GetRawWindowsSoftwareDataToNormalize(IDB db, IList<int> softwareIds,
		bool isUpdate = false, IList<string> assetIds = null);
	List<SoftwareInventoryLookup> GetRawLinuxSoftwareDataToNormalize(IDB db, IList<int> softwareIds, bool isUpdate = false,
		 IList<string> assetIds = null);
	List<SoftwareInventoryLookup> GetRawMacOsSoftwareDataToNormalize(IDB db, IList<int> softwareIds,
		bool isUpdate = false, IList<string> assetIds = null);
	/// <summary>
	/// Each platform has its own save, which takes a list of CatalogSoftware together with the IDB.
	/// </summary>
	void SaveCatalogSoftwareIdForWindowsSoftware(IDB db, IList<CatalogSoftware> catalogSoftware);
	void SaveCatalogSoftwareIdForLinuxSoftware(IDB db, IList<CatalogSoftware> catalogSoftware);
	void SaveCatalogSoftwareIdForMacOsSoftware(IDB db, IList<CatalogSoftware> catalogSoftware);
	/// <summary>
	/// Takes only an asset type and returns a dictionary from string keys to long values.
	/// </summary>
	Dictionary<string, long> LoadCatalogSoftwareData(AssetTypes assetType);
	void ClearAndResetCatalogSoftware(IDB db);
	/// <summary>
	/// Both catalog software ids are long, while the software ids elsewhere in this interface are
	/// int.
	/// </summary>
	void ChangeCatalogSoftwareIdOnSoftware(IDB db, AssetTypes assetType, long oldCatalogSoftwareId, long newCatalogSoftwareId);
	void DeleteCatalogSoftwareIfNotLinked(IDB db, AssetTypes assetType, IList<long> ids);
	void UpdateTimestamps<T>(IDB db, IList<int> softwareIds) where T : class, ICatalogSoftwareRelation;
}
