using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.IDL.AirWatch;

namespace PrineMex.DL.Repositories.AirWatch
{
    // The stored AirWatch scan, as the AirWatch save calls it. FetchType.Full loads a device's asset (with its custom
    // row and MACs) and applications, and a group's devices and users.

    public class AirWatchDeviceRepository : RepositoryBase<AirWatchDevice>, IAirWatchDeviceRepository
    {
        public AirWatchDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public AirWatchDevice FindByAssetId(int assetId, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return Full(GetDbSet(contextManager.Context)).FirstOrDefault(device => device.AssetId == assetId);
        }

        public AirWatchDevice FindByUuid(string uuid, FetchType fetchType, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            var devices = GetDbSet(contextManager.Context);
            return (fetchType == FetchType.Full ? Full(devices) : devices).FirstOrDefault(device => device.Uuid == uuid);
        }

        internal static IQueryable<AirWatchDevice> Full(IQueryable<AirWatchDevice> devices)
        {
            return devices
                .Include(device => device.AirWatchApplications)
                .Include(device => device.Asset).ThenInclude(asset => asset.AssetCustom)
                .Include(device => device.Asset).ThenInclude(asset => asset.AssetMacAddresses);
        }
    }

    public class AirWatchOrganizationGroupRepository : RepositoryBase<AirWatchOrganizationGroup>, IAirWatchOrganizationGroupRepository
    {
        public AirWatchOrganizationGroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AirWatchOrganizationGroup> GetAllOrganizationGroupsByUuid(List<string> uuids, FetchType fetchType, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            IQueryable<AirWatchOrganizationGroup> groups = GetDbSet(contextManager.Context);
            if (fetchType == FetchType.Full)
            {
                groups = groups
                    .Include(group => group.AirWatchUsers)
                    .Include(group => group.AirWatchDevices).ThenInclude(device => device.AirWatchApplications)
                    .Include(group => group.AirWatchDevices).ThenInclude(device => device.Asset).ThenInclude(asset => asset.AssetCustom)
                    .Include(group => group.AirWatchDevices).ThenInclude(device => device.Asset).ThenInclude(asset => asset.AssetMacAddresses);
            }

            return groups.Where(group => uuids.Contains(group.Uuid)).ToList();
        }
    }

    public class AirWatchUserRepository : RepositoryBase<AirWatchUser>, IAirWatchUserRepository
    {
        public AirWatchUserRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public AirWatchUser GetUserByUuid(string uuid, IDbContext contextManagerContext)
        {
            using var contextManager = new ContextManager(DbContextFactory, contextManagerContext);
            return GetDbSet(contextManager.Context).FirstOrDefault(user => user.Uuid == uuid);
        }
    }
}
