/*
 * Declares logon recording against a raw IDbConnection with an IDB: reading an asset's last logon,
 * inserting a logon user in three input forms, and updating the computer-user table.
 */
using System;
using System.Data;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Data;

namespace PrineMex.IBL
{
    public interface ILogonManager
    {
        void GetLastLogon(IScanningAsset myScanningAsset, IDbConnection sqlCon, IDB db);

        void InsertLogonUser(IScanningAsset myScanningAsset, string domainUserName, IDbConnection sqlCon, IDB db);

        void InsertLogonUserWithDomainAndUsername(IScanningAsset myScanningAsset, string domain, string username, IDbConnection sqlCon, IDB db);

        /// <summary>
        /// Takes the asset id and IP directly instead of an IScanningAsset, plus an explicit logon
        /// time.
        /// </summary>
        void InsertLogonUserWithLogonTime(int assetId, string ipAddress, string domain, string username, DateTime logonTime, IDbConnection sqlCon, IDB db);

        void UpdateTblComputerUser(IScanningAsset myScanningAsset, string domainUsername, IDbConnection sqlCon, IDB db);
    }
}
