/*
 * Registers the FeatureUni entity in a runtime EF Core model. Create adds four properties and an
 * identity primary key, and CreateAnnotations maps the entity to the dbo.FeatureUni table. This
 * key is the principal end that Feature's foreign-key methods look up by name, so Create must run
 * before those methods do. The single navigation slot reserved here is filled by the Features
 * collection that Feature's second foreign-key method adds, not by this file.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class FeatureUniEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // No foreign keys or indexes are declared on this side, so only the property,
            // navigation and key counts are passed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Features.FeatureUni",
                typeof(global::PrineMex.Domain.Features.FeatureUni),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 1,
                keyCount: 1);

            // The key property is named Id in code but stored in column FeatureUniID. Sentinel 0
            // marks a new row, and the identity column fills its Id on insert. Throw rejects any
            // change to the key after it is saved.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("Relational:ColumnName", "FeatureUniID");
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Created is stored in column TScreated, the same column name Feature uses for
            // TsDetected, but in a separate table. It is never generated, so the application
            // supplies the value. Its sentinel is default(DateTime).
            var created = runtimeEntityType.AddProperty(
                "Created",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetProperty("Created", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetField("<Created>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            created.AddAnnotation("Relational:ColumnName", "TScreated");
            created.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text: the property is nullable and maxLength sizes the column for at most
            // 150 characters. It is stored in column Descr.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 150);
            description.AddAnnotation("Relational:ColumnName", "Descr");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional display text of up to 300 characters, stored in column ItemDisplay.
            var displayItem = runtimeEntityType.AddProperty(
                "DisplayItem",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetProperty("DisplayItem", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Features.FeatureUni).GetField("<DisplayItem>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 300);
            displayItem.AddAnnotation("Relational:ColumnName", "ItemDisplay");
            displayItem.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Primary key on ID. Feature foreign keys resolve it through FindProperty("Id"), so
            // renaming the property breaks those lookups.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // SetPrimaryKey makes the key added above primary. Without this step the entity would
            // have a key but no primary key for identity tracking.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to the plain table dbo.FeatureUni, not to a view, function or SQL query,
        /// and SystemVersioning set to false means it is not system-versioned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FeatureUni");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:SystemVersioning", false);
        }
    }
}
