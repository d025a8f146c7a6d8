// The agent group of the DTOs AssetMapper.DalteLorAsset.cs names (nameof(DalteLorGroup): the entity name
// of the group's key, as DalteLorAssetState names its own; the group is the console's tblDalteLorGroup row). Nothing
// reads a member of it.
namespace PrineMex.Syncer.Repositories.DTOs
{
    public class DalteLorGroup
    {
    }
}
