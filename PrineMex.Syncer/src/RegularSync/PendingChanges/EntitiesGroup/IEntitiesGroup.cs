/*
 * Names a group of entities and tests whether an entity name belongs to it.
 */
namespace PrineMex.Syncer.RegularSync.PendingChanges.EntitiesGroup;
internal interface IEntitiesGroup
{
    string GroupName { get; }
    bool IsEntityFromGroup(string entityName);
}
