/*
 * One "referencesTo" entry: an on-prem foreign key and cloud property that point at a property of
 * another cloud entity.
 */
namespace PrineMex.Syncer.Schema;

public class Relation
{
    public Relation(string referencedCloudEntity, string referencedCloudProperty, string cloudProperty, string onpremFk)
    {
        ReferencedCloudEntity = referencedCloudEntity;
        ReferencedCloudProperty = referencedCloudProperty;
        CloudProperty = cloudProperty;
        OnpremFk = onpremFk;
    }

    public string ReferencedCloudEntity { get; }
    public string ReferencedCloudProperty { get; }
    public string CloudProperty { get; }
    public string OnpremFk { get; }
}
