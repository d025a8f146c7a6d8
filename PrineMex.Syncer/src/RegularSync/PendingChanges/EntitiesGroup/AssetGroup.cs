/*
 * Puts only entities named exactly "Asset" into the "Assets" group, using a case-sensitive string
 * comparison.
 */
namespace PrineMex.Syncer.RegularSync.PendingChanges.EntitiesGroup;
internal class AssetGroup : IEntitiesGroup
{
    public string GroupName => "Assets";

    public bool IsEntityFromGroup(string entityName)
    {
        return entityName == "Asset";
    }
}
