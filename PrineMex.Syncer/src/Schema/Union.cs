/*
 * One "unions" entry: an extra on-prem table tied to the root through RootFk, keyed by UnionPk,
 * with raw union text and its own properties.
 */
namespace PrineMex.Syncer.Schema;

public class Union
{
    public Union(string rootFk, string unionPk, string onPremTable, string rawUnion, IEnumerable<Property> properties)
    {
        RootFk = rootFk;
        UnionPk = unionPk;
        OnPremTable = onPremTable;
        RawUnion = rawUnion;
        Properties = properties;
    }

    public string RootFk { get; }
    public string UnionPk { get; }
    public string OnPremTable { get; }
    public string RawUnion { get; private set; }
    public IEnumerable<Property> Properties { get; }
}
