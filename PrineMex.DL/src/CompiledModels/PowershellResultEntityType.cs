/*
 * Builds the Entity Framework Core runtime metadata for the PowershellResult entity: its columns,
 * keys, indexes, relationships and table mapping. Create registers the entity type with five
 * properties, an identity primary key on Run_Id and two non-unique indexes. CreateForeignKey1 and
 * CreateForeignKey2 then link each result to an Asset through Device_Id and to a
 * PowershellColumnDefinition through PowershellColumnDefinition_Index, adding a navigation for
 * each. Both foreign-key methods look up properties by name with FindProperty, so Create must have
 * run on the same entity type first, and the principal types must already have their keys.
 * CreateAnnotations maps the type to the dbo.PowershellResult table.
 */
namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class PowershellResultEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType match what this class adds: five properties, two
        /// navigations, two foreign keys, two unnamed indexes and one key. Update these counts
        /// whenever a property, index or relationship is added or removed.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Powershell.PowershellResult",
                typeof(global::PrineMex.Domain.Powershell.PowershellResult),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 5,
                navigationCount: 2,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // PreferField makes EF read and write the private _Run_Id field instead of the
            // property. The field is found by its exact name, so renaming it in the domain class
            // breaks this lookup. Sentinel 0 means a new entity with Run_Id 0 counts as unset, so
            // the database supplies the value on insert. Because afterSaveBehavior is Throw,
            // changing the key of an entity that is already saved throws.
            var Run_Id = runtimeEntityType.AddProperty(
                "Run_Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetProperty("Run_Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetField("_Run_Id", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // IdentityColumn makes the SQL Server provider create Run_Id as an IDENTITY column,
            // which is where the OnAdd value generation above comes from.
            Run_Id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Device_Id is required and always set by the application, never generated.
            // CreateForeignKey1 uses it as the foreign key to the principal's Id.
            var Device_Id = runtimeEntityType.AddProperty(
                "Device_Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetProperty("Device_Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetField("_Device_Id", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // With the None strategy, this int column is stored as a plain value and is not
            // treated as an identity column.
            Device_Id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the foreign key that CreateForeignKey2 matches against the principal's Index
            // property, not an Id. Its value must therefore equal an existing column definition's
            // Index.
            var PowershellColumnDefinition_Index = runtimeEntityType.AddProperty(
                "PowershellColumnDefinition_Index",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetProperty("PowershellColumnDefinition_Index", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetField("_PowershellColumnDefinition_Index", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            PowershellColumnDefinition_Index.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PowershellScript_Id is a required plain int. This model gives it no index, foreign
            // key or navigation, so the database does not check that it refers to anything.
            var PowershellScript_Id = runtimeEntityType.AddProperty(
                "PowershellScript_Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetProperty("PowershellScript_Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetField("_PowershellScript_Id", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            PowershellScript_Id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Value is the only nullable property. Its field is the compiler-generated backing
            // field of an auto-property, so Value must stay an auto-property or this field lookup
            // fails.
            var Value = runtimeEntityType.AddProperty(
                "Value",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetProperty("Value", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetField("<Value>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 4000);
            // The 4000-character limit appears both as maxLength above and in this column type, so
            // change both together.
            Value.AddAnnotation("Relational:ColumnType", "nvarchar(4000)");
            Value.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is the single Run_Id column. The entity has no other key, so Run_Id
            // alone identifies a result.
            var key = runtimeEntityType.AddKey(
                new[] { Run_Id });
            runtimeEntityType.SetPrimaryKey(key);

            // Device_Id and PowershellColumnDefinition_Index are the two foreign-key columns, and
            // each gets a non-unique index with no explicit name. Many results can share one
            // device or one column definition.
            runtimeEntityType.AddIndex(
                new[] { Device_Id },
                name: null,
                unique: false);

            runtimeEntityType.AddIndex(
                new[] { PowershellColumnDefinition_Index },
                name: null,
                unique: false);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Device_Id is not unique here, matching the non-unique Device_Id index that Create
            // adds, so one device can be linked to many results through this key. Keep this
            // relationship and that index in step if either changes.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Device_Id")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!, principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The Device navigation sits on the dependent side, so each result holds at most one
            // Asset. eagerLoaded set to true makes queries for results bring in the Device without
            // an explicit Include. Lazy loading is off, so the navigation is only filled when it
            // is loaded by a query.
            var device = declaringEntityType.AddNavigation("Device",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetProperty("Device", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetField("<Device>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: true,
                lazyLoadingEnabled: false);
            // The caller receives the foreign key this method built, and the Device navigation is
            // already attached to it.
            return runtimeForeignKey;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // This is also required and not unique, like the device key, so each column definition
            // can link to many results, matching its non-unique index in Create. Deleting a
            // column definition cascades and removes the results that reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PowershellColumnDefinition_Index")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Index")! })!, principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // OutputDefinition is also eagerly loaded. With both navigations eager, every query
            // for results also loads each result's Asset and PowershellColumnDefinition.
            var OutputDefinition = declaringEntityType.AddNavigation("OutputDefinition",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Powershell.PowershellColumnDefinition),
                propertyInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetProperty("OutputDefinition", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Powershell.PowershellResult).GetField("<OutputDefinition>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: true,
                lazyLoadingEnabled: false);
            // The caller receives the foreign key this method built, and the OutputDefinition
            // navigation is already attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, SQL query and view annotations mean the entity maps only to a table,
        /// not to a function, raw query or view.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name together map the entity to dbo.PowershellResult. Queries
            // and migrations use this table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "PowershellResult");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, migrations create and change this table and do not skip it.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
