/*
 * Caches all cleanup configurations and picks out the one for this server. Each reload reads this
 * server's configuration and the full list on one context. ThisServerCachedConfiguration prefers
 * the separately read configuration and falls back to searching the list by CleanupServer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.Configuration;
using PrineMex.IDL.Configuration;
namespace PrineMex.BL.DatabaseCache;

using Ralvorix.EF.Toolkit;

public class CleanupConfigurationCache : ConfigurationCache<CleanupConfiguration> {
	private readonly IScanConfig _scanConfig;
	private readonly ICleanupConfigurationRepository _cleanupConfigurationRepository;
	private readonly IDbContextFactory _dbContextFactory;
	/// <summary>
	/// Kept across reloads: a reload that finds no configuration for this server leaves the
	/// previous value in place, so once set it is never reset to null.
	/// </summary>
	private CleanupConfiguration? _threadCleanupConfig;

	public CleanupConfigurationCache(IDbContextFactory dbContextFactory, ICleanupConfigurationRepository cleanupConfigurationRepository, IScanConfig scanConfig) {
		_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
		_cleanupConfigurationRepository = cleanupConfigurationRepository ?? throw new ArgumentNullException(nameof(cleanupConfigurationRepository));
		_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
	}

	public override CleanupConfiguration? ThisServerCachedConfiguration
		=> _threadCleanupConfig ?? CachedConfigurations.FirstOrDefault(c => c.CleanupServer == _scanConfig.ThisServer);

	protected override IEnumerable<CleanupConfiguration> ReloadCachedConfigurations(IDbConnection connection = null!) {
		using var ctx = connection == null
			? _dbContextFactory.Create(36, "RUNTIME", "GetCleanupConfigs")
			: _dbContextFactory.Create(connection, 36, "RUNTIME", "GetCleanupConfigs");
		var threadCleanupConfig = _cleanupConfigurationRepository.GetCleanupConfiguration(_scanConfig.ThisServer, ctx);
		if (threadCleanupConfig != null)
			_threadCleanupConfig = threadCleanupConfig;
		// The full list is returned for the base class to cache, whether or not a configuration
		// for this server was found.
		return _cleanupConfigurationRepository.GetAllCleanupConfigurations(ctx).ToList();
	}
}
