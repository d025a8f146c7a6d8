/*
 * Maps WebsiteClick objects to the dbo.WebsiteClick table in an Entity Framework Core runtime
 * model. Create adds the entity type to a RuntimeModel, binds each of its five columns to a
 * property and a backing field, and makes Id the primary key. CreateAnnotations then attaches the
 * table-level settings to the entity type that Create returned.
 */
using System;
using System.Reflection;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class WebsiteClickEntityType
    {
        /// <summary>
        /// Registers the entity type and returns it. The counts given to AddEntityType match what
        /// follows: five properties, no foreign keys and one key. baseEntityType is passed straight
        /// through, so leaving it null gives WebsiteClick no base type in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.WebsiteClick",
                typeof(WebsiteClick),
                baseEntityType,
                propertyCount: 5,
                foreignKeyCount: 0,
                keyCount: 1);

            // The database fills Id on insert. Because the sentinel is 0, an entity whose Id is 0
            // counts as unsaved, and SQL Server's identity column supplies the value.
            // PropertySaveBehavior.Throw makes it an error to change Id after it has been saved.
            // The lookups use DeclaredOnly, so the property and its auto-property backing field
            // must be declared on WebsiteClick itself.
            var fbId = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(WebsiteClick).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteClick).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            fbId.AddAnnotation("Relational:ColumnName", "Id");
            fbId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The sentinel is the default DateTime, which marks an unset value. No value
            // generation is configured, so whatever the entity holds is written as is.
            var fbCreationTime = runtimeEntityType.AddProperty(
                "CreationTime",
                typeof(DateTime),
                propertyInfo: typeof(WebsiteClick).GetProperty("CreationTime", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteClick).GetField("<CreationTime>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            fbCreationTime.AddAnnotation("Relational:ColumnName", "CreationTime");
            fbCreationTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Follows the same rules as CreationTime: the default DateTime is the sentinel, and no
            // value is generated.
            var fbLastModificationTime = runtimeEntityType.AddProperty(
                "LastModificationTime",
                typeof(DateTime),
                propertyInfo: typeof(WebsiteClick).GetProperty("LastModificationTime", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteClick).GetField("<LastModificationTime>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            fbLastModificationTime.AddAnnotation("Relational:ColumnName", "LastModificationTime");
            fbLastModificationTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EventType is read and written through the _fieldEventType field rather than an
            // auto-property backing field. Without nullable: true the column is required, and its
            // length is capped at 50 characters.
            var fbEventType = runtimeEntityType.AddProperty(
                "EventType",
                typeof(string),
                propertyInfo: typeof(WebsiteClick).GetProperty("EventType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteClick).GetField("_fieldEventType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            fbEventType.AddAnnotation("Relational:ColumnName", "EventType");
            fbEventType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Follows the same pattern as EventType, using the _value field, a required column and
            // a 100-character limit.
            var fbValue = runtimeEntityType.AddProperty(
                "Value",
                typeof(string),
                propertyInfo: typeof(WebsiteClick).GetProperty("Value", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteClick).GetField("_value", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            fbValue.AddAnnotation("Relational:ColumnName", "Value");
            fbValue.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone. SetPrimaryKey has to come after AddKey because it takes
            // the key object that AddKey returns.
            var key = runtimeEntityType.AddKey(
                new[] { fbId });
            runtimeEntityType.SetPrimaryKey(key);
            
            return runtimeEntityType;
        }

        /// <summary>
        /// Leaving the function, SQL query and view entries null maps the entity only to the
        /// dbo.WebsiteClick table. The false flag keeps that table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WebsiteClick");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
