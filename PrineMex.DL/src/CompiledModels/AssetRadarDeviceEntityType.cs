/*
 * Describes to Entity Framework Core how AssetRadarDevice objects map onto the dbo.Radar_Device
 * table in SQL Server, by building the runtime metadata step by step. Create registers the entity
 * type on the supplied RuntimeModel and adds its 17 scalar properties, each with its backing
 * field, length, nullability and column default. It then makes RadarDeviceID the single primary
 * key. CreateAnnotations attaches the table-level mapping to the entity type that Create returned,
 * so it needs that object and runs after Create. No state is shared between the two methods beyond
 * the RuntimeEntityType passed from one to the other.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using PrineMex.Domain.Recognition;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework infrastructure; it has no instance members and is used
    /// only through its two static methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class AssetRadarDeviceEntityType
    {
        /// <summary>
        /// Adds the entity type to model and returns it with every property and the key in place;
        /// baseEntityType goes straight to AddEntityType, and null registers the type with no base.
        /// Each property is bound both to its public instance property and to the auto-property
        /// backing field named &lt;Name&gt;k__BackingField. Renaming a property on
        /// AssetRadarDevice, or giving it a hand-written body, means the field lookup no longer
        /// finds that field.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity type's collections up front: 17 matches the AddProperty
            // calls below and 1 matches the single AddKey. Adding or removing a property or key
            // means changing these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.AssetRadarDevice",
                typeof(AssetRadarDevice),
                baseEntityType,
                propertyCount: 17,
                navigationCount: 0,
                complexPropertyCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // Primary key. With sentinel 0 and ValueGenerated.OnAdd, a new entity whose
            // RadarDeviceID is still 0 is inserted without this column, and EF reads back the
            // value the database assigns; any non-zero value counts as explicitly set.
            // PropertySaveBehavior.Throw makes saving a tracked entity whose key was changed after
            // insert raise an exception instead of updating the key.
            var RadarDeviceID = runtimeEntityType.AddProperty(
                "RadarDeviceID",
                typeof(int),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("RadarDeviceID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<RadarDeviceID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // Tells the SQL Server provider the column is an IDENTITY column, which is how the
            // database produces the OnAdd value declared above.
            RadarDeviceID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Required int whose sentinel is the CLR default 0; it is not marked as generated, so
            // a new entity that never sets ComputerID is saved with 0.
            var ComputerID = runtimeEntityType.AddProperty(
                "ComputerID",
                typeof(int),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("ComputerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<ComputerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // Records the name of this column's default constraint; no default expression is set
            // on this property here, so the name alone gives the column no value.
            ComputerID.AddAnnotation("Relational:DefaultConstraintName", "DF_Radar_Device_ComputerID");
            // Declares that the provider applies no identity or sequence strategy to this column;
            // every property below except the key carries the same setting.
            ComputerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string; maxLength: 50 is the column size the model reports for it.
            var Brand = runtimeEntityType.AddProperty(
                "Brand",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("Brand", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<Brand>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50);
            // Column default for Brand. Because valueGenerated is left at ValueGenerated.Never, EF
            // includes Brand in every insert, so a null Brand is stored as NULL. This default only
            // fills rows inserted without naming the column, for example by plain SQL. The same
            // holds for each string property with a DefaultValueSql below.
            Brand.AddAnnotation("Relational:DefaultValueSql", "('')");
            Brand.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool with no column default in this model, so a new object that never
            // sets it is written with false.
            var DeviceFound = runtimeEntityType.AddProperty(
                "DeviceFound",
                typeof(bool),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("DeviceFound", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<DeviceFound>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            DeviceFound.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as Brand but allowing up to 150 characters; Domain below uses the same
            // limit and the same default.
            var DeviceType = runtimeEntityType.AddProperty(
                "DeviceType",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("DeviceType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<DeviceType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 150);
            DeviceType.AddAnnotation("Relational:DefaultValueSql", "('')");
            DeviceType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Domain = runtimeEntityType.AddProperty(
                "Domain",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("Domain", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<Domain>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 150);
            Domain.AddAnnotation("Relational:DefaultValueSql", "('')");
            Domain.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Database-maintained timestamp. ValueGenerated.OnAddOrUpdate, with
            // PropertySaveBehavior.Ignore before and after save, makes EF leave the column out of
            // both INSERT and UPDATE statements. EF reads the stored value back into the entity
            // after each save, so a value assigned in code is overwritten and never reaches the
            // database.
            var LastInteractionDateTime = runtimeEntityType.AddProperty(
                "LastInteractionDateTime",
                typeof(DateTime),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("LastInteractionDateTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<LastInteractionDateTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                beforeSaveBehavior: PropertySaveBehavior.Ignore);
            // getutcdate() fills the column on insert; since EF never writes it, an update keeps
            // the stored value unless something in the database changes it.
            LastInteractionDateTime.AddAnnotation("Relational:DefaultValueSql", "(getutcdate())");
            LastInteractionDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Manufacturer and Model below share a 30-character limit and the same optional,
            // defaulted shape as Brand.
            var Manufacturer = runtimeEntityType.AddProperty(
                "Manufacturer",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("Manufacturer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<Manufacturer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 30);
            Manufacturer.AddAnnotation("Relational:DefaultValueSql", "('')");
            Manufacturer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Model = runtimeEntityType.AddProperty(
                "Model",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("Model", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<Model>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 30);
            Model.AddAnnotation("Relational:DefaultValueSql", "('')");
            Model.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional, up to 50 characters, configured like Brand.
            var OperatingSystem = runtimeEntityType.AddProperty(
                "OperatingSystem",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("OperatingSystem", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<OperatingSystem>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 50);
            OperatingSystem.AddAnnotation("Relational:DefaultValueSql", "('')");
            OperatingSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable DateTime. Unlike LastInteractionDateTime it is not marked as generated,
            // so EF writes whatever the object holds. A new entity that never sets it sends
            // DateTime's default of 0001-01-01, which matches its sentinel, rather than picking up
            // the getutcdate() default below.
            var RadarDeviceID0 = runtimeEntityType.AddProperty(
                "RadarDeviceID0",
                typeof(DateTime),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("RadarDeviceID0", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<RadarDeviceID0>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            RadarDeviceID0.AddAnnotation("Relational:DefaultValueSql", "(getutcdate())");
            RadarDeviceID0.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string limited to 20 characters; only RadarStatusID and RadarSystemID, at
            // 10, are shorter.
            var RadarDeviceIPID = runtimeEntityType.AddProperty(
                "RadarDeviceIPID",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("RadarDeviceIPID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<RadarDeviceIPID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 20);
            RadarDeviceIPID.AddAnnotation("Relational:DefaultValueSql", "('')");
            RadarDeviceIPID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Allows up to 200 characters, the widest string limit on this entity type.
            var RadarGroupID = runtimeEntityType.AddProperty(
                "RadarGroupID",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("RadarGroupID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<RadarGroupID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 200);
            RadarGroupID.AddAnnotation("Relational:DefaultValueSql", "('')");
            RadarGroupID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable long with sentinel 0L. As with ComputerID, a new entity that leaves it
            // unset is written with 0, which matches the ((0)) column default recorded on the next
            // line.
            var RadarStateID = runtimeEntityType.AddProperty(
                "RadarStateID",
                typeof(long),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("RadarStateID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<RadarStateID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0L);
            RadarStateID.AddAnnotation("Relational:DefaultValueSql", "((0))");
            RadarStateID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RadarStatusID and RadarSystemID below are optional strings capped at 10 characters,
            // the tightest limit here.
            var RadarStatusID = runtimeEntityType.AddProperty(
                "RadarStatusID",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("RadarStatusID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<RadarStatusID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 10);
            RadarStatusID.AddAnnotation("Relational:DefaultValueSql", "('')");
            RadarStatusID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var RadarSystemID = runtimeEntityType.AddProperty(
                "RadarSystemID",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("RadarSystemID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<RadarSystemID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 10);
            RadarSystemID.AddAnnotation("Relational:DefaultValueSql", "('')");
            RadarSystemID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string up to 150 characters; it is the only string property that also names
            // its default constraint.
            var RadarTypeNameID = runtimeEntityType.AddProperty(
                "RadarTypeNameID",
                typeof(string),
                propertyInfo: typeof(AssetRadarDevice).GetProperty("RadarTypeNameID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AssetRadarDevice).GetField("<RadarTypeNameID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null,
                maxLength: 150);
            RadarTypeNameID.AddAnnotation("Relational:DefaultConstraintName", "DF_Radar_Device_RadarTypeNameID");
            RadarTypeNameID.AddAnnotation("Relational:DefaultValueSql", "('')");
            RadarTypeNameID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RadarDeviceID alone forms the key counted by keyCount above. SetPrimaryKey makes it
            // the key EF uses to resolve identity and track changes for each AssetRadarDevice.
            var key = runtimeEntityType.AddKey(
                new[] { RadarDeviceID });
            runtimeEntityType.SetPrimaryKey(key);

            // Returned so it can be passed to CreateAnnotations, which adds the table mapping to
            // this same object.
            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity type to the Radar_Device table in the dbo schema by adding table-level
        /// annotations to the object Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema entries state that rows
            // come from the table named below, not from a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Radar_Device");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to Radar_Device are
            // applied through them along with the column sizes and defaults above.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
