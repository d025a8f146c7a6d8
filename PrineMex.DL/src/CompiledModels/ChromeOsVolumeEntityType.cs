/*
 * Describes to Entity Framework Core how ChromeOsVolume maps to the SQL Server table
 * dbo.tblchromeosvolume, using runtime metadata rather than conventions at startup. Create
 * registers six column properties, the primary key on assetderid and an index on idnchrbasicinfo.
 * CreateForeignKey1 then links idnchrbasicinfo to the assetderid key of the ChromeOs entity and
 * adds the ChromeOs.chromeosvolume collection navigation. It looks up both properties by name, so
 * Create for this type, and the principal's key on assetderid, must already exist.
 * CreateAnnotations supplies the table name, schema and SQL Server save options.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using PrineMex.Domain.ChromeOs;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;

    [EntityFrameworkInternal]
    public class ChromeOsVolumeEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: six AddProperty calls, one key, one index,
            // and one foreign key that CreateForeignKey1 adds later. Keep them in step when a
            // property, key or index is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ChromeOs.ChromeOsVolume",
                typeof(ChromeOsVolume),
                baseEntityType,
                propertyCount: 6,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Identity key: with sentinel 0, a new entity whose assetderid is still 0 counts as
            // unset, so SQL Server assigns the value on insert. Throw after save makes any later
            // change to the key fail instead of being written.
            var assetderid = runtimeEntityType.AddProperty(
                "assetderid",
                typeof(int),
                propertyInfo: typeof(ChromeOsVolume).GetProperty("assetderid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsVolume).GetField("<assetderid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            assetderid.AddAnnotation("Relational:ColumnName", "assetderid");
            assetderid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Foreign key column with no value generation. It has no key of its own, so a new row
            // must be given the owning record's assetderid here or through the navigation.
            var idnchrbasicinfo = runtimeEntityType.AddProperty(
                "idnchrbasicinfo",
                typeof(int),
                propertyInfo: typeof(ChromeOsVolume).GetProperty("idnchrbasicinfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsVolume).GetField("<idnchrbasicinfo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            idnchrbasicinfo.AddAnnotation("Relational:ColumnName", "idnchrbasicinfo");
            idnchrbasicinfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // While datecreated still equals default(DateTime), the sentinel, EF leaves it out of
            // the insert so the getdate() default stamps the server's time. Any other value is
            // written as given.
            var datecreated = runtimeEntityType.AddProperty(
                "datecreated",
                typeof(DateTime),
                propertyInfo: typeof(ChromeOsVolume).GetProperty("datecreated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsVolume).GetField("<datecreated>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            datecreated.AddAnnotation("Relational:ColumnName", "datecreated");
            datecreated.AddAnnotation("Relational:DefaultValueSql", "getdate()");
            datecreated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable size column whose database default is zero. Its C# type allows null, so a
            // missing value stays distinct from a real size of 0.
            var devicesize = runtimeEntityType.AddProperty(
                "devicesize",
                typeof(long?),
                propertyInfo: typeof(ChromeOsVolume).GetProperty("devicesize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsVolume).GetField("<devicesize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            devicesize.AddAnnotation("Relational:ColumnName", "devicesize");
            devicesize.AddAnnotation("Relational:DefaultValueSql", "((0))");
            devicesize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as devicesize: nullable long with a database default of zero.
            var freesize = runtimeEntityType.AddProperty(
                "freesize",
                typeof(long?),
                propertyInfo: typeof(ChromeOsVolume).GetProperty("freesize", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsVolume).GetField("<freesize>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            freesize.AddAnnotation("Relational:ColumnName", "freesize");
            freesize.AddAnnotation("Relational:DefaultValueSql", "((0))");
            freesize.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Capped at 100 characters. The SQL default text is used only when the column is left
            // out of an insert.
            var volumename = runtimeEntityType.AddProperty(
                "volumename",
                typeof(string),
                propertyInfo: typeof(ChromeOsVolume).GetProperty("volumename", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ChromeOsVolume).GetField("<volumename>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            volumename.AddAnnotation("Relational:ColumnName", "volumename");
            volumename.AddAnnotation("Relational:DefaultValueSql", "('Stored Images')");
            volumename.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Single-column primary key on the identity column. CreateForeignKey1 in ChromeOs's
            // direction finds a key of this same shape on the principal.
            var key = runtimeEntityType.AddKey(
                new[] { assetderid });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on the foreign key column, so looking up the volumes of one ChromeOs
            // record does not scan the table.
            var index = runtimeEntityType.AddIndex(
                new[] { idnchrbasicinfo });

            return runtimeEntityType;
        }

        /// <summary>
        /// Required, cascading relationship: every volume must point at an existing ChromeOs row,
        /// and deleting that row deletes its volumes. The navigation is added only on the principal
        /// side (onDependent false), as a List&lt;ChromeOsVolume&gt; held in
        /// ChromeOs.chromeosvolume. ChromeOsVolume gets no reference back.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("idnchrbasicinfo") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("assetderid") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);
            principalEntityType.AddNavigation("chromeosvolume", runtimeForeignKey, onDependent: false, typeof(List<ChromeOsVolume>), propertyInfo: typeof(ChromeOs).GetProperty("chromeosvolume", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(ChromeOs).GetField("<chromeosvolume>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Null function, query and view annotations mean the entity maps to the table itself.
        /// UseSqlOutputClause false stops the SQL Server provider from reading generated values
        /// through an OUTPUT clause when it saves this table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "tblchromeosvolume");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
