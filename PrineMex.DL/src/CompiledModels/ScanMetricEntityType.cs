/*
 * Builds the runtime Entity Framework Core metadata for ScanMetric so a context can use it without
 * building its model from conventions. Create must run first: it registers the five scalar
 * properties, the primary key and two indexes. CreateForeignKey1 and CreateForeignKey2 then look
 * those properties up by name to wire the relationships. CreateAnnotations supplies the SQL Server
 * table mapping. The counts passed to AddEntityType size the metadata collections up front, so
 * they must match what these methods add.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marked as framework infrastructure; the shape of each call follows EF Core's runtime model
    /// API rather than application logic.
    /// </summary>
    [EntityFrameworkInternal]
    public class ScanMetricEntityType
    {
        /// <summary>
        /// Registers ScanMetric on the model and returns the entity type, which the foreign key and
        /// annotation methods expect to receive afterwards.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The declared counts are 5 properties (Id, ScanMetricIdentifierId, ScanMetrics, SmId,
            // TimeStamp), 1 navigation, 2 foreign keys, 2 unnamed indexes and 1 key. Adding or
            // removing a member below means changing these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.PerformanceCounters.ScanMetric",
                typeof(ScanMetric),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorProperty: null,
                discriminatorValue: null,
                derivedTypesCount: 0,
                propertyCount: 5,
                navigationCount: 1,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1,
                servicePropertyCount: 0,
                skipNavigationCount: 0,
                namedIndexCount: 0,
                triggerCount: 0);

            // Id is database-generated on insert, and a sentinel of 0 marks it as not yet set.
            // Because afterSaveBehavior is Throw, saving a changed Id on an existing row raises an
            // exception.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ScanMetric).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.PerformanceCounters.ScanMetric).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                providerValueComparer: null,
                valueComparer: null,
                sentinel: 0);
            // With IdentityColumn, SQL Server assigns Id using the identity seed and increment set
            // in CreateAnnotations.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable key into the optional ScanMetricIdentifier relationship, read and written
            // through the private _scanMetricIdentifierId field.
            var scanMetricIdentifierId = runtimeEntityType.AddProperty(
                "ScanMetricIdentifierId",
                typeof(int?),
                propertyInfo: typeof(ScanMetric).GetProperty("ScanMetricIdentifierId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanMetric).GetField("_scanMetricIdentifierId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // This name is only used when the entity is serialized as JSON in a relational column;
            // the property keeps its CLR name elsewhere.
            scanMetricIdentifierId.AddAnnotation("Relational:JsonPropertyName", "SmiId");
            scanMetricIdentifierId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PerformanceMetrics is stored through a provider type whose zero value is 0L. That
            // zero, converted back, is the sentinel EF treats as unset.
            var scanMetrics = runtimeEntityType.AddProperty(
                "ScanMetrics",
                typeof(PerformanceMetrics),
                propertyInfo: typeof(ScanMetric).GetProperty("ScanMetrics", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanMetric).GetField("_scanMetrics", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            scanMetrics.SetSentinelFromProviderValue(0L);
            // The column is named Metrics, not ScanMetrics, so it does not share a name with the
            // navigation on PerformanceCountersScan.
            scanMetrics.AddAnnotation("Relational:ColumnName", "Metrics");
            scanMetrics.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SmId is the required owner key for the cascade relationship in CreateForeignKey2; 0
            // counts as not yet assigned.
            var smId = runtimeEntityType.AddProperty(
                "SmId",
                typeof(int),
                propertyInfo: typeof(ScanMetric).GetProperty("SmId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanMetric).GetField("_smId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            smId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TimeStamp is a float in memory but a decimal in the provider, so every read and
            // write converts between the two.
            var timeStamp = runtimeEntityType.AddProperty(
                "TimeStamp",
                typeof(float),
                propertyInfo: typeof(ScanMetric).GetProperty("TimeStamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanMetric).GetField("_timeStamp", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: typeof(decimal),
                valueGeneratorFactory: null,
                valueConverter: null,
                providerValueComparer: null,
                valueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // The sentinel is given as provider value 0m, meaning a TimeStamp of 0 after
            // conversion is treated as unset.
            timeStamp.SetSentinelFromProviderValue(0m);
            // The column name differs only in casing from the property ("Timestamp" vs
            // "TimeStamp").
            timeStamp.AddAnnotation("Relational:ColumnName", "Timestamp");
            timeStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // One index per foreign key column, so lookups by identifier or by owning scan do not
            // scan the table.
            var index = runtimeEntityType.AddIndex(
                new[] { scanMetricIdentifierId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { smId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects Create to have run on declaringEntityType and the principal to already have a
        /// key on Id; otherwise FindProperty or FindKey returns nothing to build on.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional, non-unique link, so many metrics can share one identifier. ClientSetNull
            // nulls ScanMetricIdentifierId on tracked metrics when their identifier is deleted,
            // but configures no cascade in the database.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanMetricIdentifierId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false,
                unique: false);

            // The navigation lives on the dependent ScanMetric. FieldDuringConstruction writes the
            // backing field while materializing query results and uses the property afterwards.
            var scanMetricIdentifier = declaringEntityType.AddNavigation("ScanMetricIdentifier",
                runtimeForeignKey,
                onDependent: true,
                typeof(ScanMetricIdentifier),
                typeof(ScanMetric).GetProperty("ScanMetricIdentifier", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(ScanMetric).GetField("<ScanMetricIdentifier>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Makes PerformanceCountersScan the owner of its metrics through SmId. The collection
        /// navigation is added to the principal, not to ScanMetric.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With required and ownership set, a metric cannot exist without its scan, and
            // deleting the scan cascades to its ScanMetrics rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SmId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: true);

            var performanceCountersScan = principalEntityType.AddNavigation("ScanMetrics",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ScanMetric>),
                typeof(PerformanceCountersScan).GetProperty("ScanMetrics", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(PerformanceCountersScan).GetField("<ScanMetrics>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the ScanMetrics table in the default schema (null schema) with no
        /// view mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // Identity seed 1 and increment 1 for the Id column.
            runtimeEntityType.AddAnnotation("SqlServer:Identity", "1, 1");
            runtimeEntityType.AddAnnotation("Relational:ViewDefinitionSql", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScanMetrics");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes SQL Server inserts and updates for this table avoid the OUTPUT clause
            // when reading back generated values.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
