/*
 * Builds the Entity Framework Core runtime metadata for RemoteConfiguration rows. Create registers
 * the entity type on a RuntimeModel with six properties and a single-column primary key on Key.
 * CreateAnnotations then attaches the table-level relational settings to an entity type such as
 * the one Create returns. Each property is bound by reflection to both its public property and its
 * auto-property backing field, which lets EF read and write values through the field when field
 * access is preferred. Column types, lengths and SQL Server value-generation choices are stored as
 * annotations for the provider to read when it builds SQL.
 */
using System;
using System.Reflection;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 164, 162

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Returns the RemoteConfiguration entity type built on the model, with its properties, primary
    /// key and table mapping.
    /// </summary>
    [EntityFrameworkInternal]
    public class RemoteConfigurationEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The property and key counts match the six AddProperty calls and the one AddKey
            // below, so keep them in step when properties are added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Configuration.RemoteConfiguration",
                typeof(RemoteConfiguration),
                baseEntityType,
                propertyCount: 6,
                keyCount: 1);

            // Key gets its value on insert. With sentinel 0, an entity whose Key is still 0 counts
            // as having no value yet, so the database assigns one. After the row is saved,
            // PropertySaveBehavior.Throw makes EF reject any change to Key.
            var key = runtimeEntityType.AddProperty(
                "Key",
                typeof(int),
                propertyInfo: typeof(RemoteConfiguration).GetProperty("Key", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RemoteConfiguration).GetField("<Key>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // IdentityColumn tells SQL Server to produce Key values as an IDENTITY column.
            key.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var category = runtimeEntityType.AddProperty(
                "Category",
                typeof(ConfigurationCategory),
                propertyInfo: typeof(RemoteConfiguration).GetProperty("Category", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RemoteConfiguration).GetField("<Category>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The sentinel is given as the stored value 0, so EF treats the enum member stored as
            // 0 as the unset value for Category.
            category.SetSentinelFromProviderValue(0);
            category.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var item = runtimeEntityType.AddProperty(
                "Item",
                typeof(string),
                propertyInfo: typeof(RemoteConfiguration).GetProperty("Item", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RemoteConfiguration).GetField("<Item>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50);

            // Together with maxLength 50, this maps Item to a non-Unicode column of at most 50
            // characters.
            item.AddAnnotation("Relational:ColumnType", "varchar(50)");
            item.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other properties, Value uses PropertyAccessMode.Property. EF therefore
            // goes through the public getter and setter, and any logic in them, instead of writing
            // the backing field.
            var value = runtimeEntityType.AddProperty(
                "Value",
                typeof(string),
                propertyInfo: typeof(RemoteConfiguration).GetProperty("Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RemoteConfiguration).GetField("<Value>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                maxLength: 4000);

            // The column name is set explicitly and matches the property name. The varchar(4000)
            // type keeps Value non-Unicode with a 4000-character limit.
            value.AddAnnotation("Relational:ColumnName", "Value");
            value.AddAnnotation("Relational:ColumnType", "varchar(4000)");
            value.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Environment has no length limit or column type annotation here, so its column type
            // is left to the provider's default for strings.
            var environment = runtimeEntityType.AddProperty(
                "Environment",
                typeof(string),
                propertyInfo: typeof(RemoteConfiguration).GetProperty("Environment", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RemoteConfiguration).GetField("<Environment>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            environment.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A null LastChangedTimestamp is stored as NULL, and non-null values go into a
            // datetime2 column.
            var lastChangedTimestamp = runtimeEntityType.AddProperty(
                "LastChangedTimestamp",
                typeof(DateTime?),
                propertyInfo: typeof(RemoteConfiguration).GetProperty("LastChangedTimestamp", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RemoteConfiguration).GetField("<LastChangedTimestamp>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            lastChangedTimestamp.AddAnnotation("Relational:ColumnType", "datetime2");
            lastChangedTimestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is made from Key alone.
            var key0 = runtimeEntityType.AddKey(
                new[] { key });

            runtimeEntityType.SetPrimaryKey(key0);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity type to the dbo.RemoteConfiguration table. The function, SQL query and
        /// view entries are null, so only the table is used.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "RemoteConfiguration");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False tells the SQL Server provider not to use an OUTPUT clause when it reads back
            // store-generated values such as Key after an insert.
            runtimeEntityType.AddAnnotation("Relational:UseSqlOutputClause", false);
        }
    }
}
