/*
 * Describes the WindowsEventExclusion entity to Entity Framework Core at runtime as fixed
 * metadata, so the classes do not have to be scanned. Create registers the entity type on the
 * given RuntimeModel with five scalar properties and an Id primary key, then returns it.
 * CreateAnnotations adds the relational table mapping to the object that Create returned, so it
 * must run after Create. Two properties are declared on AssetExclusion and three on
 * WindowsEventExclusion itself.
 */
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds no state; both members are static and act only on the model objects passed to them.
    /// </summary>
    [EntityFrameworkInternal]
    public class WindowsEventExclusionEntityType
    {
        public WindowsEventExclusionEntityType()
        {
        }

        /// <summary>
        /// Adds the entity type under its full type name and links it to baseEntityType when one is
        /// passed; null makes it a root type. It returns the type with its properties and key
        /// attached. propertyCount 5 and keyCount 1 match the five AddProperty calls and the one
        /// AddKey call below, so adding or removing a property means changing these counts too.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetExclusion.WindowsEventExclusion",
                typeof(global::PrineMex.Domain.AssetExclusion.WindowsEventExclusion),
                baseEntityType,
                propertyCount: 5,
                keyCount: 1);

            // Id and ExclusionType are looked up on AssetExclusion, not WindowsEventExclusion,
            // because they are declared there and DeclaredOnly finds only members declared on the
            // type being searched. PreferField makes EF read and write the auto-property backing
            // field directly instead of going through the setter.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AssetExclusion.AssetExclusion).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetExclusion.AssetExclusion).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                sentinel: 0);
            // The database produces this value on insert. An Id left at the sentinel 0 counts as
            // unset and is filled by the identity column. Once the row is saved, afterSaveBehavior
            // Throw makes any change to Id raise an error.
            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var exclusionType = runtimeEntityType.AddProperty(
                "ExclusionType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetExclusion.AssetExclusion).GetProperty("ExclusionType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetExclusion.AssetExclusion).GetField("<ExclusionType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 128,
                unicode: null,
                precision: null,
                scale: null);
            // ExclusionType allows null and up to 128 characters, and is stored as non-Unicode
            // varchar.
            exclusionType.AddAnnotation("Relational:ColumnType", "varchar");
            exclusionType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var logChannel = runtimeEntityType.AddProperty(
                "LogChannel",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetExclusion.WindowsEventExclusion).GetProperty("LogChannel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetExclusion.WindowsEventExclusion).GetField("<LogChannel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 150,
                unicode: null,
                precision: null,
                scale: null);
            // LogChannel also allows null and is stored as varchar, with a limit of 150
            // characters.
            logChannel.AddAnnotation("Relational:ColumnType", "varchar");
            logChannel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eventId = runtimeEntityType.AddProperty(
                "EventId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AssetExclusion.WindowsEventExclusion).GetProperty("EventId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetExclusion.WindowsEventExclusion).GetField("<EventId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null);
            // EventId is a nullable int with no explicit column type, so its store type is the
            // provider's default mapping for int.
            eventId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var exclusionDetails = runtimeEntityType.AddProperty(
                "ExclusionDetails",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetExclusion.WindowsEventExclusion).GetProperty("ExclusionDetails", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetExclusion.WindowsEventExclusion).GetField("<ExclusionDetails>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100,
                unicode: null,
                precision: null,
                scale: null);
            // ExclusionDetails is the only required string here: nullable false forbids null. It
            // has a 100-character limit and an explicit column name.
            exclusionDetails.AddAnnotation("Relational:ColumnName", "ExclusionDetails");
            exclusionDetails.AddAnnotation("Relational:ColumnType", "varchar");
            exclusionDetails.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Id property. The key object must exist before
            // SetPrimaryKey can mark it.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity type that Create built to table dbo.WindowsEventExclusion. The null
        /// function, SQL query and view entries leave it mapped to that table alone.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WindowsEventExclusion");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Provider-specific health-check annotation, stored on this entity type with the value
            // false.
            runtimeEntityType.AddAnnotation("Aspire.Microsoft.EntityFrameworkCore.SqlServer:SkipHealthCheck", false);
        }
    }
}
