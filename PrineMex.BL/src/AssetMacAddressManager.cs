/*
 * Maps MAC addresses to asset ids and manages stored asset MAC rows through a repository, passing
 * the caller's context down on each call. Lookups for a set of MACs can skip blacklisted
 * addresses, then merge and de-duplicate the ids; a variant also drops the caller's own asset.
 * FillMacAddressesWithNewMacAddress prepares a row only for an unseen MAC and leaves AssetID
 * unset. BulkInsertAssetMacAddresses later inserts only rows whose AssetID is non-zero, so the
 * caller must assign it in between.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.BL.DatabaseCache;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.MacAddresses;
using Ralvorix.EF.Toolkit;
using PrineMex.Logging;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL
{
    public class AssetMacAddressManager : IAssetMacAddressManager
    {
        private readonly IAssetMacAddressRepository assetMacAddressRepository;
        /// <summary>
        /// Supplies the database clock used to stamp LastChanged on new MAC rows.
        /// </summary>
        private readonly IDateTimeService dateTimeService;

        public AssetMacAddressManager(IAssetMacAddressRepository assetMacAddressRepository, IDateTimeService dateTimeService)
        {
            this.assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException("assetMacAddressRepository");
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        }

        public List<int> GetAllAssetIdsByMacAddress(string macAddress, IDbContext context)
        {
            return this.assetMacAddressRepository.GetAllAssetIdsByMacAddress(macAddress, context);
        }

        public List<int> GetAllAssetIdsByMacAddresses(IMacAddressCollection macAddresses, IDbContext context, ITsysMacBlacklistCache tsysMacBlacklist = null)
        {
            // The filter and its logger are built only when a blacklist cache is passed; without
            // one, every MAC is looked up.
            MacAddressBlackListFilter macAddressBlackListFilter = null;
            if (tsysMacBlacklist != null)
            {
                macAddressBlackListFilter = new MacAddressBlackListFilter(new FileLogger(LogSection.GeneralScanning), tsysMacBlacklist);
            }

            List<int> list = new List<int>();
            foreach (string macs in macAddresses)
            {
                // This is true only when a filter exists and reports a match, so a null filter
                // never skips a MAC.
                if ((macAddressBlackListFilter != null && macAddressBlackListFilter.IsMatch(macs)) == true)
                {
                    continue;
                }

                List<int> list2 = this.GetAllAssetIdsByMacAddress(macs, context);
                if (list2.Count > 0)
                {
                    list.AddRange(list2);
                }
            }

            // Several MACs can belong to one asset, so the ids are de-duplicated: MAC A giving [5,
            // 7] and MAC B giving [7] yield [5, 7].
            return list.Distinct().ToList();
        }

        public List<int> GetOtherAssetIdsByMacAddresses(IMacAddressCollection macAddresses, int myAssetId, IDbContext context, ITsysMacBlacklistCache tsysMacBlacklist = null)
        {
            // Continuing the example, with myAssetId 7 the result is [5]; an empty list means no
            // other asset was found for these MACs.
            return (from it in this.GetAllAssetIdsByMacAddresses(macAddresses, context, tsysMacBlacklist)
                    where it != myAssetId
                    select it).ToList();
        }

        public AssetMacAddress CreateMacAddress(AssetMacAddress assetMacAddress, ScannedBy scannedBy, IDbContext context)
        {
            return this.assetMacAddressRepository.CreateMacAddress(assetMacAddress, scannedBy, context);
        }

        public List<AssetMacAddress> FillMacAddressesWithNewMacAddress(string mac, IDbContext dbContext)
        {
            List<AssetMacAddress> list = new List<AssetMacAddress>();
            // Null or empty MACs, MACs that MacAddressHelper.IsZeroMac accepts, and MACs already
            // linked to any asset all yield an empty list, so callers can add the result without
            // checking it.
            if (string.IsNullOrEmpty(mac) || MacAddressHelper.IsZeroMac(mac))
            {
                return list;
            }
            if (this.GetAllAssetIdsByMacAddress(mac, dbContext).Count > 0)
            {
                return list;
            }

            AssetMacAddress assetMacAddress = new AssetMacAddress
            {
                LastChanged = this.dateTimeService.GetDatabaseDateTime(),
                Mac = mac
            };

            list.Add(assetMacAddress);
            return list;
        }

        public void BulkInsertAssetMacAddresses(List<AssetMacAddress> macAddresses, IDbContext context)
        {
            if (macAddresses == null || macAddresses.Count == 0)
            {
                return;
            }

            // Rows without an assigned asset are dropped: of rows with AssetID 0 and 12, only the
            // row with 12 is inserted, and if every row is 0 the repository is not called.
            List<AssetMacAddress> list = macAddresses.Where((AssetMacAddress it) => it.AssetID != 0).ToList();
            if (list.Count == 0)
            {
                return;
            }

            this.assetMacAddressRepository.BulkInsertAndSave(list, context);
        }

        public void RemoveMacAddressesForAssetId(int assetId, IDbContext context)
        {
            // Hands the repository a predicate that matches rows by the captured assetId.
            this.assetMacAddressRepository.RemoveBy((AssetMacAddress it) => it.AssetID == assetId, context);
        }

        public void MarkLastSeenByScanType(List<string> macAddresses, ScannedBy scannedBy, bool wasFound, IDbContext dbContext)
        {
            this.assetMacAddressRepository.MarkLastSeenByScanType(macAddresses, scannedBy, wasFound, dbContext);
        }
    }

}
