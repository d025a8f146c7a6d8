/*
 * Registers the NtlogMessage entity with Entity Framework Core's runtime model for SQL Server: a
 * database-generated integer key and two length-limited text columns, mapped to the NtlogMessage
 * table. Create builds the entity type, its properties and its primary key, then returns the type.
 * CreateAnnotations adds the table mapping to that returned type. The entity has no navigations or
 * foreign keys, so these two steps are all it needs.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class NtlogMessageEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Only properties and keys are counted here, matching the three AddProperty calls and
            // the single AddKey below.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.NtlogMessage",
                typeof(PrineMex.Domain.NtlogMessage),
                baseEntityType,
                propertyCount: 3,
                keyCount: 1);

            // The database assigns Id on insert, starting at 1 and stepping by 1. A value of 0
            // counts as unassigned, and changing Id after a save is rejected.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.NtlogMessage).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.NtlogMessage).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Source is limited to 40 characters in the model, which sets the column length the
            // database uses.
            var source = runtimeEntityType.AddProperty(
                "Source",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.NtlogMessage).GetProperty("Source", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.NtlogMessage).GetField("<Source>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 40);
            source.AddAnnotation("SqlServer:Identity", "0");
            source.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Message allows up to 3900 characters. Neither string property declares value
            // generation, so the caller supplies both.
            var message = runtimeEntityType.AddProperty(
                "Message",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.NtlogMessage).GetProperty("Message", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.NtlogMessage).GetField("<Message>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 3900);
            message.AddAnnotation("SqlServer:Identity", "0");
            message.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is Id alone, and this type declares no secondary index.
            var keyValue = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(keyValue);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the type to the NtlogMessage table with no schema, view, function or raw SQL, and
        /// keeps the table included in migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "NtlogMessage");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
