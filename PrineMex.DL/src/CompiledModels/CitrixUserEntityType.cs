/*
 * Describes to Entity Framework Core, at runtime, how CitrixUser rows map to the dbo.CitrixUser
 * table in SQL Server. Create registers an identity key, two fixed-width text columns (Name and
 * License) and a pool id with an index. CreateForeignKey1 joins that pool id to the principal's ID
 * and gives CitrixPool a UserList collection. CreateAnnotations names the schema and table. Create
 * has to run for this entity and for the principal before CreateForeignKey1, since the foreign key
 * looks up by name the property and key that Create adds.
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
    public class CitrixUserEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The capacity counts match what this class adds: four properties, one key, one
            // unnamed index, and the single foreign key added later in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixUser",
                typeof(CitrixUser),
                baseEntityType,
                propertyCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Access goes through the auto-property backing field. Sentinel 0 means a new user
            // with ID 0 gets its value from the database on insert. Throw makes any change to ID
            // after a save fail.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(CitrixUser).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixUser).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // With IdentityColumn, SQL Server numbers rows on insert and EF copies the new value
            // back into ID.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(CitrixUser).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixUser).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 150);
            // In a fixed-width nchar(150) column, a name like "jdoe" comes back padded with spaces
            // to 150 characters.
            name.AddAnnotation("Relational:ColumnType", "nchar(150)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The column holds the ID of the owning pool. Sentinel 0 counts as unset, and the
            // required foreign key below relies on that.
            var citrixPool_PoolID = runtimeEntityType.AddProperty(
                "CitrixPool_PoolID",
                typeof(int),
                propertyInfo: typeof(CitrixUser).GetProperty("CitrixPool_PoolID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixUser).GetField("<CitrixPool_PoolID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            citrixPool_PoolID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // License has the same 150-character limit and the same padded nchar storage as Name.
            var license = runtimeEntityType.AddProperty(
                "License",
                typeof(string),
                propertyInfo: typeof(CitrixUser).GetProperty("License", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixUser).GetField("<License>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 150);
            license.AddAnnotation("Relational:ColumnType", "nchar(150)");
            license.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ID by itself forms the primary key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on the foreign key column, which speeds up finding the users of a
            // pool.
            var index = runtimeEntityType.AddIndex(
                new[] { citrixPool_PoolID });

            return runtimeEntityType;
        }

        /// <summary>
        /// The property and key are found by name, so Create for both entity types has to come
        /// first. Cascade removes a pool's users when the pool is deleted, and required means each
        /// user has to belong to a pool.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CitrixPool_PoolID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The collection sits on the principal (onDependent false), exposed as
            // CitrixPool.UserList and filled through its backing field.
            var principalEntityTypeNavigationUserList = principalEntityType.AddNavigation("UserList",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<CitrixUser>),
                propertyInfo: typeof(CitrixPool).GetProperty("UserList", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CitrixPool).GetField("<UserList>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view annotations leave the plain table dbo.CitrixUser
            // as the entity's only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixUser");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("RuntimeEntityType:FunctionOverloads", false);
        }
    }
}
