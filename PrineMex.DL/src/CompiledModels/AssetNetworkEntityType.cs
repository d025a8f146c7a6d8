/*
 * Builds the read-only Entity Framework Core runtime metadata for the AssetNetwork domain class,
 * mapped to the dbo.Asset_Network table on SQL Server. Create registers the entity type on a
 * RuntimeModel and adds its 32 scalar properties one after another. Each property gets reflection
 * handles to the public property and its backing field, plus its nullability, length limit and SQL
 * Server annotations. Create then makes Id the sole primary key. CreateAnnotations attaches the
 * table-level mapping (schema, table name, and null function, query and view settings) to an
 * entity type such as the one Create returns. No navigations, foreign keys or indexes are
 * declared, so the entity stands alone in the model.
 */
namespace PrineMex.DL.CompiledModels;

/// <summary>Table: 'Asset_Network'</summary>
[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
public class AssetNetworkEntityType
{
    /// <summary>
    /// Returns the newly registered entity type so the caller can pass it on, for example to
    /// CreateAnnotations. baseEntityType defaults to null, which registers AssetNetwork as a root
    /// type with no inheritance parent; whatever is passed is handed unchanged to AddEntityType.
    /// The model argument is mutated: the entity type and every property and key added below become
    /// part of it, so running this twice against one model tries to register the same type name a
    /// second time.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
    {
        // The counts describe what the rest of the method adds: 32 properties and one key, with no
        // navigations, complex properties, foreign keys, indexes or service properties. They size
        // the entity type's internal storage up front, so adding or removing a property below also
        // means changing propertyCount to match. The first argument is the full CLR type name,
        // which is the name the model uses to identify this entity.
        var runtimeEntityType = model.AddEntityType(
            // ReSharper disable once StringLiteralTypo
            "PrineMex.Domain.AssetNetwork",
            typeof(global::PrineMex.Domain.AssetNetwork),
            baseEntityType,
            propertyCount: 32,
            navigationCount: 0,
            complexPropertyCount: 0,
            foreignKeyCount: 0,
            unnamedIndexCount: 0,
            namedIndexCount: 0,
            keyCount: 1,
            servicePropertyCount: 0);

        // Id is the only property with generated values. ValueGenerated.OnAdd together with
        // sentinel 0 means that a new entity whose Id is still 0 is treated as having no key yet,
        // so the value is left to the database on insert; a non-zero Id on a new entity counts as
        // set explicitly. PropertySaveBehavior.Throw after save makes a change to Id on an already
        // saved, tracked entity fail, which keeps the primary key stable. PreferField makes EF
        // read and write the auto-property's backing field directly instead of going through the
        // accessors.
        var id = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Id",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        // Maps the property to a lower-case column named id, so the stored column name differs
        // from the property name Id; SQL generated from this model refers to id.
        id.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnName", // ReSharper disable once StringLiteralTypo
            "id");
        // IdentityColumn makes the OnAdd generation concrete on SQL Server: the column is an
        // IDENTITY column and the database assigns the value, which EF reads back after the insert
        // and stores in the backing field. Example: adding two new entities, both with Id 0, and
        // saving them gives each one a database-assigned Id, and neither keeps 0.
        id.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

        // AssetID is a required int with no nullable flag, and the application must supply it.
        // ValueGenerated.Never means EF never expects the database to produce it, and sentinel 0
        // is only the CLR default here, not a signal for generation. Unlike Id, its after-save
        // behavior is Save, so it may be changed on an entity that already exists. Because
        // foreignKeyCount is 0, it is a plain column in this model rather than a relationship, and
        // no referential link is expressed here.
        var assetid = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "AssetID",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("AssetID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<AssetID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        // Strategy None switches off SQL Server identity or sequence generation for this column.
        // Every non-key property in this method carries the same None annotation, so Id is the
        // only column with a generation strategy.
        assetid.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // DHCPenabled is a nullable string property. Unlike the other string properties, it has
        // neither maxLength nor a Relational:ColumnType annotation, so the model records no length
        // limit, and its SQL Server store type comes from the provider's default mapping for
        // string rather than varchar.
        var dhcpEnabled = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "DHCPenabled",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("DHCPenabled", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<DHCPenabled>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // With no column type set for DHCPenabled, this None strategy is the only SQL
        // Server-specific setting recorded for it.
        dhcpEnabled.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // DHCPserver is nullable and limited to 50 characters. Example: a 50-character server name
        // fits the declared length, while a 51-character one exceeds what the model declares for
        // the column. The same 50 limit is used by DhcpPool, Status and Subnet.
        var dhcpServer = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "DHCPserver",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("DHCPserver", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<DHCPserver>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 50,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar stores non-Unicode text, so characters outside the column's code page cannot be
        // kept as written. Every other string column in this entity uses varchar too, except
        // Originalref (char) and DHCPenabled (no type set).
        dhcpServer.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        // Same None strategy as the other non-key columns: the value is always written by the
        // application, never produced by the database.
        dhcpServer.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Gateway is a nullable string limited to 450 characters. PreferField applies here as for
        // every property in this method, so EF writes the value into the auto-property's backing
        // field when materializing rows, without calling a setter.
        var gateway = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Gateway",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Gateway", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Gateway>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 450,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // Fixes the store type to varchar; together with maxLength 450, the model describes a
        // non-Unicode column that can hold up to 450 characters.
        gateway.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        gateway.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // HardwareCodepage is nullable and allows up to 1000 characters. 1000 is the largest limit
        // declared in this entity, and HardwareCodepage shares it with
        // MetaIp4InternalNetworkNumber and IpHex.
        var hardwareCodepage = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "HardwareCodepage",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("HardwareCodepage", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<HardwareCodepage>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 1000,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar here means that text in HardwareCodepage follows the column's code page and is
        // not stored as Unicode.
        hardwareCodepage.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        hardwareCodepage.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // IPEnabled is declared with CLR type bool, not bool?. It has no column type annotation,
        // so its store type comes from the provider's default mapping for bool.
        var ipEnabled = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "IPEnabled",
            typeof(bool),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("IPEnabled", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<IPEnabled>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // As with the other non-key columns, the application supplies IPEnabled on every save; the
        // database does not generate it.
        ipEnabled.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // IpPublic is a nullable varchar-typed string limited to 300 characters, the only property
        // in this entity with that limit.
        var ipPublic = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "IpPublic",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("IpPublic", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<IpPublic>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 300,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // Keeps IpPublic non-Unicode like the other address-like string columns in this entity.
        ipPublic.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        ipPublic.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // IpLease is nullable and limited to 500 characters. The 500 limit is shared with Ipv4,
        // Ipv6 and MACaddress.
        var ipLease = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "IpLease",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("IpLease", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<IpLease>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 500,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // Store type varchar for IpLease; the value is kept as text, with no date or time
        // conversion in this mapping.
        ipLease.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        ipLease.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Ipv4 is a nullable string of up to 500 characters. The model records it as text only, so
        // nothing in this mapping checks that it holds a well-formed address.
        var ipv4 = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Ipv4",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Ipv4", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Ipv4>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 500,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // Declares Ipv4 as varchar, matching Ipv6 and the other textual network fields.
        ipv4.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        ipv4.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Ipv6 has the same shape as Ipv4: nullable and limited to 500 characters. Example: a full
        // uncompressed IPv6 address of 39 characters fits easily within the limit.
        var ipv6 = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Ipv6",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Ipv6", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Ipv6>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 500,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar for Ipv6 as well, so both address columns are non-Unicode.
        ipv6.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        ipv6.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // ItemType is nullable and limited to 450 characters, the same limit as Gateway.
        var itemType = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "ItemType",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("ItemType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<ItemType>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 450,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar keeps ItemType non-Unicode like the neighboring string columns.
        itemType.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        itemType.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // IsPhysical is a bool?, so the column can hold three states: true, false or NULL. Null is
        // read back as a missing value rather than false, so code that tests it must handle null
        // separately.
        var isPhysical = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "IsPhysical",
            typeof(bool?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("IsPhysical", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<IsPhysical>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // The None strategy means that even the null state of IsPhysical is whatever the
        // application sets; no database default is declared in this model.
        isPhysical.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // IsVirtual has the same three-state bool? mapping as IsPhysical. Each of the two is
        // stored independently, and nothing in this metadata links their values.
        var isVirtual = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "IsVirtual",
            typeof(bool?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("IsVirtual", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<IsVirtual>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // No generation strategy for IsVirtual: the application writes it on every insert and
        // update.
        isVirtual.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // MACaddress is nullable and limited to 500 characters. It is stored as free text, so the
        // model imposes no address format or separator.
        var macaddress = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "MACaddress",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("MACaddress", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<MACaddress>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 500,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar store type for MACaddress; a value is stored exactly as supplied, with no
        // normalization in this mapping.
        macaddress.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        macaddress.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // MetaIp4InternalNetworkNumber is a string rather than a number, nullable, and limited to
        // 1000 characters. Sorting or comparing it in SQL therefore follows text rules. Example:
        // "10" sorts before "9".
        var metaIp4InternalNetworkNumber = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "MetaIp4InternalNetworkNumber",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("MetaIp4InternalNetworkNumber", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<MetaIp4InternalNetworkNumber>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 1000,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar keeps MetaIp4InternalNetworkNumber non-Unicode, like the other 1000-character
        // columns.
        metaIp4InternalNetworkNumber.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        metaIp4InternalNetworkNumber.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // NetConnectionStatus is an int?, so a row may hold no status at all (NULL) as well as any
        // int value. This mapping does not restrict the numeric range beyond what int allows.
        var netConnectionStatus = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "NetConnectionStatus",
            typeof(int?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("NetConnectionStatus", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<NetConnectionStatus>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // Pins the store type to int explicitly. The same annotation is used for ModifiedBy, while
        // Meta4BasedNetworkBaseIp, also an int?, has no column type annotation.
        netConnectionStatus.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "int");
        netConnectionStatus.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // NetEnabled is another three-state bool? column: null, false and true are all distinct
        // stored values.
        var netEnabled = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "NetEnabled",
            typeof(bool?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("NetEnabled", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<NetEnabled>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // The None strategy leaves NetEnabled entirely to the application.
        netEnabled.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // PowerManagementSupported is a nullable bool?. A null here means no value was recorded,
        // which EF keeps distinct from false when reading and writing.
        var powerManagementSupported = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "PowerManagementSupported",
            typeof(bool?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("PowerManagementSupported", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<PowerManagementSupported>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        powerManagementSupported.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Wireless is a nullable bool?. As with the other bool? columns, it has no column type
        // annotation, so the provider's default bool mapping applies.
        var wireless = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Wireless",
            typeof(bool?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Wireless", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Wireless>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        wireless.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Vlan is a nullable string limited to 200 characters. Because it is text, values such as
        // "10" and "010" are distinct in this column.
        var vlan = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Vlan",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Vlan", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Vlan>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 200,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar store type for Vlan, matching IpItem, which shares the 200 limit.
        vlan.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        vlan.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // IpItem is nullable and limited to 200 characters, the same limit as Vlan.
        var ipItem = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "IpItem",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("IpItem", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<IpItem>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 200,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // Declares IpItem as varchar so it is stored like the other textual network fields.
        ipItem.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        ipItem.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // IpHex is a nullable string of up to 1000 characters. It is kept as text, so nothing in
        // this mapping converts it to or from a number.
        var ipHex = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "IpHex",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("IpHex", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<IpHex>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 1000,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar for IpHex; this matters only for non-ASCII characters, which varchar cannot hold
        // outside its code page.
        ipHex.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        ipHex.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Meta4BasedNetworkBaseIp is an int? with no explicit column type, so its store type comes
        // from the provider's default int mapping. Its value range is that of a signed 32-bit int,
        // from -2147483648 to 2147483647.
        var meta4BasedNetworkBaseIp = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Meta4BasedNetworkBaseIp",
            typeof(int?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Meta4BasedNetworkBaseIp", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Meta4BasedNetworkBaseIp>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        meta4BasedNetworkBaseIp.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Lastupdated is the only non-nullable DateTime. Its sentinel is DateTime's default value,
        // 0001-01-01 with DateTimeKind.Unspecified, which EF treats as "not set". Because the
        // column type below is datetime, the property must hold a date no earlier than 1753-01-01
        // before saving; the year-1 default lies outside datetime's range. The application must
        // set it, since nothing here generates it.
        var lastupdated = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Lastupdated",
            typeof(global::System.DateTime),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Lastupdated", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Lastupdated>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
        // SQL Server datetime rounds fractional seconds to increments of .000, .003 or .007.
        // Example: 12:00:00.001 is stored as 12:00:00.000, so a value read back may not equal the
        // DateTime that was written.
        lastupdated.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "datetime");
        lastupdated.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Originalref is nullable and limited to 20 characters, the smallest limit in this entity.
        var originalref = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Originalref",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Originalref", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Originalref>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 20,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // char is fixed-width in SQL Server, so a value shorter than the column width may come
        // back padded with trailing spaces; comparisons in code should allow for that.
        originalref.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "char");
        originalref.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // WifiSsid is nullable and allows up to 900 characters, the second-largest limit here
        // after the 1000-character columns.
        var wifiSsid = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "WifiSsid",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("WifiSsid", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<WifiSsid>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 900,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar for WifiSsid: it is non-Unicode, so characters outside the column's code page
        // cannot be stored unchanged.
        wifiSsid.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        wifiSsid.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // ModifiedBy is an int? with no foreign key in this model (foreignKeyCount is 0). Any link
        // it has to another table is not expressed in this metadata, and null is allowed.
        var modifiedBy = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "ModifiedBy",
            typeof(int?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("ModifiedBy", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<ModifiedBy>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // Fixes ModifiedBy's store type to int, the same as NetConnectionStatus.
        modifiedBy.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "int");
        modifiedBy.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // IsDefault is a three-state bool?. Nothing in this metadata limits how many rows may hold
        // true, since no index or constraint is declared.
        var isDefault = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "IsDefault",
            typeof(bool?),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("IsDefault", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<IsDefault>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        isDefault.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // DhcpPool is nullable and limited to 50 characters, the same as DHCPserver, Status and
        // Subnet.
        var dhcpPool = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "DhcpPool",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("DhcpPool", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<DhcpPool>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 50,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar store type for DhcpPool.
        dhcpPool.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        dhcpPool.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Status is a free-text nullable string of up to 50 characters. The model places no
        // restriction on which values it may take.
        var status = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Status",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Status", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Status>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 50,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar keeps Status non-Unicode.
        status.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        status.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Subnet is the last of the 32 properties, nullable and limited to 50 characters. Once it
        // is added, the property count matches the propertyCount declared in AddEntityType.
        var subnet = runtimeEntityType.AddProperty( // ReSharper disable once StringLiteralTypo
            "Subnet",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetProperty("Subnet", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.AssetNetwork).GetField("<Subnet>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 50,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // varchar store type for Subnet, like the other 50-character columns.
        subnet.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "Relational:ColumnType", // ReSharper disable once StringLiteralTypo
            "varchar");
        subnet.AddAnnotation( // ReSharper disable once StringLiteralTypo
            "SqlServer:ValueGenerationStrategy",
            global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Builds a single-column key from the id property object created at the top of the method.
        // The key must be added after its property exists, which is why it comes after all
        // AddProperty calls. This is the one key counted by keyCount.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        // Marks that key as the primary key; together with the identity annotation on id, this
        // makes the database-assigned Id the row's identity for change tracking.
        runtimeEntityType.SetPrimaryKey(key);

        // At this point the entity type holds all 32 properties and the primary key, but no
        // table-level relational annotations; those are added separately by CreateAnnotations.
        return runtimeEntityType;
    }

    /// <summary>
    /// Adds the table-level relational mapping to the given entity type, normally the one returned
    /// by Create. It only adds annotations and leaves properties and keys untouched.
    /// </summary>
    public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        // A null function name, with the null SqlQuery and view settings below, means the entity
        // is mapped to a table rather than to a table-valued function, a raw SQL query or a view.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        // ReSharper disable once StringLiteralTypo
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        // No defining SQL query, so EF reads rows directly from the table named below.
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        // ReSharper disable once StringLiteralTypo
        runtimeEntityType.AddAnnotation("Relational:TableName", "Asset_Network");
        // No view mapping, so reads and writes both target the table.
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        // The view schema is null as well, which is consistent with having no view name.
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // Stores false under the EntityHandlesIsolation key. Unlike the other keys in this method,
        // it has no Relational: prefix, so it is not one of EF Core's relational mapping settings.
        runtimeEntityType.AddAnnotation("EntityHandlesIsolation", false);
    }
}
