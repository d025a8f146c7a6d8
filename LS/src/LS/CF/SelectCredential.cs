using System.Collections.Generic;
using System.Data;
using LS.Enums;
using LS.Models.AzureAd;
using LS.Models.Intune;
using LS.Models.Office365;

namespace LS.CF
{
    /// <summary>
    /// What the credential picker (Scanning/Credentials/SelectCredential.aspx) lists: the credentials that can be mapped
    /// and the scanning targets of the kinds LS has no controller for. The credentials are those Credratopopup's
    /// SelectLoad offers: the non-global ones (global credentials apply everywhere and are never mapped), Windows ones
    /// only for the Windows kinds, without those already mapped to the target of <c>id</c>; the current one first.
    /// </summary>
    public static class SelectCredential
    {
        /// <summary>The picker's <c>type</c> values that take Windows credentials only.</summary>
        private static readonly HashSet<string> WindowsTypes = new HashSet<string> { "Windows", "windows", "uniquewin", "dom", "noNamepass" };

        /// <summary>The credentials already mapped to a target, by the kind of mapping (the target's id is @id).</summary>
        private static readonly Dictionary<CredentialMappingType, string> MappedCredentials = new Dictionary<CredentialMappingType, string>
        {
            { CredentialMappingType.IPRange, "SELECT CredID FROM tsysIPRangeCredentials WHERE CONVERT(nvarchar(20), IPrangeID) = @id" },
            { CredentialMappingType.IPAddress, "SELECT CredID FROM tsysUniqueIPCredentials WHERE IPAddress = @id" },
            { CredentialMappingType.WorkgroupOrDomain, "SELECT CredID FROM tsysDomainCredentials WHERE LOWER(DomainName) = LOWER(@id)" },
            { CredentialMappingType.Aws, "SELECT CredId FROM tsysAWSScanningRegionCredential WHERE CONVERT(nvarchar(20), ScanningRegionId) = @id" },
            { CredentialMappingType.Office365, "SELECT CredId FROM tsysO365ScanningTargetCredential WHERE CONVERT(nvarchar(20), ScanningTargetId) = @id" },
            { CredentialMappingType.Azure, "SELECT CredId FROM tsysAzureScanningTargetCredential WHERE CONVERT(nvarchar(20), ScanningTargetId) = @id" },
            { CredentialMappingType.Intune, "SELECT CredId FROM tsysIntuneScanningTargetCredential WHERE CONVERT(nvarchar(20), ScanningTargetId) = @id" },
            { CredentialMappingType.Office365V2, "SELECT CredId FROM tsysO365V2ScanningTargetCredential WHERE CONVERT(nvarchar(20), ScanningTargetId) = @id" },
            { CredentialMappingType.IntuneV2, "SELECT CredId FROM tsysIntuneV2ScanningTargetCredential WHERE CONVERT(nvarchar(20), ScanningTargetId) = @id" }
        };

        public static DataTable GetCredentials(string type, bool isNew, CredentialMappingType mappingType, string targetId, string currentCred)
        {
            string sql = "SELECT CredID, Credname, Credtype, Username FROM tsysCredentials WHERE (GlobalKey = 0 OR GlobalKey IS NULL)";
            if (WindowsTypes.Contains(type ?? ""))
                sql += " AND Credtype = @windows";
            if (!isNew && !string.IsNullOrEmpty(targetId) && MappedCredentials.TryGetValue(mappingType, out string mapped))
                sql += " AND CredID NOT IN (" + mapped + ")";
            DataTable credentials = DB.ExecuteDataset(sql + " ORDER BY Credname ASC",
                DB.NewDBParameter("@windows", (int)CredentialType.Windows), DB.NewDBParameter("@id", targetId ?? ""));

            // The current credential of the target comes first.
            DataRow[] current = int.TryParse(currentCred, out int currentId) ? credentials.Select("CredID = " + currentId) : new DataRow[0];
            if (current.Length > 0)
            {
                DataRow first = credentials.NewRow();
                first.ItemArray = current[0].ItemArray;
                credentials.Rows.Remove(current[0]);
                credentials.Rows.InsertAt(first, 0);
            }
            return credentials;
        }

        public static DataTable GetIpRanges()
        {
            return DB.ExecuteDataset("SELECT IprangeID, Ipstart, Ipend, Servername FROM tsysIPScanRanges ORDER BY Servername, Ipstart");
        }

        public static DataTable GetScanServers()
        {
            return DB.ExecuteDataset("SELECT Servername FROM tsysASServers");
        }

        public static List<Office365V2ScanningTarget> GetOffice365V2ScanningTargets()
        {
            return Utils.DataTableToList<Office365V2ScanningTarget>(DB.ExecuteDataset("SELECT ScanningTargetId, Name FROM tsysO365V2ScanningTarget ORDER BY Name"));
        }

        public static List<IntuneV2ScanningTarget> GetIntuneV2ScanningTargets()
        {
            return Utils.DataTableToList<IntuneV2ScanningTarget>(DB.ExecuteDataset("SELECT ScanningTargetId, Name FROM tsysIntuneV2ScanningTarget ORDER BY Name"));
        }

        public static List<AzureAdScanningTarget> GetAzureAdScanningTargets()
        {
            return Utils.DataTableToList<AzureAdScanningTarget>(DB.ExecuteDataset("SELECT AzureAdScanningTargetId AS ScanningTargetId, Name FROM Ralvorix.AzureAdScanningTargets ORDER BY Name"));
        }

        /// <summary>The AirWatch and Chrome OS targets (the picker only counts them): their ids.</summary>
        public static List<int> GetAirWatchScanningTargets()
        {
            return Ids(DB.ExecuteDataset("SELECT ScanningTargetId FROM tsysAirWatchScanningTarget"));
        }

        public static List<int> GetChromeOsScanningTargets()
        {
            return Ids(DB.ExecuteDataset("SELECT ChromeOSScanningTargetID FROM tsysChromeOsScanningTarget"));
        }

        private static List<int> Ids(DataTable table)
        {
            var ids = new List<int>();
            foreach (DataRow row in table.Rows)
                ids.Add(Utils.FixDbNull<int>(row[0]));
            return ids;
        }
    }
}
