/*
 * Describes to Entity Framework Core, at runtime, how the AwsScanningRegion entity maps to the SQL
 * Server table dbo.AwsScanningRegions: its ten columns, its primary key, two indexes and two
 * required many-to-one links. Create registers the entity type and its properties, key and indexes
 * on the passed RuntimeModel. CreateForeignKey1 and CreateForeignKey2 then attach the links to the
 * AwsRegion and ScanSchedule principals, and CreateAnnotations sets the table mapping. The
 * foreign-key methods look up properties by name, so Create must already have run on the same
 * entity type, and each principal must already have an Id property and key. The class holds no
 * state; every method only mutates the runtime metadata objects it is given.
 */
using System;
using System.Reflection;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static-only class, so no instance is ever made; the warnings disabled above cover unused
    /// locals (CS0219) such as index0 and the navigation variables, and use of obsolete members
    /// (CS0612, CS0618).
    /// </summary>
    [EntityFrameworkInternal]
    public class AwsScanningRegionEntityType
    {
        /// <summary>
        /// Builds the AwsScanningRegion entity type on the model and returns it, with relationships
        /// left for the CreateForeignKey methods; baseEntityType, when given, is passed straight
        /// through to AddEntityType.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The capacity counts must match what is added below: ten AddProperty calls, one key,
            // two AddIndex calls, and the two foreign keys and navigations added later by
            // CreateForeignKey1 and CreateForeignKey2.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.AwsScanningRegion",
                typeof(AwsScanningRegion),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Id is looked up on ScanningTarget because BindingFlags.DeclaredOnly does not find
            // inherited members on AwsScanningRegion; Throw means changing the key of an already
            // saved entity raises an error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // With ValueGenerated.OnAdd and sentinel 0, an entity whose Id is still 0 is treated
            // as unset, and the IdentityColumn strategy lets SQL Server assign the value on
            // insert.
            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Like most properties below, Name is read through ScanningTarget's compiler-named
            // backing field; it may be null and holds at most 128 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTarget).GetField("<Name>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                maxLength: 128)!;
            name.AddAnnotation("Relational:ColumnName", "Name");
            // Strategy None marks an ordinary column with no identity or sequence, and the same
            // annotation repeats for each non-key property.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastScan is a nullable string of up to 1000 characters.
            var lastScan = runtimeEntityType.AddProperty(
                "LastScan",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("LastScan", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTarget).GetField("<LastScan>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                maxLength: 1000)!;
            lastScan.AddAnnotation("Relational:ColumnName", "LastScan");
            lastScan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // For this bool, false is the sentinel, so an unset Active looks the same as an
            // explicit false.
            var active = runtimeEntityType.AddProperty(
                "Active",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("Active", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTarget).GetField("<Active>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            // No Relational:ColumnName annotation is added for Active, unlike Name or LastScan.
            active.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Description", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTarget).GetField("<Description>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                maxLength: 500)!;
            description.AddAnnotation("Relational:ColumnName", "Description");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeletedDate is a nullable DateTime with no length limit; null is its unset value.
            var deletedDate = runtimeEntityType.AddProperty(
                "DeletedDate",
                typeof(DateTime?),
                propertyInfo: typeof(ScanningTarget).GetProperty("DeletedDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTarget).GetField("<DeletedDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never);
            deletedDate.AddAnnotation("Relational:ColumnName", "DeletedDate");
            deletedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AwsRegionNumber is declared on AwsScanningRegion itself, not on ScanningTarget, and
            // later serves as the foreign key to AwsRegion.
            var awsRegionNumber = runtimeEntityType.AddProperty(
                "AwsRegionNumber",
                typeof(int),
                propertyInfo: typeof(AwsScanningRegion).GetProperty("AwsRegionNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AwsScanningRegion).GetField("<AwsRegionNumber>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            awsRegionNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var enabled = runtimeEntityType.AddProperty(
                "Enabled",
                typeof(bool),
                propertyInfo: typeof(ScanningTarget).GetProperty("Enabled", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTarget).GetField("<Enabled>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            enabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ScanScheduleId is a nullable int with 0 as its sentinel; CreateForeignKey2 uses it
            // as the foreign key to ScanSchedule.
            var scanScheduleId = runtimeEntityType.AddProperty(
                "ScanScheduleId",
                typeof(int?),
                propertyInfo: typeof(AwsScanningRegion).GetProperty("ScanScheduleId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AwsScanningRegion).GetField("<ScanScheduleId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            scanScheduleId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is capped at 60 characters and, unlike the other string properties, is not
            // passed nullable: true.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(string),
                propertyInfo: typeof(ScanningTarget).GetProperty("Status", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTarget).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                maxLength: 60)!;
            status.AddAnnotation("Relational:ColumnName", "Status");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on Id becomes the primary key, and both foreign-key methods
            // look up the principal's key in the same way.
            var key0 = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key0);

            // Indexes on the two foreign-key columns, in the same order as the foreign keys are
            // created.
            var index0 = runtimeEntityType.AddIndex(
                new[] { awsRegionNumber });

            var index1 = runtimeEntityType.AddIndex(
                new[] { scanScheduleId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the link from AwsRegionNumber to the principal's Id key and the AwsRegion
        /// navigation, and returns the foreign key; it needs Create to have run on
        /// declaringEntityType and the principal to have its Id key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The link is required and not unique, so many scanning regions can point at one
            // principal row, and deleting that row cascades to delete them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AwsRegionNumber")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // onDependent: true puts the navigation on this dependent type, pointing at the
            // principal; it is read through AwsScanningRegion's backing field.
            var awsRegion = declaringEntityType.AddNavigation("AwsRegion",
                runtimeForeignKey,
                onDependent: true,
                typeof(AwsRegion),
                propertyInfo: typeof(AwsScanningRegion).GetProperty("AwsRegion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AwsScanningRegion).GetField("<AwsRegion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, but links ScanScheduleId to the principal's Id key and
        /// adds the ScanSchedule navigation.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Marked required with cascade delete, although the ScanScheduleId property itself is
            // a nullable int.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanScheduleId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The navigation type is given by its full namespace,
            // PrineMex.Domain.ScanSchedules.ScanSchedule, because that namespace is not imported
            // here.
            var scanSchedule = declaringEntityType.AddNavigation("ScanSchedule",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.ScanSchedules.ScanSchedule),
                propertyInfo: typeof(AwsScanningRegion).GetProperty("ScanSchedule", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AwsScanningRegion).GetField("<ScanSchedule>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping annotations on an entity type that Create has already built.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view entries mean the entity maps only to the
            // dbo.AwsScanningRegions table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AwsScanningRegions");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Records DiscriminatorMappingComplete as false for this entity type.
            runtimeEntityType.AddAnnotation("DiscriminatorMappingComplete", false);
        }
    }
}
