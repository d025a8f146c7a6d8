/*
 * Builds the runtime Entity Framework Core metadata for the AssetUserRelation domain class and
 * maps it to the dbo.AssetUserRelations SQL Server table. Create registers the entity type with
 * its thirteen scalar properties, their column names and SQL types, an identity primary key on Id
 * and an index on Othertname. CreateForeignKey1 then ties Othertname to the Id key of the Asset
 * entity type and adds a navigation on each side, and CreateAnnotations sets the table-level
 * mapping. Create must run before the other two, and the Asset entity type with its key must
 * already exist before CreateForeignKey1 is called.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage.Json;

    /// <summary>
    /// Marks the class as Entity Framework Core internal infrastructure, so it is meant to be
    /// called while building the model, not from application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class AssetUserRelationEntityType
    {
        /// <summary>
        /// Returns the new entity type registered on the given model. The property, key and index
        /// objects it creates are held by that entity type, which lets the later calls look them up
        /// by name.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts are sizes the model reserves for this type's members. They match what
            // this method and CreateForeignKey1 add: 13 properties, the DefaultRelationId
            // navigation, one foreign key, the Othertname index and the primary key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetUserRelation",
                typeof(global::PrineMex.Domain.AssetUserRelation),
                baseEntityType,
                propertyCount: 13,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Both the property and its auto-property backing field are found through reflection,
            // limited to members declared on AssetUserRelation itself. This lets EF read and write
            // Id without calling the setter. A sentinel of 0 marks a new entity whose key has not
            // been set yet, so the database generates it on insert. Changing Id after it has been
            // saved makes SaveChanges throw.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            // With IdentityColumn, SQL Server assigns Id from an identity column, and EF reads the
            // value back after the insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int with no value generation, so a row may leave Othertableid empty.
            var othertableid = runtimeEntityType.AddProperty(
                "Othertableid",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("Othertableid", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<Othertableid>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            othertableid.AddAnnotation("Relational:ColumnName", "Othertableid");
            othertableid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Othertname is an int? even though its name suggests a name. It is the foreign-key
            // column that CreateForeignKey1 links to Asset.Id, and it is also the column of the
            // single index added below.
            var othertname = runtimeEntityType.AddProperty(
                "Othertname",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("Othertname", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<Othertname>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            othertname.AddAnnotation("Relational:ColumnName", "Othertname");
            othertname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 128 matches the nvarchar(128) store type set just below. Nullable, so the
            // column may hold NULL.
            var relationtable = runtimeEntityType.AddProperty(
                "Relationtable",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("Relationtable", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<Relationtable>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            relationtable.AddAnnotation("Relational:ColumnName", "Relationtable");
            relationtable.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            relationtable.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Registered with maxLength 150, while the column type annotation below is set
            // separately to nvarchar(128).
            var relationtablename = runtimeEntityType.AddProperty(
                "Relationtablename",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("Relationtablename", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<Relationtablename>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            relationtablename.AddAnnotation("Relational:ColumnName", "Relationtablename");
            relationtablename.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            relationtablename.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime mapped to the SQL datetime type, not datetime2, so stored values
            // take on that type's range and precision.
            var jobIdModified = runtimeEntityType.AddProperty(
                "JobIdModified",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("JobIdModified", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<JobIdModified>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            jobIdModified.AddAnnotation("Relational:ColumnName", "JobIdModified");
            jobIdModified.AddAnnotation("Relational:ColumnType", "datetime");
            jobIdModified.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable bool, so every row carries a value. The sentinel false is the CLR
            // default that EF treats as unset.
            var map_ref = runtimeEntityType.AddProperty(
                "Map_ref",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("Map_ref", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<Map_ref>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            map_ref.AddAnnotation("Relational:ColumnName", "Map_ref");
            map_ref.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable DateTime. The sentinel is the CLR default value, 0001-01-01 with
            // Unspecified kind, which lies outside the range of the datetime column it maps to.
            var modifiedDate = runtimeEntityType.AddProperty(
                "ModifiedDate",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("ModifiedDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<ModifiedDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            modifiedDate.AddAnnotation("Relational:ColumnName", "ModifiedDate");
            modifiedDate.AddAnnotation("Relational:ColumnType", "datetime");
            modifiedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Registered with maxLength 500, while the store type annotation below declares
            // nvarchar(128).
            var modifiedBy = runtimeEntityType.AddProperty(
                "ModifiedBy",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("ModifiedBy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<ModifiedBy>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            modifiedBy.AddAnnotation("Relational:ColumnName", "ModifiedBy");
            modifiedBy.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            modifiedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable datetime, so an unset value is stored as NULL rather than as a default
            // date.
            var user_jobdateadded = runtimeEntityType.AddProperty(
                "User_jobdateadded",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("User_jobdateadded", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<User_jobdateadded>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            user_jobdateadded.AddAnnotation("Relational:ColumnName", "User_jobdateadded");
            user_jobdateadded.AddAnnotation("Relational:ColumnType", "datetime");
            user_jobdateadded.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Despite its name, this property is typed int?, not a date. No column type is
            // annotated, so the provider's default mapping for int applies.
            var user_jobdateedited = runtimeEntityType.AddProperty(
                "User_jobdateedited",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("User_jobdateedited", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<User_jobdateedited>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            user_jobdateedited.AddAnnotation("Relational:ColumnName", "User_jobdateedited");
            user_jobdateedited.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like User_jobname below, this is registered with maxLength 150 and annotated as
            // nvarchar(128).
            var user_jobkey = runtimeEntityType.AddProperty(
                "User_jobkey",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("User_jobkey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<User_jobkey>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            user_jobkey.AddAnnotation("Relational:ColumnName", "User_jobkey");
            user_jobkey.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            user_jobkey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var user_jobname = runtimeEntityType.AddProperty(
                "User_jobname",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("User_jobname", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<User_jobname>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            user_jobname.AddAnnotation("Relational:ColumnName", "User_jobname");
            user_jobname.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            user_jobname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id is the only key on this type. CreateForeignKey1 does not use it. Instead it looks
            // up the matching Id key on the principal Asset type.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index on Othertname, the column through which rows reference
            // an Asset.
            var index = runtimeEntityType.AddIndex(
                new[] { othertname });

            // The caller keeps this instance and passes it to CreateForeignKey1 as the declaring
            // type and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Needs both entity types fully built, because it resolves properties and keys by name. It
        /// returns the foreign key after both navigations have been attached to it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Othertname is the dependent column and Asset's Id key is the principal. Because
            // required is false, a relation may have a null Othertname. Because unique is false,
            // many relations can point to the same Asset. Cascade means deleting an Asset also
            // deletes the relations that reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Othertname") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: false,
                unique: false,
                ownership: false);

            // Adds a navigation on the dependent side, also the only navigation counted in Create.
            // Despite its name, DefaultRelationId holds the referenced Asset object, not an id.
            // Its value comes from the Othertname foreign key.
            declaringEntityType.AddNavigation("DefaultRelationId",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.Asset),
                propertyInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetProperty("DefaultRelationId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetUserRelation).GetField("<DefaultRelationId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Adds a navigation on the principal side. The foreign key is non-unique, so Asset
            // exposes a List<AssetUserRelation> of every relation whose Othertname equals that
            // Asset's Id.
            principalEntityType.AddNavigation("AssetUserRelationsInverse",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.AssetUserRelation>),
                propertyInfo: typeof(global::PrineMex.Domain.Asset).GetProperty("AssetUserRelationsInverse", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Asset).GetField("<AssetUserRelationsInverse>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Applies the table-level mapping and must be called on the instance returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null values for function, SQL query, view and view schema mark the entity as
            // mapped only to the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetUserRelations");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Marks the table as not temporal, so EF reads and writes it as an ordinary SQL Server
            // table without period columns or history.
            runtimeEntityType.AddAnnotation("SqlServer:IsTemporal", false);
        }
    }
}
