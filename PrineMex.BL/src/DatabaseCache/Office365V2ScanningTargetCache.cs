/*
 * Caches the Office 365 V2 scanning targets assigned to this server. Locking, timestamp checks and
 * cloning come from ScanningTargetCache; this class supplies only the reload step.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using System.Collections.Generic;
using System;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.IBL.DatabaseCache;

namespace PrineMex.BL.DatabaseCache
{
	public class Office365V2ScanningTargetCache : ScanningTargetCache<Office365V2ScanningTarget>
	{
		private readonly IScanConfig _scanConfig;
		private readonly IDbContextFactory _dbContextFactory;
		private readonly IOffice365V2ScanningTargetRepository _office365V2ScanningTargetRepository;

		public Office365V2ScanningTargetCache(IOffice365V2ScanningTargetRepository office365V2ScanningTargetRepository, IDbContextFactory dbContextFactory, IScanConfig scanConfig)
		{
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(IScanConfig));
			_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(IDbContextFactory));
			_office365V2ScanningTargetRepository = office365V2ScanningTargetRepository ?? throw new ArgumentNullException(nameof(IOffice365V2ScanningTargetRepository));
		}

		/// <summary>
		/// Uses the caller's connection when one is given, and otherwise a new context. The context
		/// is disposed on return, after the repository has produced its list, which is returned
		/// unchanged.
		/// </summary>
		protected override List<Office365V2ScanningTarget> ReloadCachedItems(IDbConnection connection = null)
		{
			using var dbContext = connection == null
				? _dbContextFactory.Create()
				: _dbContextFactory.Create(connection);
			return _office365V2ScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext);
		}
	}
}
