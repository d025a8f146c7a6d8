/*
 * Describes how the MacOsInfo domain type maps to a SQL Server table, as runtime Entity Framework
 * Core metadata. Create registers the entity type on a RuntimeModel, adds its four properties and
 * makes Id the primary key, then returns the new entity type. CreateAnnotations takes that
 * returned entity type and adds the table-level mapping to it. Create therefore has to run first,
 * because CreateAnnotations has nothing to work on until Create returns.
 */
namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class MacOsInfoEntityType
    {
        /// <summary>
        /// A null baseEntityType means the entity has no base type. The propertyCount of 4 and
        /// keyCount of 1 match the four AddProperty calls and the single AddKey call below, so
        /// adding a property or key means changing these counts too.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Mac.MacOsInfo",
                typeof(global::PrineMex.Domain.Mac.MacOsInfo),
                baseEntityType,
                propertyCount: 4,
                keyCount: 1);

            // Each property is bound to its public getter and to the compiler-generated backing
            // field. Id uses ValueGenerated.OnAdd with a sentinel of 0, so a new entity whose Id
            // is still 0 gets its value from the database on insert. PropertySaveBehavior.Throw
            // makes any change to Id after saving throw.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Mac.MacOsInfo).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Mac.MacOsInfo).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // An identity of "1, 1" means seed 1 and increment 1, so the first inserted row gets
            // 1, the second gets 2, and so on.
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            var installDate = runtimeEntityType.AddProperty(
                "InstallDate",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Mac.MacOsInfo).GetProperty("InstallDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Mac.MacOsInfo).GetField("<InstallDate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Setting the strategy to None stops SQL Server from treating this int column as an
            // identity column. Its values come only from the entity.
            installDate.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The sentinel here is DateTime.MinValue (0001-01-01), the same as default(DateTime).
            // The datetime2 column type can store that year, which the older datetime type cannot.
            var lastBootUpTime = runtimeEntityType.AddProperty(
                "LastBootUpTime",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Mac.MacOsInfo).GetProperty("LastBootUpTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Mac.MacOsInfo).GetField("<LastBootUpTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            lastBootUpTime.AddAnnotation("Relational:ColumnType", "datetime2");
            lastBootUpTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The nullable column has maxLength 50, and this matches the nvarchar(50) annotation
            // below. Change both together so the model and the column type stay the same.
            var productTypeName = runtimeEntityType.AddProperty(
                "ProductTypeName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Mac.MacOsInfo).GetProperty("ProductTypeName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Mac.MacOsInfo).GetField("<ProductTypeName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 50,
                sentinel: null);
            productTypeName.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            productTypeName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is the single column Id.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// These annotations map the entity to the dbo.MacOsInfo table. The null function, SQL
        /// query and view entries mean no other mapping applies. Because
        /// IsTableExcludedFromMigrations is false, migrations still create and change this table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MacOsInfo");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
