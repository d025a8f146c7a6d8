/*
 * Caches all performance counter targets together with their children. Unlike the other target
 * caches, it does not filter them by server. Locking, timestamp checks and cloning come from
 * ScanningTargetCache.
 */
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using System.Collections.Generic;
using System;
using System.Data;
using Ralvorix.EF.Toolkit;

namespace PrineMex.BL.DatabaseCache
{
	public class PerformanceCounterTargetsCache : ScanningTargetCache<PerformanceCounterTarget>
	{
		private readonly IDbContextFactory _dbContextFactory;
		private readonly IPerformanceCounterTargetRepository _performanceCounterTargetRepository;

		public PerformanceCounterTargetsCache(IDbContextFactory dbContextFactory, IPerformanceCounterTargetRepository performanceCounterTargetRepository)
		{
			_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(IDbContextFactory));
			_performanceCounterTargetRepository = performanceCounterTargetRepository ?? throw new ArgumentNullException(nameof(IPerformanceCounterTargetRepository));
		}

		/// <summary>
		/// Uses the caller's connection when one is given, and otherwise a new context, which is
		/// disposed on return.
		/// </summary>
		protected override IList<PerformanceCounterTarget> ReloadCachedItems(IDbConnection connection = null)
		{
			using var dbContext = connection == null
				? _dbContextFactory.Create()
				: _dbContextFactory.Create(connection);
			return _performanceCounterTargetRepository.GetAllWithChildren(dbContext);
		}
	}
}
