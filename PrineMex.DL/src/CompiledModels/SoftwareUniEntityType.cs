/*
 * Describes the SoftwareUni entity to Entity Framework Core's runtime model. Create registers the
 * entity type with seven scalar properties and an integer primary key. CreateAnnotations then
 * attaches table-mapping annotations to that same instance, so Create has to run first, since
 * CreateAnnotations only accepts the RuntimeEntityType that Create returns. Each property is bound
 * to its CLR property and to its auto-property backing field. Both are found by reflection on
 * SoftwareUni alone, because of DeclaredOnly, so a member declared on a base class would not be
 * found.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;
using PrineMex.Domain.Softwares;

#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SoftwareUniEntityType
    {
        /// <summary>
        /// Registers the type under its full name, with the optional base type passed in, and adds
        /// each property along with its annotations. It then makes Id the primary key and returns
        /// the entity type for CreateAnnotations and any further setup.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Softwares.SoftwareUni",
                typeof(SoftwareUni),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 0,
                navigationCount: 3,
                derivedTypesCount: 0,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // The database generates Id when an entity is added. The int sentinel 0 tells EF the
            // key is unset, so an entity inserted with Id 0 gets its value from SQL Server, while
            // a nonzero Id counts as set explicitly. Changing Id after it has been saved throws.
            var ID = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(SoftwareUni).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SoftwareUni).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            ID.AddAnnotation("CosmosDB:PartitionKey", "true");
            // Ties the OnAdd generation above to a SQL Server identity column, so the key value
            // comes back from the insert.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // No value generation is configured here. The sentinel is default(DateTime), and
            // whatever the entity holds is written as is, so the timestamp must be set in code
            // before saving or it is stored as the minimum date.
            var dbAddedUtc = runtimeEntityType.AddProperty(
                "dbAddedUtc",
                typeof(DateTime),
                propertyInfo: typeof(SoftwareUni).GetProperty("dbAddedUtc", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SoftwareUni).GetField("<dbAddedUtc>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            dbAddedUtc.AddAnnotation("CosmosDB:PropertyName", "dbAddedUtc");
            dbAddedUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The string is nullable and limited to 200 characters. The limit sets the column
            // length, and longer values fail on save.
            var DisplayName = runtimeEntityType.AddProperty(
                "DisplayName",
                typeof(string),
                propertyInfo: typeof(SoftwareUni).GetProperty("DisplayName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SoftwareUni).GetField("<DisplayName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 200);
            DisplayName.AddAnnotation("CosmosDB:PropertyName", "DisplayName");
            DisplayName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // NumberTimesSeen is a non-nullable int with no generation, so a fresh entity stores 0
            // unless the code changes it.
            var NumberTimesSeen = runtimeEntityType.AddProperty(
                "NumberTimesSeen",
                typeof(int),
                propertyInfo: typeof(SoftwareUni).GetProperty("NumberTimesSeen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SoftwareUni).GetField("<NumberTimesSeen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            NumberTimesSeen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OTID follows the same rule: a required int, written exactly as the entity holds it,
            // with 0 as the unset value.
            var OTID = runtimeEntityType.AddProperty(
                "OTID",
                typeof(int),
                propertyInfo: typeof(SoftwareUni).GetProperty("OTID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SoftwareUni).GetField("<OTID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            OTID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OriginalName is nullable and allows up to 300 characters, longer than DisplayName.
            var OriginalName = runtimeEntityType.AddProperty(
                "OriginalName",
                typeof(string),
                propertyInfo: typeof(SoftwareUni).GetProperty("OriginalName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SoftwareUni).GetField("<OriginalName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 300);
            OriginalName.AddAnnotation("CosmosDB:PropertyName", "DisplayName");
            OriginalName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Version is a nullable string with a 256-character limit.
            var Version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(SoftwareUni).GetProperty("Version", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SoftwareUni).GetField("<Version>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 256);
            Version.AddAnnotation("CosmosDB:PropertyName", "DisplayName");
            Version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Builds a single-column key over Id. SetPrimaryKey takes the key object that AddKey
            // returns, so the two calls must stay in this order.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to the table dbo.SoftwareUni. The null function, SQL query and view
        /// entries record that rows come from that table, not from a view, a function or a raw
        /// query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SoftwareUni");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Applies only when the model runs on the SQLite provider, where Id is not marked
            // AUTOINCREMENT.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
