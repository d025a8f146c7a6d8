/*
 * Registers the SystemInitialNetworkInterface entity with an Entity Framework Core runtime model
 * and maps it to a SQL Server table. Create adds the entity type, its thirteen properties and a
 * single primary key on Id, then returns that entity type. CreateAnnotations attaches the
 * table-level mapping to the entity type that Create returns. Every property is read and written
 * through its auto-property backing field. Only Id gets a database-generated value; every other
 * column holds whatever the application stores.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Stateless holder of two static builders: it keeps no fields, so each call acts only on the
    /// model or entity type passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class SystemInitialNetworkInterfaceEntityType
    {
        /// <summary>
        /// Adds the entity to model, under baseEntityType when one is given and as a root type when
        /// it is null. Properties are added one by one, and the primary key is set last because
        /// AddKey needs the Id property object created first.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts of 13 properties and 1 key match the AddProperty and AddKey calls below,
            // so they must be kept in step when a property or key is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemInitialNetworkInterface",
                typeof(SystemInitialNetworkInterface),
                baseEntityType,
                propertyCount: 13,
                keyCount: 1);

            // PreferField makes EF read and write the compiler-named backing field directly rather
            // than the property accessors. Because Id uses OnAdd with a sentinel of 0, an entity
            // whose Id is still 0 is treated as new and gets its Id from the database on insert.
            var ID = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                typeof(SystemInitialNetworkInterface).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The column is named "ID" in upper case while the CLR property is "Id", so raw SQL
            // must use the column spelling.
            ID.AddAnnotation("Relational:ColumnName", "ID");
            // SQL Server assigns this column's values as an IDENTITY column, which is what fills
            // the Id left at the sentinel 0.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // An optional string capped at 128 characters. Save for both before-save and
            // after-save means the value is written on insert and again on every update.
            var AdapterName = runtimeEntityType.AddProperty(
                "AdapterName",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("AdapterName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<AdapterName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 128,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            AdapterName.AddAnnotation("Relational:ColumnName", "AdapterName");
            // SqlServerValueGenerationStrategy.None, repeated on each non-key column, means SQL
            // Server never produces these values; they come only from the entity.
            AdapterName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as AdapterName but with a larger cap of 450 characters.
            var AdapterType = runtimeEntityType.AddProperty(
                "AdapterType",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("AdapterType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<AdapterType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 450,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            AdapterType.AddAnnotation("Relational:ColumnName", "AdapterType");
            AdapterType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable bool with no column-name annotation, so the relational default naming
            // applies. Its sentinel of false is the CLR default, and no explicit save behaviours
            // are given, so EF's defaults apply.
            var DhcpEnabled = runtimeEntityType.AddProperty(
                "DhcpEnabled",
                typeof(bool),
                typeof(SystemInitialNetworkInterface).GetProperty("DhcpEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<DhcpEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                sentinel: false);
            DhcpEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as plain text of at most 50 characters. Nothing here checks the address
            // format, so any string that fits is accepted.
            var IPAddress = runtimeEntityType.AddProperty(
                "IPAddress",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("IPAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<IPAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            IPAddress.AddAnnotation("Relational:ColumnName", "IPAddress");
            IPAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MacAddress and MacAddressscan are two independent columns with the same 50-character
            // cap; nothing in this mapping links their values.
            var MacAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            MacAddress.AddAnnotation("Relational:ColumnName", "MacAddress");
            MacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var MacAddressscan = runtimeEntityType.AddProperty(
                "MacAddressscan",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("MacAddressscan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<MacAddressscan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            MacAddressscan.AddAnnotation("Relational:ColumnName", "MacAddressscan");
            MacAddressscan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // NetMask is kept as text rather than a numeric type, so it follows the same
            // 50-character string rules as IPAddress.
            var NetMask = runtimeEntityType.AddProperty(
                "NetMask",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("NetMask", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<NetMask>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            NetMask.AddAnnotation("Relational:ColumnName", "NetMask");
            NetMask.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only required non-key property besides DhcpEnabled. Its sentinel equals
            // default(DateTime), so an entity whose date was never set still saves that default
            // value rather than null.
            var FirstInstallDate = runtimeEntityType.AddProperty(
                "FirstInstallDate",
                typeof(DateTime),
                typeof(SystemInitialNetworkInterface).GetProperty("FirstInstallDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<FirstInstallDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            FirstInstallDate.AddAnnotation("Relational:ColumnName", "FirstInstallDate");
            FirstInstallDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The tightest cap in the entity at 20 characters, so this is the first string to hit
            // the column limit if longer values are stored.
            var Assettype = runtimeEntityType.AddProperty(
                "Assettype",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("Assettype", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<Assettype>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            Assettype.AddAnnotation("Relational:ColumnName", "Assettype");
            Assettype.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 300,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            Description.AddAnnotation("Relational:ColumnName", "Description");
            Description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of up to 150 characters, mapped like the other string columns.
            var DetailsUrl = runtimeEntityType.AddProperty(
                "DetailsUrl",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("DetailsUrl", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<DetailsUrl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            DetailsUrl.AddAnnotation("Relational:ColumnName", "DetailsUrl");
            DetailsUrl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Speed is text, so any ordering or comparison done in SQL is string-based: for
            // example "100" sorts before "20".
            var Speed = runtimeEntityType.AddProperty(
                "Speed",
                typeof(string),
                typeof(SystemInitialNetworkInterface).GetProperty("Speed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(SystemInitialNetworkInterface).GetField("<Speed>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            Speed.AddAnnotation("Relational:ColumnName", "Speed");
            Speed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id property. Its column is ID, the identity column
            // configured above.
            var Key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(Key);

            // The caller receives the same object that CreateAnnotations expects.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds table-level mapping to an entity type already built by Create. Like Create, it
        /// takes all its state from the argument.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Function, SQL query, view and view-schema annotations are set explicitly to null,
            // which states that the entity maps to none of these sources.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name below, this places the entity in the table
            // dbo.SystemInitialNetworkInterface.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SystemInitialNetworkInterface");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps this table under migrations, so schema changes to the properties above
            // are expected to flow into migration scripts.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
