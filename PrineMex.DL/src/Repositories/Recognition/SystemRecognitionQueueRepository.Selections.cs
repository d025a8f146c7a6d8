using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;

namespace PrineMex.DL.Repositories.Recognition
{
    /// <summary>
    /// The queue's selections that RecognitionQueueManager calls:
    /// devices are the MAC addresses of the passive fingerprints (DeviceFingerPrint), recognized in DeviceRecognition;
    /// assets those of AssetFingerPrint, recognized in AssetRecognition. Dirty means a fingerprint marked IsDirty since
    /// a recognition older than the cooldown; expired, a recognition older than the reference date. A device
    /// fingerprint links to an asset through a MAC address that only that asset has (GetUniqueMacAddresses). Each
    /// leaves out what the queue already holds.
    /// </summary>
    public partial class SystemRecognitionQueueRepository
    {
        public List<string> GetMacAddressesWithoutAnyRecognitionDataAndNotInQueue(IDbContext context = null)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            return NotQueued(DeviceMacs(ctx.Context).Where(mac => !ctx.Context.Set<DeviceRecognition>().Any(r => r.MacAddress == mac)), ctx.Context);
        }

        public List<string> GetMacAddressesWithDirtyDataAndNotInQueue(DateTime recognizedBefore, IDbContext context = null)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            var dirty = ctx.Context.Set<DeviceFingerPrint>().Where(f => f.IsDirty).Select(f => f.MacAddress)
                .Where(mac => ctx.Context.Set<DeviceRecognition>().Any(r => r.MacAddress == mac && r.RecognitionDate < recognizedBefore));
            return NotQueued(dirty.Distinct(), ctx.Context);
        }

        public List<string> GetMacAddressesWithoutRecentScan(DateTime referenceDate, IDbContext context)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            return NotQueued(ctx.Context.Set<DeviceRecognition>().Where(r => r.RecognitionDate < referenceDate).Select(r => r.MacAddress).Distinct(), ctx.Context);
        }

        public List<string> GetMacAddressesWithPassiveFingerprintsLinkedToAssetsWithoutRecognition(IDbContext context = null)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            return AssetLinkedMacs(ctx.Context, assetIds => assetIds.Where(id => !ctx.Context.Set<AssetRecognition>().Any(r => r.AssetId == id)), dirtyOnly: false);
        }

        public List<string> GetMacAddressesWithDirtyPassiveFingerprintsLinkedToAssets(DateTime recognizedBefore, IDbContext context = null)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            return AssetLinkedMacs(ctx.Context, assetIds => assetIds.Where(id => ctx.Context.Set<AssetRecognition>().Any(r => r.AssetId == id && r.RecognitionDate < recognizedBefore)), dirtyOnly: true);
        }

        public List<string> GetMacAddressesOfAssetsWithoutRecentScan(DateTime referenceDate, IDbContext context)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            return AssetLinkedMacs(ctx.Context, assetIds => assetIds.Where(id => ctx.Context.Set<AssetRecognition>().Any(r => r.AssetId == id && r.RecognitionDate < referenceDate)), dirtyOnly: false);
        }

        public List<int> GetAssetIdsWithoutRecentScan(DateTime referenceDate, IDbContext context)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            var expired = ctx.Context.Set<AssetRecognition>().Where(r => r.RecognitionDate < referenceDate).Select(r => r.AssetId).Distinct();
            return expired.Where(id => !ctx.Context.Set<SystemRecognitionQueue>().Any(q => q.AssetId == id)).ToList();
        }

        public List<int> GetAssetIdsWithDirtyDataAndNotInQueue(DateTime recognizedBefore, IDbContext context = null)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            var dirty = ctx.Context.Set<AssetFingerPrint>().Where(f => f.IsDirty).Select(f => f.AssetId).Distinct()
                .Where(id => ctx.Context.Set<AssetRecognition>().Any(r => r.AssetId == id && r.RecognitionDate < recognizedBefore));
            return dirty.Where(id => !ctx.Context.Set<SystemRecognitionQueue>().Any(q => q.AssetId == id)).ToList();
        }

        /// <summary>
        /// Queue rows older than the date that no asset and no fingerprinted device stands behind any more.
        /// </summary>
        public int RemoveOldAndUnlinked(DateTime dateTimeToDelete, IDbContext context)
        {
            using var ctx = new ContextManager(DbContextFactory, context);
            return ctx.Context.Set<SystemRecognitionQueue>()
                .Where(q => q.DateAdded < dateTimeToDelete)
                .Where(q => q.AssetId != null ? !ctx.Context.Set<AssetFingerPrint>().Any(f => f.AssetId == q.AssetId) && !ctx.Context.Set<AssetRecognition>().Any(r => r.AssetId == q.AssetId)
                                              : !ctx.Context.Set<DeviceFingerPrint>().Any(f => f.MacAddress == q.MacAddress))
                .ExecuteDelete();
        }

        private static IQueryable<string> DeviceMacs(IDbContext context) => context.Set<DeviceFingerPrint>().Select(f => f.MacAddress).Distinct();

        private static List<string> NotQueued(IQueryable<string> macs, IDbContext context) =>
            macs.Where(mac => !context.Set<SystemRecognitionQueue>().Any(q => q.MacAddress == mac)).ToList();

        /// <summary>
        /// The device fingerprints' MAC addresses (only the dirty ones, if so asked) that belong to one asset alone,
        /// of the assets the filter keeps.
        /// </summary>
        private static List<string> AssetLinkedMacs(IDbContext context, Func<IQueryable<int>, IQueryable<int>> assetFilter, bool dirtyOnly)
        {
            var fingerprinted = context.Set<DeviceFingerPrint>().Where(f => !dirtyOnly || f.IsDirty).Select(f => f.MacAddress);
            var unique = GetUniqueMacAddresses(context);
            var assets = assetFilter(context.Set<AssetMacAddress>().Select(m => m.AssetID).Distinct());
            return context.Set<AssetMacAddress>()
                .Where(m => unique.Contains(m.Mac) && fingerprinted.Contains(m.Mac) && assets.Contains(m.AssetID))
                .Select(m => m.Mac).Distinct().ToList();
        }
    }
}
