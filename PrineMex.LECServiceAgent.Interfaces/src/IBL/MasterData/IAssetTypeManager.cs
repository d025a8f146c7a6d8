/*
 * Declares resolving an asset type from its DTO in a given context, and the result may be null.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL.MasterData;

using Domain.Dto;

using PrineMex.Domain;

using EF.Toolkit;

public interface IAssetTypeManager
{
    AssetType? GetAssetType(AssetTypeDto assetTypeDto, IDbContext context);
}
