/*
 * Describes the LinuxSoundCard entity to Entity Framework Core as runtime metadata and maps it to
 * the table dbo.SnapshotLinuxOutputAudio. Create registers the type with its ten scalar
 * properties, the SqlSoundCardID primary key and an index on SqlLinuxEquipmentID.
 * CreateForeignKey1 then links SqlLinuxEquipmentID to the principal type's Id key and adds the
 * Asset navigation. CreateAnnotations attaches the table-level mapping. CreateForeignKey1 must run
 * after Create, because it finds SqlLinuxEquipmentID by name, and only once the principal type
 * already has a key on Id.
 */
namespace PrineMex.DL.CompiledModels
{
    #pragma warning disable 219, 612, 618
    #nullable disable

    /// <summary>
    /// The attribute marks this class as Entity Framework Core internal API. Its static methods
    /// serve model construction, not application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class LinuxSoundCardEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it so the foreign key and annotations can
        /// be attached later. A null baseEntityType makes it a root type with no inheritance
        /// parent.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: ten AddProperty calls below, one key, one
            // unnamed index, and one foreign key plus one navigation (Asset) in CreateForeignKey1.
            // sharedClrType and propertyBag are false, so the CLR type maps to this entity alone
            // and values live in real members, not a dictionary.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxSoundCard",
                typeof(global::PrineMex.Domain.Linux.LinuxSoundCard),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 10,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The identity primary key. With sentinel 0, a new entity whose value is still 0
            // counts as unset, so the database generates it on insert. For example, a new card
            // left at 0 gets the next identity value, such as 17, and EF writes it back into
            // _sqlSoundCardID. afterSaveBehavior Throw means changing the key of a saved entity
            // raises an exception at SaveChanges.
            var sqlSoundCardID = runtimeEntityType.AddProperty(
                "SqlSoundCardID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("SqlSoundCardID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("_sqlSoundCardID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // States the column name explicitly, even though it equals the property name.
            sqlSoundCardID.AddAnnotation("Relational:ColumnName", "SqlSoundCardID");
            // Makes SQL Server create this column as an IDENTITY column, which fits
            // ValueGenerated.OnAdd above.
            sqlSoundCardID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The required foreign key column that points to the Asset (see CreateForeignKey1). It
            // is never generated, so the caller must set it before saving. A value of 0 matches
            // the sentinel and is not a valid reference unless the principal has an Id of 0.
            var sqlLinuxEquipmentID = runtimeEntityType.AddProperty(
                "SqlLinuxEquipmentID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("SqlLinuxEquipmentID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("_sqlLinuxEquipmentID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // Strategy None keeps SQL Server from treating this int column as an identity.
            sqlLinuxEquipmentID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string capped at 200 characters. Like every property here, it is read and
            // written through its backing field because of PreferField.
            var sqlAssetSnapshotID = runtimeEntityType.AddProperty(
                "SqlAssetSnapshotID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("SqlAssetSnapshotID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("_sqlAssetSnapshotID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 200);
            sqlAssetSnapshotID.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            sqlAssetSnapshotID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable DateTime. The sentinel is default(DateTime), 0001-01-01 with
            // unspecified kind. Because the value is never generated, EF saves whatever the field
            // holds.
            var assetSnapshotDate = runtimeEntityType.AddProperty(
                "AssetSnapshotDate",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("AssetSnapshotDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("_assetSnapshotDate", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // Pins the SQL Server column type to datetime instead of the provider's default
            // mapping for DateTime.
            assetSnapshotDate.AddAnnotation("Relational:ColumnType", "datetime");
            assetSnapshotDate.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string whose column name and type differ from the property (see the
            // annotations below). maxLength 50 is the size EF records for the column and its
            // parameters.
            var audioSamplingResolution = runtimeEntityType.AddProperty(
                "AudioSamplingResolution",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("AudioSamplingResolution", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("_audioSamplingResolution", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            // The column name uses underscores, so raw SQL and views must use
            // Audio_Sampling_Resolution, not the property name.
            audioSamplingResolution.AddAnnotation("Relational:ColumnName", "Audio_Sampling_Resolution");
            // Declares a non-Unicode varchar column for this string.
            audioSamplingResolution.AddAnnotation("Relational:ColumnType", "varchar");
            audioSamplingResolution.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string of at most 300 characters, mapped to a renamed varchar column.
            var audioSoundCardID = runtimeEntityType.AddProperty(
                "AudioSoundCardID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("AudioSoundCardID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("_audioSoundCardID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 300);
            // As with the sampling resolution, the column name differs from the property name.
            audioSoundCardID.AddAnnotation("Relational:ColumnName", "Audio_Sound_Card_ID");
            audioSoundCardID.AddAnnotation("Relational:ColumnType", "varchar");
            audioSoundCardID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // There is no column name annotation, so the column keeps the property name
            // AudioSoundCardName. It is a varchar capped at 100 characters.
            var audioSoundCardName = runtimeEntityType.AddProperty(
                "AudioSoundCardName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("AudioSoundCardName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("_audioSoundCardName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 100);
            audioSoundCardName.AddAnnotation("Relational:ColumnType", "varchar");
            audioSoundCardName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The field is the compiler backing field of an auto-property. Under PreferField, EF
            // reads and writes that field directly and bypasses any logic in the property
            // accessors.
            var manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("Manufacturer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("<Manufacturer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 200);
            manufacturer.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Like Manufacturer, this property is backed by an auto-property field and is nullable
            // with a 200 character cap.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 200);
            name.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Despite its name, this property is not a concurrency token (concurrencyToken is
            // false), so EF adds no version check to updates or deletes.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("Version", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("_version", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 200);
            version.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A single-column key on SqlSoundCardID only, made the primary key on the next line.
            // CreateForeignKey1 does not use it; that method uses the principal's Id key instead.
            var leKey = runtimeEntityType.AddKey(
                new[] { sqlSoundCardID });
            // The primary key must be set before EF can track instances of this type.
            runtimeEntityType.SetPrimaryKey(leKey);

            // An unnamed index on the foreign key column. It speeds lookups and joins from an
            // Asset to its sound cards. It is not unique, which matches the many-to-one
            // relationship.
            runtimeEntityType.AddIndex(
                new[] { sqlLinuxEquipmentID });

            // Nothing links this type to Asset yet; that happens in CreateForeignKey1.
            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the many-to-one relationship from this entity (the dependent) to the principal
        /// type and returns the new foreign key. declaringEntityType must be the type returned by
        /// Create, or FindProperty("SqlLinuxEquipmentID") finds nothing.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required true and unique false mean every sound card must reference exactly one
            // principal row, and one principal can own many sound cards. Cascade means deleting
            // that principal also deletes its sound cards. For example, removing an Asset with
            // three cards removes all three rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SqlLinuxEquipmentID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Adds the Asset reference on the dependent side and sets it through its backing
            // field. eagerLoaded false means queries do not load it unless asked, for example with
            // Include. lazyLoadingEnabled true allows it to be loaded on first access when lazy
            // loading is set up.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxSoundCard).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // Returns the foreign key so the caller can attach it to the model.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets table-level relational annotations. The entity maps to one table and to no
        /// function, SQL query or view.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null for the function, SQL query and view annotations means none of them are used as
            // the mapping source.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name together give the target table
            // dbo.SnapshotLinuxOutputAudio, whose name differs from the CLR class name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SnapshotLinuxOutputAudio");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // No view is mapped, so this false setting has nothing to act on.
            runtimeEntityType.AddAnnotation("SqlServer:ViewWithNoLock", false);
        }
    }
}
