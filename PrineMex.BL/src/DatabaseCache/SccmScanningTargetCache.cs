/*
 * Caches the SCCM scanning targets assigned to this server. Locking, timestamp checks and cloning
 * come from ScanningTargetCache; this class supplies only the reload step.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.IBL.DatabaseCache;

namespace PrineMex.BL.DatabaseCache
{
	public class SccmScanningTargetCache : ScanningTargetCache<SccmScanningTarget>
	{
		private readonly ISccmScanningTargetRepository _sccmScanningTargetRepository;
		private readonly IDbContextFactory _dbContextFactory;
		private readonly IScanConfig _scanConfig;

		public SccmScanningTargetCache(IDbContextFactory dbContextFactory, ISccmScanningTargetRepository sccmScanningTargetRepository, IScanConfig scanConfig)
		{
			_sccmScanningTargetRepository = sccmScanningTargetRepository ?? throw new ArgumentNullException(nameof(sccmScanningTargetRepository));
			_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(IScanConfig));
		}

		/// <summary>
		/// Uses the caller's connection when one is given, and otherwise a new context. ToList
		/// copies the repository result into a new list before the using block disposes the
		/// context.
		/// </summary>
		protected override List<SccmScanningTarget> ReloadCachedItems(IDbConnection connection = null)
		{
			using (var dbContext = connection == null
				? _dbContextFactory.Create()
				: _dbContextFactory.Create(connection))
			{
				return _sccmScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext).ToList();
			}
		}
	}
}
