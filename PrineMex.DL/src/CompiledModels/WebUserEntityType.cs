/*
 * Maps the WebUser class to the dbo.Web_User table for Entity Framework Core on SQL Server, in the
 * same two steps as the tab mapping. Create adds the entity type to the RuntimeModel with its two
 * properties and its identity primary key. CreateAnnotations then sets the table name, schema and
 * saving options on the entity type it is given.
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
    public class WebUserEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.WebUsers.WebUser",
                typeof(WebUser),
                baseEntityType,
                propertyCount: 2,
                keyCount: 1);

            // UserID follows the same key pattern. A new user with UserID 0 receives its value
            // from the SQL Server identity column on insert, and changing the key after saving
            // makes SaveChanges throw.
            var UserIDProperty = runtimeEntityType.AddProperty(
                "UserID",
                typeof(int),
                propertyInfo: typeof(WebUser).GetProperty("UserID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebUser).GetField("<UserID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            UserIDProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // UserName is optional and capped at 150 characters. The NVARCHAR column type keeps it
            // Unicode, unlike the VARCHAR tab name.
            var UserNameProperty = runtimeEntityType.AddProperty(
                "UserName",
                typeof(string),
                propertyInfo: typeof(WebUser).GetProperty("UserName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebUser).GetField("<UserName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            UserNameProperty.AddAnnotation("Relational:ColumnType", "NVARCHAR(150)");
            UserNameProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { UserIDProperty });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }
        
        /// <summary>
        /// Applies the table mapping to dbo.Web_User. The null function, query and view annotations
        /// keep the entity mapped only to that table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Web_User");
            runtimeEntityType.AddAnnotation("Relational:Views", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False means the identity UserID is read back after insert without a plain OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
