/*
 * Describes the SccmServer entity to Entity Framework Core at runtime: five scalar properties with
 * their column names, SQL types and lengths, an Id primary key, an index on AssetId, a foreign key
 * from AssetId to an Asset principal with its navigation, and table-level mapping annotations.
 * Create must run before CreateForeignKey1, because the foreign key looks up the AssetId property
 * on the entity type that Create returns. The principal entity type must already carry a key on
 * its own Id property. CreateAnnotations then maps the type to the dbo.TabSCCM table.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SccmServerEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and gives it its properties, key and index, but no
        /// relationships. The counts passed to AddEntityType describe the members this type is
        /// declared to hold. The optional base type is passed straight through, so the default null
        /// registers SccmServer as a root type.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The name passed here is the full CLR type name, so it identifies the entity within
            // the model.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Sccm.SccmServer",
                typeof(global::PrineMex.Domain.Sccm.SccmServer),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Id is generated on insert: the sentinel 0 marks an unset key, so a new entity with
            // Id 0 gets its value from the database. A nonzero Id is sent as is. Throw means
            // changing Id after the entity has been saved raises an error. PreferField reads and
            // writes the auto-property backing field directly.
            var idPropertyId = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            // The property is named Id in code but maps to the SCCM_ID column. The identity
            // strategy lets SQL Server assign the value.
            idPropertyId.AddAnnotation("Relational:ColumnName", "SCCM_ID");
            idPropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is a nullable int, so a server row may have no Asset. CreateForeignKey1 uses
            // it as the foreign key, and the index below covers it.
            var assetIdPropertyId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetProperty("AssetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetField("<AssetId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            assetIdPropertyId.AddAnnotation("Relational:ColumnName", "AssetId");
            // None turns off database value generation, so EF Core writes whatever value the
            // entity holds.
            assetIdPropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The limit of 60 must stay in step with the nvarchar(60) column type set below.
            // Otherwise EF Core's length rules and the real column width disagree.
            var sCCMServicenamePropertyId = runtimeEntityType.AddProperty(
                "SCCMServicename",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetProperty("SCCMServicename", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetField("<SCCMServicename>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 60);
            sCCMServicenamePropertyId.AddAnnotation("Relational:ColumnName", "SCCMServicename");
            sCCMServicenamePropertyId.AddAnnotation("Relational:ColumnType", "nvarchar(60)");
            sCCMServicenamePropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The value is stored as SQL Server datetime, not datetime2. That type rounds the time
            // to steps of about 3 ms, so a value read back can differ slightly from the one
            // written.
            var stateModificationDatePropertyId = runtimeEntityType.AddProperty(
                "StateModificationDate",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetProperty("StateModificationDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetField("<StateModificationDate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            stateModificationDatePropertyId.AddAnnotation("Relational:ColumnName", "StateModificationDate");
            stateModificationDatePropertyId.AddAnnotation("Relational:ColumnType", "datetime");
            stateModificationDatePropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StateName has no nullable flag, unlike AssetId and StateModificationDate.
            var stateNamePropertyId = runtimeEntityType.AddProperty(
                "StateName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetProperty("StateName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetField("<StateName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 60);
            stateNamePropertyId.AddAnnotation("Relational:ColumnName", "StateName");
            stateNamePropertyId.AddAnnotation("Relational:ColumnType", "nvarchar(60)");
            stateNamePropertyId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Id is the single-column key, made primary here. CreateForeignKey1 looks up this kind
            // of Id key on the principal type.
            var key = runtimeEntityType.AddKey(
                new[] { idPropertyId });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on AssetId speeds up lookups and joins on the foreign key column.
            var index = runtimeEntityType.AddIndex(
                new[] { assetIdPropertyId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the AssetId property of declaringEntityType to the key on principalEntityType's Id
        /// property, and returns the new foreign key. The null-forgiving operators only silence
        /// compiler warnings and do not check that the lookups found anything.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ClientSetNull sets AssetId to null on tracked SccmServer entities when their Asset
            // is deleted, and leaves the database side untouched. Because unique is false, many
            // servers can point at the same Asset.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false);

            // The Asset navigation lives on the dependent SccmServer side of the relationship.
            // Since eagerLoaded is false, queries do not fill it unless they ask for it.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Sccm.SccmServer).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: false, propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the table mapping for the entity type. The null function, SQL query and view
        /// annotations mean the type maps only to the dbo.TabSCCM table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TabSCCM");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This flag is read only by the SQLite provider. When it is false, that provider does
            // not mark the key column as AUTOINCREMENT.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
