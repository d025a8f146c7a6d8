/*
 * Describes the AssetServiceUni entity to Entity Framework Core as prebuilt runtime metadata, so
 * the model need not be built from conventions at startup. Create registers the entity type with
 * seven scalar properties, each tied to its public property and compiler-generated backing field,
 * with nullability, maximum length, column name and value-generation settings, and makes Id the
 * primary key. CreateAnnotations then adds the table-level mapping, which places the rows in
 * dbo.tblassetsservice. The RuntimeEntityType that Create returns is the object CreateAnnotations
 * expects, so Create has to run first.
 */
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// This attribute marks the class as Entity Framework Core internal API, which may change
    /// between EF releases without notice.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AssetServiceUniEntityType
    {
        /// <summary>
        /// Passing a null baseEntityType registers the entity as a root type with no inheritance
        /// parent, and the count arguments only size the metadata collections in advance.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Services.AssetServiceUni",
                typeof(global::PrineMex.Domain.Services.AssetServiceUni),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                keyCount: 1);

            // ValueGenerated.OnAdd combined with sentinel 0 lets EF treat an Id of 0 as unset, so
            // a new entity with Id 0 gets its key from the database on insert.
            // PropertySaveBehavior.Throw makes SaveChanges fail if an already saved Id is
            // modified.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The value "1, 1" is the identity seed and increment, so the first inserted row gets
            // Id 1, the next 2, and so on.
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // With nullable set to true, a null SyncId is accepted, and the 450 limit becomes part
            // of the column's mapped string type.
            var syncId = runtimeEntityType.AddProperty(
                "SyncId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetProperty("SyncId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetField("<SyncId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 450);
            // The column-name annotation fixes the database column explicitly instead of leaving
            // it to naming conventions.
            syncId.AddAnnotation("Relational:ColumnName", "SyncId");
            syncId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No nullable argument is given here, so date is required, and its sentinel is
            // DateTime's default value. Because nothing generates this value, an entity left at
            // that default is saved with it unchanged.
            var date = runtimeEntityType.AddProperty(
                "date",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetProperty("date", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetField("<date>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // Both the column and the property are named in lower case here, so the SQL column is
            // date.
            date.AddAnnotation("Relational:ColumnName", "date");
            date.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is non-nullable and limited to 40 characters, the shortest limit of any string
            // property in this entity.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 40);
            // The column name is lower-case name while the property is Name. Queries written in
            // raw SQL must use the column name.
            name.AddAnnotation("Relational:ColumnName", "name");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This property maps to the column mainAssetType, which differs from the property name
            // only in the case of its first letter.
            var mainAssetType = runtimeEntityType.AddProperty(
                "MainAssetType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetProperty("MainAssetType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetField("<MainAssetType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 450);
            mainAssetType.AddAnnotation("Relational:ColumnName", "mainAssetType");
            mainAssetType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Type allows up to 1000 characters, more than any other string property in this
            // entity.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1000);
            type.AddAnnotation("Relational:ColumnName", "type");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // UniqueRecordIdd is used exactly as spelled for the property, its backing field and
            // its column, so renaming any one of them breaks the mapping.
            var uniqueRecordIdd = runtimeEntityType.AddProperty(
                "UniqueRecordIdd",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetProperty("UniqueRecordIdd", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Services.AssetServiceUni).GetField("<UniqueRecordIdd>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 450);
            uniqueRecordIdd.AddAnnotation("Relational:ColumnName", "UniqueRecordIdd");
            uniqueRecordIdd.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key holds only the Id property, so each row is identified by its identity value
            // alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making this key the primary key is what allows EF to track and update
            // AssetServiceUni instances.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the store-object annotations that decide where the entity is read from and written
        /// to.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations mean the entity maps only to a table,
            // never to a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Combined with the dbo schema above, the table name makes the entity map to
            // dbo.tblassetsservice.
            runtimeEntityType.AddAnnotation("Relational:TableName", "tblassetsservice");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This setting applies only if the model runs on the Sqlite provider, where it tells
            // EF not to use a RETURNING clause when saving.
            runtimeEntityType.AddAnnotation("Sqlite:UseSqlReturningClause", false);
        }
    }
}
