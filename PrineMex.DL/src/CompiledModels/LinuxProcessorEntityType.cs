/*
 * Describes the LinuxProcessor entity to Entity Framework Core as prebuilt runtime metadata, so
 * the model does not have to be built by convention at startup. Create registers the entity, its
 * fifteen properties, primary key and AssetId index on a RuntimeModel and returns the entity type.
 * CreateForeignKey1 then links that entity type to an Asset entity type that must already have a
 * key on its Id property. CreateAnnotations maps the entity to the dbo.ListLinuxProcessor table.
 * The three methods share no state: the caller passes the same RuntimeEntityType between them and
 * decides the order.
 */
using System;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static holder of the LinuxProcessor metadata builders; the attribute flags it as Entity
    /// Framework infrastructure rather than application-facing API.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxProcessorEntityType
    {
        /// <summary>
        /// Pass baseEntityType only when LinuxProcessor sits in an inheritance hierarchy. Each
        /// property is bound both to its public property and to its auto-property backing field, so
        /// EF Core can read and write values without calling the setter.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts pre-size the entity's collections and match what follows: 15 AddProperty
            // calls, one key, one unnamed index, plus the one foreign key and one navigation added
            // later by CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxProcessor",
                typeof(LinuxProcessor),
                baseEntityType,
                propertyCount: 15,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The lookups use DeclaredOnly, so the property and field must be declared on
            // LinuxProcessor itself, not inherited. ValueGenerated.OnAdd with sentinel 0 means an
            // entity inserted with LinuxProcessorId equal to 0 gets its value from the database.
            // PropertySaveBehavior.Throw makes changing the key after a save raise an exception.
            var linuxProcessorId = runtimeEntityType.AddProperty(
                "LinuxProcessorId",
                typeof(int),
                propertyInfo: typeof(LinuxProcessor).GetProperty("LinuxProcessorId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<LinuxProcessorId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            linuxProcessorId.AddAnnotation("Relational:ColumnName", "LinuxProcessorId");
            // An identity column is what supplies the OnAdd value, so with this set the insert
            // omits the key and reads the generated number back.
            linuxProcessorId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Plain int with sentinel 0 and no value generation; it is the foreign-key column that
            // CreateForeignKey1 looks up by the name "AssetId", so renaming it here breaks that
            // lookup.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(LinuxProcessor).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None stops SQL Server from treating this int as an identity column.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text limited to 200 characters. The same nullable, 200-length shape repeats
            // for every string property below, so the column is created at that length and longer
            // values are rejected by the database.
            var data = runtimeEntityType.AddProperty(
                "Data",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Data", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Data>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            data.AddAnnotation("Relational:ColumnName", "Data");
            data.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var expired = runtimeEntityType.AddProperty(
                "Expired",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Expired", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Expired>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            expired.AddAnnotation("Relational:ColumnName", "Expired");
            expired.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var mark = runtimeEntityType.AddProperty(
                "Mark",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Mark", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Mark>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            mark.AddAnnotation("Relational:ColumnName", "Mark");
            mark.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Named model0 because the method parameter already uses the name model.
            var model0 = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Model", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Model>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            model0.AddAnnotation("Relational:ColumnName", "Model");
            model0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime is not nullable here, and its sentinel is DateTime's default, year 1
            // January 1 at midnight with Unspecified kind. A row whose Scantime was never set is
            // therefore stored with that minimum date rather than NULL.
            var scantime = runtimeEntityType.AddProperty(
                "Scantime",
                typeof(DateTime),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Scantime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Scantime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            scantime.AddAnnotation("Relational:ColumnName", "Scantime");
            scantime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var scantype = runtimeEntityType.AddProperty(
                "Scantype",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Scantype", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Scantype>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            scantype.AddAnnotation("Relational:ColumnName", "Scantype");
            scantype.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Subkey0 through Subkey5 and Subkey7 share one pattern: an optional string column of
            // at most 200 characters, named after the property.
            var subkey0 = runtimeEntityType.AddProperty(
                "Subkey0",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Subkey0", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Subkey0>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            subkey0.AddAnnotation("Relational:ColumnName", "Subkey0");
            subkey0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var subkey1 = runtimeEntityType.AddProperty(
                "Subkey1",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Subkey1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Subkey1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            subkey1.AddAnnotation("Relational:ColumnName", "Subkey1");
            subkey1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var subkey2 = runtimeEntityType.AddProperty(
                "Subkey2",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Subkey2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Subkey2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            subkey2.AddAnnotation("Relational:ColumnName", "Subkey2");
            subkey2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var subkey3 = runtimeEntityType.AddProperty(
                "Subkey3",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Subkey3", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Subkey3>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            subkey3.AddAnnotation("Relational:ColumnName", "Subkey3");
            subkey3.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var subkey4 = runtimeEntityType.AddProperty(
                "Subkey4",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Subkey4", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Subkey4>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            subkey4.AddAnnotation("Relational:ColumnName", "Subkey4");
            subkey4.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var subkey5 = runtimeEntityType.AddProperty(
                "Subkey5",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Subkey5", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Subkey5>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            subkey5.AddAnnotation("Relational:ColumnName", "Subkey5");
            subkey5.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var subkey7 = runtimeEntityType.AddProperty(
                "Subkey7",
                typeof(string),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Subkey7", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Subkey7>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            subkey7.AddAnnotation("Relational:ColumnName", "Subkey7");
            subkey7.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single key holds only LinuxProcessorId. Making it primary is what lets change
            // tracking tell rows apart and lets the identity value be written back after an
            // insert.
            var key = runtimeEntityType.AddKey(
                new[] { linuxProcessorId });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on AssetId, so many LinuxProcessor rows may point at the same
            // Asset, and lookups and cascade deletes by asset avoid a full scan. The variable is
            // not read again.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this after Create has run for both LinuxProcessor and the principal Asset type,
        /// since it finds AssetId on the first and the Id key on the second by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // AssetId points at the principal's key on Id. Required means each LinuxProcessor must
            // reference an existing Asset. Cascade means deleting an Asset also deletes every
            // LinuxProcessor row that references it, for example all processor rows recorded for
            // one asset.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation lives on the dependent side: LinuxProcessor.Asset exposes the
            // referenced Asset. No inverse navigation is added on Asset here, so this is the only
            // navigation counted in Create.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(LinuxProcessor).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxProcessor).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Store mapping for the entity. Setting only TableName and Schema, and leaving the
        /// function, SQL query and view entries null, maps LinuxProcessor to a plain table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name differs from the class name, so raw SQL must use ListLinuxProcessor.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ListLinuxProcessor");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to these columns show up
            // in new migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
