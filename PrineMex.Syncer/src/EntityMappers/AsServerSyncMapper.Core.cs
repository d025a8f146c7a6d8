// The mapping of the AsServer entity that DynamicToEntityRequest calls, field by field of
// the AsServer message, each read from the record under the name the AsServer schema (Ralvorix.Model.AsServer's
// Content.json) gives its property, when the record holds it.
using Ralvorix.AsServer.GRPC;
using PrineMex.Syncer.GrpcSender;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class AsServerSyncMapper
    {
        /// <summary>
        /// The staged full sync's form (AsServerStage): the install key given beside the headers.
        /// </summary>
        public static SyncAsServerServiceSendOneRequest DynamicToEntityRequest(object entity, string entityName, string installKey, GrpcHeadersData headersData)
        {
            headersData.InstallKey = installKey ?? headersData.InstallKey;
            return DynamicToEntityRequest(entity, entityName, headersData);
        }

        private static AsServer DynamicToAsServer(object entity, string installKey)
        {
            var asServer = new AsServer();
            if (TypesMapper.CheckFieldExists(entity, "asServerId")) asServer.AsServerId = TypesMapper.GetStringProperty(entity, "asServerId");
            asServer.ServiceStarted = TypesMapper.CheckFieldExists(entity, "serviceStarted") ? new() { Data = TypesMapper.GetStringProperty(entity, "serviceStarted") } : null;
            asServer.ServiceLastPolled = TypesMapper.CheckFieldExists(entity, "serviceLastPolled") ? new() { Data = TypesMapper.GetStringProperty(entity, "serviceLastPolled") } : null;
            asServer.ComputerScanned = TypesMapper.CheckFieldExists(entity, "computerScanned") ? new() { Data = TypesMapper.GetStringProperty(entity, "computerScanned") } : null;
            if (TypesMapper.CheckFieldExists(entity, "activeScanning")) asServer.ActiveScanning = TypesMapper.GetDefaultProperty(entity, "activeScanning");
            asServer.WorkGroupScanning = TypesMapper.CheckFieldExists(entity, "workGroupScanning") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "workGroupScanning") } : null;
            asServer.Version = TypesMapper.CheckFieldExists(entity, "version") ? new() { Data = TypesMapper.GetStringProperty(entity, "version") } : null;
            if (TypesMapper.CheckFieldExists(entity, "listenPort")) asServer.ListenPort = TypesMapper.GetStringProperty(entity, "listenPort");
            if (TypesMapper.CheckFieldExists(entity, "concurrentThreads")) asServer.ConcurrentThreads = TypesMapper.GetStringProperty(entity, "concurrentThreads");
            if (TypesMapper.CheckFieldExists(entity, "iPscanThreads")) asServer.IPscanThreads = TypesMapper.GetStringProperty(entity, "iPscanThreads");
            if (TypesMapper.CheckFieldExists(entity, "rmAdComp")) asServer.RmAdComp = TypesMapper.GetDefaultProperty(entity, "rmAdComp");
            if (TypesMapper.CheckFieldExists(entity, "naadComp")) asServer.NaadComp = TypesMapper.GetDefaultProperty(entity, "naadComp");
            if (TypesMapper.CheckFieldExists(entity, "rmAdUser")) asServer.RmAdUser = TypesMapper.GetDefaultProperty(entity, "rmAdUser");
            if (TypesMapper.CheckFieldExists(entity, "makeActive")) asServer.MakeActive = TypesMapper.GetDefaultProperty(entity, "makeActive");
            if (TypesMapper.CheckFieldExists(entity, "delHist")) asServer.DelHist = TypesMapper.GetDefaultProperty(entity, "delHist");
            if (TypesMapper.CheckFieldExists(entity, "delHistDays")) asServer.DelHistDays = TypesMapper.GetStringProperty(entity, "delHistDays");
            if (TypesMapper.CheckFieldExists(entity, "delComp")) asServer.DelComp = TypesMapper.GetDefaultProperty(entity, "delComp");
            if (TypesMapper.CheckFieldExists(entity, "delCompDays")) asServer.DelCompDays = TypesMapper.GetStringProperty(entity, "delCompDays");
            if (TypesMapper.CheckFieldExists(entity, "naComp")) asServer.NaComp = TypesMapper.GetDefaultProperty(entity, "naComp");
            if (TypesMapper.CheckFieldExists(entity, "naCompDays")) asServer.NaCompDays = TypesMapper.GetStringProperty(entity, "naCompDays");
            if (TypesMapper.CheckFieldExists(entity, "deleventDays")) asServer.DeleventDays = TypesMapper.GetStringProperty(entity, "deleventDays");
            if (TypesMapper.CheckFieldExists(entity, "delsysLogDays")) asServer.DelsysLogDays = TypesMapper.GetStringProperty(entity, "delsysLogDays");
            if (TypesMapper.CheckFieldExists(entity, "refradComp")) asServer.RefradComp = TypesMapper.GetDefaultProperty(entity, "refradComp");
            if (TypesMapper.CheckFieldExists(entity, "refradUsers")) asServer.RefradUsers = TypesMapper.GetDefaultProperty(entity, "refradUsers");
            asServer.SmtpServer = TypesMapper.CheckFieldExists(entity, "smtpServer") ? new() { Data = TypesMapper.GetStringProperty(entity, "smtpServer") } : null;
            asServer.SmtpPort = TypesMapper.CheckFieldExists(entity, "smtpPort") ? new() { Data = TypesMapper.GetStringProperty(entity, "smtpPort") } : null;
            asServer.Smtpfrom = TypesMapper.CheckFieldExists(entity, "smtpfrom") ? new() { Data = TypesMapper.GetStringProperty(entity, "smtpfrom") } : null;
            asServer.SmtpFromDisplay = TypesMapper.CheckFieldExists(entity, "smtpFromDisplay") ? new() { Data = TypesMapper.GetStringProperty(entity, "smtpFromDisplay") } : null;
            asServer.SmtpAuthenticate = TypesMapper.CheckFieldExists(entity, "smtpAuthenticate") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "smtpAuthenticate") } : null;
            asServer.SmtpUserName = TypesMapper.CheckFieldExists(entity, "smtpUserName") ? new() { Data = TypesMapper.GetStringProperty(entity, "smtpUserName") } : null;
            if (TypesMapper.CheckFieldExists(entity, "sendAlertReports")) asServer.SendAlertReports = TypesMapper.GetDefaultProperty(entity, "sendAlertReports");
            if (TypesMapper.CheckFieldExists(entity, "sendEventAlerts")) asServer.SendEventAlerts = TypesMapper.GetDefaultProperty(entity, "sendEventAlerts");
            if (TypesMapper.CheckFieldExists(entity, "mailNow")) asServer.MailNow = TypesMapper.GetDefaultProperty(entity, "mailNow");
            if (TypesMapper.CheckFieldExists(entity, "ipScanNow")) asServer.IpScanNow = TypesMapper.GetDefaultProperty(entity, "ipScanNow");
            if (TypesMapper.CheckFieldExists(entity, "day1Rep")) asServer.Day1Rep = TypesMapper.GetDefaultProperty(entity, "day1Rep");
            if (TypesMapper.CheckFieldExists(entity, "day2Rep")) asServer.Day2Rep = TypesMapper.GetDefaultProperty(entity, "day2Rep");
            if (TypesMapper.CheckFieldExists(entity, "day3Rep")) asServer.Day3Rep = TypesMapper.GetDefaultProperty(entity, "day3Rep");
            if (TypesMapper.CheckFieldExists(entity, "day4Rep")) asServer.Day4Rep = TypesMapper.GetDefaultProperty(entity, "day4Rep");
            if (TypesMapper.CheckFieldExists(entity, "day5Rep")) asServer.Day5Rep = TypesMapper.GetDefaultProperty(entity, "day5Rep");
            if (TypesMapper.CheckFieldExists(entity, "day6Rep")) asServer.Day6Rep = TypesMapper.GetDefaultProperty(entity, "day6Rep");
            if (TypesMapper.CheckFieldExists(entity, "day7Rep")) asServer.Day7Rep = TypesMapper.GetDefaultProperty(entity, "day7Rep");
            if (TypesMapper.CheckFieldExists(entity, "day1TimeRep")) asServer.Day1TimeRep = TypesMapper.GetStringProperty(entity, "day1TimeRep");
            if (TypesMapper.CheckFieldExists(entity, "day2TimeRep")) asServer.Day2TimeRep = TypesMapper.GetStringProperty(entity, "day2TimeRep");
            if (TypesMapper.CheckFieldExists(entity, "day3TimeRep")) asServer.Day3TimeRep = TypesMapper.GetStringProperty(entity, "day3TimeRep");
            if (TypesMapper.CheckFieldExists(entity, "day4TimeRep")) asServer.Day4TimeRep = TypesMapper.GetStringProperty(entity, "day4TimeRep");
            if (TypesMapper.CheckFieldExists(entity, "day5TimeRep")) asServer.Day5TimeRep = TypesMapper.GetStringProperty(entity, "day5TimeRep");
            if (TypesMapper.CheckFieldExists(entity, "day6TimeRep")) asServer.Day6TimeRep = TypesMapper.GetStringProperty(entity, "day6TimeRep");
            if (TypesMapper.CheckFieldExists(entity, "day7TimeRep")) asServer.Day7TimeRep = TypesMapper.GetStringProperty(entity, "day7TimeRep");
            asServer.LastMailed = TypesMapper.CheckFieldExists(entity, "lastMailed") ? new() { Data = TypesMapper.GetStringProperty(entity, "lastMailed") } : null;
            if (TypesMapper.CheckFieldExists(entity, "rmdiUser")) asServer.RmdiUser = TypesMapper.GetDefaultProperty(entity, "rmdiUser");
            if (TypesMapper.CheckFieldExists(entity, "rmdiComp")) asServer.RmdiComp = TypesMapper.GetDefaultProperty(entity, "rmdiComp");
            if (TypesMapper.CheckFieldExists(entity, "nadicomp")) asServer.Nadicomp = TypesMapper.GetDefaultProperty(entity, "nadicomp");
            asServer.ScanUser = TypesMapper.CheckFieldExists(entity, "scanUser") ? new() { Data = TypesMapper.GetStringProperty(entity, "scanUser") } : null;
            if (TypesMapper.CheckFieldExists(entity, "evInfo")) asServer.EvInfo = TypesMapper.GetDefaultProperty(entity, "evInfo");
            if (TypesMapper.CheckFieldExists(entity, "eVsuccess")) asServer.EVsuccess = TypesMapper.GetDefaultProperty(entity, "eVsuccess");
            if (TypesMapper.CheckFieldExists(entity, "evUpTime")) asServer.EvUpTime = TypesMapper.GetDefaultProperty(entity, "evUpTime");
            if (TypesMapper.CheckFieldExists(entity, "delUpTimeDays")) asServer.DelUpTimeDays = TypesMapper.GetDefaultProperty(entity, "delUpTimeDays");
            if (TypesMapper.CheckFieldExists(entity, "evWarning")) asServer.EvWarning = TypesMapper.GetDefaultProperty(entity, "evWarning");
            if (TypesMapper.CheckFieldExists(entity, "evFailure")) asServer.EvFailure = TypesMapper.GetDefaultProperty(entity, "evFailure");
            if (TypesMapper.CheckFieldExists(entity, "delLogonInfo")) asServer.DelLogonInfo = TypesMapper.GetDefaultProperty(entity, "delLogonInfo");
            if (TypesMapper.CheckFieldExists(entity, "isDomain")) asServer.IsDomain = TypesMapper.GetDefaultProperty(entity, "isDomain");
            asServer.DomainName = TypesMapper.CheckFieldExists(entity, "domainName") ? new() { Data = TypesMapper.GetStringProperty(entity, "domainName") } : null;
            asServer.DnsName = TypesMapper.CheckFieldExists(entity, "dnsName") ? new() { Data = TypesMapper.GetStringProperty(entity, "dnsName") } : null;
            asServer.StartIp = TypesMapper.CheckFieldExists(entity, "startIp") ? new() { Data = TypesMapper.GetStringProperty(entity, "startIp") } : null;
            asServer.EndIp = TypesMapper.CheckFieldExists(entity, "endIp") ? new() { Data = TypesMapper.GetStringProperty(entity, "endIp") } : null;
            if (TypesMapper.CheckFieldExists(entity, "smtpUseSsl")) asServer.SmtpUseSsl = TypesMapper.GetDefaultProperty(entity, "smtpUseSsl");
            if (TypesMapper.CheckFieldExists(entity, "enableProxy")) asServer.EnableProxy = TypesMapper.GetDefaultProperty(entity, "enableProxy");
            asServer.ProxyName = TypesMapper.CheckFieldExists(entity, "proxyName") ? new() { Data = TypesMapper.GetStringProperty(entity, "proxyName") } : null;
            if (TypesMapper.CheckFieldExists(entity, "enableProxyAuth")) asServer.EnableProxyAuth = TypesMapper.GetDefaultProperty(entity, "enableProxyAuth");
            asServer.ProxyLogin = TypesMapper.CheckFieldExists(entity, "proxyLogin") ? new() { Data = TypesMapper.GetStringProperty(entity, "proxyLogin") } : null;
            asServer.ProxyDomain = TypesMapper.CheckFieldExists(entity, "proxyDomain") ? new() { Data = TypesMapper.GetStringProperty(entity, "proxyDomain") } : null;
            if (TypesMapper.CheckFieldExists(entity, "enableWarranTyScanning")) asServer.EnableWarranTyScanning = TypesMapper.GetDefaultProperty(entity, "enableWarranTyScanning");
            if (TypesMapper.CheckFieldExists(entity, "currentUser")) asServer.CurrentUser = TypesMapper.GetStringProperty(entity, "currentUser");
            asServer.AssetGroupSscannow = TypesMapper.CheckFieldExists(entity, "assetGroupSscannow") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "assetGroupSscannow") } : null;
            if (TypesMapper.CheckFieldExists(entity, "renamedComputerDetection")) asServer.RenamedComputerDetection = TypesMapper.GetDefaultProperty(entity, "renamedComputerDetection");
            if (TypesMapper.CheckFieldExists(entity, "lastActiveScan")) asServer.LastActiveScan = TypesMapper.GetStringProperty(entity, "lastActiveScan");
            asServer.MaxDeploymentThreads = TypesMapper.CheckFieldExists(entity, "maxDeploymentThreads") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "maxDeploymentThreads") } : null;
            if (TypesMapper.CheckFieldExists(entity, "delDeploymentLogDays")) asServer.DelDeploymentLogDays = TypesMapper.GetStringProperty(entity, "delDeploymentLogDays");
            if (TypesMapper.CheckFieldExists(entity, "scanHistoryDays")) asServer.ScanHistoryDays = TypesMapper.GetDefaultProperty(entity, "scanHistoryDays");
            if (TypesMapper.CheckFieldExists(entity, "activeScanningMaxrescanTime")) asServer.ActiveScanningMaxrescanTime = TypesMapper.GetDefaultProperty(entity, "activeScanningMaxrescanTime");
            if (TypesMapper.CheckFieldExists(entity, "activeScanningMinRescanTime")) asServer.ActiveScanningMinRescanTime = TypesMapper.GetDefaultProperty(entity, "activeScanningMinRescanTime");
            if (TypesMapper.CheckFieldExists(entity, "activeScanningInterVal")) asServer.ActiveScanningInterVal = TypesMapper.GetDefaultProperty(entity, "activeScanningInterVal");
            if (TypesMapper.CheckFieldExists(entity, "clearQueue")) asServer.ClearQueue = TypesMapper.GetDefaultProperty(entity, "clearQueue");
            if (TypesMapper.CheckFieldExists(entity, "mailServer")) asServer.MailServer = TypesMapper.GetDefaultProperty(entity, "mailServer");
            asServer.EncryptionKeyHash = TypesMapper.CheckFieldExists(entity, "encryptionKeyHash") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "encryptionKeyHash") } : null;
            if (TypesMapper.CheckFieldExists(entity, "delConfigurationLogDays")) asServer.DelConfigurationLogDays = TypesMapper.GetDefaultProperty(entity, "delConfigurationLogDays");
            if (TypesMapper.CheckFieldExists(entity, "delLoginLogDays")) asServer.DelLoginLogDays = TypesMapper.GetDefaultProperty(entity, "delLoginLogDays");
            if (TypesMapper.CheckFieldExists(entity, "proxyTimeout")) asServer.ProxyTimeout = TypesMapper.GetDefaultProperty(entity, "proxyTimeout");
            if (TypesMapper.CheckFieldExists(entity, "doFallbackScanning")) asServer.DoFallbackScanning = TypesMapper.GetDefaultProperty(entity, "doFallbackScanning");
            if (TypesMapper.CheckFieldExists(entity, "delPerformanceCounterDays")) asServer.DelPerformanceCounterDays = TypesMapper.GetDefaultProperty(entity, "delPerformanceCounterDays");
            asServer.Is64Bit = TypesMapper.CheckFieldExists(entity, "is64Bit") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "is64Bit") } : null;
            if (TypesMapper.CheckFieldExists(entity, "isPerformanceCounterTargetCreated")) asServer.IsPerformanceCounterTargetCreated = TypesMapper.GetDefaultProperty(entity, "isPerformanceCounterTargetCreated");
            if (TypesMapper.CheckFieldExists(entity, "sADDCOMP")) asServer.SADDCOMP = TypesMapper.GetDefaultProperty(entity, "sADDCOMP");
            if (TypesMapper.CheckFieldExists(entity, "sADDUSER")) asServer.SADDUSER = TypesMapper.GetDefaultProperty(entity, "sADDUSER");
            if (TypesMapper.CheckFieldExists(entity, "delWindowsClusterLogsDays")) asServer.DelWindowsClusterLogsDays = TypesMapper.GetDefaultProperty(entity, "delWindowsClusterLogsDays");
            if (TypesMapper.CheckFieldExists(entity, "delHyperVLogsDays")) asServer.DelHyperVLogsDays = TypesMapper.GetDefaultProperty(entity, "delHyperVLogsDays");
            if (TypesMapper.CheckFieldExists(entity, "delSccmDataDays")) asServer.DelSccmDataDays = TypesMapper.GetDefaultProperty(entity, "delSccmDataDays");
            if (TypesMapper.CheckFieldExists(entity, "dELSCCMCOMP")) asServer.DELSCCMCOMP = TypesMapper.GetDefaultProperty(entity, "dELSCCMCOMP");
            if (TypesMapper.CheckFieldExists(entity, "scanLastLogon")) asServer.ScanLastLogon = TypesMapper.GetDefaultProperty(entity, "scanLastLogon");
            asServer.ProxyPort = TypesMapper.CheckFieldExists(entity, "proxyPort") ? new() { Data = TypesMapper.GetDefaultProperty(entity, "proxyPort") } : null;
            if (TypesMapper.CheckFieldExists(entity, "isAssetRadarCompatible")) asServer.IsAssetRadarCompatible = TypesMapper.GetDefaultProperty(entity, "isAssetRadarCompatible");
            asServer.AssetRadarCompatibleLastScanned = TypesMapper.CheckFieldExists(entity, "assetRadarCompatibleLastScanned") ? new() { Data = TypesMapper.GetStringProperty(entity, "assetRadarCompatibleLastScanned") } : null;
            if (TypesMapper.CheckFieldExists(entity, "checkAssetRadarCompatibilityNow")) asServer.CheckAssetRadarCompatibilityNow = TypesMapper.GetDefaultProperty(entity, "checkAssetRadarCompatibilityNow");
            if (TypesMapper.CheckFieldExists(entity, "installAssetRadarDriverNow")) asServer.InstallAssetRadarDriverNow = TypesMapper.GetDefaultProperty(entity, "installAssetRadarDriverNow");
            if (TypesMapper.CheckFieldExists(entity, "isAssetRadarEnabled")) asServer.IsAssetRadarEnabled = TypesMapper.GetDefaultProperty(entity, "isAssetRadarEnabled");
            if (TypesMapper.CheckFieldExists(entity, "delAssetRadarComp")) asServer.DelAssetRadarComp = TypesMapper.GetDefaultProperty(entity, "delAssetRadarComp");
            if (TypesMapper.CheckFieldExists(entity, "delAssetRadarCompUnknownOnly")) asServer.DelAssetRadarCompUnknownOnly = TypesMapper.GetDefaultProperty(entity, "delAssetRadarCompUnknownOnly");
            if (TypesMapper.CheckFieldExists(entity, "delAssetRadarDays")) asServer.DelAssetRadarDays = TypesMapper.GetDefaultProperty(entity, "delAssetRadarDays");
            if (TypesMapper.CheckFieldExists(entity, "delAssetRadarLogComp")) asServer.DelAssetRadarLogComp = TypesMapper.GetDefaultProperty(entity, "delAssetRadarLogComp");
            if (TypesMapper.CheckFieldExists(entity, "delAssetRadarLogDays")) asServer.DelAssetRadarLogDays = TypesMapper.GetDefaultProperty(entity, "delAssetRadarLogDays");
            if (TypesMapper.CheckFieldExists(entity, "nonActiveAssetRadarComp")) asServer.NonActiveAssetRadarComp = TypesMapper.GetDefaultProperty(entity, "nonActiveAssetRadarComp");
            if (TypesMapper.CheckFieldExists(entity, "nonActiveAssetRadarCompDays")) asServer.NonActiveAssetRadarCompDays = TypesMapper.GetDefaultProperty(entity, "nonActiveAssetRadarCompDays");
            if (TypesMapper.CheckFieldExists(entity, "nonActiveAssetRadarCompUnknownOnly")) asServer.NonActiveAssetRadarCompUnknownOnly = TypesMapper.GetDefaultProperty(entity, "nonActiveAssetRadarCompUnknownOnly");
            if (TypesMapper.CheckFieldExists(entity, "nonActiveAssetRadarCompUnknownOnlyDays")) asServer.NonActiveAssetRadarCompUnknownOnlyDays = TypesMapper.GetDefaultProperty(entity, "nonActiveAssetRadarCompUnknownOnlyDays");
            if (TypesMapper.CheckFieldExists(entity, "delAssetRadarCompUnknownOnlyDays")) asServer.DelAssetRadarCompUnknownOnlyDays = TypesMapper.GetDefaultProperty(entity, "delAssetRadarCompUnknownOnlyDays");
            asServer.CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new() { Data = TypesMapper.GetStringProperty(entity, "cloudId") } : null;
            if (TypesMapper.CheckFieldExists(entity, "asServerKey")) asServer.AsServerKey = TypesMapper.GetStringProperty(entity, "asServerKey");
            if (TypesMapper.CheckFieldExists(entity, "isCdrEnabled")) asServer.IsCdrEnabled = TypesMapper.GetDefaultProperty(entity, "isCdrEnabled");
            return asServer;
        }
    }
}
