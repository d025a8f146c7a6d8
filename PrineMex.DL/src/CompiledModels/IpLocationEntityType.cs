/*
 * Describes the IpLocation table to Entity Framework Core at runtime, so the model does not have
 * to be rebuilt by scanning the entity class on startup. Create registers the entity type, its
 * eleven properties and its primary key on the supplied RuntimeModel. CreateAnnotations then
 * attaches the relational mapping that names the schema and table. Create must run first, because
 * CreateAnnotations needs the RuntimeEntityType that Create returns. Property names, types,
 * lengths and nullability here must stay in step with the IpLocation class and the database;
 * otherwise reflection lookups return null or queries target the wrong columns.
 */
namespace PrineMex.DL.CompiledModels
{
    using PrineMex.Domain.IpLocation;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using System.Reflection;

    /// <summary>
    /// Marked as an EF Core internal API, so it is meant to be called only by the surrounding
    /// runtime model setup, not by application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class IpLocationEntityType
    {
        /// <summary>
        /// Builds the entity's runtime metadata and returns it so the caller can pass the same
        /// instance to CreateAnnotations; baseEntityType stays null unless the entity is part of an
        /// inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount 11 and keyCount 1 size the internal storage and must match the
            // AddProperty and AddKey calls below. Snapshot tracking means EF detects changes by
            // comparing each property against a copy taken when the entity was loaded.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IpLocation.IpLocation",
                typeof(IpLocation),
                baseEntityType,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                discriminatorValue: null,
                discriminatorProperty: null,
                propertyCount: 11,
                keyCount: 1);

            // Both the public property and the auto-property's backing field are supplied, so EF
            // can set values directly on the field when it materializes rows. With sentinel 0, a
            // new entity whose Id is still 0 is treated as unset, and the database supplies the
            // value on insert. Throw after save means that changing Id on an already saved entity
            // raises an exception on SaveChanges.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(IpLocation).GetProperty("Id", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            id.AddAnnotation("SqlServer:CompatibilityValueGeneration", "ID");
            // Maps Id to a SQL Server IDENTITY column, which produces the OnAdd value declared
            // above.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional text capped at 128 characters. No unicode flag is given, so the provider's
            // default Unicode string type applies.
            var country = runtimeEntityType.AddProperty(
                "Country",
                typeof(string),
                propertyInfo: typeof(IpLocation).GetProperty("Country", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<Country>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128);
            country.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            country.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional decimal mapped with precision 18 and scale 0; the provider uses these two
            // numbers to choose the column's decimal type.
            var lat = runtimeEntityType.AddProperty(
                "Lat",
                typeof(decimal?),
                propertyInfo: typeof(IpLocation).GetProperty("Lat", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<Lat>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            lat.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            lat.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the neighbouring strings, this one has no nullable: true, so it is a required
            // column, limited to 200 characters.
            var latLong = runtimeEntityType.AddProperty(
                "LatLong",
                typeof(string),
                propertyInfo: typeof(IpLocation).GetProperty("LatLong", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<LatLong>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            latLong.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            latLong.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The longest text column in this entity, optional and up to 2000 characters.
            var value = runtimeEntityType.AddProperty(
                "Value",
                typeof(string),
                propertyInfo: typeof(IpLocation).GetProperty("Value", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<Value>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 2000);
            value.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            value.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required and declared unicode: false, so on SQL Server it maps to a non-Unicode
            // varchar of 20 rather than nvarchar.
            var asNumber = runtimeEntityType.AddProperty(
                "AsNumber",
                typeof(string),
                propertyInfo: typeof(IpLocation).GetProperty("AsNumber", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<AsNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 20,
                unicode: false);
            asNumber.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            asNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as AsNumber: required, non-Unicode and capped at 20 characters.
            var countryCode = runtimeEntityType.AddProperty(
                "CountryCode",
                typeof(string),
                propertyInfo: typeof(IpLocation).GetProperty("CountryCode", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<CountryCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 20,
                unicode: false);
            countryCode.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            countryCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional integer with no length or precision settings. Only the value generation
            // strategy annotation is attached here; the compatibility annotation is absent.
            var metro = runtimeEntityType.AddProperty(
                "Metro",
                typeof(int?),
                propertyInfo: typeof(IpLocation).GetProperty("Metro", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<Metro>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            metro.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of up to 1000 characters.
            var region = runtimeEntityType.AddProperty(
                "Region",
                typeof(string),
                propertyInfo: typeof(IpLocation).GetProperty("Region", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<Region>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1000);
            region.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            region.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text of up to 100 characters. It is a plain column and takes no part in the
            // key.
            var locationKey = runtimeEntityType.AddProperty(
                "LocationKey",
                typeof(string),
                propertyInfo: typeof(IpLocation).GetProperty("LocationKey", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<LocationKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            locationKey.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            locationKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mirrors Lat exactly: an optional decimal with the same precision 18 and scale 0.
            var lon = runtimeEntityType.AddProperty(
                "Lon",
                typeof(decimal?),
                propertyInfo: typeof(IpLocation).GetProperty("Lon", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(IpLocation).GetField("<Lon>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                precision: 18,
                scale: 0);
            lon.AddAnnotation("SqlServer:CompatibilityValueGeneration", "None");
            lon.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of Id alone, so EF identifies and tracks each tracked
            // instance by that single value.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Declaring the key primary lets EF use it for identity resolution and in the UPDATE
            // and DELETE statements it issues.
            runtimeEntityType.SetPrimaryKey(key);

            // Relational annotations are added later, in CreateAnnotations, not here.
            return runtimeEntityType;
        }

        /// <summary>
        /// Applies the relational mapping to the instance returned by Create, so queries address
        /// the table [ipLocation].[IpLocation].
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries mean the entity maps only to the
            // table, never to a function, raw SQL or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // This schema is used in every generated SQL statement, so the database must contain
            // the schema ipLocation.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ipLocation");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IpLocation");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to it appear in generated
            // migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
