/*
 * Re-encrypts stored credential columns from an older pepper version to TargetPepperVersion.
 * RotatePepper reads the oldest version in Machines.CemVersion and checks that the database's
 * recorded component version code matches the running service. It then takes a SQL distributed
 * lock and checks the version again before changing anything. Inside the lock it builds the old
 * and new CredentialEncryptionManager instances kept in fields, walks a fixed list of tables row
 * by row through RotateTable, RotateTableInternal and Rotate, and finally records the target
 * version in pepperVersionNo. A failure in one table or row is logged and the walk continues.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.DistributedLocking;

namespace PrineMex.BL;

public class PepperRotator : IPepperRotator
{
    /// <summary>
    /// Rotation only happens when the oldest stored version is below this, so with the value 1 only
    /// a minimum of 0 or lower leads to a rotation.
    /// </summary>
    private const int TargetPepperVersion = 1;

    /// <summary>
    /// oldCem, newCem and oldBatchVersion are assigned inside the lock before the first RotateTable
    /// call. Rotate dereferences newCem, so the table walk must not run before they are set. They
    /// stay on the instance after the call returns.
    /// </summary>
    private CredentialEncryptionManager? oldCem;
    private CredentialEncryptionManager? newCem;
    private int oldBatchVersion;

    public PepperRotator()
    {
    }

    public void RotatePepper(IDbConnection conn, IDatabase db, string serviceVersion)
    {
        PepperRotateInternal(conn, db, serviceVersion);
    }

    private void PepperRotateInternal(IDbConnection conn, IDatabase db, string serviceVersion)
    {
        int oldestBatchVersion = OldestBatchVersion(conn, db);
        // This pre-check runs without the lock, so a start where nothing is older than the target
        // returns before the version-code queries or any lock attempt.
        if (!NeedsRotation(oldestBatchVersion, TargetPepperVersion))
        {
            return;
        }

        if (!HasSingleVersionGap(conn, db, serviceVersion))
        {
            Logger.Info("Pepper rotator: skipping rotation because the service version does not indicate an upgrade or downgrade by a single version");
            return;
        }

        // Every process using the name PepperRotatorLock against the same connection string
        // contends for one lock, so only one of them rotates at a time.
        SqlDistributedLock sqlDistributedLock = new SqlDistributedLock(db.ConnectionString, "PepperRotatorLock", DistributedLockMode.FailIfOthersWaiting);
        try
        {
            if (!sqlDistributedLock.Acquire(60000))
            {
                Logger.Error("Pepper rotator could not acquire the distributed session lock. Aborting rotation and continuing the service.");
                return;
            }

            // The version is read again under the lock because another instance may have finished
            // rotating while this one waited. In that case the minimum is no longer below the
            // target and no work is repeated.
            oldestBatchVersion = OldestBatchVersion(conn, db);
            if (!NeedsRotation(oldestBatchVersion, TargetPepperVersion))
            {
                return;
            }

            Logger.Info($"Pepper version {oldestBatchVersion} found in database. Rotating to version {TargetPepperVersion}");

            // The minimum becomes the fallback version for rows whose own version is null and for
            // tables that have no version column.
            oldBatchVersion = oldestBatchVersion;
            oldCem = new CredentialEncryptionManager(useFixedPepper: true, oldestBatchVersion);
            newCem = new CredentialEncryptionManager(useFixedPepper: true, TargetPepperVersion);

            // Each RotateTable call catches its own exceptions, so a failing table is logged and
            // the later tables and the final version update still run.
            RotateTable(conn, db, "auditierules",
                new[] { "username", "password", "keyfilepath", "proxyusername", "proxypassword", "privatekey" },
                "auditieruleid", "pepperversion");

            RotateTable(conn, db, "authProfiles",
                new[] { "syncJwtJson", "credentialsJson" },
                "authProfileId", "pepperVersion");

            RotateTable(conn, db, "Machines",
                new[] { "cimuser", "cimpassword" },
                "assetid", "cimcemVersion");

            RotateTable(conn, db, "userCredentialsEntras",
                new[] { "ClientId" },
                "userCredentialsEntraId", "pepperversion");

            RotateTable(conn, db, "ModulesSettingsEntraSync",
                new[] { "Value" },
                "ModulesSettingsEntraSyncId", "pepperVersion");

            RotateTable(conn, db, "usercredentials",
                new[] { "secret" },
                "usercredentialsid", "pepperversion");

            // These tables have no version column, so their rows are taken to be at the oldest batch version.
            RotateTable(conn, db, "machinestatuses",
                new[] { "statusinfo" },
                "pairid", null);

            RotateTable(conn, db, "globalVars",
                new[] { "InstanceValue" },
                "globalVarsID", null);

            Logger.Info($"Pepper rotator: Updating pepper version to {TargetPepperVersion}");
            // This runs after all tables whether or not they succeeded, and it sets the version
            // only on the row with placeHolderNo = 1.
            db.ExecuteNonQuery(conn, "UPDATE pepperVersionNo SET pepperVersion = @targetPepperVersion WHERE placeHolderNo = 1", [db.NewDBParameter("@targetPepperVersion", TargetPepperVersion)]);
        }
        finally
        {
            ((IDisposable)sqlDistributedLock).Dispose();
        }
    }

    private static bool NeedsRotation(int oldestBatchVersion, int currentPepperVersion)
    {
        // Both conditions are needed. The stored version must be older than the target, and
        // CredentialEncryptionManager must report a key for it, because oldCem is built from that
        // version to read the existing values.
        return oldestBatchVersion < currentPepperVersion && CredentialEncryptionManager.HasKeyForVersion(oldestBatchVersion);
    }

    private static int OldestBatchVersion(IDbConnection conn, IDatabase db)
    {
        // NOLOCK reads without waiting on other transactions' locks, so the minimum can include
        // uncommitted values. MIN over CemVersion gives the oldest version across all machine
        // rows.
        return db.ExecuteScalar(conn, "SELECT MIN(CemVersion) FROM Machines WITH (NOLOCK)").FixDbNull<int>();
    }

    private void RotateTable(IDbConnection conn, IDatabase db, string table, string[] columns, string idColumn, string? versionColumn)
    {
        try
        {
            RotateTableInternal(conn, db, table, columns, idColumn, versionColumn);
        }
        catch (Exception ex)
        {
            Logger.Error("Error processing table " + table, ex);
        }
    }

    private void RotateTableInternal(IDbConnection conn, IDatabase db, string table, string[] columns, string idColumn, string? versionColumn)
    {
        // The select list is the credential columns, then the id column, then the version column
        // if one is given. For Machines this gives SELECT
        // cimuser,cimpassword,assetid,cimcemVersion FROM Machines.
        string text = string.Join(",", columns) + "," + idColumn + ((!string.IsNullOrEmpty(versionColumn)) ? ("," + versionColumn) : string.Empty);
        string query = "SELECT " + text + " FROM " + table;
        foreach (DataRow row in db.ExecuteDataset(conn, query).Rows)
        {
            try
            {
                // A row with a null id is skipped and nothing is written for it.
                int? num = row[idColumn].FixDbNull<int?>();
                if (!num.HasValue)
                {
                    continue;
                }

                // The value returned by Rotate is written into the version column, and the row values
                // are replaced in place with the new ciphertext before the parameters are built.
                int? num2 = Rotate(columns, row, (string.IsNullOrEmpty(versionColumn) ? null : row[versionColumn].FixDbNull<int?>()) ?? oldBatchVersion);
                List<IDbDataParameter> list = new List<IDbDataParameter>();
                string[] array = columns;
                foreach (string parameter in array)
                {
                    // Parameters are named after their columns, so each column name must also be
                    // usable as a parameter name. The values are the rotated ones that Rotate
                    // wrote back into the row.
                    list.Add(db.NewDBParameter("@" + parameter, row[parameter]));
                }

                list.Add(db.NewDBParameter("@" + idColumn, num));
                if (!string.IsNullOrEmpty(versionColumn))
                {
                    list.Add(db.NewDBParameter("@" + versionColumn, num2));
                }

                array = columns;
                // The WHERE matches on the row id read earlier, so if no row still has that
                // id, zero rows change and the row is reported as not updated. A table without a
                // version column gets no WHERE: each row's values are written to every row.
                string updateQuery = $"UPDATE {table} SET {string.Join(",", array.Select((string c) => c + " = @" + c))}, " + ((!string.IsNullOrEmpty(versionColumn)) ? $"{versionColumn} = @{versionColumn} WHERE {idColumn} = @{idColumn}" : $"{idColumn} = @{idColumn}");
                // A zero row count is only logged, and the loop goes on to the next row.
                if (db.ExecuteNonQuery(conn, updateQuery, list.ToArray()) == 0)
                {
                    Logger.Error($"Could not update row {table}, {versionColumn}={(string.IsNullOrEmpty(versionColumn) ? null : row[versionColumn])}");
                }
            }
            catch (Exception ex2)
            {
                // A failure in one row is logged with that row's version value, and the next row
                // is still processed.
                Logger.Error($"Error processing table {table}, {versionColumn}={(string.IsNullOrEmpty(versionColumn) ? null : row[versionColumn])}", ex2);
            }
        }
    }

    /// <summary>
    /// Returns the version from the last non-empty column that was rotated, or batchVersion
    /// unchanged if every column is null or empty. Each column is passed the same batchVersion, not
    /// the value an earlier column returned. Example: with username empty and password set, only
    /// password is rotated, and its returned version is the result.
    /// </summary>
    private int? Rotate(string[] columns, DataRow row, int? batchVersion)
    {
        int? result = batchVersion;
        string[] array = columns;
        foreach (string columnName in array)
        {
            string text = row[columnName].FixDbNull<string>();
            if (!string.IsNullOrEmpty(text))
            {
                (row[columnName], result) = newCem.Rotate(text, batchVersion, oldCem);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns true only when exactly one distinct code version is found and it equals
    /// serviceVersion. Example: Machines gives (c7, 5.1) and machinestatuses gives (c7, 5.1) and
    /// (c6, 4.0). Since 4.0 is not a Machines app version, that row is dropped, which leaves {c7},
    /// and the check passes if serviceVersion is c7.
    /// </summary>
    private static bool HasSingleVersionGap(IDbConnection conn, IDatabase db, string serviceVersion)
    {
        try
        {
            // Both queries look only at rows whose RalvoRixID is -30.
            var items = db.ExecuteDataset(conn, "SELECT DISTINCT CODEVersion, Version FROM Machines WITH (NOLOCK) WHERE RalvoRixID=@RalvoRixID", [db.NewDBParameter("@RalvoRixID", -30)]);
            var items2 = db.ExecuteDataset(conn, "SELECT DISTINCT CODEVersion, Version FROM machinestatuses WITH (NOLOCK) WHERE RalvoRixID=@RalvoRixID", [db.NewDBParameter("@RalvoRixID", -30)]);
            // If no Machines row has RalvoRixID -30, no server version is recorded and rotation is
            // skipped.
            if (items.Rows.Count == 0)
            {
                Logger.Info($"Pepper rotator: skipping rotation because LS Server version is missing, meaning database has never been used before, rotating now to version {30}");
                return false;
            }

            // ToString on a DBNull value gives an empty string, so rows missing either value are
            // dropped here.
            var dbVersions = (from row in (items.Rows).Cast<DataRow>()
                              select new KeyPair(row["CODEVersion"].ToString(), row["Version"].ToString())
            into v
                              where !string.IsNullOrEmpty(v.CodeVersion) && !string.IsNullOrEmpty(v.AppVersion)
                              select v).ToList();
            var knownGoodVersions = dbVersions.Select((KeyPair v) => v.AppVersion).ToHashSet(StringComparer.OrdinalIgnoreCase);

            // A machinestatuses row counts only if its app version also appears in Machines,
            // matched case-insensitively. Its code version is not checked for emptiness, so an
            // empty code can become one of the distinct codes.
            var dbServiceVersions = (from row in (items2.Rows).Cast<DataRow>()
            select new KeyPair(row["CODEVersion"].ToString(), row["Version"].ToString())
                into v
                where !string.IsNullOrEmpty(v.AppVersion) && knownGoodVersions.Contains(v.AppVersion)
                select v).ToList();
            // Distinct here and the later comparison with serviceVersion both use the default
            // case-sensitive string comparison.
            var uniqueVersionCodes = dbVersions.Concat(dbServiceVersions).Select((KeyPair v) => v.CodeVersion).Distinct()
                .ToList();
            
            if (uniqueVersionCodes.Count == 0)
            {
                Logger.Info("Pepper rotator: skipping rotation because no version code could be found for the server components");
                return false;
            }

            if (uniqueVersionCodes.Count > 1)
            {
                Logger.Info("Pepper rotator: skipping rotation because multiple version codes were found for the server components: " + string.Join(", ", uniqueVersionCodes) + ". This likely indicates a partially completed upgrade or downgrade, rotating when all components have been updated.");
                return false;
            }

            if (uniqueVersionCodes.First() != serviceVersion)
            {
                Logger.Info($"Pepper rotator: skipping rotation because service version ({serviceVersion}) does not match database version {uniqueVersionCodes.First()}. This likely indicates a partially completed upgrade or downgrade, rotating when all components have been updated.");
                return false;
            }

            Logger.Info("Pepper rotator: OK to rotate because version code of service and database match: " + uniqueVersionCodes[0]);
            return true;
        }
        catch (Exception ex)
        {
            // Any query or data error is treated as a reason not to rotate.
            Logger.Error("Error checking version gap, skipping rotation", ex);
            return false;
        }
    }

    /// <summary>
    /// Holds the code version and app version read from one row.
    /// </summary>
    private record struct KeyPair(string CodeVersion, string AppVersion);
}
