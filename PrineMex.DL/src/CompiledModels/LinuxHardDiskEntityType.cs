/*
 * Builds the Entity Framework Core runtime metadata for the LinuxHardDisk entity, which is stored
 * in dbo.Linux_HardDisk. Create registers the entity type with ten scalar properties, its primary
 * key on Id and an index on IdAsset. CreateForeignKey1 then links IdAsset to the Asset principal's
 * Id and adds the Asset navigation. CreateAnnotations attaches the table mapping. Both later
 * methods work on the RuntimeEntityType that Create returns, and CreateForeignKey1 finds IdAsset
 * by name, so Create must run first.
 */
using System;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds static builders only; the model-building code that calls them supplies the shared
    /// RuntimeModel and the principal entity type.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class LinuxHardDiskEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it to CreateForeignKey1 and
        /// CreateAnnotations; baseEntityType stays null unless the caller supplies one.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts must match what is added below: ten AddProperty calls, one key, one
            // unnamed index, and the one foreign key and navigation added in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxHardDisk",
                typeof(global::PrineMex.Domain.Linux.LinuxHardDisk),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property is bound both to its public property and to the auto-property's
            // backing field, found by reflection with DeclaredOnly, so members inherited from a
            // base class are not matched.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The CLR name stays "Id", but the column is named lowercase "id".
            id.AddAnnotation("Relational:ColumnName", "id");
            // SQL Server fills the key as an identity column; because the sentinel is 0, an entity
            // added with Id 0 is treated as having no key yet, and the database assigns one.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // IdAsset has no value generation; it is the foreign key column that CreateForeignKey1
            // ties to the principal's Id.
            var idAsset = runtimeEntityType.AddProperty(
                "IdAsset",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("IdAsset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<IdAsset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None here and on the other non-key columns keeps SQL Server from treating them as
            // identity columns.
            idAsset.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ClusterID is an optional string of at most 30 characters; the same nullable pattern
            // with a length cap repeats for each string property below.
            var ClusterID = runtimeEntityType.AddProperty(
                "ClusterID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("ClusterID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<ClusterID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 30);
            // This column default applies only when a row is inserted without this column; unlike
            // DateTimeAdded, no value generation is declared for this property.
            ClusterID.AddAnnotation("Relational:DefaultValueSql", "''");
            ClusterID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var ClusterObjectTypeCaption = runtimeEntityType.AddProperty(
                "ClusterObjectTypeCaption",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("ClusterObjectTypeCaption", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<ClusterObjectTypeCaption>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 400);
            ClusterObjectTypeCaption.AddAnnotation("Relational:DefaultValueSql", "''");
            ClusterObjectTypeCaption.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DateTimeAdded is marked as generated on add, with DateTime's default value as the
            // sentinel, so an entity left at that default is inserted without the column.
            var dateTimeAdded = runtimeEntityType.AddProperty(
                "DateTimeAdded",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("DateTimeAdded", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<DateTimeAdded>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // When the insert omits the column, SQL Server fills it from getdate(), which gives
            // the server's local time when the row is added.
            dateTimeAdded.AddAnnotation("Relational:DefaultValueSql", "getdate()");
            dateTimeAdded.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Description allows up to 300 characters, which is longer than the 30 and 10
            // character caps on the neighbouring columns.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300);
            description.AddAnnotation("Relational:DefaultValueSql", "''");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Disktype has the tightest cap of the string columns, at 10 characters.
            var disktype = runtimeEntityType.AddProperty(
                "Disktype",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("Disktype", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<Disktype>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            disktype.AddAnnotation("Relational:DefaultValueSql", "''");
            disktype.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var drivelabel = runtimeEntityType.AddProperty(
                "Drivelabel",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("Drivelabel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<Drivelabel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 30);
            drivelabel.AddAnnotation("Relational:DefaultValueSql", "''");
            drivelabel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Filesystem allows up to 100 characters and, like the other string columns, has a SQL
            // column default.
            var filesystem = runtimeEntityType.AddProperty(
                "Filesystem",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("Filesystem", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<Filesystem>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            filesystem.AddAnnotation("Relational:DefaultValueSql", "''");
            filesystem.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Hwobjecttypecaption is capped at 30 characters, while the similar
            // ClusterObjectTypeCaption allows 400.
            var hwobjecttypecaption = runtimeEntityType.AddProperty(
                "Hwobjecttypecaption",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("Hwobjecttypecaption", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<Hwobjecttypecaption>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 30);
            hwobjecttypecaption.AddAnnotation("Relational:DefaultValueSql", "''");
            hwobjecttypecaption.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key uses only the Id property that was added above.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making it the primary key lets CreateForeignKey1 on another entity type look this
            // key up by Id.
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on IdAsset, counted by unnamedIndexCount above, supports lookups of
            // disks by their asset.
            var index = runtimeEntityType.AddIndex(
                new[] { idAsset });

            // The returned entity type has no foreign key or navigation yet; those are added in
            // CreateForeignKey1.
            return runtimeEntityType;
        }

        /// <summary>
        /// Takes this entity type as the dependent and Asset as the principal; the principal must
        /// already have its Id property and its key on Id, or the FindKey lookup comes back empty.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Required with cascade delete: each disk row must reference an asset, and deleting
            // the asset deletes its disks.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("IdAsset") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The Asset navigation lives on the dependent side only; no inverse collection is
            // registered on the principal here.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxHardDisk).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller receives the foreign key, which already carries the Asset navigation.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds table-level relational settings; it runs after Create on the same entity type.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view names mean the entity maps to a table, not to a
            // function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name differs from the CLR type name, so queries and migrations use
            // Linux_HardDisk in the dbo schema.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Linux_HardDisk");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting this to false keeps the table under migrations, so schema changes to it are
            // produced and applied as normal.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
