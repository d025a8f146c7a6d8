/*
 * Builds the Entity Framework Core runtime metadata for the LinuxUser entity so a prebuilt model
 * can be used in place of one built from conventions. Create registers the entity type with its
 * ten scalar properties, its primary key on Id and an index on AssetId. CreateForeignKey1 and
 * CreateSkipNavigation1 then wire up the relationships to Asset and LinuxGroup, and
 * CreateAnnotations adds the relational settings. Both relationship methods look up properties and
 * keys by name, so Create must run on this type, and on the types they reference, before either is
 * called.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain;
    using PrineMex.Domain.Linux;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;

    /// <summary>
    /// Marks the class as Entity Framework Core internal API, which can change between EF releases
    /// without notice.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxUserEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType size the type's storage, so they must match what is
        /// added here and in the relationship methods. Ten properties, one key, one unnamed index,
        /// one foreign key and one skip navigation are added in this file. A null baseEntityType
        /// registers LinuxUser with no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxUser",
                typeof(LinuxUser),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 2,
                skipNavigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // A sentinel of 0 means an unsaved entity with Id 0 counts as having no key, so a
            // value is generated on insert. PropertySaveBehavior.Throw makes any change to Id
            // after saving throw instead of being written.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(LinuxUser).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // Maps Id to a SQL Server identity column, so the database assigns the value and EF
            // reads it back after the insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId is the foreign key column used by CreateForeignKey1, which finds it by this
            // exact name. Renaming it here without changing that lookup would make FindProperty
            // return null.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(LinuxUser).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable: true allows null, and maxLength 500 sets the column's length limit. A
            // longer value is not cut short by this metadata.
            var commandLine = runtimeEntityType.AddProperty(
                "CommandLine",
                typeof(string),
                propertyInfo: typeof(LinuxUser).GetProperty("CommandLine", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<CommandLine>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            // This key is not one of EF Core's own annotation names. Its value is the string
            // "True", not a bool, so any code that reads it must compare text.
            commandLine.AddAnnotation("GenerateValuesInProductCode", "True");
            commandLine.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var groupId = runtimeEntityType.AddProperty(
                "GroupId",
                typeof(int),
                propertyInfo: typeof(LinuxUser).GetProperty("GroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<GroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            groupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var groups = runtimeEntityType.AddProperty(
                "Groups",
                typeof(string),
                propertyInfo: typeof(LinuxUser).GetProperty("Groups", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<Groups>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4096);
            groups.AddAnnotation("GenerateValuesInProductCode", "True");
            groups.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), so an entity that still holds that value is
            // treated as if the date were never set.
            var housekeepingDate = runtimeEntityType.AddProperty(
                "HousekeepingDate",
                typeof(DateTime),
                propertyInfo: typeof(LinuxUser).GetProperty("HousekeepingDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<HousekeepingDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // HousekeepingDate is the only property here with this annotation set to "False". All
            // the other annotated properties are strings with "True".
            housekeepingDate.AddAnnotation("GenerateValuesInProductCode", "False");
            housekeepingDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var homePath = runtimeEntityType.AddProperty(
                "HomePath",
                typeof(string),
                propertyInfo: typeof(LinuxUser).GetProperty("HomePath", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<HomePath>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4096);
            homePath.AddAnnotation("GenerateValuesInProductCode", "True");
            homePath.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike CommandLine, Groups and HomePath, LogonTime is not declared nullable, so it
            // is treated as a required string of at most 20 characters even though it holds time
            // text.
            var logonTime = runtimeEntityType.AddProperty(
                "LogonTime",
                typeof(string),
                propertyInfo: typeof(LinuxUser).GetProperty("LogonTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<LogonTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 20);
            logonTime.AddAnnotation("GenerateValuesInProductCode", "True");
            logonTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MFUIDs is a plain int with a sentinel of 0 and no value generation, so the value
            // comes entirely from the caller.
            var mFUIDs = runtimeEntityType.AddProperty(
                "MFUIDs",
                typeof(int),
                propertyInfo: typeof(LinuxUser).GetProperty("MFUIDs", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<MFUIDs>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mFUIDs.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Primary is a required string capped at 50 characters, the shortest limit among the
            // string properties.
            var primary = runtimeEntityType.AddProperty(
                "Primary",
                typeof(string),
                propertyInfo: typeof(LinuxUser).GetProperty("Primary", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<Primary>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            primary.AddAnnotation("GenerateValuesInProductCode", "True");
            primary.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only key is on Id. CreateSkipNavigation1 finds this same key with FindKey on Id
            // when it matches the join entity's foreign key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // This is the one unnamed index counted above. It covers AssetId, which is the foreign
            // key column queried when loading users for an asset.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AssetId to the principal's key on Id. FindKey returns null if the principal type
        /// has no key on Id yet. The relationship is required and uses Cascade, so deleting an
        /// Asset deletes its LinuxUser rows.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the Asset reference on the dependent (LinuxUser) side. PreferField makes EF
            // read and write the auto-property backing field directly, so any logic in the
            // property accessors does not run during materialization.
            declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(LinuxUser).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets up the many-to-many LinuxGroups collection through a join entity. The join entity's
        /// foreign key from LinuxUserId to this type's Id key must already exist, or the
        /// FindForeignKey call returns null.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation(
                "LinuxGroups",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("LinuxUserId") },
                declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("Id") }),
                declaringEntityType),
                collection: true,
                onDependent: false,
                clrType: typeof(System.Collections.Generic.List<PrineMex.Domain.Linux.LinuxGroup>),
                propertyInfo: typeof(LinuxUser).GetProperty("LinuxGroups", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxUser).GetField("<LinuxGroups>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The two sides are paired only if the target type already has a LinuxUsers skip
            // navigation. If it does not, this method leaves LinuxGroups without an inverse.
            var inverse = targetEntityType.FindSkipNavigation("LinuxUsers");
            if (inverse != null)
            {
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Sets relational mapping annotations on the type. Discriminator value "LinuxUser" is set
        /// while the discriminator property is null, and the container column type defaults to
        /// nvarchar(max).
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:ContainerColumnName", null);
            runtimeEntityType.AddAnnotation("Relational:ContainerColumnType", "nvarchar(max)");
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorValue", "LinuxUser");
            runtimeEntityType.AddAnnotation("Relational:DefaultMappingStrategy", null);
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // With false, the table stays under migrations, so schema changes to this entity are
            // emitted when migrations are generated.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
