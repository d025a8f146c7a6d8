/*
 * Describes the AzureScanningFilter entity to Entity Framework Core's runtime model: its four
 * columns, an identity primary key, an index, and a required cascading link to
 * AzureScanningTarget. Create must run first, because CreateForeignKey1 looks up the
 * AzureScanningTargetId property by name. The principal type's Id key must also already exist.
 * CreateAnnotations then maps the entity to the dbo.AzureScanningFilters table.
 */
namespace PrineMex.DL.CompiledModels
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using PrineMex.Domain.ScanningTargets;
    using System.Collections.Generic;
    using System.Reflection;

    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class AzureScanningFilterEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's internal collections and match what the method adds
            // below: four properties, one key and one unnamed index. The one foreign key is added
            // later in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AzureScanning.AzureScanningFilter",
                typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter),
                baseEntityType,
                propertyCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // A sentinel of 0 tells EF Core that an Id of 0 means unset, so the identity column
            // supplies the value on insert. Because afterSaveBehavior is Throw, changing Id on an
            // already saved entity fails at SaveChanges.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The 255 limit here and the nvarchar(255) column type must stay in step, or
            // validation and the database schema will disagree.
            var Key = runtimeEntityType.AddProperty(
                "Key",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter).GetProperty("Key", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter).GetField("<Key>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 255);
            Key.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            Key.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A value of 0 is the unset sentinel. Since this column has no generation strategy, an
            // unset filter must still get a real target id before saving.
            var AzureScanningTargetId = runtimeEntityType.AddProperty(
                "AzureScanningTargetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter).GetProperty("AzureScanningTargetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter).GetField("<AzureScanningTargetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            AzureScanningTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var FilterType = runtimeEntityType.AddProperty(
                "FilterType",
                typeof(global::PrineMex.Domain.AzureScanning.AzureFilterType),
                propertyInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter).GetProperty("FilterType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.AzureScanning.AzureScanningFilter).GetField("<FilterType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
            // The sentinel is given in provider terms, the stored integer 0, and converted to the
            // matching enum value. When FilterType equals that sentinel, EF Core leaves the column
            // out of the INSERT, so the database default below supplies 0.
            FilterType.SetSentinelFromProviderValue(0);
            FilterType.AddAnnotation("Relational:DefaultValueSql", "0");
            FilterType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { Id });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index covers the foreign key column, so looking up a target's filters
            // and cascade deletes do not scan the whole table.
            var index = runtimeEntityType.AddIndex(
                new[] { AzureScanningTargetId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Both lookups use the null-forgiving operator, so a missing property or key surfaces
            // as a null reference at this point. Required plus Cascade means every filter needs a
            // target, and deleting a target deletes its filters.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AzureScanningTargetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The collection navigation lives on the principal, so onDependent is false; the
            // filter side has no navigation back. PreferField makes EF Core read and write the
            // backing field instead of the property setter. Filters are not eager loaded, but they
            // can be lazy loaded when that is enabled.
            var Filters = principalEntityType.AddNavigation("Filters",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.AzureScanning.AzureScanningFilter>),
                typeof(global::PrineMex.Domain.ScanningTargets.AzureScanningTarget).GetProperty("Filters", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                typeof(global::PrineMex.Domain.ScanningTargets.AzureScanningTarget).GetField("<Filters>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries, together with the table name and dbo
            // schema, map this entity to a table only. The false exclusion flag keeps that table
            // under migrations.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AzureScanningFilters");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
