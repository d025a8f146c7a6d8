/*
 * Builds Entity Framework Core runtime metadata that maps the AdGroup class to a SQL Server table.
 * Create registers the entity's seven properties, its primary key and one index. CreateForeignKey1
 * then ties AdGroup to AdObject and adds navigations on both sides. CreateAnnotations sets the
 * table mapping. CreateForeignKey1 looks up properties and keys by name, so Create must already
 * have run for both entity types before it is called.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using PrineMex.Domain.ActiveDirectory;
    using PrineMex.DL;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;

    /// <summary>
    /// Holds only static factory methods and keeps no state of its own; the model passed in
    /// collects everything these methods add.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AdGroupEntityType
    {
        /// <summary>
        /// A null baseEntityType registers AdGroup as a root type. The counts passed to
        /// AddEntityType must match what is added later: seven properties here, plus the one
        /// navigation and one foreign key that CreateForeignKey1 adds. Adding or removing a member
        /// means updating these numbers too.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ActiveDirectory.AdGroup",
                typeof(AdGroup),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // AssetId is an identity column. With sentinel 0, a value of 0 counts as unset, so the
            // database generates the key on insert. The Throw save behaviour makes changing it
            // after saving fail. PreferField makes EF read and write the backing field rather than
            // the property accessors.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(AdGroup).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdGroup).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            assetId.AddAnnotation("Relational:ColumnType", "int");
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // RecId has no value generation and no explicit column type, so the provider's default
            // int mapping applies. It is also the foreign key column used in CreateForeignKey1.
            var recId = runtimeEntityType.AddProperty(
                "RecId",
                typeof(int),
                propertyInfo: typeof(AdGroup).GetProperty("RecId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdGroup).GetField("<RecId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            recId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The 500-character limit is declared twice, as maxLength and as the nvarchar(500)
            // column type; keep the two in step.
            var sAMAccountName = runtimeEntityType.AddProperty(
                "SAMAccountName",
                typeof(string),
                propertyInfo: typeof(AdGroup).GetProperty("SAMAccountName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdGroup).GetField("<SAMAccountName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            sAMAccountName.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            sAMAccountName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so no sentinel is needed; null already means no value.
            var samAccountType = runtimeEntityType.AddProperty(
                "SamAccountType",
                typeof(int?),
                propertyInfo: typeof(AdGroup).GetProperty("SamAccountType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdGroup).GetField("<SamAccountType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            samAccountType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WhenChanged is a non-nullable DateTime. Its sentinel equals default(DateTime), so an
            // unassigned value reads as unset rather than as a real timestamp.
            var whenChanged = runtimeEntityType.AddProperty(
                "WhenChanged",
                typeof(DateTime),
                propertyInfo: typeof(AdGroup).GetProperty("WhenChanged", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdGroup).GetField("<WhenChanged>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            whenChanged.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a nullable int, not a DateTime like WhenChanged.
            var whenCreatedInAD = runtimeEntityType.AddProperty(
                "WhenCreatedInAD",
                typeof(int?),
                propertyInfo: typeof(AdGroup).GetProperty("WhenCreatedInAD", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdGroup).GetField("<WhenCreatedInAD>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            whenCreatedInAD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 500 characters, mapped to nvarchar(500) like
            // SAMAccountName.
            var adGroupId = runtimeEntityType.AddProperty(
                "adGroupId",
                typeof(string),
                propertyInfo: typeof(AdGroup).GetProperty("adGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdGroup).GetField("<adGroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            adGroupId.AddAnnotation("Relational:ColumnType", "nvarchar(500)");
            adGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single column AssetId, which is what makes its identity
            // generation and throw-after-save rules matter.
            var key = runtimeEntityType.AddKey(
                new[] { assetId });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on RecId, which backs lookups through the foreign key to
            // AdObject.
            var index = runtimeEntityType.AddIndex(
                new[] { recId });

            return runtimeEntityType;
        }

        /// <summary>
        /// The dependent side is AdGroup and the principal side is AdObject, as the navigation
        /// types show. The ! operators assume the principal already has a key on AssetId. Cascade
        /// means deleting an AdObject deletes its AdGroups. Required means every AdGroup's RecId
        /// must match an existing AdObject's AssetId.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RecId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);
            // Reference navigation on the dependent side, so each AdGroup exposes its single
            // owning AdObject.
            declaringEntityType.AddNavigation("AdObject",
                runtimeForeignKey,
                onDependent: true,
                typeof(AdObject),
                propertyInfo: typeof(AdGroup).GetProperty("AdObject", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdGroup).GetField("<AdObject>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // Collection navigation on the principal side, so each AdObject holds its AdGroups in
            // a List.
            principalEntityType.AddNavigation("AdGroups",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AdGroup>),
                propertyInfo: typeof(AdObject).GetProperty("AdGroups", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AdObject).GetField("<AdGroups>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the dbo.ad_groups table. The null function, SQL query and view
        /// annotations mean it is mapped to the table only, not to a view, function or raw query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ad_groups");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_EntityTypeWrapsAnonymousType", false);
        }
    }
}
