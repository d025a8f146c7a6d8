using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using log4net;
using System;
using System.Data;
using System.Data.Common;
using RenleRix.Lib.Unopinionated;

namespace PrineMex.DL.Infrastructure
{
    public static class DbLogging
    {
        /// <summary>
        /// Logging foutmeldingen in de tabel ScanningErrors
        /// </summary>
        public static void LogToDB(Ralvorix.Scanning.ScanningErrorType errorType, string message, string scanServer)
        {
            using (IDbCommand dbCom = DB.Instance.NewDbCommand())
            {
                // The connection is created per call against the separate logging database, not
                // the inventory database.
                using (IDbConnection conn = DB.Instance.NewDbConnection(20, AppSettings.LOGDB_CONNECTION_STRING, AppSettings.LOGDB_TYPE))
                {
                    DB.Instance.OpenConn(conn);
                    try
                    {
                        dbCom.CommandText = AppSettings.EVENT_LOGGING_SQL;
                        dbCom.CommandType = CommandType.Text;
                        dbCom.Connection = conn;

                        DB.Instance.AddParameterWithValue((DbCommand)dbCom, "Type", errorType);
                        DB.Instance.AddParameterWithValue((DbCommand)dbCom, "Message", message);
                        DB.Instance.AddParameterWithValue((DbCommand)dbCom, "ScanServer", scanServer);

                        dbCom.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // A failed insert is only logged at debug level and never rethrown, so a
                        // logging failure never stops the scan.
                        Logging.Logger.DBG(ex, "Error writing to DB");
                    }
                    // Errors from the insert are caught above, so the connection is closed
                    // explicitly even after a failed write.
                    DB.Instance.CloseConn(conn);
                }
            }
        }

        /// <summary>
        /// Logging any errors of a scanned asset to the LogDB
        /// Eg, no logon has been found with the supplied credentials, a Linux-system with a none root account, file not found error, hard drive number incomplete, etc.
        /// </summary>
        /// <param name="errorText">Errortext, exact message in the "Reason" Column of the bin-files</param>
        /// <param name="assetId">The ASSetId of the asset</param>
        /// <param name="logSqlCon">Connection to the logDB</param>
        public static void LogAssetError(AssetErrorType errorType, int assetId, string errorText, IDbConnection logSqlCon, string CFGname = null, bool deleteErrorsFirst = false)
        {
            // The caller owns logSqlCon and must open it beforehand; this method never opens or
            // closes it.
            try
            {
                //remove the errors that shouldn't be there anymore
                if (deleteErrorsFirst)
                {
                    // AssetId and the enum's integer are put straight into the filter text; both
                    // are numbers, so no quoting applies. Only rows of this asset and this one
                    // error type are removed.
                    DB.Instance.ExecuteDelete("Errors", "assetid", $"AssetId = {assetId} AND Type = {(int)errorType}", logSqlCon);
                }

                // The insert runs even when the delete above threw; a failed delete jumps to the
                // catch, so no new row is written in that case.
                DB.Instance.ExecuteNonQuery(logSqlCon, AppSettings.LOGERROR_INSERT_SQL,
                    DB.Instance.NewDBParameter("AssetId", assetId),
                    DB.Instance.NewDBParameter("Reason", errorText),
                    DB.Instance.NewDBParameter("Type", (int)errorType),
                    DB.Instance.NewDBParameter("ConfigurationName", CFGname));
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"Error writing error found to the LogDB ({errorText}). AssetType: {errorType}, AssetId: {assetId}", ex);
            }
        }
    }
}
