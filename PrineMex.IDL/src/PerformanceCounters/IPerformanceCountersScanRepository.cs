/*
 * Adds to the generic performance counter scan repository a lookup by id and a batch read of last
 * scan times.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.Base;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL.PerformanceCounters;

public interface
	IPerformanceCountersScanRepository : IRepositoryBase<PerformanceCountersScan>
{
	PerformanceCountersScan FindByIdWithMetrics(int id, IDbContext context);

	/// <summary>
	/// Works through a raw IDB plus an IDbConnection rather than an IDbContext, and returns a
	/// dictionary from int to DateTime.
	/// </summary>
	Dictionary<int, DateTime> GetLastScanDateTimes(IList<int> assetsToScan, IDB db, IDbConnection cn);
}
