/*
 * Describes to EF Core, from fixed values, how the PrivacyConfiguration entity maps to a SQL
 * Server table, so no mapping has to be worked out at run time. Create adds the entity type to the
 * RuntimeModel it is given. It binds each of the six properties to its CLR property and backing
 * field through reflection, then adds column and value-generation annotations and sets a
 * single-column primary key. CreateAnnotations takes the RuntimeEntityType that Create returns and
 * adds the table-level annotations, so Create has to run first.
 */
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// This EF Core attribute marks the class as internal to the library's infrastructure rather
    /// than as public API surface.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class PrivacyConfigurationEntityType
    {
        /// <summary>
        /// Builds the runtime metadata for PrivacyConfiguration from precomputed values instead of
        /// running model building at startup, so it must be kept in step with the entity class and
        /// its mapping. The property and key counts passed to AddEntityType must match the number
        /// of properties and keys added below.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The entity is registered under its full type name. A null baseEntityType leaves it
            // outside any inheritance hierarchy. The count of 6 covers Id, IsUnicodeColumn, Name,
            // Timestamp, User and Value, and the single key is the one built from id at the end.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Privacy.PrivacyConfiguration",
                typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration),
                baseEntityType,
                propertyCount: 6,
                keyCount: 1);

            // The DeclaredOnly lookups find the property and field only if PrivacyConfiguration
            // declares them itself, not a base class. "<Id>k__BackingField" is the hidden field C#
            // creates for an auto-property. Sentinel 0 makes an Id of 0 count as unset, so an
            // insert leaves it to the database. AfterSaveBehavior Throw makes SaveChanges throw if
            // a saved Id is changed.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Every explicit column name in this entity is lower-case or snake_case, so the CLR
            // name Id maps to the column id.
            id.AddAnnotation("Relational:ColumnName", "id");
            // IdentityColumn marks id as a SQL Server IDENTITY column, so the database generates
            // the value on insert, which matches ValueGenerated.OnAdd above.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Reads and writes can go through the backing field _isUnicodeColumn, not just the
            // public property. Sentinel false is the CLR default for bool and marks the value as
            // unset. ValueGenerated.Never means EF stores whatever the object holds.
            var isUnicodeColumn = runtimeEntityType.AddProperty(
                "IsUnicodeColumn",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetProperty("IsUnicodeColumn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetField("_isUnicodeColumn", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: false);
            isUnicodeColumn.AddAnnotation("Relational:ColumnName", "is_unicode_column");
            // None states that this non-key column has no IDENTITY or sequence behind it, in
            // contrast to id.
            isUnicodeColumn.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is a nullable string with no maxLength, so unlike User it has no length limit
            // recorded in this metadata.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetField("_name", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // The property Name maps to the column name.
            name.AddAnnotation("Relational:ColumnName", "name");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Despite its name, Timestamp is an ordinary nullable DateTime. It is not a
            // concurrency token or row version, and with ValueGenerated.Never neither EF nor the
            // database fills it in. Null means no time was set.
            var timestamp = runtimeEntityType.AddProperty(
                "Timestamp",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetProperty("Timestamp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetField("_timestamp", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // The property Timestamp maps to the column timestamp.
            timestamp.AddAnnotation("Relational:ColumnName", "timestamp");
            timestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // User is the only string property here with a length limit: maxLength 60 records that
            // the column holds at most 60 characters. Nullable string properties take no sentinel.
            var user = runtimeEntityType.AddProperty(
                "User",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetProperty("User", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetField("_user", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 60);
            // The property User maps to the column user.
            user.AddAnnotation("Relational:ColumnName", "user");
            user.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Value is a non-nullable int with sentinel 0, the CLR default. Because it is never
            // generated, a 0 is saved as a normal value.
            var value = runtimeEntityType.AddProperty(
                "Value",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetProperty("Value", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Privacy.PrivacyConfiguration).GetField("_value", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // Value has no column-name annotation, so the column name follows the model's default
            // naming for the property instead of the explicit snake_case names given to the other
            // five columns.
            value.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key consists of id alone, so id must be unique for each row of the
            // table.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // AddKey on its own would only create an alternate key, and only SetPrimaryKey makes
            // id the primary key used for identity tracking and updates.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned entity type is what CreateAnnotations expects as its argument.
            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to the table privacy.configuration; the null function, SQL query and
        /// view annotations mean it is read only from that table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the TableName annotation, this places the table in the privacy schema,
            // so the entity's rows live in privacy.configuration.
            runtimeEntityType.AddAnnotation("Relational:Schema", "privacy");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name configuration is set explicitly rather than taken from the entity
            // type name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "configuration");
            // ViewName and ViewSchema are both set to null, so that no view is mapped for this
            // entity.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // The part of this annotation name after the type name is an odd name and is kept as
            // it stands; it is stored on the entity type with the value false and is only read by
            // code that asks for this exact annotation name.
            runtimeEntityType.AddAnnotation("PrineMex.DL.CompiledModels.PrivacyConfigurationEntityType:Morgan", false);
        }
    }
}
