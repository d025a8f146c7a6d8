/*
 * Builds the EF Core runtime metadata for the IomtOperationMode entity, which maps to the
 * dbo.IomtOperationMode table. Create registers the entity with its five properties, its primary
 * key on Id and an index on DeviceID. CreateForeignKey1 then links DeviceID to the principal
 * entity's Id and adds a navigation on each side. Because CreateForeignKey1 looks up properties
 * and keys by name, Create must already have run for both entity types. CreateAnnotations adds the
 * table and schema mapping.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;


#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class IomtOperationModeEntityType
    {
        /// <summary>
        /// The methods are static and share no state, and this constructor does nothing.
        /// </summary>
        public IomtOperationModeEntityType()
        {
        }
        /// <summary>
        /// Passing a null baseEntityType registers the entity with no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts size the entity ahead of time. The five properties, one key and one
            // index are added below, and the single navigation and foreign key are added later by
            // CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IoMT.IomtOperationMode",
                typeof(global::PrineMex.Domain.IoMT.IomtOperationMode),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // EF reads and writes Id through the compiler-generated backing field of the
            // auto-property. With PropertySaveBehavior.Throw, changing Id on an already saved
            // entity raises an exception on save.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:HiLoSequenceName", "EntityFrameworkHiLoSequence");
            // With the IdentityColumn strategy, SQL Server generates the key value in an identity
            // column when a row is inserted.
            iD.AddAnnotation("SqlServer:KeyAndValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // BuiltinType is stored through the _builtinType field and allows at most 256
            // characters. With a null sentinel, null is treated as the unset value.
            var builtinType = runtimeEntityType.AddProperty(
                "BuiltinType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetProperty("BuiltinType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetField("_builtinType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256,
                sentinel: null);
            builtinType.AddAnnotation("Relational:ColumnName", "BuiltinType");
            // The None strategy means the store generates nothing for this column.
            builtinType.AddAnnotation("SqlServer:KeyAndValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DeviceID is a non-nullable int that later becomes the foreign key column. With a
            // sentinel of 0, a value of 0 counts as unset.
            var deviceID = runtimeEntityType.AddProperty(
                "DeviceID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetProperty("DeviceID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetField("_deviceID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            deviceID.AddAnnotation("SqlServer:HiLoSequenceName", "deviceID");
            deviceID.AddAnnotation("Relational:ColumnName", "DeviceID");
            deviceID.AddAnnotation("SqlServer:KeyAndValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var iomtGroup = runtimeEntityType.AddProperty(
                "IomtGroup",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetProperty("IomtGroup", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetField("_iomtGroup", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // The column name is lower-camel "iomtGroup" while the property is IomtGroup, so SQL
            // refers to the column by this name.
            iomtGroup.AddAnnotation("Relational:ColumnName", "iomtGroup");
            iomtGroup.AddAnnotation("SqlServer:KeyAndValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Val goes through the _val field and is limited to 64 characters.
            var val = runtimeEntityType.AddProperty(
                "Val",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetProperty("Val", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetField("_val", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64,
                sentinel: null);
            val.AddAnnotation("Relational:ColumnName", "val");
            val.AddAnnotation("SqlServer:KeyAndValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single column Id.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on DeviceID is the one counted by unnamedIndexCount, and it
            // covers lookups through the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { deviceID });

            return runtimeEntityType;
        }

        /// <summary>
        /// FindProperty and FindKey look up members by name, so Create must already have added
        /// DeviceID here and the Id key on the principal type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because the key is required, each operation mode must point to a device. With
            // cascade delete, deleting a device also deletes its operation modes.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DeviceID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Device is the dependent-side reference to the owning IomtDevice, and it is accessed
            // through its auto-property backing field.
            var device = declaringEntityType.AddNavigation("Device",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.IoMT.IomtDevice),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetProperty("Device", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtOperationMode).GetField("<Device>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // OperationMode is the principal-side collection on IomtDevice, so one device holds
            // many operation modes through the same foreign key.
            var operationMode = principalEntityType.AddNavigation("OperationMode",
                runtimeForeignKey,
                onDependent: false,
                typeof(ICollection<global::PrineMex.Domain.IoMT.IomtOperationMode>),
                propertyInfo: typeof(global::PrineMex.Domain.IoMT.IomtDevice).GetProperty("OperationMode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.IoMT.IomtDevice).GetField("<OperationMode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query and view name leave the entity mapped only to the
            // table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IomtOperationMode");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF does not use an OUTPUT clause to read back
            // store-generated values when saving to this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
