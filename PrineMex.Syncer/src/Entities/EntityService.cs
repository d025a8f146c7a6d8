// The schema-driven query service of the context managers, TrackingService and the entities groups: it reads the
// schema classes (Schema, Property, Metadata).
using System.Collections.Concurrent;
using Microsoft.Data.SqlClient;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.Exceptions;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.Schema;
using PrineMex.Syncer.Triggers;
using SqlKata;
using SqlKata.Compilers;

namespace PrineMex.Syncer.Entities
{
    internal interface IEntityServiceFactory
    {
        IEntityService Create(string schemaJson);
    }

    internal interface IEntityService
    {
        IEnumerable<string> GetRootEntitiesName();
        bool EntityExists(string entityName);
        IEnumerable<SyncObject> GetEntities(string entityName, EntityFilter filter, string connectionString, DateTimeInfo dateTimeInfo, bool enableAssetRecognition);
        SyncObject GetEntityById(ChangeTrackingKey entityId, string entityName, IList<string> propertiesChanged, string connectionString, DateTimeInfo dateTimeInfo, bool enableAssetRecognition);
    }

    /// <summary>
    /// Which rows of an entity to read: all, or those of one parent.
    /// </summary>
    internal class EntityFilter
    {
        public string Column { get; set; }
        public object Value { get; set; }
    }

    internal class EntityServiceFactory : IEntityServiceFactory
    {
        private readonly IDatabaseMetadataService _databaseMetadataService;

        public EntityServiceFactory(IDatabaseMetadataService databaseMetadataService)
        {
            _databaseMetadataService = databaseMetadataService ?? throw new ArgumentNullException(nameof(databaseMetadataService));
        }

        public IEntityService Create(string schemaJson)
        {
            return new EntityService(new JsonSchemaProvider(schemaJson), _databaseMetadataService);
        }
    }

    internal interface IDatabaseMetadataService
    {
        ISet<string> GetColumns(string connectionString, string table);
    }

    /// <summary>
    /// The columns each table of the database has (read once a database and table): the entity schemas name the
    /// properties of every version, a database holds those of its own.
    /// </summary>
    internal class DatabaseMetadataService : IDatabaseMetadataService
    {
        private readonly ConcurrentDictionary<(string, string), ISet<string>> _columns = new();

        public ISet<string> GetColumns(string connectionString, string table)
        {
            return _columns.GetOrAdd((connectionString, table.ToLowerInvariant()), key =>
            {
                var columns = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
                using var connection = new SqlConnection(connectionString);
                connection.Open();
                using var cmd = new SqlCommand("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @table", connection);
                cmd.Parameters.AddWithValue("@table", table);
                using var reader = cmd.ExecuteReader();
                while (reader.Read())
                    columns.Add(reader.GetString(0));
                return columns;
            });
        }
    }

    /// <summary>
    /// Reads the entities of one schema file from the database: each property from the column the schema names (those
    /// the table has), each child collection from its table by the parent's key.
    /// </summary>
    internal class EntityService : IEntityService
    {
        private readonly ISchemaProvider _schemaProvider;
        private readonly IDatabaseMetadataService _databaseMetadataService;
        private readonly Compiler _compiler = new SqlServerCompiler();

        public EntityService(ISchemaProvider schemaProvider, IDatabaseMetadataService databaseMetadataService)
        {
            _schemaProvider = schemaProvider ?? throw new ArgumentNullException(nameof(schemaProvider));
            _databaseMetadataService = databaseMetadataService ?? throw new ArgumentNullException(nameof(databaseMetadataService));
        }

        public IEnumerable<string> GetRootEntitiesName() => _schemaProvider.GetRootEntityNames();

        public bool EntityExists(string entityName) => _schemaProvider.Get(entityName) != null;

