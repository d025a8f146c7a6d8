/*
 * Adds eager loading to device queries by requested fetch depth, so a caller picks how much
 * related data one query loads. Each deeper level repeats the shallower one's includes and adds
 * more.
 */
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL;
using PrineMex.IDL.VMwareWorkspaceOneUem;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.VMwareWorkspaceOneUem;

public static class VMwareWorkspaceOneUemDeviceRepositoryExtensions
{
    public static IQueryable<VMwareWorkspaceOneUemDevice> Include(this IQueryable<VMwareWorkspaceOneUemDevice> query,
        FetchType fetchType)
    {
        // Asset is named again before each ThenInclude because a ThenInclude only extends the
        // chain it follows, and EF Core merges the repeated Asset includes into one join. A value
        // outside the three handled members, such as a cast integer, throws.
        return fetchType switch
        {
            FetchType.None => query,
            FetchType.Base => query
                .Include(vMwareWorkspaceOneUemDevice => vMwareWorkspaceOneUemDevice.Asset)
                .ThenInclude(asset => asset.AssetMacAddresses)
                .Include(vMwareWorkspaceOneUemDevice => vMwareWorkspaceOneUemDevice.Asset)
                .ThenInclude(asset => asset.AssetCustom)
                .Include(vMwareWorkspaceOneUemDevice => vMwareWorkspaceOneUemDevice.Asset)
                .ThenInclude(asset => asset.Operatingsystems),
            FetchType.Extended => query
                .Include(vMwareWorkspaceOneUemDevice => vMwareWorkspaceOneUemDevice.Asset)
                .ThenInclude(asset => asset.AssetMacAddresses)
                .Include(vMwareWorkspaceOneUemDevice => vMwareWorkspaceOneUemDevice.Asset)
                .ThenInclude(asset => asset.AssetCustom)
                .Include(vMwareWorkspaceOneUemDevice => vMwareWorkspaceOneUemDevice.Asset)
                .ThenInclude(asset => asset.Operatingsystems)
                .Include(vMwareWorkspaceOneUemDevice => vMwareWorkspaceOneUemDevice.VMwareWorkspaceOneUemApplications),
            _ => throw new ArgumentOutOfRangeException(nameof(fetchType), fetchType, null)
        };
    }
}
