using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL;

namespace PrineMex.BL;

/// <summary>
/// An asset's custom record (tblAssetCustom: manufacturer, model, custom fields, state) over its repository.
/// </summary>
public class AssetCustomManager : IAssetCustomManager
{
    private readonly IAssetCustomRepository _assetCustomRepository;

    public AssetCustomManager(IAssetCustomRepository assetCustomRepository)
    {
        _assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
    }

    public AssetCustom CreateAssetCustom(AssetCustom assetCustom, IDbContext context) => _assetCustomRepository.CreateAssetCustom(assetCustom, context);

    public void SetAssetCustomState(int assetId, AssetCustomStateEnum state, IDbContext context) => _assetCustomRepository.SetAssetCustomState(assetId, state, context);

    public void SetAssetCustomState(List<int> AssetIds, AssetCustomStateEnum state, IDbContext context) => _assetCustomRepository.SetAssetCustomState(AssetIds, state, context);

    public AssetCustom GetAssetCustomByAssetId(int assetId, IDbContext context) => _assetCustomRepository.GetByAssetId(assetId, context);

    public AssetCustom GetAssetCustomByAssetIdAsNoTracking(int assetId, IDbContext context) => _assetCustomRepository.GetByAssetIdAsNoTracking(assetId, context);

    public void RemoveAndSave(AssetCustom assetCustom, IDbContext context) => _assetCustomRepository.RemoveAndSaveMultiple(new[] { assetCustom }, context);

    /// <summary>
    /// The custom record a new asset starts with: the given manufacturer and model, the rest at their defaults.
    /// </summary>
    public List<AssetCustom> CreateAssetCustomList(string manufacturer, string model) =>
        new() { new AssetCustom { Manufacturer = manufacturer, Model = model } };

    public AssetCustom UpdateAssetCustom(AssetCustom assetCustom, IDbContext context) => _assetCustomRepository.UpdateAndSave(assetCustom, context);

    public IEnumerable<int> GetAllDistinctExtendedDisplayUniIds(IDbContext dbContext) => _assetCustomRepository.GetAllDistinctExtendedDisplayUniIds(dbContext);

    public void BulkInsertAssetCustoms(List<AssetCustom> assetCustoms, IDbContext context)
    {
        if (assetCustoms.Count > 0)
            _assetCustomRepository.BulkInsertAndSave(assetCustoms, context);
    }

    public void BulkUpdateAssetCustoms(List<AssetCustom> assetCustoms, IDbContext context)
    {
        if (assetCustoms.Count > 0)
            _assetCustomRepository.BulkUpdateAndSave(assetCustoms, context);
    }
}
