/*
 * Describes the WindowsOs entity to Entity Framework Core at runtime. Create adds the entity type
 * to the given RuntimeModel with five scalar properties, makes the ProductKey string its primary
 * key and returns it. CreateAnnotations then maps the returned type to table dbo.Windows_Os. The
 * application supplies every value here: no property is generated, and Id is an ordinary column
 * rather than the key.
 */
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds no state; it only hosts the two static builder methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class WindowsOsEntityType
    {
        public WindowsOsEntityType()
        {
        }

        /// <summary>
        /// propertyCount 5 and keyCount 1 match the five properties and the one key added below. A
        /// null baseEntityType makes WindowsOs a root entity type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.WindowsOs",
                typeof(global::PrineMex.Domain.WindowsOs),
                baseEntityType,
                propertyCount: 5,
                keyCount: 1);

            // ProductKey is the primary key, so it is required. afterSaveBehavior Throw makes any
            // change to it on a saved entity raise an error.
            var productKey = runtimeEntityType.AddProperty(
                "ProductKey",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsOs).GetProperty("ProductKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsOs).GetField("<ProductKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 50,
                unicode: null,
                precision: null,
                scale: null);
            // Stored as Unicode nvarchar with a 50-character limit, unlike the varchar columns of
            // the exclusion entity.
            productKey.AddAnnotation("Relational:ColumnType", "nvarchar");
            productKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ProductType is required and allows up to 50 characters. Unlike ProductKey, it can
            // still be changed after saving.
            var productType = runtimeEntityType.AddProperty(
                "ProductType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsOs).GetProperty("ProductType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsOs).GetField("<ProductType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50,
                unicode: null,
                precision: null,
                scale: null);
            productType.AddAnnotation("Relational:ColumnType", "nvarchar");
            productType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable long mapped to bigint. Null is allowed, so a row can exist with no value
            // here.
            var lastAuditPolicyUpdate = runtimeEntityType.AddProperty(
                "LastAuditPolicyUpdate",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsOs).GetProperty("LastAuditPolicyUpdate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsOs).GetField("<LastAuditPolicyUpdate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null);
            lastAuditPolicyUpdate.AddAnnotation("Relational:ColumnType", "bigint");
            lastAuditPolicyUpdate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Name is required and allows up to 200 characters, the widest string column of this
            // entity.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsOs).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsOs).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200,
                unicode: null,
                precision: null,
                scale: null);
            name.AddAnnotation("Relational:ColumnType", "nvarchar");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Id is neither the key nor generated. Its sentinel is 0, as for any int, but with
            // ValueGenerated.Never nothing fills it in, so a new entity saves whatever Id it
            // holds, 0 included.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.WindowsOs).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.WindowsOs).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                sentinel: 0);
            // Only the no-generation strategy is annotated. Without a column type, the provider's
            // default mapping for int applies.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from ProductKey alone, so two rows with the same ProductKey
            // conflict even when their Id values differ.
            var key = runtimeEntityType.AddKey(
                new[] { productKey });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds table-mapping annotations to the entity type that Create returned: schema dbo and
        /// table Windows_Os, with no function, SQL query or view mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Windows_Os");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // The same provider-specific health-check annotation as on the exclusion entity, also
            // set to false.
            runtimeEntityType.AddAnnotation("Aspire.Microsoft.EntityFrameworkCore.SqlServer:SkipHealthCheck", false);
        }
    }
}
