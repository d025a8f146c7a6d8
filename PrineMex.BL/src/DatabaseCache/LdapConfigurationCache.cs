/*
 * Holds the LDAP configurations assigned to this server as one immutable snapshot that is replaced
 * whole rather than edited. Update reloads through a context built on the caller's connection, but
 * only when the given timestamp differs from the snapshot's. Readers skip the lock and read the
 * current snapshot reference. The starting snapshot has an empty list and DateTime.MinValue, so
 * the first Update with any other value, including null, triggers a load.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace PrineMex.BL.DatabaseCache
{
	public class LdapConfigurationCache
	{
		private readonly IDbContextFactory _dbContextFactory;
		private readonly ILdapConfigurationRepository _ldapConfigurationRepository;

		private readonly object _syncLock = new object();
		private readonly IScanConfig _scanConfig;
		/// <summary>
		/// Volatile so that readers outside the lock see a snapshot that Update has just swapped
		/// in.
		/// </summary>
		private volatile LdapConfigurationSnapshot _cache = new LdapConfigurationSnapshot(new List<LdapConfiguration>(), DateTime.MinValue);

		public LdapConfigurationCache(IDbContextFactory dbContextFactory, ILdapConfigurationRepository ldapConfigurationRepository, IScanConfig scanConfig)
		{
			_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
			_ldapConfigurationRepository = ldapConfigurationRepository ?? throw new ArgumentNullException("ldapConfigurationRepository");
			_scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
		}

		public void Update(IDbConnection connection, DateTime? lastUpdate)
		{
			lock (_syncLock)
			{
				// Nullable comparison: null equals null, so a repeated null timestamp also skips
				// the reload.
				if (_cache.UpdateDateTime == lastUpdate) return;
				_cache = new LdapConfigurationSnapshot(LoadCachedItems(connection), lastUpdate);
			}
		}


		public virtual List<LdapConfiguration> GetCachedItems()
		{
			// Returns the snapshot's own list object, so a caller that changes it changes what
			// every other reader sees.
			return _cache.Items;
		}
		public virtual (List<LdapConfiguration> Items, DateTime? UpdateTimestamp) GetCachedItemsAndUpdateTime()
		{
			// The reference is read once so that the items and timestamp always come from the same
			// snapshot, even if Update swaps it in between.
			var cache = _cache;
			return (cache.Items, cache.UpdateDateTime);
		}

		List<LdapConfiguration> LoadCachedItems(IDbConnection connection)
		{
			// ToList materializes the query before the context is disposed at the end of this
			// method.
			using var dbContext = _dbContextFactory.Create(connection);
			return _ldapConfigurationRepository.GetByServerName(_scanConfig.ThisServer, dbContext).ToList();
		}

		private sealed class LdapConfigurationSnapshot
		{
			public LdapConfigurationSnapshot(List<LdapConfiguration> items, DateTime? updateDateTime)
			{
				Items = items;
				UpdateDateTime = updateDateTime;
			}

			public List<LdapConfiguration> Items { get; }

			public DateTime? UpdateDateTime { get; }
		}
	}
}
