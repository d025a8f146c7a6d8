/*
 * Reads Azure AD objects, each a row that can carry a device, a user or a group, through Entity
 * Framework. Each method builds a ContextManager from the factory and the caller's context, then
 * queries that context's set. It eager-loads the related entities the caller needs and runs the
 * query with FirstOrDefault or ToList inside the using block, before the manager is disposed.
 * Device lookups also require the object type to be Device. The list methods only test that the
 * related entity is present.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL;
using PrineMex.IDL.AzureAd;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.AzureAd
{
    public class AzureAdObjectRepository : RepositoryBase <AzureAdObject>, IAzureAdObjectRepository
    {
        #region Constructors

        public AzureAdObjectRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        #endregion

        /// <summary>
        /// Returns the first Device-typed object whose device has the given AssetId, or null when
        /// none matches. There is no ordering, so which object comes back is not fixed when several
        /// share an AssetId. AsSingleQuery loads the included device in the same SQL statement.
        /// </summary>
        public AzureAdObject FindByAssetId(int id, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return this.GetDbSet(contextManager.Context).Include(a => a.AzureAdDevice)
                        .AsSingleQuery()
                        .Where(a => a.AzureAdObjectType == AzureAdObjectType.Device)
                        .FirstOrDefault(a => a.AzureAdDevice.AssetId == id);
            }
        }

        /// <summary>
        /// Returns null when no device object has this DeviceId or when its device has no asset.
        /// </summary>
        public int? GetAssetIdByDeviceId(Guid deviceId, IDbContext context, bool disableTracking = false)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            // With disableTracking set, AsNoTracking stops the context from tracking the loaded
            // entities. By default they stay tracked, so the context can still see changes made to
            // them.
            var dbSet = disableTracking ? GetDbSet(contextManager.Context).AsNoTracking() : this.GetDbSet(contextManager.Context);

            // The device is included so its AssetId can be read from the matched object.
            return dbSet.Include(a => a.AzureAdDevice)
                  .Where(a => a.AzureAdObjectType == AzureAdObjectType.Device)
                  .FirstOrDefault(a => a.AzureAdDevice.DeviceId == deviceId)?
                  .AzureAdDevice?.AssetId;
        }

        /// <summary>
        /// Returns every object that has a device, with its device and user loaded, or an empty
        /// list. The type column is not checked here, so a non-Device object that has a device row
        /// is included.
        /// </summary>
        public List<AzureAdObject> GetAllAdObjectsDevices(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            
            return this.GetDbSet(contextManager.Context).Include(a => a.AzureAdUser).Include(a => a.AzureAdDevice)
                        .AsSingleQuery()
                        .Where(a => a.AzureAdDevice != null)
                        .ToList();
        }

        /// <summary>
        /// Returns every object that has a user, with its user and group loaded. The device is not
        /// loaded here.
        /// </summary>
        public List<AzureAdObject> GetAllAdObjectsUsers(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return this.GetDbSet(contextManager.Context).Include(a => a.AzureAdUser).Include(a => a.AzureAdGroup)
                        .AsSingleQuery()
                        .Where(a => a.AzureAdUser != null)
                        .ToList();
        }

        /// <summary>
        /// Returns every object that has a group, with its group and user loaded. Like the user
        /// query, it does not load the device.
        /// </summary>
        public List<AzureAdObject> GetAllAdObjectsGroups(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return this.GetDbSet(contextManager.Context).Include(a => a.AzureAdUser).Include(a => a.AzureAdGroup)
                        .AsSingleQuery()
                        .Where(a => a.AzureAdGroup != null)
                        .ToList();
        }
    }
}
