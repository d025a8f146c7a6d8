/*
 * Describes how the AwsRegion domain class maps to a relational table for Entity Framework Core's
 * runtime model. Create registers the entity type on the supplied RuntimeModel, binds five
 * properties to the class's auto-property backing fields, and makes Id the primary key.
 * CreateAnnotations takes the entity type that Create returns, so it has to run afterwards; it
 * attaches the table name, the schema and the remaining table-level settings.
 */
namespace PrineMex.DL.CompiledModels
{
    #pragma warning disable 219, 162
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AwsRegionEntityType
    {
        /// <summary>
        /// The model passed in receives the new entity type. baseEntityType defaults to null, which
        /// registers AwsRegion without a base type in the model.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The declared counts are kept in step with the members added below: five AddProperty
            // calls, one AddKey, and no foreign keys or indexes. Adding or removing a member means
            // updating these numbers too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.AwsRegion",
                typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion),
                baseEntityType,
                propertyCount: 5,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // The DeclaredOnly flag means the property must be declared on AwsRegion itself, not
            // inherited. The field lookup relies on the compiler's backing-field name for an
            // auto-property, so it only finds a field while Id stays an auto-property.
            var awsRegionId = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            awsRegionId.AddAnnotation("KEY_ANNOTATION", "KEY_ANNOTATION_VALUE");
            // Id is the only property given the IdentityColumn strategy; the other four columns
            // below use None.
            awsRegionId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // RegionName uses the same lookup pattern as Id, with ValueGenerated.Never, so the
            // application must supply the value. The column length is capped at 50.
            var regionName = runtimeEntityType.AddProperty(
                "RegionName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetProperty("RegionName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetField("<RegionName>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 50);
            regionName.AddAnnotation("Relational:IsFixedLength", "COLUMN_SETTING");
            regionName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var serviceEndpoint = runtimeEntityType.AddProperty(
                "ServiceEndpoint",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetProperty("ServiceEndpoint", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetField("<ServiceEndpoint>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 50);
            serviceEndpoint.AddAnnotation("Relational:IsFixedLength", "COLUMN_SETTING");
            serviceEndpoint.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var timestamp = runtimeEntityType.AddProperty(
                "Timestamp",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetProperty("Timestamp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetField("<Timestamp>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            timestamp.AddAnnotation("Relational:IsFixedLength", "TIMESTAMP_COLUMN_SETTING");
            timestamp.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var vendorName = runtimeEntityType.AddProperty(
                "VendorName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetProperty("VendorName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AWS.EC2.AwsRegion).GetField("<VendorName>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 100);
            vendorName.AddAnnotation("Relational:IsFixedLength", "COLUMN_SETTING");
            vendorName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key has to exist on the entity type before SetPrimaryKey can select it. It holds
            // only awsRegionId.
            var key = runtimeEntityType.AddKey(
                new[] { awsRegionId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Setting the function, SQL query, view name and view schema to null leaves the table
            // settings below as the only mapping for this entity.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "SCHEMA");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AwsRegion");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // UseHiLo set to false keeps Id on the identity strategy chosen above, rather than a
            // hi-lo sequence.
            runtimeEntityType.AddAnnotation("UseHiLo", false);
        }
    }
}
