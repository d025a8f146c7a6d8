/*
 * Maps WindowsCluster objects to the dbo.WindowsCluster table in an Entity Framework Core runtime
 * model. Create registers the entity type, binds four columns to their properties and
 * auto-property backing fields, and makes Id the primary key. CreateAnnotations then adds the
 * table, schema and migration settings to the entity type that Create returned. All property and
 * field lookups use DeclaredOnly, so each member must be declared on WindowsCluster itself and not
 * inherited.
 */
using System.Reflection;
using PrineMex.Domain.WindowsCluster;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class WindowsClusterEntityType
    {
        /// <summary>
        /// Registers the entity type and returns it. propertyCount 4 and keyCount 1 match the four
        /// properties and the single key added below, and baseEntityType is passed through
        /// unchanged.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.WindowsCluster.WindowsCluster",
                typeof(WindowsCluster),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 1,
                keyCount: 1);

            // Id is an identity column. A value of 0 is the sentinel for an unsaved entity, so SQL
            // Server assigns the real value on insert. PropertySaveBehavior.Throw makes changing
            // Id after saving an error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(WindowsCluster).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WindowsCluster).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Fqdn is required and limited to 255 characters. It is stored in a column named FQDN,
            // so SQL and migrations use that spelling rather than the property name.
            var fqdn = runtimeEntityType.AddProperty(
                "Fqdn",
                typeof(string),
                propertyInfo: typeof(WindowsCluster).GetProperty("Fqdn", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WindowsCluster).GetField("<Fqdn>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            fqdn.AddAnnotation("Relational:ColumnName", "FQDN");
            fqdn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Name is the only nullable column in this mapping, so a cluster can be saved without
            // one. It is still limited to 255 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(WindowsCluster).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WindowsCluster).GetField("<Name>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            name.AddAnnotation("Relational:ColumnName", "Name");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ClusterGUID is mapped as a required string of up to 255 characters rather than as a
            // Guid column.
            var clusterGUID = runtimeEntityType.AddProperty(
                "ClusterGUID",
                typeof(string),
                propertyInfo: typeof(WindowsCluster).GetProperty("ClusterGUID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WindowsCluster).GetField("<ClusterGUID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 255);
            clusterGUID.AddAnnotation("Relational:ColumnName", "ClusterGUID");
            clusterGUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Builds a single-column key on Id and then hands it to SetPrimaryKey, which needs the
            // key object that AddKey returns.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            
            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the table name and the dbo schema. The null function, query and view entries leave
        /// the entity mapped only to that table, and the false flag keeps the table included in
        /// migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WindowsCluster");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
