/*
 * Builds the Entity Framework Core runtime metadata for the ExchangeLicense entity: its five
 * mapped properties, identity key, index on ExchangeServerID, a required link to ExchangeServer, a
 * many-to-many link to ExchangeUser, and its SQL Server table mapping. Create must run first,
 * because CreateForeignKey1 and CreateSkipNavigation1 find the properties and key it adds by name.
 * Those two methods also need the ExchangeServer, ExchangeUser and join entity types already
 * built, and CreateAnnotations attaches the table and schema settings.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and keeps no state of its own.
    /// </summary>
    [EntityFrameworkInternal]
    public class ExchangeLicenseEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: five properties, one key and one unnamed
            // index here, plus one foreign key and one skip navigation from the later methods;
            // navigationCount is 0 because the ExchangeLicenses navigation is placed on
            // ExchangeServer.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Exchange.ExchangeLicense",
                typeof(ExchangeLicense),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 0,
                skipNavigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Sentinel 0 marks an unsaved Id, so the database assigns the value on insert; the
            // Throw save behavior makes any change to Id after saving raise an error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ExchangeLicense).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Exchange.ExchangeLicense).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The property is named Id in code but lives in the ExchangeLicenseID column, which is
            // also the name the join entity's foreign key uses below.
            id.AddAnnotation("Relational:ColumnName", "ExchangeLicenseID");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // BuildVersion and DisplayName are capped at 256 characters and use a case-insensitive
            // collation, so values differing only in case compare equal in SQL.
            var buildVersion = runtimeEntityType.AddProperty(
                "BuildVersion",
                typeof(string),
                propertyInfo: typeof(ExchangeLicense).GetProperty("BuildVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ExchangeLicense).GetField("_buildVersion", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 256);
            buildVersion.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            buildVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var displayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(ExchangeLicense).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ExchangeLicense).GetField("_displayName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 256);
            displayName.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This int is the foreign key to ExchangeServer; sentinel 0 counts as not set.
            var exchangeServerID = runtimeEntityType.AddProperty(
                "ExchangeServerID",
                typeof(int),
                propertyInfo: typeof(ExchangeLicense).GetProperty("ExchangeServerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ExchangeLicense).GetField("_exchangeServerID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            exchangeServerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SkuPart has a shorter cap of 50 characters.
            var skuPart = runtimeEntityType.AddProperty(
                "SkuPart",
                typeof(string),
                propertyInfo: typeof(ExchangeLicense).GetProperty("SkuPart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ExchangeLicense).GetField("_skuPart", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            skuPart.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            skuPart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The other methods' FindKey calls look up this single-column key on Id; without it
            // they would get no key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This index on ExchangeServerID backs lookups from a server to its licenses.
            var index = runtimeEntityType.AddIndex(
                new[] { exchangeServerID });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Each license must belong to one server, and deleting a server also deletes its
            // licenses.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ExchangeServerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent false puts the ExchangeLicenses collection on ExchangeServer, backed by
            // its _exchangeLicenses field.
            principalEntityType.AddNavigation("ExchangeLicenses", runtimeForeignKey, onDependent: false, typeof(List<ExchangeLicense>), propertyInfo: typeof(ExchangeServer).GetProperty("ExchangeLicenses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(ExchangeServer).GetField("_exchangeLicenses", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            // Users reaches ExchangeUser through the join entity, using that entity's foreign key
            // on ExchangeLicenseID that points at this type's Id key.
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("Users",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("ExchangeLicenseID") }, declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("Id") }), declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<ExchangeUser>),
                propertyInfo: typeof(ExchangeLicense).GetProperty("Users", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ExchangeLicense).GetField("<Users>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Whichever side of the many-to-many is built second links both navigations, so
            // pairing works whether or not Licenses exists yet.
            var inverse = targetEntityType.FindSkipNavigation("Licenses");
            if (inverse != null)
            {
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view settings map the entity to a plain table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Rows are stored in dbo.ExchangeLicenses.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ExchangeLicenses");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With HiLo off, keys come from the identity column set on Id.
            runtimeEntityType.AddAnnotation("UseHiLo", false);
        }
    }
}
