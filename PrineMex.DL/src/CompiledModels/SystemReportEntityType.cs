/*
 * Registers the SystemReport entity in an Entity Framework Core runtime model, using prebuilt
 * metadata in place of building the model from conventions at startup. Create adds the entity type
 * and its six scalar properties, sets each one's column type and value-generation settings, and
 * makes ReportNameId the single primary key. CreateAnnotations then attaches table-level
 * annotations to the RuntimeEntityType that Create returned, so an entity type must exist before
 * it can run. Only string and nullable DateTime columns are mapped, and no navigations or foreign
 * keys are declared.
 */
using System;
using System.Reflection;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class SystemReportEntityType
    {
        /// <summary>
        /// The propertyCount and keyCount passed to AddEntityType must match the six AddProperty
        /// calls and the single AddKey below. Any property added or removed here needs these counts
        /// changed with it. Each lookup uses DeclaredOnly, so GetProperty and GetField return null
        /// if a member is moved to a base class.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemReport",
                typeof(SystemReport),
                baseEntityType,
                propertyCount: 6,
                keyCount: 1);

            // ReportNameId is not marked nullable, so it is required. Because afterSaveBehavior is
            // Throw, EF throws if the key is changed on an entity that has already been saved.
            var ReportNameId = runtimeEntityType.AddProperty(
                "ReportNameId",
                typeof(string),
                propertyInfo: typeof(SystemReport).GetProperty("ReportNameId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemReport).GetField("<ReportNameId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 200);
            // The column type is given only as varchar. The maxLength of 200 set above is separate
            // model metadata for EF, for example when sizing parameters.
            ReportNameId.AddAnnotation("Relational:ColumnType", "varchar");
            ReportNameId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ValueGenerated.Never together with beforeSaveBehavior Save means EF writes whatever
            // value the entity holds on insert, and a null value is allowed. The length limit is
            // 150 characters.
            var ReportNameCrypt = runtimeEntityType.AddProperty(
                "ReportNameCrypt",
                typeof(string),
                propertyInfo: typeof(SystemReport).GetProperty("ReportNameCrypt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemReport).GetField("<ReportNameCrypt>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 150);
            ReportNameCrypt.AddAnnotation("Relational:ColumnType", "varchar");
            ReportNameCrypt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The type is a nullable DateTime and it maps to a datetime column. EF never sets this
            // value itself, so the application must assign it.
            var LastUpdated = runtimeEntityType.AddProperty(
                "LastUpdated",
                typeof(DateTime?),
                propertyInfo: typeof(SystemReport).GetProperty("LastUpdated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemReport).GetField("<LastUpdated>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            LastUpdated.AddAnnotation("Relational:ColumnType", "datetime");
            LastUpdated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var InfoCrypt = runtimeEntityType.AddProperty(
                "InfoCrypt",
                typeof(string),
                propertyInfo: typeof(SystemReport).GetProperty("InfoCrypt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemReport).GetField("<InfoCrypt>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 150);
            InfoCrypt.AddAnnotation("Relational:ColumnType", "varchar");
            InfoCrypt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var LastInfoUpdate = runtimeEntityType.AddProperty(
                "LastInfoUpdate",
                typeof(DateTime?),
                propertyInfo: typeof(SystemReport).GetProperty("LastInfoUpdate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemReport).GetField("<LastInfoUpdate>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            LastInfoUpdate.AddAnnotation("Relational:ColumnType", "datetime");
            LastInfoUpdate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Rel allows the longest text of these columns at 450 characters, and it can be null.
            var Rel = runtimeEntityType.AddProperty(
                "Rel",
                typeof(string),
                propertyInfo: typeof(SystemReport).GetProperty("Rel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(SystemReport).GetField("<Rel>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 450);
            Rel.AddAnnotation("Relational:ColumnType", "varchar");
            Rel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is made from ReportNameId alone, so two reports with the same ReportNameId
            // count as the same entity.
            var key = runtimeEntityType.AddKey(
                new[] { ReportNameId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds annotations as name and value pairs on the entity type. DefaultTableSchema is dbo
        /// and DefiningEntityType is SystemReport, while the other entries are null or false.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("DefaultTableName", null);
            runtimeEntityType.AddAnnotation("DefaultTableSchema", "dbo");
            runtimeEntityType.AddAnnotation("DefiningNavigationName", null);
            runtimeEntityType.AddAnnotation("DefiningEntityType", "SystemReport");
            runtimeEntityType.AddAnnotation("DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("DiscriminatorValue", null);
            // The value false is stored as an annotation here, and this method does not add a
            // concurrency property.
            runtimeEntityType.AddAnnotation("EnableOptimisticLockColumn", false);
        }
    }
}
