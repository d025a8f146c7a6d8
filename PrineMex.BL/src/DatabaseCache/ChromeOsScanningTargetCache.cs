/*
 * Loads the ChromeOS scanning targets assigned to this server into the generic scanning-target
 * cache, opening a database context for each reload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache;

using Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;
using IDL.ScanningTargets;

public class ChromeOsScanningTargetCache : ScanningTargetCache<ChromeOsScanningTarget> {
	private readonly IDbContextFactory _dbContextFactory;
	private readonly IChromeOsScanningTargetRepository _chromeOsScanningTargetRepository;
	private readonly IScanConfig _scanConfig;

	public ChromeOsScanningTargetCache(IDbContextFactory dbContextFactory, IChromeOsScanningTargetRepository chromeOsScanningTargetRepository, IScanConfig scanConfig) {
		_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
		_chromeOsScanningTargetRepository = chromeOsScanningTargetRepository ?? throw new ArgumentNullException(nameof(chromeOsScanningTargetRepository));
		_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
	}

	protected override List<ChromeOsScanningTarget> ReloadCachedItems(IDbConnection connection = null!) {
		// With no connection a new context is created; otherwise the context is built on the
		// caller's connection. The context is disposed when the method returns, after ToList has
		// materialised the results.
		using var ctx = connection == null
			? _dbContextFactory.Create(28, "RUNTIME", "GetChromeOsScanningTargets")
			: _dbContextFactory.Create(connection, 28, "RUNTIME", "GetChromeOsScanningTargets");
		return _chromeOsScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, ctx).ToList();
	}
}
