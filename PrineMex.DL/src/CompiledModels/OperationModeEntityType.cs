/*
 * Describes the OperationMode entity to Entity Framework Core's runtime model. Create registers
 * the entity with an identity key, two nullable foreign-key columns and an index on each.
 * CreateForeignKey1 and CreateForeignKey2 then tie those columns to the Id key of AssetRecognition
 * and DeviceRecognition and add a collection navigation on each of those types. CreateAnnotations
 * maps the entity to a table. Create must run first, because the foreign-key methods look up its
 * properties by name, and each principal type must already have a key on Id.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Collections.Generic;
    using System.Reflection;
    using PrineMex.Domain.Recognition;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Conventions;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.Data.SqlClient;

    [EntityFrameworkInternal]
    public class OperationModeEntityType
    {
        /// <summary>
        /// The counts passed below match what is added here and in the foreign-key methods: five
        /// properties, two foreign keys, two indexes and one key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.OperationMode",
                typeof(OperationMode),
                baseEntityType,
                propertyCount: 5,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Id is read and written through the auto-property's backing field. A value of 0, the
            // sentinel, marks it as unset, so on insert the database supplies it, and changing it
            // after saving throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(OperationMode).GetProperty("Id", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(OperationMode).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // With no property or field info, AssetRecognitionId is a shadow property: EF tracks
            // its value, but OperationMode has no member for it. It is nullable, so a row may
            // belong to no asset recognition.
            var assetRecognitionId = runtimeEntityType.AddProperty(
                "AssetRecognitionId",
                typeof(int?),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            // None gives this plain column no SQL Server value generation, and the other non-key
            // columns get the same setting.
            assetRecognitionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // AssetType and Mode are nullable string columns, bound like Id through their backing
            // fields.
            var assetType = runtimeEntityType.AddProperty(
                "AssetType",
                typeof(string),
                propertyInfo: typeof(OperationMode).GetProperty("AssetType", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(OperationMode).GetField("<AssetType>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            assetType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var deviceRecognitionId = runtimeEntityType.AddProperty(
                "DeviceRecognitionId",
                typeof(int?),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            deviceRecognitionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var mode = runtimeEntityType.AddProperty(
                "Mode",
                typeof(string),
                propertyInfo: typeof(OperationMode).GetProperty("Mode", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(OperationMode).GetField("<Mode>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            mode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id alone forms the primary key, which the change tracker uses to identify each row.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own single-column index.
            var index = runtimeEntityType.AddIndex(
                new[] { assetRecognitionId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { deviceRecognitionId });

            return runtimeEntityType;
        }

        /// <summary>
        /// ClientSetNull means that when a tracked AssetRecognition is deleted, EF sets
        /// AssetRecognitionId to null on the loaded operation modes, and the database relationship
        /// has no cascading action.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AssetRecognitionId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Adds the collection AssetRecognition.SameDbRecognitionOperationModes on the
            // principal side (onDependent false); OperationMode gets no reference navigation back.
            var sameDbRecognitionOperationModes = principalEntityType.AddNavigation("SameDbRecognitionOperationModes",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<OperationMode>),
                propertyInfo: typeof(AssetRecognition).GetProperty("SameDbRecognitionOperationModes", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AssetRecognition).GetField("<SameDbRecognitionOperationModes>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The same pattern applies to DeviceRecognitionId. Because both columns are nullable,
            // a row can point at an asset recognition, a device recognition, both or neither.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DeviceRecognitionId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // This collection has the same name as the one on AssetRecognition, but it is bound to
            // its own foreign key, so the two lists stay separate.
            var sameDbRecognitionOperationModes = principalEntityType.AddNavigation("SameDbRecognitionOperationModes",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<OperationMode>),
                propertyInfo: typeof(DeviceRecognition).GetProperty("SameDbRecognitionOperationModes", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(DeviceRecognition).GetField("<SameDbRecognitionOperationModes>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The entity maps to the table Mode. A null schema leaves it in the database's default
            // schema, and the null function, query and view names mean it is mapped only to a
            // table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Mode");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, saves read back generated values such as Id without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
