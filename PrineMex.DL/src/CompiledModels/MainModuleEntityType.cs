/*
 * Registers the runtime metadata for the MainModule entity in an Entity Framework Core
 * RuntimeModel and maps it to the SQL Server table dbo.MAIN_MODULE. Create adds the entity type,
 * its nine scalar properties and its single Guid primary key, then returns the type.
 * CreateAnnotations takes that returned type and attaches the table-level mapping. Create has to
 * run first, because CreateAnnotations needs the RuntimeEntityType that only Create produces.
 * Warnings 219, 612 and 618 (a local assigned but never read, and use of obsolete members) are
 * silenced for the whole file.
 */
#pragma warning disable 219, 612, 618
#nullable disable annotations

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework Core internal infrastructure, which the
    /// model-building code uses rather than application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class MainModuleEntityType
    {
        /// <summary>
        /// Properties are added one by one in a fixed order, and each returned property object is
        /// kept in a local. That local is needed either for annotations or, for Key, to build the
        /// primary key at the end of the method.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The count arguments reserve room in the entity type's collections. Nine properties
            // and one key are added below, which matches propertyCount and keyCount.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.OT.MainModule",
                typeof(global::PrineMex.Domain.OT.MainModule),
                baseEntityType,
                propertyCount: 9,
                navigationCount: 4,
                keyCount: 1);

            // PreferField makes EF read and write the compiler backing field <Key>k__BackingField
            // directly, so a setter on Key is skipped during materialization.
            // PropertySaveBehavior.Throw makes EF throw if the key is changed on an entity that
            // has already been saved.
            var moduleKey = runtimeEntityType.AddProperty(
                "Key",
                typeof(global::System.Guid),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("Key", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<Key>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            // The explicit uniqueidentifier column type ties the Guid property to SQL Server's
            // native GUID type.
            moduleKey.AddAnnotation("Relational:ColumnType", "uniqueidentifier");
            // Setting the strategy to None means no SQL Server identity column or sequence is used
            // to produce this key.
            moduleKey.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SystemName is an optional string. EF limits it to 100 characters through maxLength,
            // and the backing field is used directly, just as for Key.
            var systemName = runtimeEntityType.AddProperty(
                "SystemName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("SystemName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<SystemName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // The column type is given without a length. The 100-character limit is carried
            // separately in maxLength on the property.
            systemName.AddAnnotation("Relational:ColumnType", "nvarchar");
            // The view column name only matters when the entity is mapped to a view.
            // CreateAnnotations sets ViewName to null, so under this model the property maps to
            // its table column.
            systemName.AddAnnotation("SqlServer:ViewColumnName", "SYSTEM_NAME");
            // Every string property repeats the None strategy, so no SQL Server value generation
            // applies to any column of this entity.
            systemName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adapter has a smaller limit than most of the string properties here, at 50
            // characters.
            var adapter = runtimeEntityType.AddProperty(
                "Adapter",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("Adapter", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<Adapter>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // No column name annotation is added, so the column name comes from the property name.
            adapter.AddAnnotation("Relational:ColumnType", "nvarchar");
            adapter.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Command has the tightest length limit in this entity, 17 characters.
            var command = runtimeEntityType.AddProperty(
                "Command",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("Command", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<Command>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 17);
            // The property uses the same nvarchar mapping as the other strings, and only maxLength
            // differs.
            command.AddAnnotation("Relational:ColumnType", "nvarchar");
            // The value generation setting matches the other string properties.
            command.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Description is nullable, with a limit of 100 characters.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("Description", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<Description>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // The column mapping follows the same pattern as SystemName, without a view column
            // name.
            description.AddAnnotation("Relational:ColumnType", "nvarchar");
            // No database-generated value is used for this property.
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Package is an optional string with a limit of 100 characters.
            var package = runtimeEntityType.AddProperty(
                "Package",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("Package", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<Package>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            package.AddAnnotation("Relational:ColumnType", "nvarchar");
            package.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ProcessName is an optional string with a limit of 100 characters.
            var processName = runtimeEntityType.AddProperty(
                "ProcessName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("ProcessName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<ProcessName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // The column is nvarchar, with no separate column name annotation.
            processName.AddAnnotation("Relational:ColumnType", "nvarchar");
            // No database-generated value is used for this property.
            processName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Version is stored as free text of up to 100 characters, not as a numeric type.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("Version", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<Version>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // The column is nvarchar, with no separate column name annotation.
            version.AddAnnotation("Relational:ColumnType", "nvarchar");
            // No database-generated value is used for this property.
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Firmware is the last of the nine properties and is an optional string of up to 100
            // characters.
            var firmware = runtimeEntityType.AddProperty(
                "Firmware",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty("Firmware", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField("<Firmware>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            // The column is nvarchar, with no separate column name annotation.
            firmware.AddAnnotation("Relational:ColumnType", "nvarchar");
            // No database-generated value is used for this property.
            firmware.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key is built from the moduleKey property object returned above, so it can only
            // be created after that property exists.
            var key = runtimeEntityType.AddKey(
                new[] { moduleKey });
            // Setting the primary key is what lets EF track MainModule instances by identity.
            // Without it, the entity type would have only an alternate key.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the entity type so it can pass it to CreateAnnotations
            // afterwards.
            return runtimeEntityType;
        }

        /// <summary>
        /// This method adds only model-level relational annotations. It adds no properties or keys,
        /// so it relies on Create having already built them.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // With a null function name, the entity is not mapped to a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with TableName, this places the entity in dbo.MAIN_MODULE.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // A null SqlQuery means queries read from the table and not from a raw SQL source.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name differs in case and spelling from the class name, so queries and
            // saves target MAIN_MODULE.
            runtimeEntityType.AddAnnotation("Relational:TableName", "MAIN_MODULE");
            // A null view name leaves the table as the only mapping, which is why SystemName's
            // view column name has no effect here.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // The view schema is null to match the null view name.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, inserts and updates on this table do not use SQL Server's
            // OUTPUT clause to read back values.
            runtimeEntityType.AddAnnotation("Relational:UseSqlOutputClause", false);
        }
    }
}
