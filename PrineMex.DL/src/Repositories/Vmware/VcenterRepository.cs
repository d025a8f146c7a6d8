/*
 * Loads and removes VCenter records through Entity Framework Core. Each public lookup wraps the
 * caller's context in a ContextManager, builds a query with one of the private query methods, and
 * takes the first match. Those query methods filter the VCenter set and then pass the query
 * through IncludeAll, which eagerly loads the datacenter, cluster, host, datastore and virtual
 * machine graph. Removal calls go to RemoveVCenterHierarchy, and a pair of helpers clear cluster
 * links in the database. Two further methods write a VCenter to an XML file, or read one back, in
 * a Testdata folder under the user's documents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Vmware;
using Microsoft.EntityFrameworkCore;

// ReSharper disable MethodHasAsyncOverload

namespace PrineMex.DL.Repositories.Vmware
{
	public partial class VcenterRepository : RepositoryBase<VCenter>, IVcenterRepository
	{
		public VcenterRepository(IDbContextFactory dbContextFactory)
			: base(dbContextFactory) { }

		public VCenter GetVCenterByAssetId(int assetId, IDbContext context)
		{
			// The manager is declared with using, so it is disposed when the method returns, after
			// FirstOrDefault has run the query; the method returns null if no vCenter has this
			// asset id.
			using var contextManager = new ContextManager(DbContextFactory, context);
			var query = GetVCenterByAssetIdQuery(assetId, contextManager.Context);
			return query.FirstOrDefault();
		}

		public VCenter GetVCenterById(int vCenterId, IDbContext context)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			var query = GetVCenterByIdQuery(vCenterId, contextManager.Context);
			return query.FirstOrDefault();
		}

		public VCenter GetVCenterIncludingAssetsById(int vCenterId, IDbContext context)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			var query = GetVCenterIncludingAssetsByIdQuery(vCenterId, contextManager.Context);
			return query.FirstOrDefault();
		}

		/// <summary>
		/// The query matches on either id, so passing 0 for the unused one finds by the other only
		/// if no row has id or asset id 0.
		/// </summary>
		public VCenter GetVCenterByIdOrAssetId(int assetId, int vCenterId, IDbContext context)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			// With no OrderBy, when the asset id and the vCenter id match different rows, the
			// database decides which one comes first.
			var query = GetVCenterDataQuery(assetId, vCenterId, contextManager.Context);
			return query.FirstOrDefault();
		}

		public VCenter GetVCenterWithEsxiAssetsByIdOrAssetId(int assetId, int vCenterId, IDbContext context)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			var query = GetVCenterWithEsxiAssetsQuery(assetId, vCenterId, contextManager.Context);
			return query.FirstOrDefault();
		}

		public Asset GetVCenterAssetByInstanceUuid(string instanceUuid, IDbContext context)
		{
			// Unlike its neighbours, this passes the caller's context straight to GetDbSet without
			// a ContextManager. The null-conditional returns null when no vCenter has a
			// ProductInfo with this InstanceUuid.
			return GetDbSet(context)
				.Include(v => v.Asset)
				.Where(v => v.ProductInfo.InstanceUuid == instanceUuid)
				.FirstOrDefault()?.Asset;
		}

		public List<int> GetVCenterIdsByAssetId(int assetId, IDbContext context)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			// Sorting by id gives the caller a stable ascending order; it returns an empty list
			// when the asset has no vCenters.
			return GetDbSet(contextManager.Context)
				.Where(vc => vc.AssetId == assetId)
				.Select(vc => vc.Id)
				.OrderBy(id => id)
				.ToList();
		}

		public void RemoveVCenterIncludingAssets(int vCenterId, IDbContext context)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			// The cast requires the managed context to be a DbContext at runtime, or it throws
			// InvalidCastException. This differs from RemoveVCenter only in passing true to
			// RemoveVCenterHierarchy.
			RemoveVCenterHierarchy(vCenterId, (DbContext)contextManager.Context, true);
		}

		public void RemoveVCenter(int vCenterId, IDbContext context)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			RemoveVCenterHierarchy(vCenterId, (DbContext)contextManager.Context, false);
		}

		public void RemoveVCenter(VCenter vCenter, IDbContext context)
		{
			using var contextManager = new ContextManager(DbContextFactory, context);
			// Only the entity's Id is used, so a detached or partly loaded VCenter works the same
			// as the id overload.
			RemoveVCenterHierarchy(vCenter.Id, (DbContext)contextManager.Context, false);
		}

		public void WriteDataToTextFile(VCenter vCenter)
		{
			// CreateDirectory does nothing if the folder already exists. A new Guid per call means
			// each write makes a fresh file and never overwrites an earlier one.
			Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Testdata"));
			using (var stream = File.Create(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Testdata\\" + Guid.NewGuid() + ".xml"))
			{
				// Serializing with the runtime type, not typeof(VCenter), keeps the properties of
				// any subclass instance.
				XmlSerializer serializer = new XmlSerializer(vCenter.GetType());
				try
				{
					serializer.Serialize(stream, vCenter);
				}
				finally
				{
					stream.Close();
				}
			}
		}

		public VCenter ReadDataFromTextFile(string fileName)
		{
			// fileName is taken relative to the Testdata folder; File.OpenRead throws
			// FileNotFoundException if it is absent.
			using (Stream stream = File.OpenRead(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Testdata\\" + fileName))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(VCenter));
				try
				{
					return (VCenter)serializer.Deserialize(stream);
				}
				finally
				{
					stream.Close();
				}
			}
		}

		private IQueryable<VCenter> GetVCenterByIdQuery(int vCenterId, IDbContext context)
		{
			IQueryable<VCenter> query = GetDbSet(context)
				.Where(vc => vc.Id == vCenterId);

			// Asset navigations are left out here; only GetVCenterIncludingAssetsByIdQuery asks
			// IncludeAll for them.
			return IncludeAll(query, includeAssets: false);
		}

		private IQueryable<VCenter> GetVCenterByAssetIdQuery(int assetId, IDbContext context)
		{
			IQueryable<VCenter> query = GetDbSet(context)
				.Where(vc => vc.AssetId == assetId);

			return IncludeAll(query, includeAssets: false);
		}

		private IQueryable<VCenter> GetVCenterDataQuery(int assetId, int vCenterId, IDbContext context)
		{
			IQueryable<VCenter> query = GetDbSet(context)
				.Where(vc => vc.AssetId == assetId || vc.Id == vCenterId);

			return IncludeAll(query, includeAssets: false);
		}

		private IQueryable<VCenter> GetVCenterIncludingAssetsByIdQuery(int vCenterId, IDbContext context)
		{
			IQueryable<VCenter> query = GetDbSet(context)
				.Where(vc => vc.Id == vCenterId);

			return IncludeAll(query, includeAssets: true);
		}

		private IQueryable<VCenter> GetVCenterWithEsxiAssetsQuery(int assetId, int vCenterId, IDbContext context)
		{
			// The base graph comes from IncludeAll without assets, and only host assets are added
			// below, not vCenter or virtual machine assets.
			IQueryable<VCenter> query = IncludeAll(GetDbSet(context)
				.Where(vc => vc.AssetId == assetId || vc.Id == vCenterId), includeAssets: false);

			// Hosts are reached both through host clusters and directly under datacenters, so each
			// asset include is written for both paths, with AssetCustom and AssetMacAddresses as
			// separate chains.
			return query
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.HostClusters)
						.ThenInclude(h => h.Hosts)
							.ThenInclude(h => h.Asset)
								.ThenInclude(a => a.AssetCustom)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.HostClusters)
						.ThenInclude(h => h.Hosts)
							.ThenInclude(h => h.Asset)
								.ThenInclude(a => a.AssetMacAddresses)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.Hosts)
						.ThenInclude(h => h.Asset)
							.ThenInclude(a => a.AssetCustom)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.Hosts)
						.ThenInclude(h => h.Asset)
							.ThenInclude(a => a.AssetMacAddresses);
		}

		/// <summary>
		/// EF Core needs each branch of the graph to start its own Include(v =&gt; v.Datacenters)
		/// chain; repeated navigations are loaded once. It is internal static so other code in the
		/// assembly can reuse the same graph on any VCenter query.
		/// </summary>
		internal static IQueryable<VCenter> IncludeAll(IQueryable<VCenter> query, bool includeAssets)
		{
			var filterQuery = query
				// VMware product info and Datacenters (+ Datastores, Hosts, VmwareNetwork)
				.Include(v => v.ProductInfo)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.Datastores)
						.ThenInclude(s => s.Disks)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.DatastoreClusters)
						.ThenInclude(dc => dc.Datastores)
							.ThenInclude(s => s.Disks)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.DatastoreClusters)
						.ThenInclude(dc => dc.DatastoreClusterStorageDrs)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.DatastoreClusters)
						.ThenInclude(dc => dc.DatastoreClusterDrsPodConfigRules)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.DatastoreClusters)
						.ThenInclude(dc => dc.DatastoreClusterDrsVmOverrides)
							.ThenInclude(vm => vm.VirtualMachines)
								.ThenInclude(vm => vm.Snapshots)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.DatastoreClusters)
						.ThenInclude(dc => dc.DatastoreClusterDrsVmOverrides)
							.ThenInclude(vm => vm.VirtualMachines)
								.ThenInclude(vm => vm.NetworkDevices)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.HostClusters)
						.ThenInclude(h => h.Hosts)
							.ThenInclude(h => h.Datastores)
								.ThenInclude(s => s.Disks)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.HostClusters)
						.ThenInclude(h => h.Hosts)
							.ThenInclude(h => h.ProductInfo)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.HostClusters)
						.ThenInclude(h => h.Hosts)
							.ThenInclude(h => h.NetworkDevices)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.HostClusters)
						.ThenInclude(h => h.Hosts)
							.ThenInclude(h => h.VirtualMachines)
								.ThenInclude(vm => vm.Snapshots)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.HostClusters)
						.ThenInclude(h => h.Hosts)
							.ThenInclude(h => h.VirtualMachines)
								.ThenInclude(vm => vm.NetworkDevices)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.Hosts)
						.ThenInclude(h => h.Datastores)
							.ThenInclude(s => s.Disks)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.Hosts)
						.ThenInclude(h => h.ProductInfo)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.Hosts)
						.ThenInclude(h => h.NetworkDevices)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.Hosts)
						.ThenInclude(h => h.VirtualMachines)
							.ThenInclude(vm => vm.Snapshots)
				.Include(v => v.Datacenters)
					.ThenInclude(d => d.Hosts)
						.ThenInclude(h => h.VirtualMachines)
							.ThenInclude(vm => vm.NetworkDevices);

			// Asset includes cover the vCenter itself, virtual machines on all three paths (DRS
			// overrides, clustered hosts, standalone hosts), and hosts on both host paths.
			if (includeAssets)
			{
				return filterQuery
					// vCenter, host & virtual machine assets
					.Include(v => v.Asset)
					.Include(v => v.Datacenters)
						.ThenInclude(d => d.DatastoreClusters)
							.ThenInclude(dc => dc.DatastoreClusterDrsVmOverrides)
								.ThenInclude(vm => vm.VirtualMachines)
									.ThenInclude(vm => vm.Asset)
					.Include(v => v.Datacenters)
						.ThenInclude(d => d.HostClusters)
							.ThenInclude(h => h.Hosts)
								.ThenInclude(h => h.Asset)
					.Include(v => v.Datacenters)
						.ThenInclude(d => d.HostClusters)
							.ThenInclude(h => h.Hosts)
								.ThenInclude(h => h.VirtualMachines)
									.ThenInclude(vm => vm.Asset)
					.Include(v => v.Datacenters)
						.ThenInclude(d => d.Hosts)
							.ThenInclude(h => h.Asset)
					.Include(v => v.Datacenters)
						.ThenInclude(d => d.Hosts)
							.ThenInclude(h => h.VirtualMachines)
								.ThenInclude(vm => vm.Asset);
			}

			return filterQuery;
		}

		private static void DetachVCenterHierarchy(DbContext context, in DeletedVCenterIds ids)
		{
			// The ids are passed on by read-only reference to VmwareTrackerCleanup, which does the
			// work.
			VmwareTrackerCleanup.DetachVCenterHierarchy(context, in ids);
		}

		private static void DetachVCenterHierarchy(List<int> ids, DbContext context)
		{
			// An empty list returns early, since it would otherwise produce "IN ()", which is not
			// valid SQL.
			if (ids.Count == 0)
			{
				return;
			}

			string[] paramNames = new string[ids.Count];
			object[] paramValues = new object[ids.Count];

			// One named parameter per id keeps the values out of the SQL text. For ids [5, 9] the
			// names are @p0 and @p1, and paramList becomes "@p0, @p1".
			for (int i = 0; i < ids.Count; i++)
			{
				paramNames[i] = $"@p{i}";
				paramValues[i] = new Microsoft.Data.SqlClient.SqlParameter($"@p{i}", ids[i]);
			}

			string paramList = string.Join(", ", paramNames);

			// ExecuteSqlRaw runs at once against the database, outside the change tracker, so any
			// tracked VmwareDatacenter entities keep their old ClusterId in memory. SqlParameter
			// ties this statement to SQL Server.
			context.Database.ExecuteSqlRaw(
				"UPDATE dbo.VmwareDatacenter SET ClusterId=NULL WHERE ClusterId IN (" + paramList + ")",
				paramValues);
		}
	}
}
