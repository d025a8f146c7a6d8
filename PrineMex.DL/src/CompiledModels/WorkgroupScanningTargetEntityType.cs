/*
 * Describes one database-mapped entity to Entity Framework Core's runtime model: its nine
 * properties, key, index, one foreign key with its navigation, and its table annotations. Create
 * registers the entity type and its columns, CreateForeignKey1 links it to a principal type by
 * UserId, and CreateAnnotations sets the schema and table. CreateForeignKey1 needs both entity
 * types to exist already, with the principal's UserId key in place, so it must run after Create
 * has been called for both types. All three methods are static and share no state beyond the
 * RuntimeEntityType and RuntimeModel objects passed in.
 */
namespace PrineMex.DL.CompiledModels
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Internal;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore.Diagnostics;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Update.Internal;

    /// <summary>
    /// The attribute marks this class as internal to Entity Framework Core's infrastructure. It is
    /// called while the model is built, not by application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class WorkgroupScanningTargetEntityType
    {
        public WorkgroupScanningTargetEntityType()
        {
        }
        /// <summary>
        /// Builds the entity's metadata in a fixed order: the type first, then its properties with
        /// their column annotations, then the primary key and index that refer to those property
        /// objects.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts must match what follows. Nine AddProperty calls, one key (Key), one
            // unnamed index (UserId), and one foreign key and navigation that CreateForeignKey1
            // adds later. baseEntityType is passed through, so a null default leaves the type at
            // the root of any hierarchy.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.WorkgroupScanningTarget",
                typeof(global::PrineMex.Domain.ScanningTargets.WorkgroupScanningTarget),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 9,
                navigationCount: 1,
                complexPropertyCount: 0,
                namedIndexCount: 0,
                servicePropertyCount: 0,
                derivedTypesCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // With ValueGenerated.OnAdd and sentinel 0, a Key still at 0 on insert is treated as
            // unset, so the database assigns it. For example, a new target with Key 0 receives the
            // next identity value. Throw means changing Key after the row is saved raises an
            // exception.
            var Key = runtimeEntityType.AddProperty(
                "Key",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.WorkgroupScanningTarget).GetProperty("Key", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.WorkgroupScanningTarget).GetField("_KeyField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The CLR name Key is stored in the column WorkgroupScanningTargetID, so queries and
            // raw SQL must use the column name.
            Key.AddAnnotation("Relational:ColumnName", "WorkgroupScanningTargetID");
            Key.AddAnnotation("Relational:ColumnType", "int");
            // IdentityColumn makes SQL Server produce the value, which matches the OnAdd
            // generation above.
            Key.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This property and the ones after it, up to UserId, are looked up on ScanningTarget
            // rather than WorkgroupScanningTarget. DeclaredOnly finds a member only on the type
            // that declares it, so the reflection target must stay the declaring class.
            var idField = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128);
            idField.AddAnnotation("Relational:ColumnName", "ID");
            idField.AddAnnotation("Relational:ColumnType", "nvarchar");
            idField.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 1000 with nvarchar limits the column's width. nullable true lets the row
            // store no profile.
            var ProfileName = runtimeEntityType.AddProperty(
                "ProfileName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("ProfileName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("_ProfileName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1000);
            ProfileName.AddAnnotation("Relational:ColumnName", "ProfileName");
            ProfileName.AddAnnotation("Relational:ColumnType", "nvarchar");
            ProfileName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A bool with sentinel false means false is treated as the default value. No column
            // type annotation is set, so the provider's default bool mapping applies.
            var ScanOnLogon = runtimeEntityType.AddProperty(
                "ScanOnLogon",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("ScanOnLogon", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("_ScanOnLogon", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            ScanOnLogon.AddAnnotation("Relational:ColumnName", "ScanOnLogon");
            ScanOnLogon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var TargetName = runtimeEntityType.AddProperty(
                "TargetName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("TargetName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("_TargetName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 250);
            TargetName.AddAnnotation("Relational:ColumnName", "TargetName");
            TargetName.AddAnnotation("Relational:ColumnType", "nvarchar");
            TargetName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime with sentinel null maps to a SQL datetime column, so null means
            // no timeout is recorded.
            var TimeoutTime = runtimeEntityType.AddProperty(
                "TimeoutTime",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("TimeoutTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("_TimeoutTime", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            TimeoutTime.AddAnnotation("Relational:ColumnName", "TimeoutTime");
            TimeoutTime.AddAnnotation("Relational:ColumnType", "datetime");
            TimeoutTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like ScanOnLogon, this flag is read through its private field. False counts as the
            // unset value.
            var UseWorkgroupSnmpFilter = runtimeEntityType.AddProperty(
                "UseWorkgroupSnmpFilter",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("UseWorkgroupSnmpFilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("_UseWorkgroupSnmpFilter", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            UseWorkgroupSnmpFilter.AddAnnotation("Relational:ColumnName", "UseWorkgroupSnmpFilter");
            UseWorkgroupSnmpFilter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is given here, unlike the other string properties. UserId is
            // also the foreign key column that CreateForeignKey1 links to the principal type's
            // UserId.
            var UserId = runtimeEntityType.AddProperty(
                "UserId",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("UserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("_UserId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null,
                maxLength: 60);
            UserId.AddAnnotation("Relational:ColumnName", "UserId");
            UserId.AddAnnotation("Relational:ColumnType", "nvarchar");
            UserId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the only property besides Key declared on WorkgroupScanningTarget itself, so
            // its reflection lookups use that type.
            var WorkgroupName = runtimeEntityType.AddProperty(
                "WorkgroupName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.WorkgroupScanningTarget).GetProperty("WorkgroupName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.WorkgroupScanningTarget).GetField("_WorkgroupName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null,
                maxLength: 50);
            WorkgroupName.AddAnnotation("Relational:ColumnName", "WorkgroupName");
            WorkgroupName.AddAnnotation("Relational:ColumnType", "nvarchar");
            WorkgroupName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on Key becomes the primary key. keyCount 1 in AddEntityType
            // counts this one key.
            var key = runtimeEntityType.AddKey(
                new[] { Key });
            runtimeEntityType.SetPrimaryKey(key);
            // A non-unique, unnamed index on UserId speeds up joins and lookups through the
            // foreign key. Many targets may share one UserId.
            runtimeEntityType.AddIndex(
                new[] { UserId },
                name: null,
                unique: false);

            // The returned type still lacks its foreign key and table annotations, which are added
            // by the other two methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Both entity types must already have a UserId property, and the principal must have a key
        /// on UserId. The null-forgiving operators assume these lookups succeed.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade with required true means every target needs a principal row, and deleting
            // that principal deletes its targets. unique false allows many targets per principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UserId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("UserId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false);

            // The navigation lives on the dependent side and is typed as AsServer. It is read
            // through the _AsServer field, and lazyLoadingEnabled lets a configured lazy loader
            // fill it on first access.
            declaringEntityType.AddNavigation("AsServer",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AsServer),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.WorkgroupScanningTarget).GetProperty("AsServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.WorkgroupScanningTarget).GetField("_AsServer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            // The caller receives the foreign key so it can attach it elsewhere in the model, for
            // example to an inverse navigation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping. The explicit nulls state that the entity maps to no
        /// function, SQL query or view, only to the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is dbo.WorkgroupScanningTarget, so the schema and table name together form
            // the full SQL Server object name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WorkgroupScanningTarget");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This annotation affects only the SQLite provider and turns off its autoincrement for
            // this entity. The SQL Server identity setting on Key is separate.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
