/*
 * Declares tenant scanning in two layers. The first is a manager that processes credentials for a
 * target and saves a scan result by target id. The second is a scanning manager that scans
 * credentials already grouped by tenant id, using the given properties and exchange environment.
 */
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL.Office365;

public interface IOffice365V2Manager
{
    void ProcessOffice365(List<SystemCredential> credentials, Office365V2ScanningTarget target);
    
    void Save(Office365ScanResult scanResult, int targetId);
}

public interface IOffice365V2ScanningManager
{
    Office365ScanResult ScanTenants(List<List<SystemCredential>> credentialsGroupedByTenantId,
        Office365V2ScanningTarget target, Office365V2ScanningProperties office365V2ScanningProperties,
        ExchangeEnvironmentName exchangeEnvironmentName);
}
