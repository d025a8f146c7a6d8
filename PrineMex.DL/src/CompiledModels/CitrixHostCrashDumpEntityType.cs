/*
 * Builds Entity Framework Core runtime metadata for CitrixHostCrashDump, mapping it to a SQL
 * Server table without building the model from conventions at startup. Create registers the entity
 * type with four scalar properties, its primary key and an index on CitrixHostId.
 * CreateForeignKey1 then ties it to a principal CitrixHost entity type and gives that type a
 * CrashDumps collection navigation. CreateAnnotations attaches the table mapping.
 * CreateForeignKey1 needs both entity types already built, because it looks up CitrixHostId on
 * each side and the principal's key over that property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain.Citrix;
using Ralvorix.EF.Toolkit.EFCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;

#pragma warning disable 219, 612, 618
#nullable enable

namespace PrineMex.DL.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class CitrixHostCrashDumpEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts match what this class adds: four properties, one key and one unnamed
            // index here, plus the single foreign key added in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixHostCrashDump",
                typeof(CitrixHostCrashDump),
                baseEntityType,
                propertyCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The auto-property's compiler-named backing field is resolved alongside the property,
            // so Entity Framework can read and write the field directly. With sentinel 0, a new
            // entity whose id is still 0 gets a database-generated value on insert. Changing the
            // id after it is saved throws.
            var CitrixHostCrashDumpId = runtimeEntityType.AddProperty(
                "CitrixHostCrashDumpId",
                typeof(int),
                propertyInfo: typeof(CitrixHostCrashDump).GetProperty("CitrixHostCrashDumpId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostCrashDump).GetField("<CitrixHostCrashDumpId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks the key as a SQL Server identity column, which is where the OnAdd value comes
            // from.
            CitrixHostCrashDumpId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A plain required int with no generation; 0 is the CLR default it is compared
            // against.
            var CitrixHostId = runtimeEntityType.AddProperty(
                "CitrixHostId",
                typeof(int),
                propertyInfo: typeof(CitrixHostCrashDump).GetProperty("CitrixHostId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostCrashDump).GetField("<CitrixHostId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            CitrixHostId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Pointer = runtimeEntityType.AddProperty(
                "Pointer",
                typeof(long),
                propertyInfo: typeof(CitrixHostCrashDump).GetProperty("Pointer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostCrashDump).GetField("<Pointer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L);
            // Records the column's database default as a bigint zero, the same value as the
            // property's sentinel.
            Pointer.AddAnnotation("Relational:ColumnDefaultValueSql", "CAST(0 AS bigint)");
            Pointer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Timestamp = runtimeEntityType.AddProperty(
                "Timestamp",
                typeof(DateTime),
                propertyInfo: typeof(CitrixHostCrashDump).GetProperty("Timestamp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHostCrashDump).GetField("<Timestamp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The column default is the server's UTC time. The sentinel is DateTime's default,
            // 0001-01-01 00:00.
            Timestamp.AddAnnotation("Relational:ColumnDefaultValueSql", "(getutcdate())");
            Timestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A single-column primary key on the identity id.
            var key = runtimeEntityType.AddKey(
                new[] { CitrixHostCrashDumpId });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on the column that CreateForeignKey1 later uses as the foreign
            // key.
            var index = runtimeEntityType.AddIndex(
                new[] { CitrixHostId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent's CitrixHostId points at the principal key made of CitrixHost's own
            // CitrixHostId. Cascade means deleting a host deletes its crash dumps. required means
            // every crash dump must reference a host.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CitrixHostId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("CitrixHostId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The navigation is added only on the principal side (onDependent: false), as a List
            // of crash dumps. It is loaded lazily rather than eagerly.
            var CrashDumps = principalEntityType.AddNavigation("CrashDumps",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CitrixHostCrashDump>),
                propertyInfo: typeof(CitrixHost).GetProperty("CrashDumps", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixHost).GetField("<CrashDumps>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Maps the type to the table dbo.CitrixHostCrashDump. Function, SQL query and view
            // mappings are explicitly null, and the table stays included in migrations.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixHostCrashDump");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
