/*
 * Describes to Entity Framework Core, at run time, how the SoftwareHistory domain class maps to a
 * SQL Server table: its eleven properties, primary key, index, relation to Asset and table
 * annotations. Create builds the entity type and its scalar properties inside a RuntimeModel.
 * CreateForeignKey1 then ties that type to the Asset entity type, and CreateAnnotations sets the
 * schema and table name. CreateForeignKey1 looks up a key on the principal's "_uid" property and
 * this type's "UID" property. So the principal type and its key, and this type from Create, must
 * exist before it runs.
 */
namespace PrineMex.DL.CompiledModels
{
    #pragma warning disable 219, 612, 618
    #nullable enable

    /// <summary>
    /// Marked as internal to Entity Framework Core; the class holds only static builders and no
    /// state, so each call adds to whatever model or entity type it is passed.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class SoftwareHistoryEntityType
    {
        /// <summary>
        /// Adds the SoftwareHistory entity type to the given model and returns it; the optional
        /// base type goes straight to AddEntityType and defaults to none. Each property is bound to
        /// both its public property and a named private backing field, found by reflection limited
        /// to members declared on SoftwareHistory itself.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts here match what the model ends up holding: 11 properties from ID to
            // Vendor, 1 key on ID and 1 unnamed index on UID. The 1 foreign key and 1 navigation
            // are added later by CreateForeignKey1. If a property, index or relation is added or
            // removed, these numbers must change with it.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Softwares.SoftwareHistory",
                typeof(PrineMex.Domain.Softwares.SoftwareHistory),
                baseEntityType,
                propertyCount: 11,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The database fills ID on insert as an identity column; a value of 0, the sentinel,
            // counts as not set, so a new entity with ID 0 gets its value from the database.
            // Because afterSaveBehavior is Throw, changing ID on an entity that is already saved
            // makes the save fail with an exception.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_id", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Count is stored as decimal(18,0): precision 18 and scale 0 leave no digits after the
            // point, so up to 18 whole digits fit and the column cannot hold a fractional part
            // such as the .5 in 2.5.
            var Count = runtimeEntityType.AddProperty(
                "Count",
                typeof(decimal?),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("Count", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_count", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                precision: 18,
                scale: 0);
            Count.AddAnnotation("Relational:ColumnType", "decimal(18,0)");
            // Setting the strategy to None on each non-key column means SQL Server gives it no
            // identity or sequence value; only ID uses IdentityColumn.
            Count.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // UID is a non-nullable int with no value generation, so every row needs it set by the
            // application; it is the foreign key column used by CreateForeignKey1 and is covered
            // by the index made at the end of Create.
            var UID = runtimeEntityType.AddProperty(
                "UID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("UID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_uid", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            UID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable bool columns such as RemoveDeviceInScan, _IsSetting and IsCreatedHere allow
            // NULL, so a row can hold true, false or no value at all.
            var RemoveDeviceInScan = runtimeEntityType.AddProperty(
                "RemoveDeviceInScan",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("RemoveDeviceInScan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_removeDeviceInScan", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            RemoveDeviceInScan.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var ScanUTC = runtimeEntityType.AddProperty(
                "ScanUTC",
                typeof(System.DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("ScanUTC", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_scanUTC", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // ScanUTC, like ModifiedAt, has the CLR type DateTime while its store column type is
            // given explicitly as datetimeoffset.
            ScanUTC.AddAnnotation("Relational:ColumnType", "datetimeoffset");
            ScanUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var _IsSetting = runtimeEntityType.AddProperty(
                "_IsSetting",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("_IsSetting", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("__IsSetting", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            _IsSetting.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ModifiedAt is never written by the application. Ignore before and after save leaves
            // any value set on the entity out of both INSERT and UPDATE. OnAddOrUpdate tells EF to
            // expect the database to produce a value on each and to read it back. The sentinel is
            // DateTime's default value, which marks it as not yet set.
            var ModifiedAt = runtimeEntityType.AddProperty(
                "ModifiedAt",
                typeof(System.DateTime),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("ModifiedAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_modifiedAt", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Ignore,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Ignore,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAddOrUpdate);
            ModifiedAt.AddAnnotation("Relational:ColumnType", "datetimeoffset");
            ModifiedAt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var IsCreatedHere = runtimeEntityType.AddProperty(
                "IsCreatedHere",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("IsCreatedHere", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_isCreatedHere", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            IsCreatedHere.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike the other bool properties, _IsSignedBy is not nullable, so the column needs a
            // value on every row; false is both its CLR default and its sentinel.
            var _IsSignedBy = runtimeEntityType.AddProperty(
                "_IsSignedBy",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("_IsSignedBy", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("__IsSignedBy", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            _IsSignedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var Version = runtimeEntityType.AddProperty(
                "Version",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("Version", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_version", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // The store column type is given as int to match the CLR type int?. Keep the two
            // in step if either one changes.
            Version.AddAnnotation("Relational:ColumnType", "int");
            Version.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Vendor is capped at 100 characters both in the model's maxLength and in the
            // nvarchar(100) column type; the two are kept in agreement so validation and schema
            // match.
            var Vendor = runtimeEntityType.AddProperty(
                "Vendor",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("Vendor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("_vendor", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            Vendor.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            Vendor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is made from ID alone; AddKey creates the key and SetPrimaryKey
            // marks it as the one EF uses to identify and track each row.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            // The index on UID has no name, which is why it counts toward unnamedIndexCount; it
            // serves lookups of history rows by their UID value.
            var index = runtimeEntityType.AddIndex(
                new[] { UID });

            // The type is returned without table mapping; CreateAnnotations adds the schema and
            // table name separately.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links SoftwareHistory, the dependent declaringEntityType, to principalEntityType through
        /// UID and returns the new foreign key. The inverse navigation is read from the Asset
        /// class, so principalEntityType has to be the Asset entity type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The principal side is found through its property named "_uid" and the key defined on
            // it, so that key must already exist. Cascade delete removes an Asset's history rows
            // along with it, and required true means every SoftwareHistory must reference an
            // Asset.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("_uid")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Asset is the reference from each history row to its Asset, stored in the
            // compiler-made backing field of the Asset auto-property on SoftwareHistory.
            declaringEntityType.AddNavigation("Asset", runtimeForeignKey, onDependent: true, typeof(PrineMex.Domain.Asset), propertyInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(PrineMex.Domain.Softwares.SoftwareHistory).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // SoftwareHistories is the inverse collection on Asset, typed as
            // List<SoftwareHistory>; onDependent false places this navigation on the principal
            // side of the same foreign key.
            principalEntityType.AddNavigation("SoftwareHistories", runtimeForeignKey, onDependent: false, typeof(System.Collections.Generic.List<PrineMex.Domain.Softwares.SoftwareHistory>), propertyInfo: typeof(PrineMex.Domain.Asset).GetProperty("SoftwareHistories", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(PrineMex.Domain.Asset).GetField("<SoftwareHistories>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping to the table TSWSoftwareHistory in schema Data; function,
        /// SQL query and view are set to null, so the type maps only to that table.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "Data");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TSWSoftwareHistory");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider does not use OUTPUT to
            // read back database-made values such as ID and ModifiedAt when saving this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
