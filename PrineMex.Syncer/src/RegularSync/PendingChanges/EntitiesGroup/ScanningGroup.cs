/*
 * Assigns entities to the "Scanning" group by asking an entity service whether the entity name
 * exists. The service is built once, at construction, from the loaded scanning file.
 */
using Ralvorix.Model.Scanning;
using PrineMex.Syncer.Entities;

namespace PrineMex.Syncer.RegularSync.PendingChanges.EntitiesGroup;
internal class ScanningGroup : IEntitiesGroup
{
    private readonly IEntityService _entityService;

    public ScanningGroup(IEntityServiceFactory entityServiceFactory)
    {
        _entityService = entityServiceFactory.Create(ScanningFileLoader.LoadFile());
    }

    public string GroupName => "Scanning";

    public bool IsEntityFromGroup(string entityName)
    {
        return _entityService.EntityExists(entityName);
    }
}
