/*
 * Declares the data-access contract the service depends on. Reads come back as a DataTable for
 * rows, an int for counts and ids, an untyped object for single values and a bool for flags.
 * Writes return void or an int. Every method except GetCurrentDateCondition and GetAdUserByEmail
 * takes an IDB; GetAdUserByEmail takes an IDatabase instead. Most methods also take an
 * IDbConnection, and the interface has no member that opens or closes one, so the caller owns the
 * connection for the whole sequence of calls that share it.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Infrastructure
{
    /// <summary>
    /// SQL operations used by the service; most take an open connection so several calls can share
    /// it.
    /// </summary>
    public interface ISqlRepository
    {
        /// <summary>
        /// Typed as a string rather than a DateTime, and it needs neither an IDB nor a connection
        /// to produce it.
        /// </summary>
        string GetCurrentDateSql { get; }
        /// <summary>
        /// Returns a date condition shifted by the given number of days from the current date.
        /// </summary>
        string GetCurrentDateCondition(int numberOfDaysOffset);
        /// <summary>
        /// One of the members that take no connection, so it cannot run on a connection the caller
        /// already has open; the asset is found by its unique string and returned as an int id.
        /// </summary>
        int GetAssetIdForAssetUnique(IDB db, string assetUnique);
        DataTable GetTsysConfigData(IDB db, IDbConnection connection);
        InstallationMode GetInstallationMode(IDB db, IDbConnection connection);
        void UpdateInstallationMode(IDB db, IDbConnection connection, InstallationMode installationMode);
        int GetCloudConfigurationCount(IDB db, IDbConnection connection);
        DataTable GetTsysUpdateData(IDB db, IDbConnection connection);
        /// <summary>
        /// Returns object rather than a typed value, as GetFirstSeen, GetFirstTicketDate and
        /// GetSadduserColumn also do, so the caller must convert the result itself.
        /// </summary>
        object GetFirstTsysWarranty(IDB db, IDbConnection connection);
        DataTable GetTsysAsServers(IDB db, IDbConnection connection);
        /// <summary>
        /// Narrows GetTsysAsServers to a single named server; both return a DataTable, so the
        /// caller reads rows rather than a typed record.
        /// </summary>
        DataTable GetTsysAsServer(IDB db, IDbConnection connection, string server);
        DataTable GetMailServer(IDB db, IDbConnection connection);
        object GetFirstSeen(IDB db, IDbConnection connection);
        object GetFirstTicketDate(IDB db, IDbConnection connection);
        /// <summary>
        /// GetTicket, GetDataForTicket, GetHistoryForTicket and GetNoteIdForTicket take no
        /// connection, while GetHistIdForTicket does, so only that one can join a caller's open
        /// connection.
        /// </summary>
        DataTable GetTicket(IDB db, int ticketId);
        int GetHistIdForTicket(IDB db, IDbConnection connection, int ticketId);
        DataTable GetDataForTicket(IDB db, int ticketId);
        DataTable GetHistoryForTicket(IDB db, int ticketId);
        int GetNoteIdForTicket(IDB db, int ticketId);
        /// <summary>
        /// The caller supplies both the query text and its parameters.
        /// </summary>
        int GetAgentId(IDB db, string query, IDbDataParameter[] dbParamsLoad);
        /// <summary>
        /// Both package id lookups are scoped to one server and return their ids as DataTable rows,
        /// not as a list of ints.
        /// </summary>
        DataTable GetPackageScheduleIds(IDB db, IDbConnection connection, string server);
        DataTable GetPackageExecutionIds(IDB db, IDbConnection connection, string server);
        DataTable GetAdObjectRelations(IDB db, IDbConnection connection, int id);
        DataTable GetAdObject(IDB db, IDbConnection connection, int id);
        /// <summary>
        /// Looks the object up by sAMAccountName plus domain; UpdateAdObjectId takes the same kind
        /// of pair, together with an id.
        /// </summary>
        int GetAdObjectId(IDB db, IDbConnection connection, string sAMAccountName, string domain);
        int GetEmailAddressCount(IDB db, IDbConnection connection, string email);
        int GetNumberOfServers(IDB db, IDbConnection connection);
        void SetAsMailServer(IDB db, IDbConnection connection, string server);
        void InsertPackageExecutionForPackageSchedule(IDB db, IDbConnection connection, int packageScheduleId, string server);
        void UpdatePackageExecution(IDB db, IDbConnection connection, int executionId, string server);
        void DeleteOldPackageExecutions(IDB db, IDbConnection connection);
        void InsertInitialNetworkInterface(IDB db, IDbConnection connection, SystemInitialNetworkInterface sini, bool enabledForAssetRadar);
        /// <summary>
        /// Takes only identity and IP-range fields. The thread counts, mail-server flag,
        /// AssetRadarMode and recognition flag can be set only through InsertAsServer.
        /// </summary>
        void UpdateAsServer(IDB db, IDbConnection connection, string server, bool isDomain, string currentUser, string currentDomain, string currentDnsDomain, string startIp, string endIp, string serviceVersion);
        /// <summary>
        /// Several adjacent parameters share a type, for example currentUser, currentDomain,
        /// currentDnsDomain, startIp and endIp are all strings, and the three thread counts are all
        /// ints. Swapped positional arguments therefore still compile, so named arguments are the
        /// way to keep them straight.
        /// </summary>
        void InsertAsServer(IDB db, IDbConnection connection, string server, string serviceVersion, int concurrentThreads, int ipScanThreads, int maxDeploymentThreads, bool isMailServer, bool isDomain, string currentUser, string currentDomain, string currentDnsDomain, string startIp, string endIp, AssetRadarMode assetRadarMode, bool enableAssetRecognition);
        void InsertDefaultIpLocation(IDB db, IDbConnection connection, string startIp, string endIp, string location);
        void InsertDefaultMailConfig(IDB db, IDbConnection connection, string server);
        void RenameServer(IDB db, IDbConnection connection, string oldName, string newName);
        void InsertTsysUpdate(IDB db, IDbConnection connection);
        /// <summary>
        /// The column name is passed as a string rather than a parameter value.
        /// </summary>
        void UpdateTsysUpdate(IDB db, IDbConnection connection, string column, object value);
        void UpdateDeploymentTsysUpdate(IDB db, IDbConnection connection);
        void UpdateTsysConfig(IDB db, IDbConnection connection, string server, int schemaVersion);
        /// <summary>
        /// Same inputs as UpdateTsysConfig plus a license key.
        /// </summary>
        void UpdateServiceOnlyTsysConfig(IDB db, IDbConnection connection, string server, int schemaVersion, string licenseKey);
        void UpdateActionPath(IDB db, IDbConnection connection, string server);
        void UpdateDefaultPackageShare(IDB db, IDbConnection connection, string server);
        void UpdateTsysConfigUpdateDate(IDB db, IDbConnection connection);
        void UpdateAsServersUpdateDate(IDB db, IDbConnection connection);
        void ClearQueueForServer(IDB db, IDbConnection connection, string server);
        object GetSadduserColumn(IDB db, IDbConnection connection);
        /// <summary>
        /// The only member typed on IDatabase instead of IDB, and it takes no connection.
        /// </summary>
        DataTable GetAdUserByEmail(IDatabase db, string email);
        void AddMissingTSysASServersDisabledADColumns(IDB db, IDbConnection connection);
        void InsertMissingDefaultGroups(IDB db, IDbConnection connection);
        void InsertMissingTblAssetCustom(IDB db, IDbConnection connection);
        void DeleteEmptyOUUsers(IDB db, IDbConnection connection);
        void RemoveOldCurrentScans(IDB db, IDbConnection connection, string server);
        /// <summary>
        /// WriteServiceStatus and IsServerDown take no connection; totalProcessed is a long, so a
        /// count beyond the int range still fits.
        /// </summary>
        void WriteServiceStatus(IDB db, string server, long totalProcessed);
        bool IsServerDown(IDB db, string server);
        void UpdateAdObjectLastScanned(IDB db, IDbConnection connection, int id);
        void UpdateAdUserLastSeen(IDB db, IDbConnection connection, int adUserId);
        void UpdateAdObjectId(IDB db, IDbConnection connection, int id, string userName, string domain);
        void DeleteAdObjectRelation(IDB db, IDbConnection connection, int parentId, int childId);
        /// <summary>
        /// Insert returns an int, while the matching DeleteAdObjectRelation returns nothing.
        /// </summary>
        int InsertAdObjectRelation(IDB db, IDbConnection connection, int parentId, int childId);
        /// <summary>
        /// The subtype table name is passed in as text and chooses which table receives the
        /// manager.
        /// </summary>
        int SetAdObjectManager(IDB db, IDbConnection connection, string subtypeTableName, int adObjectId, int managerAdObjectId);
        void SetAdObjectForAdComputer(IDB db, IDbConnection connection, int objectId, int assetId);
        /// <summary>
        /// Returns the ids of the removed rows.
        /// </summary>
        List<int> RemoveStaleAdComputerRowsForAsset(IDB db, IDbConnection connection, int currentAdObjectId, int assetId);
        void SetEmailForUser(IDB db, IDbConnection connection, string email, int userId);
        void TruncateDeviceRecognition(IDB db, IDbConnection connection);
        void TruncateRecognitionQueue(IDB db, IDbConnection connection);
        void AddDefaultLdapConfiguration(IDB db, IDbConnection connection, string server);
        void UpdateLdapConfigurationUpdateDate(IDB db, IDbConnection connection);
        bool IsAdminLoginEnabled(IDB db, IDbConnection connection);
    }
}
