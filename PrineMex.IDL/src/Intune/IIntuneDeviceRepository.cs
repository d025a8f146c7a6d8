/*
 * Declares IntuneDevice queries over the shared repository base. A device is found by asset id,
 * its applications and action results by device id, and an asset id by Azure AD device id.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.Intune;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Intune;

public interface IIntuneDeviceRepository : IRepositoryBase<IntuneDevice>
{
    IntuneDevice FindByAssetId(int id, IDbContext context);

    int? GetAssetIdByAzureAdDeviceId(Guid azureAdDeviceId, IDbContext context, bool disableTracking = false);

    List<IntuneApplication> GetApplications(int intuneDeviceId, IDbContext context);

    List<DeviceActionResult> GetActionResults(int intuneDeviceId, IDbContext context);

    /// <summary>
    /// Mappings arrive as int pairs, so one call can add or update many device-application links at
    /// once.
    /// </summary>
    void AddOrUpdateIntuneDeviceApplicationMappings(List<Tuple<int, int>> intuneDeviceApplicationMappingsToCreate, IDbContext dbContext);
}
