/*
 * Registers the SqlServerCluster entity in Entity Framework Core's runtime model with two
 * properties, an identity Id and a Name, and makes Id the primary key. CreateAnnotations then maps
 * it to the table dbo.SqlServerClusters. It takes the RuntimeEntityType that Create returns, so it
 * must be called after Create.
 */
using System.Reflection;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;
using PrineMex.Domain.SQL_Server;

#pragma warning disable 219, 162

namespace PrineMex.DL.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SqlServerClusterEntityType
    {
        /// <summary>
        /// Adds the type under its full name with the optional base type, defines Id and Name, sets
        /// the key and returns the entity type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SQL_Server.SqlServerCluster",
                typeof(SqlServerCluster),
                baseEntityType,
                propertyCount: 2,
                complexPropertyCount: 0,
                navigationCount: 1,
                derivedTypesCount: 0,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // Id is generated on insert. The sentinel 0 marks it as unset so SQL Server assigns
            // it, and changing it after saving throws.
            var ID = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(SqlServerCluster).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServerCluster).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name does not pass nullable: true, unlike the strings in SoftwareUni, so it is
            // required. A null Name fails validation or the insert, and values are capped at 255
            // characters.
            var Name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(SqlServerCluster).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SqlServerCluster).GetField("<Name>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: null,
                maxLength: 255);
            Name.AddAnnotation("CosmosDB:PropertyName", "DisplayName");
            Name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key covers Id alone and must be created before SetPrimaryKey, which receives it.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Points the entity at the plural table dbo.SqlServerClusters. The null view, function and
        /// query entries mean it is read directly from that table, and the SQLite flag matters only
        /// under that provider.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SqlServerClusters");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
