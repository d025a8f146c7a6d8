/*
 * Describes the SysAntivirus class as a runtime Entity Framework Core entity type. It has an int
 * identity primary key and one length-limited string column, and there are no relationships or
 * indexes. Create builds the type and its key first, and CreateAnnotations then maps it to the
 * SysAntivirus table under a fixed schema.
 */
using System.Reflection;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class SysAntivirusEntityType
    {
        public SysAntivirusEntityType()
        {
        }

        /// <summary>
        /// Registers SysAntivirus in the model and returns it with its two properties and primary
        /// key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Sized for exactly the two properties and one key added below. No foreign key or
            // index count is given.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SysAntivirus",
                typeof(SysAntivirus),
                baseEntityType,
                propertyCount: 2,
                keyCount: 1);

            // Sentinel 0 means a new row's id is left to the SQL Server identity column. Setting
            // it after save throws, and EF uses the backing field rather than the property.
            var sysAntivirusId = runtimeEntityType.AddProperty(
                "SysAntivirusId",
                typeof(int),
                propertyInfo: typeof(SysAntivirus).GetProperty("SysAntivirusId", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(SysAntivirus).GetField("<SysAntivirusId>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            sysAntivirusId.AddAnnotation("Relational:ColumnName", "SysAntivirusId");
            sysAntivirusId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Holds up to 300 characters. No nullable argument is passed here, unlike the string
            // properties of SubnetIpv6Cidr.
            var defaultState = runtimeEntityType.AddProperty(
                "DefaultState",
                typeof(string),
                propertyInfo: typeof(SysAntivirus).GetProperty("DefaultState", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(SysAntivirus).GetField("<DefaultState>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 300);
            defaultState.AddAnnotation("COLUMN_ANNOTATION", "STRING_COLUMN_VALUE");
            defaultState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The id alone forms the primary key.
            var key = runtimeEntityType.AddKey(
                new[] { sysAntivirusId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the type to the SysAntivirus table in a fixed schema. Function, query and view
        /// mappings are explicitly null.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "SCHEMA_NAME");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SysAntivirus");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("TABLE_ANNOTATION", false);
        }
    }
}
