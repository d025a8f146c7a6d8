/*
 * Describes to Entity Framework Core how the RecognitionPrerequisites domain class maps to a SQL
 * Server table, as runtime metadata added to a RuntimeModel. Create registers the entity with six
 * scalar properties and a primary key on Id, then returns it. CreateAnnotations takes that
 * returned entity type and attaches the table-level mapping to it. The property and key counts
 * passed to AddEntityType must agree with what Create adds after it, so adding or removing a
 * property means updating both places.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain.Configuration;
    using PrineMex.Domain.Enums;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System;
    using System.Reflection;
    
    [EntityFrameworkInternal]
    public class RecognitionPrerequisitesEntityType
    {
        /// <summary>
        /// Adds the entity type to the given model, optionally under baseEntityType. The properties
        /// are created before the key because AddKey needs the Id property object returned by
        /// AddProperty.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking finds changes by comparing current values with a copy taken when
            // the entity was loaded, so the class needs no change-notification code. propertyCount
            // 6 matches the six AddProperty calls below, and keyCount 1 matches the single key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Configuration.RecognitionPrerequisites",
                typeof(RecognitionPrerequisites),
                baseEntityType,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                propertyBag: false,
                discriminatorProperty: null,
                discriminatorValue: null,
                keyCount: 1,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                propertyCount: 6,
                navigationCount: 0,
                complexPropertyCount: 0);

            // PreferField makes EF read and write the auto-property's backing field directly, so
            // these reflection lookups must match the class's property names. Sentinel 0 marks an
            // unset Id, so an entity added with Id 0 gets its value from the database.
            // afterSaveBehavior Throw makes any change to an already saved Id fail on save.
            var recognitionPrerequisitesId = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(RecognitionPrerequisites).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionPrerequisites).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            recognitionPrerequisitesId.AddAnnotation("Relational:ColumnName", "Id");
            // IdentityColumn maps Id to a SQL Server IDENTITY column, which supplies the OnAdd
            // value.
            recognitionPrerequisitesId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // OnAddOrUpdate combined with Ignore before and after save means EF never writes
            // LastChecked in an INSERT or UPDATE. The database supplies the value, and EF reads it
            // back after saving. The sentinel is default(DateTime), which is 0001-01-01 00:00.
            var lastChecked = runtimeEntityType.AddProperty(
                "LastChecked",
                typeof(DateTime),
                propertyInfo: typeof(RecognitionPrerequisites).GetProperty("LastChecked", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionPrerequisites).GetField("<LastChecked>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastChecked.AddAnnotation("Relational:ColumnName", "LastChecked");
            lastChecked.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var prerequisiteLicenseFileValidCheckStatus = runtimeEntityType.AddProperty(
                "PrerequisiteLicenseFileValidCheckStatus",
                typeof(PrerequisiteResultStatus),
                propertyInfo: typeof(RecognitionPrerequisites).GetProperty("PrerequisiteLicenseFileValidCheckStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionPrerequisites).GetField("<PrerequisiteLicenseFileValidCheckStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The sentinel is given as the stored provider value 0 and then converted to the enum,
            // so the enum member whose underlying value is 0 counts as unset. The three status
            // properties are never generated and are saved both on insert and on update.
            prerequisiteLicenseFileValidCheckStatus.SetSentinelFromProviderValue(0);
            prerequisiteLicenseFileValidCheckStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local variable name differs from the property name
            // PrerequisiteLicenseNotEmptyCheckStatus. Only the string and the reflection names
            // bind this metadata to the class.
            var prerequisiteLicenseEmptyCheckStatus = runtimeEntityType.AddProperty(
                "PrerequisiteLicenseNotEmptyCheckStatus",
                typeof(PrerequisiteResultStatus),
                propertyInfo: typeof(RecognitionPrerequisites).GetProperty("PrerequisiteLicenseNotEmptyCheckStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionPrerequisites).GetField("<PrerequisiteLicenseNotEmptyCheckStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            prerequisiteLicenseEmptyCheckStatus.SetSentinelFromProviderValue(0);
            prerequisiteLicenseEmptyCheckStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var prerequisitesFilledInCheckStatus = runtimeEntityType.AddProperty(
                "PrerequisitesFilledInCheckStatus",
                typeof(PrerequisiteResultStatus),
                propertyInfo: typeof(RecognitionPrerequisites).GetProperty("PrerequisitesFilledInCheckStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionPrerequisites).GetField("<PrerequisitesFilledInCheckStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            prerequisitesFilledInCheckStatus.SetSentinelFromProviderValue(0);
            prerequisitesFilledInCheckStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With nullable false and maxLength 60, the mapped column holds a non-null string of
            // at most 60 characters.
            var settleTime = runtimeEntityType.AddProperty(
                "SettleTime",
                typeof(string),
                propertyInfo: typeof(RecognitionPrerequisites).GetProperty("SettleTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RecognitionPrerequisites).GetField("<SettleTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 60);
            // The column name contains a space, so EF quotes it with brackets in the SQL it sends.
            // Hand-written queries against this table must quote it the same way.
            settleTime.AddAnnotation("Relational:ColumnName", "Settle Time");
            settleTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the Id property alone. SetPrimaryKey makes this the key EF uses
            // to identify and track instances.
            var key = runtimeEntityType.AddKey(
                new[] { recognitionPrerequisitesId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds table-mapping metadata to the entity type returned by Create; it does not create
        /// the type itself.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null schema leaves the table in the connection's default schema. Null view,
            // function and SQL query names mean the entity is mapped only to the
            // RecognitionPrerequisites table, not to a view, a table-valued function or a raw
            // query.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "RecognitionPrerequisites");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", false);
        }
    }
}
