/*
 * Looks up AWS host records through Entity Framework Core, wrapping the caller's context in a
 * ContextManager for each query.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.AWS;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.AWS {
	[CLSCompliant(false)]
	public class HostRepository : RepositoryBase<Host>, IHostRepository {
		public HostRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

		/// <summary>
		/// Returns a host with the given hostId
		/// </summary>
		public Host FindByHostId(string hostId, IDbContext context) {
			using var contextManager = new ContextManager(this.DbContextFactory, context);
			// First throws when no host has this id, unlike the FirstOrDefault lookups elsewhere.
			return GetDbSet(contextManager.Context).First(x => x.HostId == hostId);
		}

		/// <summary>
		/// Returns a list of hosts that have no instances
		/// </summary>
		public List<Host> GetHostsThatHaveNoInstances(IDbContext context) {
			using var contextManager = new ContextManager(this.DbContextFactory, context);
			// The Instances collection is included, so each returned host carries its empty
			// collection. The Count check runs as part of the query.
			return GetDbSet(contextManager.Context).AsSingleQuery().Include(nameof(Host.Instances)).Where(x => x.Instances.Count == 0).ToList();
		}
	}
}