        public IEnumerable<SyncObject> GetEntities(string entityName, EntityFilter filter, string connectionString, DateTimeInfo dateTimeInfo, bool enableAssetRecognition)
        {
            var schema = GetSchema(entityName);
            using var connection = new SqlConnection(connectionString);
            connection.Open();
            return Read(connectionString, connection, schema, filter?.Column, filter?.Value, dateTimeInfo, null);
        }

        /// <summary>
        /// The root row with the child collections that changed (all of them when Root is the only change); null when
        /// the row is gone.
        /// </summary>
        public SyncObject GetEntityById(ChangeTrackingKey entityId, string entityName, IList<string> propertiesChanged, string connectionString, DateTimeInfo dateTimeInfo, bool enableAssetRecognition)
        {
            var schema = GetSchema(entityName);
            var children = propertiesChanged?.Where(p => !string.Equals(p, ChildCollection.Root.ToString(), StringComparison.InvariantCultureIgnoreCase)).ToList();
            using var connection = new SqlConnection(connectionString);
            connection.Open();
            return Read(connectionString, connection, schema, schema.Metadata.OnPremPrimaryKey, entityId.RootId, dateTimeInfo, children).FirstOrDefault();
        }

        private Schema.Schema GetSchema(string entityName)
        {
            return _schemaProvider.Get(entityName) ?? throw new SchemaNotFoundException($"No schema found for entity {entityName}");
        }

        private List<SyncObject> Read(string connectionString, SqlConnection connection, Schema.Schema schema, string column, object value, DateTimeInfo dateTimeInfo, IList<string> childrenToRead)
        {
            var existing = _databaseMetadataService.GetColumns(connectionString, schema.OnPrem);
            if (existing.Count == 0)
                return new List<SyncObject>();
            var columns = schema.Properties.Where(p => p.OnPremName != null && existing.Contains(p.OnPremName)).ToList();
            var selected = columns.Select(p => $"{p.OnPremName} as {p.CloudName}").Append(schema.Metadata.OnPremPrimaryKey);
            if (schema.Metadata.EntityId != null)
                selected = selected.Append($"{schema.Metadata.OnPremPrimaryKey} as {schema.Metadata.EntityId}");
            var query = new Query(schema.OnPrem).Select(selected.Distinct().ToArray());
            if (column != null)
                query.Where(column, value);
            var compiled = _compiler.Compile(query);

            var result = new List<SyncObject>();
            using (var cmd = new SqlCommand(compiled.Sql, connection))
            {
                foreach (var binding in compiled.NamedBindings)
                    cmd.Parameters.Add(new SqlParameter(binding.Key, binding.Value ?? DBNull.Value));
                using var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var entity = new SyncObject(reader.FieldCount);
                    for (var i = 0; i < reader.FieldCount; i++)
                        entity.SetValue(reader.GetName(i), ToUtc(reader.IsDBNull(i) ? null : reader.GetValue(i), dateTimeInfo));
                    result.Add(entity);
                }
            }

            foreach (var child in schema.Properties.Where(p => p.Ref != null && (childrenToRead == null || childrenToRead.Count == 0 || childrenToRead.Contains(p.Ref, StringComparer.InvariantCultureIgnoreCase))))
            {
                var childSchema = _schemaProvider.Get(child.Ref, schema);
                if (childSchema?.OnPrem == null)
                    continue;
                foreach (var entity in result)
                {
                    var rows = Read(connectionString, connection, childSchema, childSchema.Metadata.OnPremParentFk, entity.GetValue(schema.Metadata.OnPremPrimaryKey), dateTimeInfo, null);
                    entity.SetValue(child.CloudName, child.IsArray ? rows : rows.FirstOrDefault());
                }
            }

            return result;
        }

        private static object ToUtc(object value, DateTimeInfo dateTimeInfo)
        {
            if (value is DateTime date && dateTimeInfo != null)
                return DateTime.SpecifyKind(date - dateTimeInfo.UtcOffset, DateTimeKind.Utc);
            return value is DateTime unspecified ? DateTime.SpecifyKind(unspecified, DateTimeKind.Utc) : value;
        }
    }
}
