/*
 * Tells Entity Framework Core how the LinuxPciCard domain class maps to the SQL Server table
 * app_linux_pci_card. Create registers the entity type with its nine properties, its primary key
 * and an index on AssetId. CreateForeignKey1 then ties AssetId to the Asset entity and adds the
 * Asset navigation. CreateAnnotations sets the table-level mapping. Create must run before
 * CreateForeignKey1, because the foreign key looks up AssetId by name on both entity types, and
 * the principal's key on AssetId must already exist.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Flags the class as Entity Framework Core internal API rather than part of the application's
    /// own surface.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class LinuxPciCardEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it, so the caller can pass it on to
        /// CreateForeignKey1 and CreateAnnotations. baseEntityType defaults to null, which leaves
        /// LinuxPciCard at the root of its hierarchy unless a caller supplies a base.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts pre-size the metadata and match what follows: nine AddProperty calls, one
            // key, one unnamed index, and the one foreign key and navigation that
            // CreateForeignKey1 adds later. Adding or removing a property here means changing
            // propertyCount to match.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxPciCard",
                typeof(global::PrineMex.Domain.Linux.LinuxPciCard),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                derivedTypesCount: 0,
                keyCount: 1);

            // The id is read and written through the auto-property's backing field (PreferField),
            // which is found by reflection, so renaming the property in the domain class makes
            // GetProperty or GetField return null. Sentinel 0 with ValueGenerated.OnAdd means a
            // new card whose id is still 0 counts as having no key yet, so the database supplies
            // one on insert. afterSaveBehavior Throw makes saving a changed id afterwards raise an
            // exception.
            var linuxPciCardId = runtimeEntityType.AddProperty(
                "LinuxPciCardId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("LinuxPciCardId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<LinuxPciCardId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw);
            linuxPciCardId.AddAnnotation("Relational:ColumnName", "linux_pci_card_id");
            // IdentityColumn makes the SQL Server column an identity, and that is where the OnAdd
            // value comes from. For example, three new cards saved with id 0 each receive the next
            // identity value.
            linuxPciCardId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId holds the link to the owning asset. Unlike the other properties, it gets no
            // column-name annotation, so no snake_case name is set for it here. Sentinel 0 with
            // ValueGenerated.Never means the value is never generated: it must be set directly or
            // come from the Asset navigation.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("AssetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<AssetId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // Non-key columns carry strategy None, so SQL Server never treats them as identity
            // columns.
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The string columns Description, Model, Vendor, Serial, Slot and Type all share one
            // shape: nullable, at most 200 characters, sentinel null and never generated. The 200
            // limit belongs to the column, not to the .NET string property, which can hold longer
            // text.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("Description", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<Description>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200,
                sentinel: null,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // ColumnName maps the PascalCase property name to a lower snake_case column name, for
            // example Description to description.
            description.AddAnnotation("Relational:ColumnName", "description");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LoggedDate is a non-nullable DateTime whose sentinel is DateTime.MinValue (year 1,
            // Unspecified kind), the value an unset field holds. Because nothing generates it, the
            // mapping supplies no timestamp and callers must set it.
            var loggedDate = runtimeEntityType.AddProperty(
                "LoggedDate",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("LoggedDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<LoggedDate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            loggedDate.AddAnnotation("Relational:ColumnName", "logged_date");
            loggedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local is named model0 because the parameter already uses the name model. It
            // holds the Model property, not the runtime model.
            var model0 = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("Model", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<Model>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200,
                sentinel: null,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            model0.AddAnnotation("Relational:ColumnName", "model");
            model0.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var vendor = runtimeEntityType.AddProperty(
                "Vendor",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("Vendor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<Vendor>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200,
                sentinel: null,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            vendor.AddAnnotation("Relational:ColumnName", "vendor");
            vendor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Serial follows the same nullable, 200-character shape as the other string columns,
            // with no uniqueness declared for it.
            var serial = runtimeEntityType.AddProperty(
                "Serial",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("Serial", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<Serial>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200,
                sentinel: null,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            serial.AddAnnotation("Relational:ColumnName", "serial");
            serial.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Slot is kept as free text of up to 200 characters, not as a number.
            var slot = runtimeEntityType.AddProperty(
                "Slot",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("Slot", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<Slot>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200,
                sentinel: null,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            slot.AddAnnotation("Relational:ColumnName", "slot");
            slot.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200,
                sentinel: null,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            type.AddAnnotation("Relational:ColumnName", "type");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is the single column linux_pci_card_id. AddKey only declares the
            // key, and SetPrimaryKey makes it the one used to identify and track each entity.
            var key = runtimeEntityType.AddKey(
                new[] { linuxPciCardId });
            runtimeEntityType.SetPrimaryKey(key);

            // This is the single unnamed index that unnamedIndexCount reserves. AddIndex is given
            // no uniqueness flag, so many cards may share one AssetId, and the index supports
            // finding all cards of one asset.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity's AssetId to the principal's key, which is made of the principal's own
        /// AssetId property. Both entity types must already exist in the model, because
        /// FindProperty and FindKey look up existing metadata by name. If the principal has no key
        /// on AssetId, FindKey returns null.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required: true means every card must reference an asset. Cascade means deleting an
            // asset also deletes its cards: removing an asset that has three cards removes four
            // rows in all.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Adds the Asset reference navigation on the card (dependent) side only. No inverse
            // collection is added on Asset here, which is why Create reserves a navigationCount of
            // one.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetProperty("Asset", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxPciCard).GetField("<Asset>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The foreign key is returned to the caller once its navigation is attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational table mapping on an entity type that Create has already built.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null values for FunctionName, SqlQuery, ViewName and ViewSchema mean the entity maps
            // to a table, not to a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // A null schema leaves the table in the database's default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Rows are stored in app_linux_pci_card, whose name differs from the class name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "app_linux_pci_card");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Records that the discriminator mapping is not marked complete; Create declares no
            // derived types (derivedTypesCount 0).
            runtimeEntityType.AddAnnotation("DiscriminatorMappingComplete", false);
        }
    }
}
