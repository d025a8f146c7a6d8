/*
 * A built entity schema: Id is the JSON "cloudEntity" and OnPrem the "onpremTable". RawSchema
 * keeps the source JSON so child lookups can read its "children" array, and Relations is never
 * null. ToString gives "Id (OnPrem)".
 */
using Newtonsoft.Json.Linq;

namespace PrineMex.Syncer.Schema;

public class Schema
{
    public Schema(string id, string onPrem, Metadata metadata, IEnumerable<Union> unions, IEnumerable<Property> properties, JObject rawSchema, IEnumerable<Relation> relations = null)
    {
        Id = id;
        OnPrem = onPrem;
        Metadata = metadata;
        Unions = unions;
        Properties = properties;
        Relations = relations ?? new List<Relation>();
        RawSchema = rawSchema;
    }

    public string Id { get; }
    public string OnPrem { get; }
    public Metadata Metadata { get; }
    public IEnumerable<Union> Unions { get; }
    public IEnumerable<Property> Properties { get; }
    public IEnumerable<Relation> Relations { get; }
    public JObject RawSchema { get; }
    public override string ToString()
    {
        return Id + " (" + OnPrem + ")";
    }
}
