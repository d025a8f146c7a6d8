/*
 * Stores the vital product data gathered in a scan by reconciling it with the rows already saved
 * for that asset. Rows are matched on the tuple of Name, Version and FruNumber. Rows missing from
 * the scan are removed, matches are updated, and new entries are added. All of these changes are
 * committed by a single SaveChanges at the end. Any exception is logged and the save is dropped.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Aix;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.Aix;
using PrineMex.IDL.Aix;
using PrineMex.IDL.Base;
using PrineMex.Logging;
using PrineMex.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.Aix
{
    public class AixManager : IAixManager
    {
        private readonly IAixVitalProductDataRepository _aixVitalProductDataRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;

        public AixManager(IAixVitalProductDataRepository aixVitalProductDataRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        {
            _aixVitalProductDataRepository = aixVitalProductDataRepository ?? throw new ArgumentNullException(nameof(aixVitalProductDataRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }
        
        /// <summary>
        /// Save AIX data to DB, based on a scanned IScanningAsset
        /// </summary>
        public void SaveAixData(IScanningAsset scanningAsset, IDbContext context)
        {
            // Any error, such as a non-numeric AssetID or duplicate keys, ends up here before
            // SaveChanges runs, so none of the queued changes are committed.
            try
            {
                SaveAixData_Internal(scanningAsset, context);
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.AixdbContext, LogLevel.Error, scanningAsset, e);
            }
        }
        
        private void SaveAixData_Internal(IScanningAsset scanningAsset, IDbContext context)
        {
            // An empty or missing scan result leaves the stored rows untouched rather than
            // deleting them all.
            if (scanningAsset.AixVitalProductDatas == null || scanningAsset.AixVitalProductDatas.Count == 0)
                return;
            // One timestamp is shared by every updated and added row in this save.
            DateTime ts = _dateTimeService.GetDatabaseDateTime();

            // int.Parse throws a FormatException on a non-numeric AssetID, which aborts the whole
            // save.
            int assetId = int.Parse(scanningAsset.AssetID);
            //Get the current database entries
            var databaseAixVitalProductDatas = _aixVitalProductDataRepository.GetDbSet(context).Where(item => item.AssetId == assetId).ToList();
            //Dictionary with the Name, Version and FruNumber as key
            var databaseAixVitalProductDataDictionary = databaseAixVitalProductDatas.ToDictionary(item => (item.Name, item.Version, item.FruNumber), item => item);
            //Dictionary with the Name, Version and FruNumber as key
            var scanningAixVitalProductDataDictionary = scanningAsset.AixVitalProductDatas.ToDictionary(item => (item.Name, item.Version, item.FruNumber), item => item);

            //Delete entries that are no longer scanned
            foreach (var databaseKey in databaseAixVitalProductDataDictionary.Keys)
            {
                // ToDictionary throws an ArgumentException if two entries share a key, so both the
                // stored rows and the scanned entries must be unique by this tuple.
                if (!scanningAixVitalProductDataDictionary.ContainsKey(databaseKey))
                {
                    _aixVitalProductDataRepository.RemoveNoSave(databaseAixVitalProductDataDictionary[databaseKey], context);
                }
            }
            
            //Update where needed
            foreach (var key in scanningAixVitalProductDataDictionary.Keys.Intersect(databaseAixVitalProductDataDictionary.Keys))
            {
                // The scanned entry supplies the new values for the matching stored row.
                var dbHardening = scanningAixVitalProductDataDictionary[key];
                var toUpdate = databaseAixVitalProductDataDictionary[key];
                toUpdate.RecordName = dbHardening.RecordName;
                toUpdate.FlagField = dbHardening.FlagField;
                toUpdate.FruNumber = dbHardening.FruNumber;
                toUpdate.PartNumber = dbHardening.PartNumber;
                toUpdate.Version = dbHardening.Version;
                toUpdate.SizeInMb = dbHardening.SizeInMb;
                toUpdate.CustomerCardIdNumber = dbHardening.CustomerCardIdNumber;
                toUpdate.LastChanged = ts;
                _aixVitalProductDataRepository.Update(toUpdate, context);
            }
            
            //Add if new
            foreach (var toAdd in scanningAixVitalProductDataDictionary.Keys.Except(databaseAixVitalProductDataDictionary.Keys))
            {
                var aixVitalProductDataToAdd = scanningAixVitalProductDataDictionary[toAdd];
                // The scanned object itself is attached as the new row, linked to the asset by its
                // parsed ID.
                aixVitalProductDataToAdd.AssetId = int.Parse(scanningAsset.AssetID);
                aixVitalProductDataToAdd.LastChanged = ts;
                _aixVitalProductDataRepository.AddNoSave(aixVitalProductDataToAdd, context);
            }
            // Removals, updates and additions are all committed together in this one call.
            context.SaveChanges();
        }
    }
}
