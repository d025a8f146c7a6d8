/*
 * Builds the Entity Framework Core runtime metadata for the DeviceFingerPrint domain type and
 * registers it in a RuntimeModel, so the model does not need to be built by convention at startup.
 * Create adds the entity type with eight scalar properties, each bound to its CLR property and
 * field by reflection. It then makes GlobalIntId the single primary key and returns the type.
 * CreateAnnotations must then be called with that returned type to attach the relational mapping:
 * a table named DeviceFingerPrint in the default schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Reflection;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as part of Entity Framework Core's internal surface, so it is only meant to
    /// be called while the runtime model is being assembled.
    /// </summary>
    [EntityFrameworkInternal]
    public class DeviceFingerPrintEntityType
    {
        /// <summary>
        /// Registers the entity on the given model and returns it so the caller can pass it to
        /// CreateAnnotations; baseEntityType stays null unless the entity takes part in an
        /// inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the metadata up front and must match what follows: eight AddProperty
            // calls, no navigations or complex properties, and one key, so adding or removing a
            // property means changing propertyCount too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.DeviceFingerPrint",
                typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint),
                baseEntityType,
                propertyCount: 8,
                navigationCount: 0,
                complexPropertyCount: 0,
                keyCount: 1);

            // The key column is filled by the database on insert, and a value of 0 counts as
            // unset. If the key is changed after the row has been saved, SaveChanges throws.
            var GlobalIntId = runtimeEntityType.AddProperty(
                "GlobalIntId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetProperty("GlobalIntId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetField("GlobalIntId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            GlobalIntId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // PropertyAccessMode.Property makes EF read and write this value through the
            // property's getter and setter rather than a backing field. A max length of
            // int.MaxValue leaves the text in effect unbounded.
            var SourceSystemNames = runtimeEntityType.AddProperty(
                "SourceSystemNames",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetProperty("SourceSystemNames", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetField("SourceSystemNames", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.Property,
                maxLength: int.MaxValue);
            // Gives the camel-case key used for this property when the entity is stored as JSON;
            // only SourceSystemNames, LastUpdatedUtc and LogonName set one.
            SourceSystemNames.AddAnnotation("Relational:JsonPropertyName", "sourceSystemNames");
            SourceSystemNames.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only nullable property, so a null here is stored as a database NULL rather than
            // treated as an unset value.
            var DeletedAtUtc = runtimeEntityType.AddProperty(
                "DeletedAtUtc",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetProperty("DeletedAtUtc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetField("DeletedAtUtc", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            DeletedAtUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A sentinel of false means EF treats false as the default value when deciding whether
            // the property was set.
            var Deleted = runtimeEntityType.AddProperty(
                "Deleted",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetProperty("Deleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetField("Deleted", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            Deleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime) with Unspecified kind, so an uninitialised
            // timestamp reads as unset; the kind is not forced to UTC here.
            var LastUpdatedUtc = runtimeEntityType.AddProperty(
                "LastUpdatedUtc",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetProperty("LastUpdatedUtc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetField("LastUpdatedUtc", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            LastUpdatedUtc.AddAnnotation("Relational:JsonPropertyName", "lastUpdatedUtc");
            LastUpdatedUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Limits the logon name to 20 characters, which sets the column length and is enforced
            // by the database.
            var LogonName = runtimeEntityType.AddProperty(
                "LogonName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetProperty("LogonName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetField("LogonName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.Never,
                maxLength: 20);
            LogonName.AddAnnotation("Relational:JsonPropertyName", "logonName");
            LogonName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var RecognizerRevision = runtimeEntityType.AddProperty(
                "RecognizerRevision",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetProperty("RecognizerRevision", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetField("RecognizerRevision", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            RecognizerRevision.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var VersionNumber = runtimeEntityType.AddProperty(
                "VersionNumber",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetProperty("VersionNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.DeviceFingerPrint).GetField("VersionNumber", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            VersionNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key has just the one column, GlobalIntId, which ties the identity,
            // sentinel and save behaviour above to row identity.
            var key = runtimeEntityType.AddKey(
                new[] { GlobalIntId });
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        /// <summary>
        /// Run after Create on the type it returned; the mapping values stay separate from the
        /// property definitions.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Setting function, SQL query and view entries to null maps the entity only to the
            // table named below; a null schema leaves the provider's default schema in place.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "DeviceFingerPrint");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off SQLite AUTOINCREMENT for this entity, which only matters if the model runs
            // against SQLite instead of SQL Server.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
