/*
 * Key and field names read from an entity's JSON: cloudId, onpremId, parentFk, childFk, context,
 * cloudKey and cloudParentField fill EntityId, OnPremPrimaryKey, OnPremParentFk, OnPremChildFk,
 * Context, EntityKey and CloudParentField.
 */
namespace PrineMex.Syncer.Schema;

public class Metadata
{
    public Metadata(string entityId, string onPremPrimaryKey, string onPremParentFk, string onPremChildFk, string context, string entityKey = null, string cloudParentField = null)
    {
        EntityId = entityId;
        OnPremParentFk = onPremParentFk;
        OnPremChildFk = onPremChildFk;
        OnPremPrimaryKey = onPremPrimaryKey;
        Context = context;
        EntityKey = entityKey;
        CloudParentField = cloudParentField;
    }

    public string EntityId { get; }
    public string EntityKey { get; }
    public string OnPremPrimaryKey { get; }
    public string OnPremParentFk { get; }
    public string CloudParentField { get; }
    public string OnPremChildFk { get; }
    public string Context { get; }
}
