/*
 * Loads rows from the database for a cache keyed by int and turns each row into a
 * TsysWarrantyApiKeyCachedRow. LoadData fetches the whole result set as a DataTable on the
 * connection it is handed. CreateData maps one DataRow to one cached object, including a nested
 * ScanSchedule built from the same row's day and time columns.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities;
using System;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// The int type argument is the key type, and each cached row carries it as Id, read from the
    /// TsysWarrantyApiKeyId column.
    /// </summary>
    public class TsysWarrantyApiKeyCache : SimpleDataCache<int, TsysWarrantyApiKeyCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            // Runs the bracketed named command on the caller's connection; every column CreateData
            // reads by name must be in this result, or the DataRow indexer throws.
            return DB.Instance.ExecuteDataset(conn, "[Ralvorix_LoadTsysWarrantyApiKeys]");
        }

        protected override TsysWarrantyApiKeyCachedRow CreateData(DataRow data)
        {
            // Every column goes through Utils.FixDbNull with its target type. ScheduleId is read
            // twice, as int? for the row and as int for the schedule's Id, and a ScanSchedule is
            // created for every row whatever ScheduleId holds.
            return new TsysWarrantyApiKeyCachedRow(
                Utils.FixDbNull<int>(data["TsysWarrantyApiKeyId"]),
                Utils.FixDbNull<string>(data["Type"]),
                Utils.FixDbNull<string>(data["Key"]),
                Utils.FixDbNull<string>(data["Secret"]),
                Utils.FixDbNull<int?>(data["KeyHash"]), 
                Utils.FixDbNull<int?>(data["SecretHash"]), 
                Utils.FixDbNull<bool?>(data["Triggered"]), 
                Utils.FixDbNull<string>(data["Status"]), 
                Utils.FixDbNull<DateTime?>(data["LastScan"]), 
                Utils.FixDbNull<DateTime?>(data["LastChanged"]), 
                Utils.FixDbNull<int?>(data["Requests"]),
                Utils.FixDbNull<int?>(data["ScanInterval"]),
                Utils.FixDbNull<int?>(data["ScheduleId"]),
                new ScanSchedule
                {
                    Id = Utils.FixDbNull<int>(data["ScheduleId"]),
                    Day1 = Utils.FixDbNull<bool>(data["Day1"]),
                    Day2 = Utils.FixDbNull<bool>(data["Day2"]),
                    Day3 = Utils.FixDbNull<bool>(data["Day3"]),
                    Day4 = Utils.FixDbNull<bool>(data["Day4"]),
                    Day5 = Utils.FixDbNull<bool>(data["Day5"]),
                    Day6 = Utils.FixDbNull<bool>(data["Day6"]),
                    Day7 = Utils.FixDbNull<bool>(data["Day7"]),
                    Day1Time = Utils.FixDbNull<DateTime>(data["Day1Time"]),
                    Day2Time = Utils.FixDbNull<DateTime>(data["Day2Time"]),
                    Day3Time = Utils.FixDbNull<DateTime>(data["Day3Time"]),
                    Day4Time = Utils.FixDbNull<DateTime>(data["Day4Time"]),
                    Day5Time = Utils.FixDbNull<DateTime>(data["Day5Time"]),
                    Day6Time = Utils.FixDbNull<DateTime>(data["Day6Time"]),
                    Day7Time = Utils.FixDbNull<DateTime>(data["Day7Time"]),
                    Recurring = Utils.FixDbNull<bool>(data["Recurring"]),
                    Minutes = Utils.FixDbNull<bool>(data["Minutes"]),
                    Waittime = Utils.FixDbNull<int>(data["Waittime"]),
                },
                Utils.FixDbNull<bool>(data["Fallback"]));
        }
    }
}
