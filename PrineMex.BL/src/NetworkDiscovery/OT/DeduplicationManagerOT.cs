/*
 * Looks up the stored asset for a discovered OT module and decides whether stored or incoming
 * module data takes precedence. GetExistingAsset checks for a module record under the module's id;
 * if one exists, it resolves the asset from that record, and otherwise it passes the new asset to
 * the general deduplication manager. Both importance checks pick the OTScannedBy entry with the
 * latest scan time and return true unless its protocol name equals "OTScanner", ignoring case.
 * Methods that touch the database open their own ContextManager and dispose it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.OT;
using PrineMex.IBL.NetworkDiscovery;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IDL;
using PrineMex.IDL.OT;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.NetworkDiscovery.OT;

public class DeduplicationManagerOT : IDeduplicationManagerOT
{
	private readonly IDbContextFactory _dbContextFactory;

	private readonly IAssetRepository _assetRepository;

	private readonly IDeduplicationManager _deduplicationManager;

	private readonly IOTModuleRepository _moduleRepository;

	private readonly IOTBusConfigRepository _busConfigRepository;

	private readonly IOTMainModuleRepository _mainModuleRepository;

	public DeduplicationManagerOT(IDbContextFactory dbContextFactory, IAssetRepository assetRepository, IDeduplicationManager deduplicationManager, IOTModuleRepository moduleRepository, IOTBusConfigRepository busConfigRepository, IOTMainModuleRepository mainModuleRepository)
	{
		_dbContextFactory = dbContextFactory;
		_moduleRepository = moduleRepository;
		_assetRepository = assetRepository;
		_deduplicationManager = deduplicationManager;
		_busConfigRepository = busConfigRepository;
		_mainModuleRepository = mainModuleRepository;
	}

	public Asset GetExistingAsset(Module module, Asset newAsset)
	{
		Logger.LogSection(LogSection.ModuleDiscovery, LogLevel.Verbose, "Module deduplication process begin", LoggingType.Details);
		ContextManager context = new ContextManager(_dbContextFactory);
		try
		{
			// A module record that already exists decides the result: its asset lookup is returned
			// as is, even when that lookup finds nothing, and general deduplication is not tried.
			Module byModuleId = _moduleRepository.GetByModuleId(module.Id, context.Context);
			if (byModuleId != null)
			{
				Asset asset;
				// An AssetId of 0 (or none) means the record holds no asset id, so the asset is looked up by
				// the module id's string form used as a UUID.
				if ((byModuleId.AssetId ?? 0) == 0)
				{
					asset = _assetRepository.GetAssetByUuid(module.Id.ToString(), context.Context);
				}
				else
				{
					asset = _assetRepository.GetAssetByIds(new List<int> { byModuleId.AssetId.Value }, context.Context).FirstOrDefault();
				}
				return asset;
			}
			// General deduplication runs only when no module record carries this module id.
			return _deduplicationManager.GetExistingAsset(newAsset);
		}
		finally
		{
			((IDisposable)context)?.Dispose();
		}
	}

	public Asset GetExistingAsset(string mac, IDbContext context)
	{
		return _deduplicationManager.GetExistingAsset(mac, context);
	}

	public bool IsExistingDataMoreImportant(int assetId, AssetTypes assetType)
	{
		Logger.LogSection(LogSection.ModuleDiscovery, LogLevel.Verbose, "Checking data importance", LoggingType.Details);
		// Only OtModule assets are checked; any other type returns false without opening a
		// database context.
		if (assetType != AssetTypes.OtModule)
		{
			return false;
		}
		ContextManager context = new ContextManager(_dbContextFactory);
		try
		{
			// Walks from the module with this asset id to its bus config, then to that config's
			// main module, and reads its ScannedBy list. A missing id at either step is passed on
			// as Guid.Empty, and a null list becomes empty, so the result is then true.
			IEnumerable<OTScannedBy> scannedBy = _mainModuleRepository.GetByMainModuleId(_busConfigRepository.GetById(_moduleRepository.GetByAssetId(assetId, context.Context).BusConfigId ?? Guid.Empty, context.Context).MainModuleId ?? Guid.Empty, context.Context).ScannedBy ?? new List<OTScannedBy>();
			// Example: if the newest entry's protocol is "otscanner", the existing data is not
			// more important and the result is false.
			return !string.Equals(GetLatestScannedBy(scannedBy), "OTScanner", StringComparison.OrdinalIgnoreCase);
		}
		finally
		{
			((IDisposable)context)?.Dispose();
		}
	}

	public bool IsIncomingDataMoreImportant(IEnumerable<OTScannedBy> scannedBy)
	{
		Logger.LogSection(LogSection.ModuleDiscovery, LogLevel.Verbose, "Checking data importance", LoggingType.Details);
		// The same rule is applied to the incoming list: an empty list or a newest entry from any
		// other protocol gives true.
		return !string.Equals(GetLatestScannedBy(scannedBy), "OTScanner", StringComparison.OrdinalIgnoreCase);
	}

	private static string? GetLatestScannedBy(IEnumerable<OTScannedBy> scannedBy)
	{
		// MaxBy returns null for an empty sequence, so the result is null there, and callers then
		// treat it as not "OTScanner".
		return scannedBy.MaxBy((OTScannedBy o) => o.GetLatestScanDatetime())?.ProtocolName;
	}
}
