/*
 * Generic base for the scanning-target repositories, limited to ScanningTarget subtypes, that adds
 * a list lookup of targets by server name.
 */
using System.Collections.Generic;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
	public interface IScanningTargetRepository<T> : IRepositoryBase<T> where T : ScanningTarget
	{
		List<T> GetByServerName(string serverName, IDbContext context);
	}
}
