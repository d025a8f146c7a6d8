/*
 * Builds Entity Framework Core runtime metadata for the PrineMex.Domain.NewFeature class so a
 * RuntimeModel can map it without building the model from conventions. Create registers the entity
 * type in the given model, adds nine scalar properties bound to their auto-property backing
 * fields, and makes Id the single-column primary key. CreateAnnotations then maps that entity type
 * to the dbo.NewFeature table. CreateAnnotations takes the RuntimeEntityType as a parameter, so it
 * needs the instance that Create returned.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The EntityFrameworkInternal attribute marks this type as part of Entity Framework Core's
    /// internal API surface, not a public application contract.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class NewFeatureEntityType
    {
        /// <summary>
        /// A null baseEntityType, the default, registers NewFeature as a root type with no
        /// inheritance parent; the returned entity type is the one to hand to CreateAnnotations.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added below: nine AddProperty calls, one AddKey and no
            // navigations, complex properties or named indexes. Keep them in step when a property
            // or key is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.NewFeature",
                typeof(global::PrineMex.Domain.NewFeature),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 9,
                navigationCount: 0,
                complexPropertyCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // PreferField makes EF read and write the backing field directly instead of going
            // through the property accessors. Throw means a change to Id on an entity that has
            // already been saved fails at save time. Sentinel 0 marks an Id of 0 as not yet set.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The property is Id but the database column is named ID, so raw SQL and migrations
            // must use ID.
            id.AddAnnotation("Relational:ColumnName", "ID");
            // With strategy None and no valueGenerated argument, Id is not an identity column, so
            // the application supplies the value.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Enabled is a non-nullable bool with sentinel false. The returned property is not
            // kept because its only annotation is chained directly onto the call.
            runtimeEntityType.AddProperty(
                "Enabled",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("Enabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<Enabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false).AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Initiator is the first of the two nullable strings, limited to 250 characters.
            var initiator = runtimeEntityType.AddProperty(
                "Initiator",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("Initiator", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<Initiator>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 250);
            // The column type is recorded as plain nvarchar; the length limit is carried
            // separately by maxLength, which is 250 here.
            initiator.AddAnnotation("Relational:ColumnType", "nvarchar");
            initiator.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local is named model_ so it does not clash with the model parameter of Create.
            // Model is a required string, because no nullable argument is passed, and is capped at
            // 50 characters.
            var model_ = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("Model", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<Model>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 50);
            model_.AddAnnotation("Relational:ColumnType", "nvarchar");
            model_.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is required and capped at 250 characters, the same shape as SupportPageUrl
            // below.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 250);
            name.AddAnnotation("Relational:ColumnType", "nvarchar");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SupportPageUrl is stored as ordinary required text of up to 250 characters. Nothing
            // here checks that it holds a URL.
            var supportPageUrl = runtimeEntityType.AddProperty(
                "SupportPageUrl",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("SupportPageUrl", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<SupportPageUrl>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 250);
            supportPageUrl.AddAnnotation("Relational:ColumnType", "nvarchar");
            supportPageUrl.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ToggleId is a nullable int column only. No navigation is added (navigationCount is
            // 0), so this type does not configure it as a relationship.
            runtimeEntityType.AddProperty(
                "ToggleId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("ToggleId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<ToggleId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true).AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TimeStamp is held as a nullable string of up to 250 characters. No concurrencyToken
            // or value-generation argument is passed, so EF treats it as ordinary data.
            var timeStamp = runtimeEntityType.AddProperty(
                "TimeStamp",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("TimeStamp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<TimeStamp>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 250);
            timeStamp.AddAnnotation("Relational:ColumnType", "nvarchar");
            timeStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Version is a required string capped at 50 characters. Like TimeStamp, it carries no
            // concurrency or generation setting.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.NewFeature).GetProperty("Version", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.NewFeature).GetField("<Version>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 50);
            version.AddAnnotation("Relational:ColumnType", "nvarchar");
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key list has capacity 1 and holds only id, so the key is a single column, not a
            // composite.
            var properties = new global::System.Collections.Generic.List<global::Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty>(1);
            properties.Add(id);
            var key = runtimeEntityType.AddKey(
                properties);
            // Registering the key as primary lets EF track NewFeature entities by Id; this is the
            // one key counted by keyCount.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Table mapping is added in this separate step after Create has produced the entity type.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query, view name and view schema leave the type mapped
            // only to the table, not to a function, a query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema dbo and table name NewFeature together place the rows in dbo.NewFeature.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "NewFeature");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_EntityTypeBuilderOriginalValueBufferCount", false);
        }
    }
}
