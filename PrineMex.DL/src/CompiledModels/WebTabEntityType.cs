/*
 * Describes to Entity Framework Core how the WebTab class maps to the dbo.Tab table on SQL Server,
 * as a ready-built runtime entity type. Create registers the entity type on the given
 * RuntimeModel, adds its seven properties bound to the class's public properties and their
 * auto-property backing fields, and sets the identity primary key. CreateAnnotations then attaches
 * the table, schema and saving options to an entity type such as the one Create returned. The two
 * methods share nothing but the RuntimeEntityType object passed between them.
 */
using System.Reflection;
using PrineMex.Domain.WebUsers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class WebTabEntityType
    {
        /// <summary>
        /// Adds the WebTab entity type to the model and returns it. baseEntityType stays null
        /// unless WebTab is mapped as a derived type. propertyCount and keyCount match the seven
        /// AddProperty calls and the single AddKey below, so update them together when a column is
        /// added.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.WebUsers.WebTab",
                typeof(WebTab),
                baseEntityType,
                propertyCount: 7,
                keyCount: 1);

            // ValueGenerated.OnAdd with sentinel 0 means a new WebTab whose WebTabId is still 0 is
            // inserted without a value and gets one from the database. Throw makes SaveChanges
            // fail if the key is changed after the row has been saved.
            var WebTabId = runtimeEntityType.AddProperty(
                "WebTabId",
                typeof(int),
                propertyInfo: typeof(WebTab).GetProperty("WebTabId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTab).GetField("<WebTabId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks the column as a SQL Server IDENTITY, which is where the OnAdd value comes
            // from.
            WebTabId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property and backing field is looked up with DeclaredOnly, so it must be
            // declared on WebTab itself rather than inherited, or the reflection lookup returns
            // null.
            var OwnerTypeProperty = runtimeEntityType.AddProperty(
                "OwnerType",
                typeof(bool),
                propertyInfo: typeof(WebTab).GetProperty("OwnerType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTab).GetField("<OwnerType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            // None keeps SQL Server from treating this column as identity-generated, so its value
            // comes from the entity.
            OwnerTypeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OwnerID is nullable, so null is stored as a database NULL and no sentinel is given.
            var OwnerIDProperty = runtimeEntityType.AddProperty(
                "OwnerID",
                typeof(bool?),
                propertyInfo: typeof(WebTab).GetProperty("OwnerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTab).GetField("<OwnerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            OwnerIDProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With ValueGenerated.Never the sentinel 0 has no generation effect, and a ParentTabID
            // of 0 is written as 0.
            var ParentTabIDProperty = runtimeEntityType.AddProperty(
                "ParentTabID",
                typeof(int),
                propertyInfo: typeof(WebTab).GetProperty("ParentTabID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTab).GetField("<ParentTabID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            ParentTabIDProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var PositionProperty = runtimeEntityType.AddProperty(
                "Position",
                typeof(int),
                propertyInfo: typeof(WebTab).GetProperty("Position", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTab).GetField("<Position>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            PositionProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var TabTypeProperty = runtimeEntityType.AddProperty(
                "TabType",
                typeof(int),
                propertyInfo: typeof(WebTab).GetProperty("TabType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTab).GetField("<TabType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            TabTypeProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TabName is optional and capped at 255 characters.
            var TabNameProperty = runtimeEntityType.AddProperty(
                "TabName",
                typeof(string),
                propertyInfo: typeof(WebTab).GetProperty("TabName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTab).GetField("<TabName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            // Fixes the column as non-Unicode VARCHAR(255) instead of the NVARCHAR type SQL Server
            // mapping would otherwise use for a string.
            TabNameProperty.AddAnnotation("Relational:ColumnType", "VARCHAR(255)");
            TabNameProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var RefTabIDProperty = runtimeEntityType.AddProperty(
                "RefTabID",
                typeof(int),
                propertyInfo: typeof(WebTab).GetProperty("RefTabID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebTab).GetField("<RefTabID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            RefTabIDProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on WebTabId becomes the primary key that EF Core uses to track
            // and update WebTab rows.
            var key = runtimeEntityType.AddKey(
                new[] { WebTabId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }
        
        /// <summary>
        /// Adds the relational mapping to the entity type it is given. The null function, SQL query
        /// and view annotations leave the entity mapped to the dbo.Tab table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Tab");
            runtimeEntityType.AddAnnotation("Relational:Views", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes SaveChanges read back values such as the generated WebTabId without a
            // plain OUTPUT clause in its SQL statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
