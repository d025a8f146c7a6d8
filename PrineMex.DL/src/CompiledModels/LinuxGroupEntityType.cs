/*
 * Builds the read-only Entity Framework Core metadata for the LinuxGroup entity, so the model can
 * be loaded without discovering it from the CLR type at startup. Create registers six scalar
 * properties, a primary key on Sid and an index on AssetId. CreateForeignKey1 and
 * CreateSkipNavigation1 then find those properties and that key by name, so they only work after
 * Create has run on the same entity type. CreateForeignKey1 ties AssetId to an Asset, and
 * CreateSkipNavigation1 exposes users through a join entity. CreateAnnotations maps the entity to
 * the LinuxGroup table in the scanning schema.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ValueGeneration;
namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class LinuxGroupEntityType
    {
        /// <summary>
        /// Returns the new entity type with properties, key and index in place, leaving
        /// relationships to the other methods, because they need the related entity types to exist
        /// first.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts agree with what this class adds: six properties, the Asset navigation,
            // the Members skip navigation, one foreign key, one index and one key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxGroup",
                typeof(global::PrineMex.Domain.Linux.LinuxGroup),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 1,
                skipNavigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Sid is filled in by a SQL Server identity column on insert. A sentinel of 0 means an
            // entity with Sid 0 is treated as unsaved and gets its value from the database.
            // Changing Sid on an entity that has already been saved makes SaveChanges throw. The
            // backing field lets EF write the value without calling the setter.
            var sid = runtimeEntityType.AddProperty(
                "Sid",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetProperty("Sid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetField("<Sid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            sid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AssetId has no value generation, so the caller must set it to an existing Asset's
            // Sid before saving.
            var assetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var groupId = runtimeEntityType.AddProperty(
                "GroupId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetProperty("GroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetField("<GroupId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            groupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), the value EF treats as not set for this property.
            var scanDate = runtimeEntityType.AddProperty(
                "ScanDate",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetProperty("ScanDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetField("<ScanDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Stored as SQL Server datetime rather than the provider's default date type.
            scanDate.AddAnnotation("Relational:ColumnType", "datetime");
            scanDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A maxLength of 50 matches the varchar(50) column type set just below.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            name.AddAnnotation("Relational:ColumnType", "varchar(50)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            description.AddAnnotation("Relational:ColumnType", "varchar(50)");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Sid is the only key. CreateForeignKey1 and CreateSkipNavigation1 find it through
            // FindKey on Sid.
            var key = runtimeEntityType.AddKey(
                new[] { sid });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on AssetId, the column that CreateForeignKey1 uses as the foreign
            // key to Asset.
            var index = runtimeEntityType.AddIndex(
                new[] { assetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Makes AssetId a required foreign key to the principal's key on Sid. With cascade delete,
        /// removing an Asset also removes its groups. The principal must already have a key on Sid,
        /// or FindKey finds nothing.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Sid") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);
            // Adds the Asset reference on this dependent side, set through its backing field.
            var asset = declaringEntityType.AddNavigation("Asset",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetProperty("Asset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetField("<Asset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Members is a many-to-many collection of LinuxUser. It goes through the join entity's
        /// foreign key on GroupId, which points to this entity's Sid. That foreign key must already
        /// exist on the join entity when this runs.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("Members",
                targetEntityType,
                foreignKey: joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("GroupId") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("Sid") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                clrType: typeof(List<global::PrineMex.Domain.Linux.LinuxUser>),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetProperty("Members", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxGroup).GetField("<Members>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The two sides are paired only if the user type already has its Groups skip
            // navigation. If not, the link is left unset here.
            var inverse = targetEntityType.FindSkipNavigation("Groups");
            if (inverse != null)
            {
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            return runtimeSkipNavigation;
        }

        /// <summary>
        /// With no function, SQL query or view set, the entity maps only to the scanning.LinuxGroup
        /// table. Turning off the OUTPUT clause makes SQL Server saves read back generated values
        /// such as Sid without using OUTPUT.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "scanning");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxGroup");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
