/*
 * Builds the runtime metadata Entity Framework Core uses for AzureAdScanningTarget, so the model
 * need not be discovered by reflection at startup. Create registers the entity's properties,
 * primary key and index. CreateForeignKey1 then links LastScanLogId to a ScanSchedule and adds the
 * LastScanLog navigation. CreateAnnotations maps the entity to the dbo.ScanningTarget table.
 * CreateForeignKey1 looks properties and keys up by name, so Create must already have run for both
 * this entity and the principal entity.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.Update;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using PrineMex.Domain.ScanningTargets;
    using PrineMex.Domain.AzureAd;
    
    /// <summary>
    /// Holds only static factory methods that fill a RuntimeModel; it keeps no state of its own
    /// between calls.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class AzureAdScanningTargetEntityType
    {
        /// <summary>
        /// Returns the entity type after adding ten scalar properties, the Id primary key and an
        /// index on LastScanLogId. Each property is bound both to its public property and to its
        /// compiler-generated backing field, so EF can read and write values without calling the
        /// property accessors.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's internal collections up front and match what this file
            // adds: ten properties, one key and one index. The single foreign key is added later
            // by CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureAd.AzureAdScanningTarget",
                typeof(AzureAdScanningTarget),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is declared on the base ScanningTarget type, so the lookup uses that type;
            // DeclaredOnly would not find it on AzureAdScanningTarget. Sentinel 0 means an Id of 0
            // counts as not yet set, so the value is generated on insert. Throw means that
            // changing Id on an entity that is already saved makes SaveChanges fail.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                nullable: false,
                concurrencyToken: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The sequence name is recorded on the property, but the strategy set on the next line
            // is IdentityColumn, so on insert the key comes from the column's identity.
            Id.AddAnnotation("SqlServer:HiLoSequenceName", "ScanningTargetSequence");
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Like most string columns here, AgentId is nullable and has a max length; 128 becomes
            // the column size and caps the stored value.
            var AgentId = runtimeEntityType.AddProperty(
                "AgentId",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("AgentId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<AgentId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128);
            // Properties without a column-name annotation, such as Disabled, LastScanLogId and
            // ScanEnabled, map to a column named after the property.
            AgentId.AddAnnotation("Relational:ColumnName", "agent_id");
            // None marks a plain column with no identity or sequence. The same annotation follows
            // every non-key property.
            AgentId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var ClientName = runtimeEntityType.AddProperty(
                "ClientName",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("ClientName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<ClientName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1000);
            ClientName.AddAnnotation("Relational:ColumnName", "client_name");
            ClientName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Disabled is a non-nullable bool with sentinel false. Because it is never generated,
            // false is simply written as stored data.
            var Disabled = runtimeEntityType.AddProperty(
                "Disabled",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("Disabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<Disabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                concurrencyToken: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            Disabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DiscoveredOn is stored as a string of up to 500 characters, not as a date type.
            var DiscoveredOn = runtimeEntityType.AddProperty(
                "DiscoveredOn",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("DiscoveredOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<DiscoveredOn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500);
            DiscoveredOn.AddAnnotation("Relational:ColumnName", "discovered_on");
            DiscoveredOn.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LastScanEnd is a nullable DateTime, so null both means no value and is its sentinel.
            var LastScanEnd = runtimeEntityType.AddProperty(
                "LastScanEnd",
                typeof(DateTime?),
                propertyInfo: typeof(ScanningTarget).GetProperty("LastScanEnd", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<LastScanEnd>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            // The column name differs from the property name, so SQL written by hand must use
            // last_scanned_scanend.
            LastScanEnd.AddAnnotation("Relational:ColumnName", "last_scanned_scanend");
            LastScanEnd.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LastScanLogId and SourceId are declared on AzureAdScanningTarget itself, so the
            // reflection lookups use that type rather than ScanningTarget.
            var LastScanLogId = runtimeEntityType.AddProperty(
                "LastScanLogId",
                typeof(int),
                propertyInfo: typeof(AzureAdScanningTarget).GetProperty("LastScanLogId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdScanningTarget).GetField("<LastScanLogId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                concurrencyToken: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            LastScanLogId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var ScanEnabled = runtimeEntityType.AddProperty(
                "ScanEnabled",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("ScanEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<ScanEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                concurrencyToken: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            ScanEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SourceId is required (nullable false) and limited to 100 characters. Saving a null
            // SourceId is rejected.
            var SourceId = runtimeEntityType.AddProperty(
                "SourceId",
                typeof(string),
                propertyInfo: typeof(AzureAdScanningTarget).GetProperty("SourceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdScanningTarget).GetField("<SourceId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                concurrencyToken: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            SourceId.AddAnnotation("Relational:ColumnName", "source_id");
            SourceId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SsoName is also required, and its 60-character limit is the tightest of the string
            // columns.
            var SsoName = runtimeEntityType.AddProperty(
                "SsoName",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("SsoName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<SsoName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                concurrencyToken: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 60);
            SsoName.AddAnnotation("Relational:ColumnName", "sso_name");
            SsoName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key has the single column Id. CreateForeignKey1 on another entity can find it
            // through FindKey with the Id property.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            // This is the one unnamed index counted above. It lets rows be looked up by the
            // foreign-key column LastScanLogId.
            var index = runtimeEntityType.AddIndex(
                new[] { LastScanLogId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Must run after Create has added LastScanLogId here and after the principal ScanSchedule
        /// entity has a key on its Id; otherwise FindProperty or FindKey returns null. Returns the
        /// key so the caller can keep building the model.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required true matches the non-nullable int column: every target must point to an
            // existing principal row. With ClientSetNull, the database gets no delete action, and
            // any handling of dependents happens in EF's change tracker.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LastScanLogId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // onDependent true places LastScanLog on this entity, the side that holds the foreign
            // key. Its CLR type is ScanSchedule, and it is backed by an auto-property field like
            // the scalar properties.
            var LastScanLog = declaringEntityType.AddNavigation("LastScanLog",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.ScanSchedules.ScanSchedule),
                propertyInfo: typeof(AzureAdScanningTarget).GetProperty("LastScanLog", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AzureAdScanningTarget).GetField("<LastScanLog>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Only the foreign key is returned; the navigation stays registered on
            // declaringEntityType.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the entity-level relational mapping. Null function, query and view names mean the
        /// entity is read from and written to a plain table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name and the dbo schema together make up the full name dbo.ScanningTarget
            // used in generated SQL.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScanningTarget");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to it are still produced.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
