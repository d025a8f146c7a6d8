/*
 * Describes to Entity Framework Core, at runtime, how CitrixTemplate rows map to the
 * dbo.CitrixTemplate table in SQL Server. Create registers the entity with an identity key, a
 * fixed-width name and a pool id with an index. CreateForeignKey1 then joins that pool id to the
 * principal's ID and gives CitrixPool a TemplateList collection. CreateAnnotations sets the schema
 * and table. Create has to run on both this entity and the principal before CreateForeignKey1,
 * because that method looks up properties and a key by name that only Create adds.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class CitrixTemplateEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's storage ahead of time and match what this class adds:
            // three properties, one key, one index and one foreign key in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixTemplate",
                typeof(CitrixTemplate),
                baseEntityType,
                propertyCount: 3,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the compiler's auto-property backing field
            // directly. Sentinel 0 marks an unsaved row, so a new template with ID 0 gets its
            // value from the database. Throw means changing ID after a save fails.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(CitrixTemplate).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixTemplate).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // IdentityColumn makes SQL Server assign ID on insert, for example 1, 2, 3, which EF
            // then reads back into the entity.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(CitrixTemplate).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixTemplate).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 150);
            // nchar is fixed-width, so SQL Server pads a stored name such as "Base" with trailing
            // spaces to 150 characters, and reads return the padded value.
            name.AddAnnotation("Relational:ColumnType", "nchar(150)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The column holds the principal's ID. Sentinel 0 counts as "not set", which matters
            // because the foreign key below is required.
            var citrixPool_PoolID = runtimeEntityType.AddProperty(
                "CitrixPool_PoolID",
                typeof(int),
                propertyInfo: typeof(CitrixTemplate).GetProperty("CitrixPool_PoolID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixTemplate).GetField("<CitrixPool_PoolID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            citrixPool_PoolID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on the foreign key column, used for lookups from a pool to its
            // templates.
            var index = runtimeEntityType.AddIndex(
                new[] { citrixPool_PoolID });

            return runtimeEntityType;
        }

        /// <summary>
        /// The FindProperty and FindKey lookups depend on Create having already added
        /// CitrixPool_PoolID here and an ID key on the principal. Cascade makes deleting a pool
        /// delete its templates. Required rejects a template with no pool.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CitrixPool_PoolID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent false puts the navigation on the principal side, as a List of templates
            // reached through CitrixPool's TemplateList backing field.
            var principalEntityTypeNavigationTemplateList = principalEntityType.AddNavigation("TemplateList",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CitrixTemplate>),
                propertyInfo: typeof(CitrixPool).GetProperty("TemplateList", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPool).GetField("<TemplateList>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries map the entity to the table alone,
            // with no view or function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixTemplate");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("RuntimeEntityType:FunctionOverloads", false);
        }
    }
}
