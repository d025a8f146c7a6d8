/*
 * Builds the compiled Entity Framework Core metadata for ChromeOsScanningTarget, so the runtime
 * model can be loaded without scanning the domain classes at startup. Create registers the entity,
 * its nine scalar properties, the primary key on Id and a non-unique index on ScanScheduleId.
 * CreateForeignKey1 then links ScanScheduleId to the Id key of a ScanSchedule entity and adds the
 * ScanScheduleTarget navigation, so Create must already have run for both entity types.
 * CreateAnnotations maps the entity to the dbo.ChromeOsScanningTarget table and can be applied
 * separately.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain.ScanningTargets;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;

    [EntityFrameworkInternal]
    public class ChromeOsScanningTargetEntityType
    {
        /// <summary>
        /// Adds the entity to the model under its full CLR name, with capacity hints for its
        /// members, and passes baseEntityType through unchanged, so it can be null.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.ChromeOsScanningTarget",
                typeof(ChromeOsScanningTarget),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is declared on ScanningTarget, and the lookup uses DeclaredOnly, so the base type
            // must be searched; asking ChromeOsScanningTarget for it would return null. Throw
            // after save means changing a saved key raises an error, and OnAdd with sentinel 0
            // means an Id of 0 counts as unset and gets a generated value on insert.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                valueGeneratorFactory: null,
                valueConverter: null,
                providerPropertyType: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0);

            // The strategy is IdentityColumn, so SQL Server assigns each new Id when the row is
            // inserted.
            id.AddAnnotation("SqlServer:HiLoSequenceName", "ScanningTargetSequence");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A string of at most 128 characters that may be null, read and written through its
            // compiler-generated backing field because of PreferField.
            var cloudName = runtimeEntityType.AddProperty(
                "CloudName",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("CloudName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<CloudName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            cloudName.AddAnnotation("Relational:ColumnName", "CloudName");
            cloudName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same pattern as CloudName, with a limit of 1000 characters.
            var cloudType = runtimeEntityType.AddProperty(
                "CloudType",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("CloudType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<CloudType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1000,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            cloudType.AddAnnotation("Relational:ColumnName", "CloudType");
            cloudType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property is backed by the named field dirSrvLookupEnabled rather than an
            // auto-property field, so renaming that field breaks the mapping. With sentinel false,
            // a false value counts as unset.
            runtimeEntityType.AddProperty(
                "DirectServerLookupEnabled",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("DirectServerLookupEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("dirSrvLookupEnabled", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Allows up to 500 characters.
            var msTeamsCloudType = runtimeEntityType.AddProperty(
                "MsTeamsCloudType",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("MsTeamsCloudType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<MsTeamsCloudType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            // The column name is cased differently from the property name (MSTeams versus
            // MsTeams), so the column name must be stated explicitly here.
            msTeamsCloudType.AddAnnotation("Relational:ColumnName", "MSTeamsCloudType");
            msTeamsCloudType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime? is nullable, so a target that has never run can keep a null value here.
            var msTeamsLastRun = runtimeEntityType.AddProperty(
                "MsTeamsLastRun",
                typeof(DateTime?),
                propertyInfo: typeof(ScanningTarget).GetProperty("MsTeamsLastRun", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<MsTeamsLastRun>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);

            msTeamsLastRun.AddAnnotation("Relational:ColumnName", "MSTeamsLastRun");
            msTeamsLastRun.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable flag with no column-name annotation, so the column takes its default
            // name from the property.
            runtimeEntityType.AddProperty(
                "MsTeamsScanRunning",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("MsTeamsScanRunning", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTarget).GetField("<MsTeamsScanRunning>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Declared on ChromeOsScanningTarget itself, unlike the inherited properties above. It
            // is a non-nullable int, so every target must refer to a schedule. CreateForeignKey1
            // finds this property by name.
            var scanScheduleId = runtimeEntityType.AddProperty(
                "ScanScheduleId",
                typeof(int),
                propertyInfo: typeof(ChromeOsScanningTarget).GetProperty("ScanScheduleId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsScanningTarget).GetField("<ScanScheduleId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);

            scanScheduleId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Without nullable: true, Name is required, and it is limited to 60 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(ChromeOsScanningTarget).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsScanningTarget).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 60,
                propertyAccessMode: PropertyAccessMode.PreferField);

            name.AddAnnotation("Relational:ColumnName", "Name");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key uses only Id. CreateForeignKey1 finds the principal key on ScanSchedule in
            // the same way, by its Id property.
            var key = runtimeEntityType.AddKey(
                new[] { id });

            runtimeEntityType.SetPrimaryKey(key);
            // The index is non-unique, so many targets can share one schedule, and lookups by
            // schedule do not have to scan the whole table.
            runtimeEntityType.AddIndex(
                new[] { scanScheduleId },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Finds the properties and key by name and uses the null-forgiving operator, so it relies
        /// on Create having already added ScanScheduleId here and an Id key on the principal type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade delete means that deleting a ScanSchedule also deletes its ChromeOs targets.
            // required: true matches the non-nullable ScanScheduleId.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanScheduleId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation sits on the dependent side and points to the schedule. It is not
            // loaded eagerly, but lazy loading is allowed when a lazy-loading proxy or loader is
            // configured.
            declaringEntityType.AddNavigation("ScanScheduleTarget",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.ScanSchedules.ScanSchedule),
                propertyInfo: typeof(ChromeOsScanningTarget).GetProperty("ScanScheduleTarget", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsScanningTarget).GetField("<ScanScheduleTarget>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, query and view annotations leave the entity mapped only to a table,
        /// and UpdatableView false means it is not written through a view. The result is the table
        /// dbo.ChromeOsScanningTarget.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ChromeOsScanningTarget");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UpdatableView", false);
        }
    }
}
