/*
 * Parses a JSON array of entity definitions once and answers questions about it. Get builds typed
 * Schema objects from matching JSON entries on first request and caches them, while the name and
 * metadata queries walk the raw JSON each time. Entries without an "onpremTable" value are left
 * out of the metadata walk, the root-name list and the child-derived properties. Child entities
 * are found only through their parent's "children" array, so a child lookup needs the parent
 * Schema first.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;

namespace PrineMex.Syncer.Schema;

public class JsonSchemaProvider : ISchemaProvider
{
    private readonly JArray _rawEntitySchema;
    /// <summary>
    /// Keys are the entity name for roots and "parentId-childName" for children, compared
    /// case-insensitively, so one child name under two parents gets two entries.
    /// </summary>
    private readonly ConcurrentDictionary<string, Schema> _schemas = new ConcurrentDictionary<string, Schema>(StringComparer.InvariantCultureIgnoreCase);

    public JsonSchemaProvider(string schemaJson)
    {
        if (string.IsNullOrWhiteSpace(schemaJson))
            throw new ArgumentNullException("No schema info found");

        try
        {
            _rawEntitySchema = JArray.Parse(schemaJson);
        }
        catch(Newtonsoft.Json.JsonReaderException exception)
        {
            throw new ArgumentException($"The schema '{schemaJson}' contained invalid Json", exception);
        }
    }

    /// <summary>
    /// Example: Get("Device") caches under "Device"; Get("Disk", deviceSchema) caches under
    /// "Device-Disk" and searches only the parent's raw "children" array. A name that is not found
    /// returns null and is not cached, so each later lookup scans again.
    /// </summary>
    public Schema Get(string entityName, Schema parentSchema = null)
    {
        var propertyName = parentSchema != null ? $"{parentSchema.Id}-{entityName}" : entityName;
        JArray parent = null;

        if (_schemas.TryGetValue(propertyName, out var result))
            return result;

        if (parentSchema != null)
            parent = (JArray)parentSchema.RawSchema["children"];

        var joSchema = GetRawEntitySchema(entityName, parentSchema: parent);

        if (joSchema == null)
            return null;

        var schema = JObjectToSchema(joSchema);

        // When two threads build the same schema at once, TryAdd keeps the first stored instance;
        // reading back through the indexer hands every caller that shared instance.
        _schemas.TryAdd(propertyName, schema);
        return _schemas[propertyName];
    }

    /// <summary>
    /// Depth-first, each parent listed before its children. An entry without "context" inherits the
    /// nearest ancestor's, e.g. a root with context "X" and a child without one both yield "X".
    /// </summary>
    public List<(string Name, bool? IsArray, string Context)> GetEntityMetadata(JArray parentSchema = null, string context = null)
    {
        var result = new List<(string, bool?, string)>();

        if (parentSchema == null)
            parentSchema = _rawEntitySchema;

        var cloudEntities = parentSchema.Where(t => !string.IsNullOrEmpty((string)t["onpremTable"]));

        foreach (var token in cloudEntities)
        {
            var entityContext = (string)token["context"] ?? context;
            
            result.Add(((string)token["cloudEntity"], (bool?)token["isArray"], entityContext));

            if (token["children"] != null)
                result.AddRange(GetEntityMetadata(parentSchema: (JArray)token["children"], context: entityContext));
        }

        return result;
    }

    public IEnumerable<string> GetEntityNames()
    {
        return GetEntityMetadata().Select(m => m.Name);
    }

    public IEnumerable<string> GetEntityNamesByContext(string context)
    {
        return GetEntityMetadata().Where(m => string.Equals(m.Context, context, StringComparison.InvariantCultureIgnoreCase)).Select(m => m.Name);
    }
    
    public IEnumerable<string> GetEnumerableEntityNames()
    {
        // A missing "isArray" counts as false.
        return GetEntityMetadata().Where(m => m.IsArray.GetValueOrDefault()).Select(m => m.Name);
    }

    public IEnumerable<string> GetRootEntityNames()
    {
        var rootEntities = _rawEntitySchema.Where(t => !string.IsNullOrEmpty((string)t["onpremTable"]));
        return rootEntities.Select(t => (string)t["cloudEntity"]);
    }
    
    public IEnumerable<string> GetRootEntityNamesByContext(string context)
    {
        // Unlike GetRootEntityNames there is no "onpremTable" check here; a null context matches
        // only entries without "context".
        var rootEntities = _rawEntitySchema.Where(t => string.Equals((string)t["context"], context, StringComparison.InvariantCultureIgnoreCase));
        return rootEntities.Select(t => (string)t["cloudEntity"]);
    }

    private static Schema JObjectToSchema(JObject joSchema)
    {
        var unions = new List<Union>();

        var joUnions = joSchema["unions"];

        if (joUnions != null)
        {
            foreach (var union in joUnions)
            {
                var joUnion = (JObject)union;
                var unionProperties = TokensToProperties(joUnion["properties"].Children());
                unions.Add(new Union((string)joUnion["rootFk"], (string)joUnion["unionPk"], (string)joUnion["onpremTable"], (string)joUnion["rawUnion"], unionProperties));
            }
        }

        // Every entity is expected to carry a "properties" object; child entities are appended
        // after these as object or array properties.
        var properties = TokensToProperties(joSchema["properties"].Children());

        if (joSchema["children"] != null)
        {
            var childProperties = ChildrenToProperties((JArray)joSchema["children"]);

            properties = properties.Concat(childProperties);
        }
        
        // Stays null without "referencesTo"; the Schema constructor turns null into an empty list.
        var relations = (JArray)joSchema["referencesTo"] != null ? TokensToRelations((JArray)joSchema["referencesTo"]) : null;

        return new Schema((string)joSchema["cloudEntity"],
            (string)joSchema["onpremTable"],
            new Metadata((string)joSchema["cloudId"],
                (string)joSchema["onpremId"],
                (string)joSchema["parentFk"],
                joSchema["childFk"] != null ? (string)joSchema["childFk"] : null,
                joSchema["context"] != null ? (string)joSchema["context"] : null,
                (string)joSchema["cloudKey"],
                (string)joSchema["cloudParentField"]),
            unions,
            properties,
            joSchema,
            relations);
    }

    private static IEnumerable<Relation> TokensToRelations(JArray tokens)
    {
        return tokens.Select(t => new Relation((string)t["referencedEntity"]["cloudEntity"], (string)t["referencedEntity"]["cloudProperty"], (string)t["cloudProperty"], (string)t["onpremfk"])).ToList();
    }

    private static IEnumerable<Property> TokensToProperties(JEnumerable<JToken> tokens)
    {
        var properties = new List<Property>();

        foreach (JProperty prop in tokens)
        {
            var type = prop.Value["type"];
            var formatedType = "notknown";

            if (type != null)
            {
                // A type given as an array takes its last element, e.g. ["null","string"] gives
                // "string"; a missing type stays "notknown".
                formatedType = type.HasValues ? (string)type.Children().Last(): (string)type;
            }

            // Scalar properties never carry Ref or Limit, and AutoResolve is false.
            properties.Add(new Property(formatedType, (string)prop.Value["onprem"], prop.Name, refRel: null, null, (bool?)prop.Value["required"], (bool?)prop.Value["isArray"], false));
        }

        return properties;
    }

    /// <summary>
    /// Builds one property per child entity, with Ref set to the child's cloudEntity so callers can
    /// fetch it through Get with this schema as parent.
    /// </summary>
    private static IEnumerable<Property> ChildrenToProperties(JArray tokens)
    {
        var nonEssentialEntities = new List<string>
        {
            "LinuxSoftware", 
            "MacApplication"
        };

        var properties = new List<Property>();
        var children = tokens.Where(t => !string.IsNullOrEmpty((string)t["onpremTable"]));

        foreach (var prop in children)
        {
            // isArray is read as a non-nullable bool before the skip check, so every child with an
            // "onpremTable" must have a boolean "isArray".
            var type = (bool)prop["isArray"] == true ? "array" : "object";
            if (nonEssentialEntities.Contains((string)prop["cloudEntity"])) continue;
            
            // Children sharing a propertyName, ignoring case, keep only the first.
            if (properties.Count(p => string.Equals(p.CloudName, (string)prop["propertyName"], StringComparison.InvariantCultureIgnoreCase)) == 0)
            {
                properties.Add(new Property(type, null, (string)prop["propertyName"], (string)prop["cloudEntity"], (int?)prop["limit"], false, (bool?) prop["isArray"], (bool?) prop["autoResolve"]));
            }
        }

        return properties;
    }

    /// <summary>
    /// Returns the first entry at this one level whose cloudEntity matches ignoring case; nested
    /// levels are not searched, and null means no match.
    /// </summary>
    private JObject GetRawEntitySchema(string entityName, JArray parentSchema = null)
    {
        JObject foundToken = null;

        if (parentSchema == null)
            parentSchema = _rawEntitySchema;

        foreach (var token in parentSchema)
        {
            if (string.Equals((string)token["cloudEntity"], entityName, StringComparison.InvariantCultureIgnoreCase))
                foundToken = (JObject)token;

            if (foundToken != null)
                break;
        }

        return foundToken;
    }
}
