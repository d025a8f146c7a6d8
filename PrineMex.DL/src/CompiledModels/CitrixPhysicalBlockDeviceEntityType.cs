/*
 * Builds the EF Core runtime metadata for CitrixPhysicalBlockDevice, so the model does not have to
 * be discovered by convention at startup. Create registers the entity's seven properties, its
 * primary key on Id and an index on ParentId. CreateForeignKey1 then links ParentId to the
 * principal's Id and adds the PhysicalBlockDevices collection on CitrixStorage. It needs Create to
 * have run on this type first, because it looks ParentId up by name. CreateAnnotations maps the
 * type to the dbo.PhysicalBlockDevice table.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marked as EF internal API, so the surface here follows the EF Core runtime-model contract
    /// rather than application conventions.
    /// </summary>
    [EntityFrameworkInternal]
    public class CitrixPhysicalBlockDeviceEntityType
    {
        /// <summary>
        /// Returns the entity type with properties, key and index in place but no foreign key yet;
        /// the foreign key is added later by CreateForeignKey1.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's collections up front and match what is added: seven
            // AddProperty calls here, one key, one unnamed index, and the one foreign key from
            // CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixPhysicalBlockDevice",
                typeof(CitrixPhysicalBlockDevice),
                baseEntityType,
                derivedTypesCount: 0,
                propertyCount: 7,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property binds both the public property and its private backing field, so EF
            // can read and write values through the field. With sentinel 0 and OnAdd, a new entity
            // whose Id is 0 is inserted without an Id and gets its value from the SQL Server
            // identity column. Once the entity is saved, changing Id throws because of
            // PropertySaveBehavior.Throw.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(CitrixPhysicalBlockDevice).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalBlockDevice).GetField("_id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider to create and read back an identity
            // column for Id.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A false sentinel means an unset IsActive cannot be told apart from an explicit
            // false; that is harmless here because the value is never generated.
            var isActive = runtimeEntityType.AddProperty(
                "IsActive",
                typeof(bool),
                propertyInfo: typeof(CitrixPhysicalBlockDevice).GetProperty("IsActive", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalBlockDevice).GetField("_isActive", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            isActive.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // nullable with maxLength 150 lets the column hold NULL and sets a length limit that
            // matches the nvarchar(150) column type annotated below.
            var manuName = runtimeEntityType.AddProperty(
                "ManuName",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalBlockDevice).GetProperty("ManuName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalBlockDevice).GetField("_manuName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The explicit column type must stay in step with maxLength; changing only one leaves
            // the model and the column disagreeing.
            manuName.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            manuName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ParentId is a non-nullable int, so every row needs a parent; CreateForeignKey1 makes
            // it the required foreign key.
            var parentId = runtimeEntityType.AddProperty(
                "ParentId",
                typeof(int),
                propertyInfo: typeof(CitrixPhysicalBlockDevice).GetProperty("ParentId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalBlockDevice).GetField("_parentId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            parentId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a string of up to 50 characters, nvarchar(50), rather than as a number.
            var physicalBlockDeviceId = runtimeEntityType.AddProperty(
                "PhysicalBlockDeviceId",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalBlockDevice).GetProperty("PhysicalBlockDeviceId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalBlockDevice).GetField("_physicalBlockDeviceId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            physicalBlockDeviceId.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            physicalBlockDeviceId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var physicalBlockDeviceName = runtimeEntityType.AddProperty(
                "PhysicalBlockDeviceName",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalBlockDevice).GetProperty("PhysicalBlockDeviceName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalBlockDevice).GetField("_physicalBlockDeviceName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            physicalBlockDeviceName.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            physicalBlockDeviceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The state is stored as free text of up to 30 characters, nvarchar(30); nothing here
            // restricts it to a fixed set of values.
            var physicalBlockDeviceState = runtimeEntityType.AddProperty(
                "PhysicalBlockDeviceState",
                typeof(string),
                propertyInfo: typeof(CitrixPhysicalBlockDevice).GetProperty("PhysicalBlockDeviceState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPhysicalBlockDevice).GetField("_physicalBlockDeviceState", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 30,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save);
            physicalBlockDeviceState.AddAnnotation("Relational:ColumnType", "nvarchar(30)");
            physicalBlockDeviceState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id column; CreateForeignKey1 finds this key when
            // CitrixPhysicalBlockDevice is the principal.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index on the foreign key column supports lookups of all
            // devices belonging to one parent.
            var index = runtimeEntityType.AddIndex(
                new[] { parentId });

            return runtimeEntityType;
        }

        /// <summary>
        /// principalEntityType must already have a key on its Id property, because FindKey is
        /// called with it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade delete means deleting the principal also deletes its devices. required true
            // matches the non-nullable ParentId.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ParentId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: false);

            // onDependent false puts the navigation on the principal side as a List, set through
            // the compiler-generated backing field of the PhysicalBlockDevices auto-property on
            // CitrixStorage. The device itself gets no navigation back to its parent.
            var physicalBlockDevices = principalEntityType.AddNavigation("PhysicalBlockDevices",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CitrixPhysicalBlockDevice>),
                propertyInfo: typeof(CitrixStorage).GetProperty("PhysicalBlockDevices", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixStorage).GetField("<PhysicalBlockDevices>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations mean the type maps to a table
            // only, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the schema annotation, this maps the type to dbo.PhysicalBlockDevice.
            runtimeEntityType.AddAnnotation("Relational:TableName", "PhysicalBlockDevice");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UseHistoryTable", false);
        }
    }
}
