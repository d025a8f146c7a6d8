/*
 * Builds the Entity Framework Core runtime metadata for the domain type CiscoAccessPoint: its
 * eight mapped properties, their SQL Server column types and value generation, and its
 * single-column primary key. Create registers the entity type on the RuntimeModel it is given and
 * returns it. CreateAnnotations then takes that returned entity type and attaches the table
 * mapping, so Create has to run first. The class itself holds no state; everything is recorded on
 * the RuntimeModel passed in.
 */
namespace PrineMex.DL.CompiledModels;
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
/// <summary>
/// The attribute marks the type as Entity Framework Core internal API, not meant for direct use by
/// application code.
/// </summary>
[EntityFrameworkInternal]
public class CiscoAccessPointEntityType
{
    public CiscoAccessPointEntityType()
    {
    }
    
    /// <summary>
    /// Adds the entity type with room for eight properties and one key, then adds and annotates
    /// each property in turn, and finally makes Id the primary key. The counts passed to
    /// AddEntityType match the eight AddProperty calls and the one AddKey below. baseEntityType
    /// stays null unless a caller supplies a parent type.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.CiscoAccessPoint",
            typeof(PrineMex.Domain.CiscoAccessPoint),
            baseEntityType,
            propertyCount: 8,
            keyCount: 1);

        // PreferField makes EF read and write the auto-property's backing field directly instead
        // of going through the property accessors. The sentinel 0L marks an unset key, so a new
        // entity with Id 0 is inserted without an Id and gets one from the database. Throw means
        // changing Id after the row is saved makes SaveChanges fail.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(long),
            propertyInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: false,
            concurrencyToken: false,
            valueGenerated: ValueGenerated.OnAdd,
            beforeSaveBehavior: PropertySaveBehavior.Save,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0L);
        
        id.AddAnnotation("Relational:ColumnType", "bigint");
        // IdentityColumn marks the bigint column as a SQL Server IDENTITY column, which is where
        // the OnAdd value for Id comes from.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // A nullable string whose maxLength of 255 matches the nvarchar(255) column type set just
        // below.
        var accessPointName = runtimeEntityType.AddProperty(
            "AccessPointName",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetProperty("AccessPointName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetField("<AccessPointName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: ValueGenerated.Never,
            beforeSaveBehavior: PropertySaveBehavior.Save,
            afterSaveBehavior: PropertySaveBehavior.Save,
            maxLength: 255);
        
        accessPointName.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
        // No value generation applies here; the string is written exactly as the entity holds it,
        // null included.
        accessPointName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The only string property mapped with nullable: false, so the model treats AdminStatus as
        // required. It is limited to 50 characters.
        var adminStatus = runtimeEntityType.AddProperty(
            "AdminStatus",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetProperty("AdminStatus", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetField("<AdminStatus>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: false,
            concurrencyToken: false,
            valueGenerated: ValueGenerated.Never,
            beforeSaveBehavior: PropertySaveBehavior.Save,
            afterSaveBehavior: PropertySaveBehavior.Save,
            maxLength: 50);
        
        adminStatus.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
        adminStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Held as text rather than a number. A value such as "1048576" is stored and compared as
        // characters, so it sorts before "2".
        var bytesIn = runtimeEntityType.AddProperty(
            "BytesIn",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetProperty("BytesIn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetField("<BytesIn>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: ValueGenerated.Never,
            beforeSaveBehavior: PropertySaveBehavior.Save,
            afterSaveBehavior: PropertySaveBehavior.Save,
            maxLength: 255);
        
        bytesIn.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
        bytesIn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // ClientCount maps a nullable int; with no value generation configured, a zero is saved as an ordinary value.
        runtimeEntityType.AddProperty(
            "ClientCount",
            typeof(int?),
            propertyInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetProperty("ClientCount", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetField("<ClientCount>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            sentinel: null)
            .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // A nullable int with no column type annotation, so the provider's default int mapping
        // applies. A null is stored as NULL, and Save on both behaviors means the value is written
        // on insert and on update.
        runtimeEntityType.AddProperty(
            "ClientCountRadioA",
            typeof(int?),
            propertyInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetProperty("ClientCountRadioA", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetField("<ClientCountRadioA>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: ValueGenerated.Never,
            beforeSaveBehavior: PropertySaveBehavior.Save,
            afterSaveBehavior: PropertySaveBehavior.Save)
            .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // A nullable string capped at 50 characters, matching the nvarchar(50) column type below.
        var connectState = runtimeEntityType.AddProperty(
            "ConnectState",
            typeof(string),
            propertyInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetProperty("ConnectState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetField("<ConnectState>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: ValueGenerated.Never,
            beforeSaveBehavior: PropertySaveBehavior.Save,
            afterSaveBehavior: PropertySaveBehavior.Save,
            maxLength: 50);
        
        connectState.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
        connectState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // OnAddOrUpdate together with Ignore for both save behaviors means EF never sends
        // CreationDate in an INSERT or UPDATE. The database supplies the value and EF reads it
        // back. The sentinel DateTime(1,1,1) is the CLR default, so an entity that was never
        // loaded holds that value.
        var runtimeProperty = runtimeEntityType.AddProperty(
            "CreationDate",
            typeof(DateTime),
            propertyInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetProperty("CreationDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(PrineMex.Domain.CiscoAccessPoint).GetField("<CreationDate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: false,
            concurrencyToken: false,
            valueGenerated: ValueGenerated.OnAddOrUpdate,
            beforeSaveBehavior: PropertySaveBehavior.Ignore,
            afterSaveBehavior: PropertySaveBehavior.Ignore,
            sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        
        // The datetime type, not datetime2, has a range starting in 1753 and rounds to .000, .003
        // or .007 seconds. A value read back can therefore differ slightly from one set in memory.
        runtimeProperty.AddAnnotation("Relational:ColumnType", "datetime");
        runtimeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The key contains Id alone, so each row is identified by the identity value.
        // SetPrimaryKey makes it the key EF uses for tracking and for the WHERE clause of updates
        // and deletes.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        return runtimeEntityType;
    }
    
    /// <summary>
    /// Maps the entity to the table CiscoAccessPoint in schema dbo. The null function, SQL query
    /// and view annotations record that none of those alternative mappings is used.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "CiscoAccessPoint");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // IsView false makes reads and writes target the table itself.
        runtimeEntityType.AddAnnotation("Relational:IsView", false);
    }
}
