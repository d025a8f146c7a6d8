/*
 * Describes the EF Core runtime metadata for the Volume entity, stored as table Volume in schema
 * awsCollect: 17 scalar properties with their column names, SQL Server types, lengths and
 * nullability, plus a primary key, one index and one required foreign key. Create builds the
 * entity type and its properties, CreateForeignKey1 links EncryptedVolumeId to a principal type's
 * Id and adds a Volumes collection on Instance, and CreateAnnotations sets the table mapping.
 * Create must run for this type and for the principal before CreateForeignKey1, because that
 * method looks up properties and keys by name.
 */
using System;
using System.Reflection;
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builders over a RuntimeModel; instances carry no state, so the public
    /// constructor below does nothing.
    /// </summary>
    [EntityFrameworkInternal]
    public class VolumeEntityType
    {
        public VolumeEntityType()
        {
        }

        /// <summary>
        /// Registers Volume in the model, adds all 17 properties, then the key and the index, and
        /// returns the entity type so the caller can later pass it to CreateForeignKey1 and
        /// CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here (17 properties, 1 foreign key, 1 unnamed index, 1 key) size
            // the entity type's collections and match what this class adds: 17 AddProperty calls,
            // one AddKey, one AddIndex, and one AddForeignKey in CreateForeignKey1. Snapshot
            // tracking means changes are found by comparing current values with a copy taken when
            // the entity was attached.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.Volume",
                typeof(Volume),
                baseEntityType,
                sharedClrType: false,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorProperty: null,
                discriminatorValue: null,
                derivedTypesCount: 0,
                propertyCount: 17,
                complexPropertyCount: 0,
                navigationCount: 0,
                skipNavigationCount: 0,
                servicePropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1,
                triggerCount: 0);

            // Each property is bound to the public instance property declared on Volume itself
            // (DeclaredOnly skips inherited members) and to its auto-property backing field, so EF
            // Core can read and write the value without going through the accessor. Throw makes
            // any change to Id after a save raise an exception, and sentinel 0 marks an unset key
            // so the value is left for the database to fill on insert.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(Volume).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            // IdentityColumn has SQL Server assign Id on insert. This pairs with
            // ValueGenerated.OnAdd above and is the only property here that is not set to None.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A nullable DateTime maps to a nullable column, so null is stored as NULL rather than
            // as a default date.
            var backupDate = runtimeEntityType.AddProperty(
                "BackupDate",
                typeof(DateTime?),
                propertyInfo: typeof(Volume).GetProperty("BackupDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<BackupDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            backupDate.AddAnnotation("Relational:ColumnName", "BackupDate");
            backupDate.AddAnnotation("Relational:ColumnType", "datetime");
            backupDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 limits the stored value to 50 characters, and the column type
            // annotation below sets nvarchar on its own.
            var fileDirectoryPath = runtimeEntityType.AddProperty(
                "FileDirectoryPath",
                typeof(string),
                propertyInfo: typeof(Volume).GetProperty("FileDirectoryPath", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<FileDirectoryPath>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            fileDirectoryPath.AddAnnotation("Relational:ColumnName", "FileDirectoryPath");
            fileDirectoryPath.AddAnnotation("Relational:ColumnType", "nvarchar");
            fileDirectoryPath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kmsKeyId = runtimeEntityType.AddProperty(
                "KmsKeyId",
                typeof(string),
                propertyInfo: typeof(Volume).GetProperty("KmsKeyId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<KmsKeyId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            kmsKeyId.AddAnnotation("Relational:ColumnName", "KmsKeyId");
            kmsKeyId.AddAnnotation("Relational:ColumnType", "nvarchar");
            kmsKeyId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int with sentinel 0: a value of 0 counts as not set. This is the
            // dependent column of the foreign key built in CreateForeignKey1 and the only column
            // in the index added at the end of Create.
            var encryptedVolumeId = runtimeEntityType.AddProperty(
                "EncryptedVolumeId",
                typeof(int),
                propertyInfo: typeof(Volume).GetProperty("EncryptedVolumeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<EncryptedVolumeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            encryptedVolumeId.AddAnnotation("Relational:ColumnName", "EncryptedVolumeId");
            encryptedVolumeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var initialDataDeletionDate = runtimeEntityType.AddProperty(
                "InitialDataDeletionDate",
                typeof(DateTime?),
                propertyInfo: typeof(Volume).GetProperty("InitialDataDeletionDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<InitialDataDeletionDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            initialDataDeletionDate.AddAnnotation("Relational:ColumnName", "InitialDataDeletionDate");
            initialDataDeletionDate.AddAnnotation("Relational:ColumnType", "datetime");
            initialDataDeletionDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var outpostArn = runtimeEntityType.AddProperty(
                "OutpostArn",
                typeof(string),
                propertyInfo: typeof(Volume).GetProperty("OutpostArn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<OutpostArn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            outpostArn.AddAnnotation("Relational:ColumnName", "OutpostArn");
            outpostArn.AddAnnotation("Relational:ColumnType", "nvarchar");
            outpostArn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // int? rather than bool, so the column accepts any integer or NULL.
            var initialDataDeleted = runtimeEntityType.AddProperty(
                "InitialDataDeleted",
                typeof(int?),
                propertyInfo: typeof(Volume).GetProperty("InitialDataDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<InitialDataDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            initialDataDeleted.AddAnnotation("Relational:ColumnName", "InitialDataDeleted");
            initialDataDeleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The CLR property IsEncrypted is stored in a column named Encrypted (next
            // annotation). Queries see the property name, and raw SQL has to use the column name.
            var encrypted = runtimeEntityType.AddProperty(
                "IsEncrypted",
                typeof(bool?),
                propertyInfo: typeof(Volume).GetProperty("IsEncrypted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<IsEncrypted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            encrypted.AddAnnotation("Relational:ColumnName", "Encrypted");
            encrypted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var multiAttachEnabled = runtimeEntityType.AddProperty(
                "MultiAttachEnabled",
                typeof(bool?),
                propertyInfo: typeof(Volume).GetProperty("MultiAttachEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<MultiAttachEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            multiAttachEnabled.AddAnnotation("Relational:ColumnName", "MultiAttachEnabled");
            multiAttachEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // State allows up to 150 characters, three times the 50 used by the other string
            // columns.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(Volume).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            state.AddAnnotation("Relational:ColumnName", "State");
            state.AddAnnotation("Relational:ColumnType", "nvarchar");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable DateTime. The sentinel is the default DateTime value (year 1,
            // Unspecified kind), so a Volume whose Modification was never assigned has exactly
            // this value.
            var modification = runtimeEntityType.AddProperty(
                "Modification",
                typeof(DateTime),
                propertyInfo: typeof(Volume).GetProperty("Modification", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<Modification>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            modification.AddAnnotation("Relational:ColumnName", "Modification");
            modification.AddAnnotation("Relational:ColumnType", "datetime");
            modification.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var size = runtimeEntityType.AddProperty(
                "Size",
                typeof(int?),
                propertyInfo: typeof(Volume).GetProperty("Size", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<Size>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            size.AddAnnotation("Relational:ColumnName", "Size");
            size.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property is spelled SnapShotId with a capital S, while the column below is
            // SnapshotId. Reflection lookups use the property spelling.
            var snapshotId = runtimeEntityType.AddProperty(
                "SnapShotId",
                typeof(string),
                propertyInfo: typeof(Volume).GetProperty("SnapShotId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<SnapShotId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            snapshotId.AddAnnotation("Relational:ColumnName", "SnapshotId");
            snapshotId.AddAnnotation("Relational:ColumnType", "nvarchar");
            snapshotId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var volumeAvailabilityZone = runtimeEntityType.AddProperty(
                "VolumeAvailabilityZone",
                typeof(string),
                propertyInfo: typeof(Volume).GetProperty("VolumeAvailabilityZone", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<VolumeAvailabilityZone>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            volumeAvailabilityZone.AddAnnotation("Relational:ColumnName", "VolumeAvailabilityZone");
            volumeAvailabilityZone.AddAnnotation("Relational:ColumnType", "nvarchar");
            volumeAvailabilityZone.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other strings, VolumeId has no nullable: true, so it is a required
            // column: it is NOT NULL in the table and null is not allowed as its value.
            var volumeId = runtimeEntityType.AddProperty(
                "VolumeId",
                typeof(string),
                propertyInfo: typeof(Volume).GetProperty("VolumeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<VolumeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            volumeId.AddAnnotation("Relational:ColumnName", "VolumeId");
            volumeId.AddAnnotation("Relational:ColumnType", "nvarchar");
            volumeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var volumeType = runtimeEntityType.AddProperty(
                "VolumeType",
                typeof(string),
                propertyInfo: typeof(Volume).GetProperty("VolumeType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Volume).GetField("<VolumeType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            volumeType.AddAnnotation("Relational:ColumnName", "VolumeType");
            volumeType.AddAnnotation("Relational:ColumnType", "nvarchar");
            volumeType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column primary key on Id. CreateForeignKey1 finds this key on the principal
            // side through FindKey on its Id property, so the principal type needs the same kind
            // of key registered before that call.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed, non-unique index on EncryptedVolumeId, so many Volume rows can share one
            // value, for example several rows all pointing to principal Id 7.
            var index = runtimeEntityType.AddIndex(
                new[] { encryptedVolumeId },
                name: null,
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Called after both entity types exist. It finds EncryptedVolumeId on Volume and the key
        /// on the principal's Id by name, creates the relationship, and adds the collection
        /// navigation on the principal side. If a name lookup fails, the foreign key cannot be
        /// built.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true together with the non-nullable int column means every Volume must
            // reference an existing principal row. Cascade means that deleting a principal also
            // deletes its Volumes. unique: false allows many Volumes per principal, so the
            // relationship is one-to-many.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EncryptedVolumeId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false);

            // onDependent: false puts the navigation on the principal. It is bound to
            // Instance.Volumes and its backing field, typed as List<Volume>, so the principal
            // passed in has to be the Instance entity type for this reflection to match.
            var instance = principalEntityType.AddNavigation("Volumes",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Volume>),
                typeof(Instance).GetProperty("Volumes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(Instance).GetField("<Volumes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The returned foreign key is the one counted as foreignKeyCount 1 in Create.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets table-level mapping after Create. Null function, SQL query and view annotations
        /// leave Volume mapped to a plain table rather than to a function, a query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table Volume lives in schema awsCollect rather than the default schema, so generated
            // SQL refers to it as awsCollect.Volume.
            runtimeEntityType.AddAnnotation("Relational:Schema", "awsCollect");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Volume");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False leaves row-version handling for views at its default behavior.
            runtimeEntityType.AddAnnotation("Relational:UseManualViewRowVersion", false);
        }
    }
}
