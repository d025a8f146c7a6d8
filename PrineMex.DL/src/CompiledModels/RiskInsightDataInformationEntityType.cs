/*
 * Builds the Entity Framework Core runtime metadata for the RiskInsightDataInformation entity, so
 * the model is ready without being built by convention at startup. Create registers the entity
 * with seven scalar properties and an ID primary key. It has no navigations, foreign keys or
 * indexes. CreateAnnotations then takes the entity type that Create returned and adds its SQL
 * Server table mapping, so Create must run first. Each property is bound to both its public
 * property and a private field, and EF reads and writes through the field.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class RiskInsightDataInformationEntityType
    {
        /// <summary>
        /// With the default null base type, the entity is registered as the root of its own
        /// hierarchy. The returned object is the one later passed to CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts must match what follows: seven AddProperty calls and one AddKey. They
            // are zero for navigations, foreign keys and indexes, so if you add a property, key or
            // relationship below, update the matching count too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.RiskInsightDataInformation",
                typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 0,
                skipNavigationCount: 0,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property's backing field directly.
            // OnAdd with sentinel 0 means an ID still equal to 0 at insert is left for the
            // database to generate. Throw makes EF reject any change to ID once the row is saved.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column, which supplies each new
            // value.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // EF goes through the private field _informationId instead of the property. The value
            // is not generated, so the application must set it before saving.
            var InformationId = runtimeEntityType.AddProperty(
                "InformationId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetProperty("InformationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetField("_informationId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // None means SQL Server creates no identity or sequence for this column, even though
            // it is an int.
            InformationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var DataInformationId = runtimeEntityType.AddProperty(
                "DataInformationId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetProperty("DataInformationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetField("_dataInformationId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            DataInformationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OnAdd with the default DateTime as sentinel works like this. If CreatedOn still
            // holds the default value at insert, EF leaves it out of the INSERT and the column
            // default applies. Any other value is written as given.
            var CreatedOn = runtimeEntityType.AddProperty(
                "CreatedOn",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetProperty("CreatedOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetField("_createdOn", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // getdate() is SQL Server's current date and time function, so rows inserted without a
            // CreatedOn take the server's clock.
            CreatedOn.AddAnnotation("Relational:DefaultValueSql", "(getdate())");
            CreatedOn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VendorId and VendorRiskInformationDataCategoryId use auto-property backing fields,
            // while the group id below uses a named private field. None of the three has generated
            // values or a database default, so 0 is stored as given.
            var VendorId = runtimeEntityType.AddProperty(
                "VendorId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetProperty("VendorId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetField("<VendorId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            VendorId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var VendorRiskInformationDataCategoryId = runtimeEntityType.AddProperty(
                "VendorRiskInformationDataCategoryId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetProperty("VendorRiskInformationDataCategoryId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetField("<VendorRiskInformationDataCategoryId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            VendorRiskInformationDataCategoryId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var VendorRiskInformationDataGroupId = runtimeEntityType.AddProperty(
                "VendorRiskInformationDataGroupId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetProperty("VendorRiskInformationDataGroupId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Recognition.RiskInsightDataInformation).GetField("_vendorRiskInformationDataGroupId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            VendorRiskInformationDataGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is the single column ID. A key must be added to the entity before
            // SetPrimaryKey can mark it as primary.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Relational and SQL Server settings are kept apart from the structure built in Create.
        /// This method expects the entity type already returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is Ralvorix_Server.RiskInsightDataInformation. Function, query and view
            // mappings are null, so the entity maps only to that table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "Ralvorix_Server");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "RiskInsightDataInformation");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF reads back the generated ID and CreatedOn values after an insert
            // without using an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
