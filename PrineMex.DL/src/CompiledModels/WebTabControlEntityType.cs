/*
 * Builds Entity Framework Core runtime metadata for the WebTabControl entity. Create adds the
 * entity type to a RuntimeModel with six properties and a primary key on Id. CreateAnnotations
 * then maps that entity type to the dbo.WebTabControl table. Each property is bound by reflection
 * to its public instance property and its auto-property backing field, so EF Core can read and
 * write values directly. CreateAnnotations needs the RuntimeEntityType that Create returns, so
 * Create has to run first.
 */
using System.Reflection;
using PrineMex.Domain.WebUsers;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class WebTabControlEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts promise six properties, no foreign keys, no unnamed indexes and one key,
            // which matches the AddProperty and AddKey calls below.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.WebUsers.WebTabControl",
                typeof(WebTabControl),
                baseEntityType,
                propertyCount: 6,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // The database generates Id on insert. Sentinel 0 means an entity whose Id is still 0
            // counts as unset, so the database assigns the value. PropertySaveBehavior.Throw makes
            // any change to Id after saving raise an exception.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(WebTabControl).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTabControl).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The Id property is stored in a column named PK_WebTabControl, so SQL uses that name
            // rather than Id.
            id.AddAnnotation("Relational:ColumnName", "PK_WebTabControl");
            // On SQL Server the Id column is an identity column, which is where the OnAdd values
            // come from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This int column is set only by the application. Strategy None keeps SQL Server from
            // treating it as an identity column.
            var iTIAMReportingType = runtimeEntityType.AddProperty(
                "ITIAMReportingType",
                typeof(int),
                propertyInfo: typeof(WebTabControl).GetProperty("ITIAMReportingType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTabControl).GetField("<ITIAMReportingType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            iTIAMReportingType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var rate = runtimeEntityType.AddProperty(
                "Rate",
                typeof(int),
                propertyInfo: typeof(WebTabControl).GetProperty("Rate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTabControl).GetField("<Rate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            rate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var refresh = runtimeEntityType.AddProperty(
                "Refresh",
                typeof(int),
                propertyInfo: typeof(WebTabControl).GetProperty("Refresh", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTabControl).GetField("<Refresh>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            refresh.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SerialKey is the only nullable property, so it needs no sentinel.
            var serialKey = runtimeEntityType.AddProperty(
                "SerialKey",
                typeof(string),
                propertyInfo: typeof(WebTabControl).GetProperty("SerialKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTabControl).GetField("<SerialKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                nullable: true);
            // The varchar type stores the string as non-Unicode text capped at 1024 characters.
            serialKey.AddAnnotation("Relational:ColumnType", "varchar(1024)");
            serialKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The name is matched case-sensitively against the class member, so URLNextpage must
            // keep this exact casing or the reflection lookups find nothing.
            var urlNextPage = runtimeEntityType.AddProperty(
                "URLNextpage",
                typeof(int),
                propertyInfo: typeof(WebTabControl).GetProperty("URLNextpage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTabControl).GetField("<URLNextpage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            urlNextPage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key contains only Id. Making it the primary key lets EF Core track and find
            // entities by Id.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relational mapping to the entity type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries leave the entity mapped only to the
            // table below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WebTabControl");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This entry matters only under the SQLite provider, where it turns off AUTOINCREMENT
            // for the key.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
