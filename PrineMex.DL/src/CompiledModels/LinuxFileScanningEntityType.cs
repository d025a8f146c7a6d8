/*
 * Builds Entity Framework Core runtime metadata for the LinuxFileScanning entity on a supplied
 * RuntimeModel and maps it to a SQL Server table. Create registers the entity type, its three
 * properties and its single-column primary key, then returns the entity type. CreateAnnotations
 * takes that returned entity type and attaches the table and schema mapping, so it runs after
 * Create.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class LinuxFileScanningEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The property and key counts must match the three AddProperty calls and the one
            // AddKey call below, so update them together with any new member.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxFileScanning",
                typeof(global::PrineMex.Domain.Linux.LinuxFileScanning),
                baseEntityType,
                propertyCount: 3,
                keyCount: 1);

            // With OnAdd and a sentinel of 0, a new entity whose id is still 0 counts as unset,
            // and the database supplies the value on insert. Throw makes any change to the id
            // after saving raise an error. The backing field lets EF Core write the auto-property
            // directly.
            var linuxFileScanningId = runtimeEntityType.AddProperty(
                "LinuxFileScanningId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileScanning).GetProperty("LinuxFileScanningId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileScanning).GetField("<LinuxFileScanningId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server generate the id, for example 1, 2, 3 for successive
            // inserts.
            linuxFileScanningId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // A non-nullable bool, so the column is NOT NULL. A value of false is the sentinel and
            // is simply stored.
            var filesContent = runtimeEntityType.AddProperty(
                "FilesContent",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileScanning).GetProperty("FilesContent", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileScanning).GetField("<FilesContent>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            filesContent.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The column is marked nullable, so a file-scanning record without a path saves NULL.
            var pathConfiguration = runtimeEntityType.AddProperty(
                "PathConfiguration",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileScanning).GetProperty("PathConfiguration", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Linux.LinuxFileScanning).GetField("<PathConfiguration>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1000);
            // The nvarchar(1000) column type repeats the maxLength of 1000 above, so change both
            // together.
            pathConfiguration.AddAnnotation("Relational:ColumnType", "nvarchar(1000)");
            pathConfiguration.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key consists only of the identity id.
            var key = runtimeEntityType.AddKey(
                new[] { linuxFileScanningId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to the LinuxFileScanning table in the discovery schema. The function,
        /// SQL query and view entries are null, so the entity is bound only to that table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "discovery");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxFileScanning");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UnreadableAnnotationKey", false);
        }
    }
}
