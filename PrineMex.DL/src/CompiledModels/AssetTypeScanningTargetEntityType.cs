/*
 * Describes to Entity Framework Core's runtime model how AssetTypeScanningTarget rows are stored
 * in the SQL Server table dbo.AssetTypeScanningTargets. Create registers the entity with its
 * twelve scalar properties, the inline ScanSchedule complex property, the Id primary key and three
 * indexes. The three CreateForeignKey methods then link ScanGroupId, SystemReportId and ServerId
 * to their principal types and add the matching navigations, and CreateAnnotations sets the table
 * mapping. Each foreign-key method looks up columns by name with FindProperty and FindKey, so
 * Create must already have run on this type, and the principal must already carry the referenced
 * key. Members are reached through reflection handles on properties and backing fields, so
 * renaming a domain member or field means changing the matching string here.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the type as part of EF Core's internal API surface; its static members are used while
    /// the runtime model is assembled.
    /// </summary>
    [EntityFrameworkInternal]
    public class AssetTypeScanningTargetEntityType
    {
        /// <summary>
        /// Adds the entity type to the model with its scalar properties, the ScanSchedule complex
        /// property, key and indexes, and returns it so foreign keys and annotations can be
        /// attached afterwards. With baseEntityType left null the type has no EF base type, so
        /// members declared on ScanningTarget (Id, Description, Meta and others) are mapped here as
        /// this type's own columns.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments presize the type's collections and match what is added: 12
            // AddProperty calls below, one complex property, three navigations and three foreign
            // keys from the CreateForeignKey methods, three AddIndex calls and one key. Adding or
            // removing a member means updating the matching count.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.AssetTypeScanningTarget",
                typeof(AssetTypeScanningTarget),
                baseEntityType,
                propertyCount: 12,
                complexPropertyCount: 1,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // Id is declared on ScanningTarget, so the lookup targets that type; with
            // DeclaredOnly, asking AssetTypeScanningTarget would return null. ValueGenerated.OnAdd
            // with sentinel 0 means a new entity whose Id is still 0 gets its value from the
            // database on insert, and PropertySaveBehavior.Throw makes EF throw if Id is changed
            // after the row has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column name is set to the backing field's name, so the SQL column is literally
            // <Id>k__BackingField rather than Id; raw SQL and migrations must use that exact name.
            id.AddAnnotation("Relational:ColumnName", "<Id>k__BackingField");
            // IdentityColumn makes SQL Server assign Id through an IDENTITY column, which is what
            // supplies the value on insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int read and written through the _scanGroupId field rather than the setter;
            // it is the dependent column of the relationship built in CreateForeignKey1, and null
            // leaves that relationship unset.
            var scanGroupId = runtimeEntityType.AddProperty(
                "ScanGroupId",
                typeof(int?),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("ScanGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeScanningTarget).GetField("_scanGroupId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // None turns off SQL Server value generation, so the column takes whatever the entity
            // holds; every non-key column in this type and in the schedule complex type carries
            // the same setting.
            scanGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Values move through the auto-property backing field <AssetGroupId>k__BackingField,
            // so the member must stay an auto-property for this field lookup to find anything.
            var assetGroupId = runtimeEntityType.AddProperty(
                "AssetGroupId",
                typeof(int),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("AssetGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.AssetTypeScanningTarget).GetField("<AssetGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            assetGroupId.AddAnnotation("Relational:ColumnName", "AssetGroupId");
            assetGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Declared on ScanningTarget, so reflection looks there; the metadata limits it to 128
            // characters, stores it as nvarchar and allows null.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            description.AddAnnotation("Relational:ColumnName", "Description");
            description.AddAnnotation("Relational:ColumnType", "nvarchar");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Declared as bool? so the column can hold three states: true, false, or null when
            // never set.
            var ignoreDuplicateIps = runtimeEntityType.AddProperty(
                "IgnoreDuplicateIps",
                typeof(bool?),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("IgnoreDuplicateIps", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeScanningTarget).GetField("_ignoreDuplicateIps", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ignoreDuplicateIps.AddAnnotation("Relational:ColumnName", "IgnoreDuplicateIps");
            ignoreDuplicateIps.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Allows up to 1000 characters in the metadata; because a field is supplied, EF by
            // default reads and writes _meta directly instead of going through the property.
            var meta = runtimeEntityType.AddProperty(
                "Meta",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Meta", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("_meta", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1000);
            meta.AddAnnotation("Relational:ColumnName", "Meta");
            meta.AddAnnotation("Relational:ColumnType", "nvarchar");
            meta.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool whose sentinel false is the CLR default, so false is the value EF
            // treats as not set for this property.
            var useRecurringScanSchedule = runtimeEntityType.AddProperty(
                "UseRecurringScanSchedule",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("UseRecurringScanSchedule", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("_useRecurringScanSchedule", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            useRecurringScanSchedule.AddAnnotation("Relational:ColumnName", "UseRecurringScanSchedule");
            useRecurringScanSchedule.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable timestamp stored as SQL Server datetime, which has a narrower range than
            // DateTime and rounds to about a three-hundredth of a second, so a value read back can
            // differ slightly from the one written.
            var deletedDateTime = runtimeEntityType.AddProperty(
                "DeletedDateTime",
                typeof(DateTime?),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("DeletedDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeScanningTarget).GetField("_deletedDateTime", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            deletedDateTime.AddAnnotation("Relational:ColumnName", "DeletedDateTime");
            deletedDateTime.AddAnnotation("Relational:ColumnType", "datetime");
            deletedDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // String column with no length limit in the metadata; it is the dependent column of
            // CreateForeignKey2 and gets its own index below.
            var systemReportId = runtimeEntityType.AddProperty(
                "SystemReportId",
                typeof(string),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("SystemReportId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeScanningTarget).GetField("_systemReportId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            systemReportId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var createdBy = runtimeEntityType.AddProperty(
                "CreatedBy",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("CreatedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("_createdBy", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            createdBy.AddAnnotation("Relational:ColumnName", "CreatedBy");
            createdBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // String column declared on ScanningTarget; CreateForeignKey3 matches it against the
            // principal's ServerId property rather than an Id, and it is indexed below.
            var serverId = runtimeEntityType.AddProperty(
                "ServerId",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("ServerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("_serverId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            serverId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plain string column reached through the auto-property backing field
            // <Type>k__BackingField, so the member must remain an auto-property for this lookup to
            // succeed.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.AssetTypeScanningTarget).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            type.AddAnnotation("Relational:ColumnName", "Type");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the ScanSchedule complex property; its seventeen fields become columns of the
            // same row, not a separate table, and the returned handle is not needed here.
            ScanScheduleComplexProperty.Create(runtimeEntityType);

            // AddKey registers the single-column key over Id, and SetPrimaryKey then makes it the
            // primary key; without the second call it would only be an alternate key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the three indexes covers one foreign-key column (ScanGroupId,
            // SystemReportId, ServerId) so lookups by those values can seek rather than scan; they
            // are unnamed, so their names come from convention.
            var index = runtimeEntityType.AddIndex(
                new[] { scanGroupId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { systemReportId });

            var index1 = runtimeEntityType.AddIndex(
                new[] { serverId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links ScanGroupId to the principal's key on its GroupId property and adds the AssetGroup
        /// navigation on this side only, so the principal gets no inverse collection from this
        /// method. FindKey finds that key only if the principal already declares one over GroupId,
        /// so the principal type must be fully created first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull means that when a tracked principal is deleted, EF sets ScanGroupId to
            // null on tracked dependents instead of relying on a database cascade; required false
            // allows a null foreign key, and unique false lets many targets point at one
            // principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanGroupId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("GroupId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false,
                unique: false);

            // onDependent true places the navigation on AssetTypeScanningTarget; the lookup flags
            // include NonPublic so a non-public AssetGroup property is still found, and the value
            // is written through its backing field.
            var assetGroup = declaringEntityType.AddNavigation("AssetGroup",
                runtimeForeignKey,
                onDependent: true,
                typeof(AssetGroup),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("AssetGroup", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeScanningTarget).GetField("<AssetGroup>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1 for SystemReportId: the string column points at the
        /// principal's key on Id and exposes the SystemReport navigation on this side.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional and non-unique like the other links: a null SystemReportId means no related
            // report, and deleting a tracked principal clears this column on tracked targets
            // rather than removing them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SystemReportId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false,
                unique: false);

            var systemReport = declaringEntityType.AddNavigation("SystemReport",
                runtimeForeignKey,
                onDependent: true,
                typeof(SystemReport),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("SystemReport", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeScanningTarget).GetField("<SystemReport>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Joins ServerId to the principal key on the principal's own ServerId property, not an Id
        /// column, so the relationship is by that string value; the principal must declare a key
        /// over ServerId for FindKey to return it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ServerId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ServerId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false,
                unique: false);

            // Navigation typed as the domain class AsServer, found with the same reflection flags
            // as the other two navigations and set through its backing field.
            var server = declaringEntityType.AddNavigation("Server",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AsServer),
                propertyInfo: typeof(AssetTypeScanningTarget).GetProperty("Server", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetTypeScanningTarget).GetField("<Server>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table AssetTypeScanningTargets in schema dbo. The null function,
        /// SQL query, view and view-schema entries state that rows come from the table itself, and
        /// IsTableExcludedFromMigrations false keeps the table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetTypeScanningTargets");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }

        /// <summary>
        /// Holds the construction of the ScanSchedule complex property so Create can add it in one
        /// call.
        /// </summary>
        public static class ScanScheduleComplexProperty
        {
            /// <summary>
            /// Adds ScanSchedule as a complex property of type RecurringScanSchedule and maps each
            /// of its 17 fields to a column of the owning table. The property handle comes from the
            /// generic base ScanningTarget&lt;RecurringScanSchedule&gt;, where ScanSchedule is
            /// declared, while the value is stored through the _scanSchedule field on
            /// AssetTypeScanningTarget.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false means a schedule object must be present whenever the entity is
                // saved; collection false makes it one value per row, and propertyCount 17 matches
                // the AddProperty calls below.
                var scanSchedule = declaringType.AddComplexProperty(
                    "ScanSchedule",
                    typeof(RecurringScanSchedule),
                    targetTypeName: "PrineMex.Domain.ScanSchedules.RecurringScanSchedule",
                    targetType: typeof(RecurringScanSchedule),
                    propertyInfo: typeof(ScanningTarget<RecurringScanSchedule>).GetProperty("ScanSchedule", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AssetTypeScanningTarget).GetField("_scanSchedule", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    collection: false,
                    propertyCount: 17);

                // Every following property is added to this complex type, not to the entity, so
                // each is reached only through ScanSchedule.
                var complexType = scanSchedule.ComplexType;

                // Most schedule fields are declared on ScanScheduleBase, so their lookups use that
                // type; only Recurring, RecurrenceType and WeekInMonth are looked up on
                // RecurringScanSchedule.
                var completed = complexType.AddProperty(
                    "Completed",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Completed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_completed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                completed.AddAnnotation("Relational:ColumnName", "Completed");
                completed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Each DateTime field gets a column name with a leading underscore, so Completedon
                // is stored in _completedon, while bool and int fields such as Completed keep
                // their plain names; SQL that touches these columns must use the exact names.
                var completedon = complexType.AddProperty(
                    "Completedon",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Completedon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_completedon", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                completedon.AddAnnotation("Relational:ColumnName", "_completedon");
                completedon.AddAnnotation("Relational:ColumnType", "datetime");
                completedon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var enabled = complexType.AddProperty(
                    "Enabled",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Enabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_enabled", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                enabled.AddAnnotation("Relational:ColumnName", "Enabled");
                enabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // StartTime and EndTime are independent DateTime columns (_startTime and
                // _endTime); the mapping places no ordering rule between them.
                var endTime = complexType.AddProperty(
                    "EndTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("EndTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_endTime", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                endTime.AddAnnotation("Relational:ColumnName", "_endTime");
                endTime.AddAnnotation("Relational:ColumnType", "datetime");
                endTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Friday, Saturday, Sunday and Tuesday are bool columns with false as sentinel,
                // while Wednesday and Thursday below are mapped as DateTime columns stored as
                // datetime.
                var friday = complexType.AddProperty(
                    "Friday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Friday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_friday", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                friday.AddAnnotation("Relational:ColumnName", "Friday");
                friday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var nextRun = complexType.AddProperty(
                    "NextRun",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("NextRun", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_nextRun", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                nextRun.AddAnnotation("Relational:ColumnName", "_nextRun");
                nextRun.AddAnnotation("Relational:ColumnType", "datetime");
                nextRun.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var runOnceBeforeNextPolledExpectedCompletion = complexType.AddProperty(
                    "RunOnceBeforeNextPolledExpectedCompletion",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("RunOnceBeforeNextPolledExpectedCompletion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_runOnceBeforeNextPolledExpectedCompletion", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                runOnceBeforeNextPolledExpectedCompletion.AddAnnotation("Relational:ColumnName", "RunOnceBeforeNextPolledExpectedCompletion");
                runOnceBeforeNextPolledExpectedCompletion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Running is typed DateTime, not bool, and is stored in the datetime column
                // _running.
                var running = complexType.AddProperty(
                    "Running",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Running", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_running", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                running.AddAnnotation("Relational:ColumnName", "_running");
                running.AddAnnotation("Relational:ColumnType", "datetime");
                running.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var saturday = complexType.AddProperty(
                    "Saturday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Saturday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_saturday", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                saturday.AddAnnotation("Relational:ColumnName", "Saturday");
                saturday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var startTime = complexType.AddProperty(
                    "StartTime",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("StartTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_startTime", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                startTime.AddAnnotation("Relational:ColumnName", "_startTime");
                startTime.AddAnnotation("Relational:ColumnType", "datetime");
                startTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var sunday = complexType.AddProperty(
                    "Sunday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Sunday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_sunday", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                sunday.AddAnnotation("Relational:ColumnName", "Sunday");
                sunday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var thursday = complexType.AddProperty(
                    "Thursday",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Thursday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_thursday", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                thursday.AddAnnotation("Relational:ColumnName", "_thursday");
                thursday.AddAnnotation("Relational:ColumnType", "datetime");
                thursday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var tuesday = complexType.AddProperty(
                    "Tuesday",
                    typeof(bool),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Tuesday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_tuesday", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                tuesday.AddAnnotation("Relational:ColumnName", "Tuesday");
                tuesday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var wednesday = complexType.AddProperty(
                    "Wednesday",
                    typeof(DateTime),
                    propertyInfo: typeof(ScanScheduleBase).GetProperty("Wednesday", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ScanScheduleBase).GetField("_wednesday", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                wednesday.AddAnnotation("Relational:ColumnName", "_wednesday");
                wednesday.AddAnnotation("Relational:ColumnType", "datetime");
                wednesday.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Declared on RecurringScanSchedule and mapped through its auto-property backing
                // field, so reflection has to search that type rather than ScanScheduleBase.
                var recurring = complexType.AddProperty(
                    "Recurring",
                    typeof(bool),
                    propertyInfo: typeof(RecurringScanSchedule).GetProperty("Recurring", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RecurringScanSchedule).GetField("<Recurring>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                recurring.AddAnnotation("Relational:ColumnName", "Recurring");
                recurring.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var recurrenceType = complexType.AddProperty(
                    "RecurrenceType",
                    typeof(bool),
                    propertyInfo: typeof(RecurringScanSchedule).GetProperty("RecurrenceType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RecurringScanSchedule).GetField("<RecurrenceType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                recurrenceType.AddAnnotation("Relational:ColumnName", "RecurrenceType");
                recurrenceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Integer with sentinel 0, the CLR default, so 0 is the value EF treats as not
                // set.
                var weekInMonth = complexType.AddProperty(
                    "WeekInMonth",
                    typeof(int),
                    propertyInfo: typeof(RecurringScanSchedule).GetProperty("WeekInMonth", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RecurringScanSchedule).GetField("<WeekInMonth>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: 0);
                weekInMonth.AddAnnotation("Relational:ColumnName", "WeekInMonth");
                weekInMonth.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owning entity's schema and table name, which keeps
                // its columns in dbo.AssetTypeScanningTargets alongside the entity's own columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "dbo");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "AssetTypeScanningTargets");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return scanSchedule;
            }
        }
    }
}
