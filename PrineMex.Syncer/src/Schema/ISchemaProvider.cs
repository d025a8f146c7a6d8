// The interface JsonSchemaProvider implements.
using Newtonsoft.Json.Linq;

namespace PrineMex.Syncer.Schema;

public interface ISchemaProvider
{
    Schema Get(string entityName, Schema parentSchema = null);
    List<(string Name, bool? IsArray, string Context)> GetEntityMetadata(JArray parentSchema = null, string context = null);
    IEnumerable<string> GetEntityNames();
    IEnumerable<string> GetEntityNamesByContext(string context);
    IEnumerable<string> GetEnumerableEntityNames();
    IEnumerable<string> GetRootEntityNames();
    IEnumerable<string> GetRootEntityNamesByContext(string context);
}
