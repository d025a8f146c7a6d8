/*
 * Describes to Entity Framework Core, in prebuilt form, how LdapConfiguration is stored in a SQL
 * Server table, so the model need not be built by reflection at startup. Create registers the
 * entity type on the given RuntimeModel, adds its seven scalar properties with their backing
 * fields and column settings, and makes Id the primary key. CreateAnnotations then adds the
 * table-level mapping to the entity type that Create returned. Create must run before
 * CreateAnnotations, because CreateAnnotations only decorates an existing entity type.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.Domain.ActiveDirectory;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class LdapConfigurationEntityType
    {
        /// <summary>
        /// Builds the entity type on the model and returns it for the later annotation step;
        /// baseEntityType stays null unless the caller places the type under a parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here describe the entity as built below: propertyCount 7 matches
            // the seven AddProperty calls and keyCount 1 matches the single key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ActiveDirectory.LdapConfiguration",
                typeof(LdapConfiguration),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                derivedTypesCount: 0,
                propertyCount: 7,
                navigationCount: 1,
                keyCount: 1);

            // Every property uses PreferField, so EF reads and writes the private backing field
            // directly and skips any logic in the property's getter or setter.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(LdapConfiguration).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfiguration).GetField("_id", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn leaves the key to the database. With the sentinel of 0, a new entity
            // whose Id is still 0 is inserted without an Id, and the generated value is read back.
            // Because afterSaveBehavior is Throw, changing Id on a saved entity makes SaveChanges
            // throw.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var ldapServerHost = runtimeEntityType.AddProperty(
                "LdapServerHost",
                typeof(string),
                propertyInfo: typeof(LdapConfiguration).GetProperty("LdapServerHost", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfiguration).GetField("_ldapServerHost", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 4000);
            // varchar is non-Unicode, and 4000 matches maxLength above, so the host name column
            // holds at most 4000 non-Unicode characters.
            ldapServerHost.AddAnnotation("Relational:ColumnType", "varchar(4000)");
            ldapServerHost.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property binds to the backing field of the auto-implemented LdapPort property,
            // found by its generated field name, instead of to a named private field like the
            // others.
            var ldapPort = runtimeEntityType.AddProperty(
                "LdapPort",
                typeof(int?),
                propertyInfo: typeof(LdapConfiguration).GetProperty("LdapPort", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.LdapConfiguration).GetField("<LdapPort>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 150);
            ldapPort.AddAnnotation("Relational:ColumnType", "varchar(150)");
            ldapPort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastUpdatedTime is a non-nullable DateTime. Its sentinel is default(DateTime), the
            // value EF takes to mean "not set", and the column type is datetime2.
            var lastUpdatedTime = runtimeEntityType.AddProperty(
                "LastUpdatedTime",
                typeof(DateTime),
                propertyInfo: typeof(LdapConfiguration).GetProperty("LastUpdatedTime", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfiguration).GetField("_lastUpdatedTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastUpdatedTime.AddAnnotation("Relational:ColumnType", "datetime2");
            lastUpdatedTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status and LastUpdatedUserId get no Relational:ColumnType annotation, so the
            // provider uses its default column type for a nullable int. Their builders are not
            // kept because nothing else is configured on them.
            runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(LdapConfiguration).GetProperty("Status", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfiguration).GetField("_status", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            runtimeEntityType.AddProperty(
                "LastUpdatedUserId",
                typeof(int?),
                propertyInfo: typeof(LdapConfiguration).GetProperty("LastUpdatedUserId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfiguration).GetField("_lastUpdatedUserId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save).AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 15 and the varchar(15) annotation below limit this column to 15
            // non-Unicode characters. The database rejects a longer value at save time.
            var connectionSecurity = runtimeEntityType.AddProperty(
                "ConnectionSecurity",
                typeof(string),
                propertyInfo: typeof(LdapConfiguration).GetProperty("ConnectionSecurity", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LdapConfiguration).GetField("_connectionSecurity", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 15);
            connectionSecurity.AddAnnotation("Relational:ColumnType", "varchar(15)");
            connectionSecurity.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id column. It is created from the property builder
            // captured above and must be set after Id has been added.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Takes the entity type returned by Create and sets where it lives in the database: schema
        /// dbo, table LdapConfiguration.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The function, SQL query and view annotations are set to null, so the entity maps
            // only to the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LdapConfiguration");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SimpleToggleWithSnapshot", false);
        }
    }
}
