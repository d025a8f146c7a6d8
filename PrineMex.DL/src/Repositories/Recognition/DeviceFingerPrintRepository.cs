/*
 * Stores device fingerprint rows keyed by MAC address, protocol and message type, and builds a
 * SystemRecognitionData summary for one asset from protocol-specific fingerprint tables. Entity
 * Framework queries run inside a ContextManager built from the repository's factory and the
 * caller's context. The recognition path uses ADO.NET instead: the context overload takes the
 * DbContext's connection and passes it to the connection overload, which picks one reader per
 * protocol. Each reader returns null unless at least one of its queries finds a row. Two cleanup
 * methods delete rows in the database without loading them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using PrineMex.Utilities.Strings;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Recognition
{
    /// <summary>
    /// The class implements ICanRemoveOldAndUnlinked through RemoveOldAndUnlinked; the rest of its
    /// data access comes from RepositoryBase members such as GetDbSet, Any, FirstOrDefault and
    /// ExecuteNonQuery.
    /// </summary>
    [CLSCompliant(false)]
    public class DeviceFingerPrintRepository :
        RepositoryBase<DeviceFingerPrint>,
        IDeviceFingerPrintRepository,
        ICanRemoveOldAndUnlinked
    {
        public DeviceFingerPrintRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<DeviceFingerPrint> GetByMacAddress(string mac, IDbContext context)
        {
            // ContextManager is disposed when the method returns, so ToList materializes the rows
            // before that happens. The set comes from cm.Context without AsNoTracking, so these
            // results are tracked, unlike those of GetByMacAddresses.
            using var cm = new ContextManager(this.DbContextFactory, context);
            return cm.Context.Set<DeviceFingerPrint>()
                .Where(x => x.MacAddress == mac).ToList();
        }

        public IList<DeviceFingerPrint> GetByMacAddresses(List<string> macs, IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            // macs.Contains is translated to an SQL IN list, and an empty list returns no rows.
            // Because of AsNoTracking, edits to the returned entities are not picked up by a later
            // SaveChanges on the same context.
            return base.GetDbSet(cm.Context)
                .Where(x => macs.Contains(x.MacAddress))
                .AsNoTracking()
                .ToList();
        }

        public bool DoesFingerPrintExists(string macAddress, int protocol, int messageType, IDbContext context)
        {
            // MAC address, protocol and message type must all match; GetUniqueFingerPrint fetches
            // a row with the same predicate instead of testing for one.
            return this.Any(
                x => x.MacAddress == macAddress && x.Protocol == protocol && x.MessageType == messageType, context);
        }

        public DeviceFingerPrint GetUniqueFingerPrint(string macAddress, int protocol, int messageType, IDbContext context)
        {
            // Returns what the base FirstOrDefault yields for the triple; nothing here checks that
            // only one row matches.
            return this.FirstOrDefault(
                x => x.MacAddress == macAddress && x.Protocol == protocol && x.MessageType == messageType, context);
        }

        public int RemoveOldHua(IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            // Keeps every row whose NetworkNodeId also appears on some row with FingerPrintFlagsID
            // 32, and deletes the rest. For example, if nodes 1 and 2 have rows and only node 1
            // has a flagged row, all node-2 rows go and all node-1 rows stay. NOT IN follows SQL
            // null rules. If no row has the flag, the subquery is empty and every row is deleted.
            // If the subquery contains a NULL NetworkNodeId, no row is deleted.
            string sql = "DELETE FROM [DeviceFingerPrint] WHERE "
                         + $"NetworkNodeId NOT IN (SELECT DISTINCT NetworkNodeId FROM [DeviceFingerPrint] WHERE FingerPrintFlagsID = {32}"
                         + ")";
            return this.ExecuteNonQuery(sql);
        }

        public void AddOrUpdateAndSave(IEnumerable<DeviceFingerPrint> entities, IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            // ReSharper disable PossibleMultipleEnumeration
            var dbContext = (DbContext)cm.Context;
            // entities is enumerated once, and each entity is staged with the toolkit's
            // AddOrUpdate on the same DbContext. A single SaveChanges then commits the whole
            // batch. The cast above throws when the context is not an EF Core DbContext.
            foreach (var entity in entities)
            {
                dbContext.AddOrUpdate(entity);
            }

            cm.SaveChanges();
            // ReSharper restore PossibleMultipleEnumeration
        }

        #region SystemRecognition
        public SystemRecognitionData GetSystemRecognitionData(int assetId, int protocol, IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            // Because of as and ?., a context that is not a DbContext gives a null connection, and
            // the connection overload then returns null instead of throwing.
            var connection = (cm.Context as DbContext)?.Database?.GetDbConnection();
            return this.GetSystemRecognitionData(assetId, protocol, connection);
        }

        /// <summary>
        /// Parse the finger print based on the proper schema of the finger print
        /// </summary>
        /// <param name="assetId"></param>
        /// <param name="protocol"></param>
        /// <param name="connection"></param>
        /// <returns>Null when not found</returns>
        public SystemRecognitionData GetSystemRecognitionData(int assetId, int protocol, IDbConnection connection)
        {
            if (connection == null)
            {
                return null;
            }

            // An assetId of -1 returns null without touching the database.
            if (assetId == -1)
            {
                return null;
            }

            // Any state other than Open, Closed for instance, leads to Open, so callers may pass a
            // connection that is not yet open.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            // Protocols outside these three cases return null. Each case delegates to the reader
            // whose name carries the protocol's decimal value.
            switch (protocol)
            {
                case 0x400000: // 4194304 - WIN
                    return GetSystemRecognitionData_4194304(assetId, connection);

                case 0x4000000: // 67108864 - LINUX
                    return GetSystemRecognitionData_67108864(assetId, connection);

                case 0x2000000: // 33554432 - MAC
                    return GetSystemRecognitionData_33554432(assetId, connection);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Runs five single-row lookups on FP_Protocol4194304_1_Asset for the asset, each selected
        /// by an Item value, and fills in whatever each finds. found turns true as soon as any
        /// lookup returns a row, so a partly filled result is returned rather than null.
        /// </summary>
        private static SystemRecognitionData GetSystemRecognitionData_4194304(int assetId, IDbConnection connection)
        {
            var recognitionData = new SystemRecognitionData();
            bool found = false;

            using (var command = connection.CreateCommand())
            {
                // 1. Get OsName and OsVersion
                command.CommandText = "SELECT dxCharacter1, dxCharacter2 FROM [FP_Protocol4194304_1_Asset] WHERE AssetId = @id AND Item = 'Item_1105'";

                // The parameter is added only once and stays on the command while CommandText
                // changes, so every later query reuses the same @id value.
                var parameter = command.CreateParameter();
                parameter.Value = assetId;
                parameter.ParameterName = "id";
                command.Parameters.Add(parameter);

                // Each reader is disposed before the next ExecuteReader on the same command, and
                // only the first row of each result is read.
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        recognitionData.OsName = GetNullableString(reader, 0);
                        recognitionData.OsVersion = GetNullableString(reader, 1);

                        found = true;
                    }
                }

                // 2. Get OsBuildNumber
                command.CommandText = "SELECT dxCharacter1 FROM [FP_Protocol4194304_1_Asset] WHERE AssetId = @id AND Item = 'Item_1615'";

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        recognitionData.OsBuildNumber = GetNullableString(reader, 0);

                        found = true;
                    }
                }

                // 3. Get Make
                command.CommandText = "SELECT sCharacter1 FROM [FP_Protocol4194304_1_Asset] WHERE AssetId = @id AND Item = 'Item_1601'";

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        recognitionData.Make = GetNullableString(reader, 0);

                        found = true;
                    }
                }

                // model and marketModel are kept in locals so the swap below can exchange them.
                // Each stays empty when its query finds no row and becomes null when the column is
                // NULL.
                string model = string.Empty;
                var marketModel = string.Empty;

                // 2.1. Get WinDomainRole and Model
                command.CommandText = "SELECT Value, S.sCharacter1 FROM [FP_Protocol4194304_1_Asset] INNER JOIN [FP_SmallData] as S on Value = s.Id WHERE AssetId = @id AND Item= 'Item_1003'";

                // The INNER JOIN to FP_SmallData drops the row when Value has no matching Id. In
                // that case WinDomainRole is left unset and model stays empty.
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        recognitionData.WinDomainRole = reader.GetInt32(0);
                        model = GetNullableString(reader, 1);
                        found = true;
                    }
                }

                // 3.1. Get MarketModel
                command.CommandText = "SELECT bCharacter16 FROM [FP_Protocol4194304_1_Asset] WHERE AssetId = @id AND Item = 'Item_1650'";

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        marketModel = GetNullableString(reader, 0);
                        found = true;
                    }
                }

                recognitionData.Model = model;
                recognitionData.MarketModel = marketModel;

                // laptops have MarketModel in Model field
                if (!string.IsNullOrWhiteSpace(recognitionData.Make) && recognitionData.Make.ToLower() == "lenovo")
                {
                    // For the make checked above (compared after ToLower, so case does not
                    // matter), Model and MarketModel trade places unless marketModel is null or
                    // matches DigitsOnlyRegex. With model "A1" and marketModel "B2", Model becomes
                    // "B2" and MarketModel becomes "A1". With marketModel "12345", nothing
                    // changes.
                    if (marketModel != null && !StringHelpers.DigitsOnlyRegex.IsMatch(marketModel))
                    {
                        recognitionData.Model = marketModel;
                        recognitionData.MarketModel = model;
                    }
                }
            }

            if (!found)
            {
                return null;
            }

            return recognitionData;
        }

        /// <summary>
        /// Reads everything in one query that joins the asset row to FP_SmallData for make and
        /// model and to FP_Temp for three text values. All the joins are INNER, so a missing lookup
        /// row for any of them gives no row and a null result.
        /// </summary>
        private static SystemRecognitionData GetSystemRecognitionData_67108864(int assetId, IDbConnection connection)
        {
            var recognitionData = new SystemRecognitionData();
            bool found = false;

            using var command = connection.CreateCommand();

            command.CommandText = "SELECT mfgdata.sCharacter1, modeldata.sCharacter1, prettyname.Characters, modelfiledata.Characters,  OsDetectedType, OsDetectedVersion, sTemp.sCharacter1 AS PlatformKernel FROM [FP_Protocol67108864_1_Asset] inner join [FP_SmallData] as mfgdata on manufacturerid = mfgdata.Id inner join [FP_SmallData] as modeldata on modelid = modeldata.Id inner join [FP_Temp] as sTemp on Sysinfo = sTemp.Id inner join [FP_Temp] as prettyname on DistroPrettyName = prettyname.Id inner join [FP_Temp] as modelfiledata on DistroId = modelfiledata.Id WHERE AssetId = @id";

            var parameter = command.CreateParameter();
            parameter.Value = assetId;
            parameter.ParameterName = "id";
            command.Parameters.Add(parameter);

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    // Columns map by position: 2 to OsName, 3 to OsVersion and 4 (OsDetectedType)
                    // to OsKernelRelease; columns 5 and 6 feed MarketModel below.
                    recognitionData.Make = GetNullableString(reader, 0);
                    recognitionData.Model = GetNullableString(reader, 1);
                    recognitionData.OsName = GetNullableString(reader, 2);
                    recognitionData.OsVersion = GetNullableString(reader, 3);
                    recognitionData.OsKernelRelease = GetNullableString(reader, 4);

                    // MarketModel starts as PlatformKernel, and OsDetectedVersion is appended
                    // after ", ". With "k" and "v" it becomes "k, v"; with only "v" it is "v".
                    // Blank values are skipped.
                    var tmpStr = GetNullableString(reader, 6);
                    if (!string.IsNullOrWhiteSpace(tmpStr))
                    {
                        recognitionData.MarketModel = tmpStr;
                    }

                    tmpStr = GetNullableString(reader, 5);
                    if (!string.IsNullOrWhiteSpace(tmpStr))
                    {
                        recognitionData.MarketModel = string.IsNullOrWhiteSpace(recognitionData.MarketModel) ? tmpStr : recognitionData.MarketModel + ", " + tmpStr;
                    }

                    found = true;
                }
            }

            if (!found)
            {
                return null;
            }

            return recognitionData;
        }

        /// <summary>
        /// Make and OsName are preset from CommonTexts, but the result is still null when neither
        /// query finds a row. Both queries use one command and parameter and read only the first
        /// row.
        /// </summary>
        private static SystemRecognitionData GetSystemRecognitionData_33554432(int assetId, IDbConnection connection)
        {
            SystemRecognitionData recognitionData = new SystemRecognitionData
            {
                Make = CommonTexts.Apple,
                OsName = CommonTexts.Apple
            };

            bool found = false;

            using (var command = connection.CreateCommand())
            {
                // 1. Get OsVersion
                command.CommandText = "SELECT MacVersion, TheKernelVersionIs FROM [FP_Protocol33554432_1_Asset] WHERE AssetId = @id";

                var parameter = command.CreateParameter();
                parameter.Value = assetId;
                parameter.ParameterName = "id";
                command.Parameters.Add(parameter);

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        recognitionData.OsVersion = GetNullableString(reader, 0);
                        recognitionData.OsKernelRelease = GetNullableString(reader, 1);

                        found = true;
                    }
                }

                // 2. Get Model
                command.CommandText = "SELECT MachineModel, MachineName FROM [FP_Protocol33554432_1_Asset] WHERE AssetId = @id";

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        recognitionData.Model = reader.IsDBNull(0) ? null : reader.GetString(0);
                        recognitionData.MarketModel = reader.IsDBNull(1) ? null : reader.GetString(1);

                        found = true;
                    }
                }
            }

            if (!found)
            {
                return null;
            }

            return recognitionData;
        }

        /// <summary>
        /// Maps DBNull to null and reads any other value with GetString, so the column must hold
        /// text.
        /// </summary>
        private static string GetNullableString(IDataRecord reader, int key)
        {
            return reader.IsDBNull(key) ? null : reader.GetString(key);
        }
        #endregion

        /// <summary>
        /// Removes fingerprints unchanged since the cutoff whose MAC address no asset holds any more.
        /// </summary>
        public int RemoveOldAndUnlinked(DateTime dateTimeToDelete, IDbContext context)
        {
            // ExecuteDelete runs as a single database delete that loads no entities and bypasses
            // the change tracker, and it returns the number of deleted rows. A row counts as
            // linked when any asset's Mac, or any of its AssetMacAddresses, equals its MacAddress.
            // Rows whose LastChanged equals the cutoff are kept.
            using var cm = new ContextManager(this.DbContextFactory, context);
            var assets = cm.Context.Set<Domain.Asset>();
            return GetDbSet(cm.Context)
                .Where(f => f.LastChanged < dateTimeToDelete
                            && !assets.Any(a => a.Mac == f.MacAddress || a.AssetMacAddresses.Any(m => m.Mac == f.MacAddress)))
                .ExecuteDelete();
        }
    }
}
