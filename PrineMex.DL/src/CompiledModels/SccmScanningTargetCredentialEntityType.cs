/*
 * Registers the SccmScanningTargetCredential entity with an Entity Framework Core runtime model.
 * Create adds the entity, its five column-mapped properties, its primary key and two indexes.
 * CreateForeignKey1 and CreateForeignKey2 then link it to its two principal entity types, and
 * CreateAnnotations adds the table and discriminator mapping. The foreign-key methods look up
 * properties and keys by name, so Create must already have run on this type, and each principal
 * type must already have an Id key.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods and keeps no state of its own; everything it builds is
    /// stored on the RuntimeModel and RuntimeEntityType objects passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class SccmScanningTargetCredentialEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it; a non-null baseEntityType places it
        /// under that type in an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts given here match what this class adds to the entity: five properties, one
            // key, two unnamed indexes, two foreign keys and two dependent-side navigations.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargetCredentials.SccmScanningTargetCredential",
                typeof(SccmScanningTargetCredential),
                baseEntityType,
                propertyCount: 5,
                foreignKeyCount: 2,
                navigationCount: 2,
                skipNavigationCount: 0,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Each property binds both to the public property and to its auto-property backing
            // field on ScanningTargetCredential<SccmScanningTarget>, so values can be read and
            // written through the field. DeclaredOnly limits each lookup to members declared on
            // that exact type.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                jsonValueReaderWriter: null,
                sentinel: 0);
            // Sentinel 0 marks an entity whose Id is unset, so an entity with Id 0 gets a
            // store-generated value on insert. PropertySaveBehavior.Throw makes any change to Id
            // after it has been saved fail.
            id.AddAnnotation("Relational:ColumnName", "Id");
            // The OnAdd value comes from a SQL Server IDENTITY column.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // TargetName is the only nullable property, and its null sentinel fits a reference
            // type.
            var targetName = runtimeEntityType.AddProperty(
                "TargetName",
                typeof(string),
                propertyInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetProperty("TargetName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetField("<TargetName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128,
                sentinel: null,
                jsonValueReaderWriter: null);
            targetName.AddAnnotation("Relational:ColumnName", "TargetName");
            // The explicit nvarchar(128) column type agrees with maxLength 128, so a value longer
            // than 128 characters does not fit the column.
            targetName.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            targetName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This integer property and the two that follow are set by the application and never
            // generated by the database, which ValueGenerated.Never together with the None
            // strategy expresses.
            var systemCredentialId = runtimeEntityType.AddProperty(
                "SystemCredentialId",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetProperty("SystemCredentialId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetField("<SystemCredentialId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                jsonValueReaderWriter: null,
                sentinel: 0);
            systemCredentialId.AddAnnotation("Relational:ColumnName", "SystemCredentialId");
            systemCredentialId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var scanningTargetId = runtimeEntityType.AddProperty(
                "ScanningTargetId",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetProperty("ScanningTargetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetField("<ScanningTargetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                jsonValueReaderWriter: null,
                sentinel: 0);
            scanningTargetId.AddAnnotation("Relational:ColumnName", "ScanningTargetId");
            scanningTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var epfScanningTargetId = runtimeEntityType.AddProperty(
                "EpfScanningTargetId",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetProperty("EpfScanningTargetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetField("<EpfScanningTargetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                jsonValueReaderWriter: null,
                sentinel: 0);
            epfScanningTargetId.AddAnnotation("Relational:ColumnName", "EpfScanningTargetId");
            epfScanningTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone is the primary key, so the FindKey calls on the Id property can locate it.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // SystemCredentialId gets a non-unique index, backing the foreign key that
            // CreateForeignKey1 adds.
            var index = runtimeEntityType.AddIndex(
                new[] { systemCredentialId });

            // EpfScanningTargetId gets a non-unique index as well, backing the foreign key that
            // CreateForeignKey2 adds.
            var index0 = runtimeEntityType.AddIndex(
                new[] { epfScanningTargetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links SystemCredentialId to the Id key of principalEntityType, whose navigation type
        /// below is SystemCredential. Because unique is false, many credentials can share one
        /// system credential. Because required is true, every row must reference one, and Cascade
        /// deletes those rows with it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SystemCredentialId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false);

            // Only the dependent side gets a navigation, so nothing in this relationship lets you
            // reach these credentials from a SystemCredential.
            var systemCredential = declaringEntityType.AddNavigation("SystemCredential",
                runtimeForeignKey,
                onDependent: true,
                typeof(SystemCredential),
                propertyInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetProperty("SystemCredential", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetField("<SystemCredential>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Has the same required, non-unique, cascading shape as CreateForeignKey1, but links
        /// EpfScanningTargetId to an SccmScanningTarget's Id and adds navigations on both ends.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EpfScanningTargetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false);

            // The dependent-side navigation is typed as SccmScanningTarget, but its property and
            // field are looked up on the generic base
            // ScanningTargetCredential<SccmScanningTarget>.
            var epfScanningTarget = declaringEntityType.AddNavigation("EpfScanningTarget",
                runtimeForeignKey,
                onDependent: true,
                typeof(SccmScanningTarget),
                propertyInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetProperty("EpfScanningTarget", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<SccmScanningTarget>).GetField("<EpfScanningTarget>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This inverse collection on the principal is filled from rows whose
            // EpfScanningTargetId equals the target's Id. For example, two rows with
            // EpfScanningTargetId 7 both appear in Credentials of the target with Id 7, and
            // deleting that target cascades to both rows.
            var credentials = principalEntityType.AddNavigation("Credentials",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<SccmScanningTargetCredential>),
                propertyInfo: typeof(SccmScanningTarget).GetProperty("Credentials", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SccmScanningTarget).GetField("<Credentials>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returns the foreign key that both navigations share.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds relational mapping metadata. It is passed the same RuntimeEntityType that Create
        /// returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorProperty", null);
            // Rows of this type are marked with the discriminator value SccmandSnow, while the
            // discriminator property annotation is set to null.
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorValue", "SccmandSnow");
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Stores the entity in ScanningTargetCredentialRelationTable; the null function, view
            // and view-schema annotations leave the table as its only mapping.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScanningTargetCredentialRelationTable");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to these columns are
            // emitted into generated migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
