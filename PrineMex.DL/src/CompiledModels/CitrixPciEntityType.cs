/*
 * Describes the CitrixPci entity to Entity Framework Core as ready-made runtime metadata, with
 * each property, key, index and relationship registered by explicit calls. Create adds the entity
 * type, its seven properties, a primary key on Id and a non-unique index on EhsPid.
 * CreateForeignKey1 links EhsPid to the principal type's key on its own EhsPid property and gives
 * the principal a collection navigation. CreateAnnotations maps the type to a table. The
 * foreign-key step looks up properties and keys by name on both types, so both must already be
 * registered by their own Create calls.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework Core infrastructure rather than an API for
    /// application code.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class CitrixPciEntityType
    {
        /// <summary>
        /// baseEntityType is passed straight to AddEntityType, so it stays null unless the entity
        /// is placed in an inheritance hierarchy.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts give room for what is registered later: seven properties (Id,
            // ProductName, Clr, EhsPid, Cpl, Vendor, Device), one foreign key from
            // CreateForeignKey1, one index and one key. Adding or removing a member below means
            // changing the matching count here.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixPci",
                typeof(global::PrineMex.Domain.Citrix.CitrixPci),
                baseEntityType,
                propertyCount: 7,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes Entity Framework read and write the auto-property's backing field
            // directly, bypassing the setter. A sentinel of 0 marks an Id as not yet set, so a new
            // entity with Id 0 gets a generated value on insert. Throw after save means changing
            // Id once it is stored raises an error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server generate Id, so inserts leave Id out and read the
            // new value back.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // ProductName is the only string property here that does not pass nullable: true, so
            // it is the only required string column.
            var productName = runtimeEntityType.AddProperty(
                "ProductName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetProperty("ProductName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetField("<ProductName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 150);
            // The column type repeats the 150 limit from maxLength. If one changes, the other has
            // to change with it so validation and schema agree.
            productName.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            // None means the database never supplies a value for this column, so whatever the
            // entity holds is written as is.
            productName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Clr is optional and has the same 150-character nvarchar limit as ProductName.
            var clr = runtimeEntityType.AddProperty(
                "Clr",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetProperty("Clr", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetField("<Clr>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            clr.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            clr.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // EhsPid is a non-nullable int with the default sentinel of 0. It is the foreign-key
            // column used in CreateForeignKey1 and the column covered by the index below.
            var ehsPid = runtimeEntityType.AddProperty(
                "EhsPid",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetProperty("EhsPid", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetField("<EhsPid>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            ehsPid.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Cpl has the same optional 150-character shape as Clr.
            var cpl = runtimeEntityType.AddProperty(
                "Cpl",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetProperty("Cpl", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetField("<Cpl>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            cpl.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            cpl.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Vendor uses the same optional 150-character mapping.
            var vendor = runtimeEntityType.AddProperty(
                "Vendor",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetProperty("Vendor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetField("<Vendor>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            vendor.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            vendor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Device uses the same optional 150-character mapping.
            var device = runtimeEntityType.AddProperty(
                "Device",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetProperty("Device", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPci).GetField("<Device>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            device.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
            device.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key over Id alone becomes the primary key, which Entity Framework uses to track
            // each entity instance.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The index is non-unique because many rows can point at the same EhsPid value, for
            // example all rows that belong to one host.
            var index = runtimeEntityType.AddIndex(
                new[] { ehsPid },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Both types must already have been created. The principal must have a key made of its
        /// EhsPid property, since FindKey searches for exactly that property set.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade deletes the dependent rows when their principal is deleted. Because required
            // is true, every row must refer to an existing principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EhsPid") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("EhsPid") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The navigation is placed on the principal (onDependent: false) as a List of
            // dependents, and no inverse navigation on the dependent is added here. Eager loading
            // is off, so the collection is not loaded automatically. It fills on first access only
            // when lazy loading is switched on for the context.
            var citrixPcis = principalEntityType.AddNavigation("CitrixPcis",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Citrix.CitrixPci>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("CitrixPcis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<CitrixPcis>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The foreign key is returned so the caller can keep building the model with it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, query and view names leave the entity mapped only to the table, so no
        /// function, raw SQL query or view is used.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // With schema dbo and table name citrixPCI, the entity maps to dbo.citrixPCI.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "citrixPCI");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This flag only matters under the SQLite provider. On SQL Server, Id is generated
            // through the identity annotation on Id instead.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
