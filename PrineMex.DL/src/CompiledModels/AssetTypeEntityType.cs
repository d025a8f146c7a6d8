/*
 * Builds Entity Framework Core runtime metadata that maps the AssetType domain class to a SQL
 * Server table. Create registers the entity type, its seven properties and the primary key.
 * CreateAnnotations then attaches table-level mapping to the entity type that Create returned, so
 * it must run after Create. The counts passed to AddEntityType (seven properties, one key) agree
 * with the AddProperty and AddKey calls that follow.
 */
#pragma warning disable 219, 612, 618
#nullable disable

using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AssetTypeEntityType
    {
        /// <summary>
        /// Adds the entity to the model. A null baseEntityType leaves AssetType without a base
        /// entity type. The returned entity type is what CreateAnnotations expects as its argument.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetType",
                typeof(global::PrineMex.Domain.AssetType),
                baseEntityType,
                propertyCount: 7,
                keyCount: 1);

            // Each property is bound both to the public instance property and to its auto-property
            // backing field, so Entity Framework Core has field access to the value.
            // afterSaveBehavior Throw makes any change to InternalId after the row is saved raise
            // an exception rather than silently re-keying the entity.
            var InternalId = runtimeEntityType.AddProperty(
                "InternalId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.AssetType).GetProperty("InternalId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetType).GetField("<InternalId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            InternalId.AddAnnotation("Relational:ColumnName", "InternalID");
            // ValueGenerationStrategy None means SQL Server generates no identity value for this
            // column, so the application supplies InternalId itself.
            InternalId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Name is optional and limited to 250 characters. The limit feeds schema generation
            // and parameter sizing; it is not checked when a value is assigned.
            var Name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetType).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetType).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 250);
            // The column name AssetTypes_NameID differs from the property name, so raw SQL against
            // this table must use the column name, not Name.
            Name.AddAnnotation("Relational:ColumnName", "AssetTypes_NameID");
            Name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Bool_1 = runtimeEntityType.AddProperty(
                "Bool_1",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetType).GetProperty("Bool_1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetType).GetField("<Bool_1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 250);
            Bool_1.AddAnnotation("Relational:ColumnName", "Bool_1");
            Bool_1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Bool_2 = runtimeEntityType.AddProperty(
                "Bool_2",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetType).GetProperty("Bool_2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetType).GetField("<Bool_2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 250);
            Bool_2.AddAnnotation("Relational:ColumnName", "Bool_2");
            Bool_2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Bool_1 and Bool_2, Bool_3 is required and capped at 100 characters, so saving
            // a null value fails at the database.
            var Bool_3 = runtimeEntityType.AddProperty(
                "Bool_3",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetType).GetProperty("Bool_3", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetType).GetField("<Bool_3>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 100);
            Bool_3.AddAnnotation("Relational:ColumnName", "Bool_3");
            Bool_3.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Action = runtimeEntityType.AddProperty(
                "Action",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.AssetType).GetProperty("Action", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetType).GetField("<Action>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            Action.AddAnnotation("Relational:ColumnName", "Action");
            Action.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UpdateTime is a required DateTime. Its sentinel, new DateTime(1, 1, 1), equals
            // default(DateTime), so an unassigned UpdateTime reads as "not set" to Entity
            // Framework Core.
            var UpdateTime = runtimeEntityType.AddProperty(
                "UpdateTime",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.AssetType).GetProperty("UpdateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.AssetType).GetField("<UpdateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new DateTime(1, 1, 1));
            // The column is spelled Updatetime, with a lower-case t, unlike the property name.
            UpdateTime.AddAnnotation("Relational:ColumnName", "Updatetime");
            UpdateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key contains only InternalId and is made primary, so every AssetType row is
            // identified by that one int. Entity Framework Core tracks no two instances with the
            // same InternalId in one context.
            var key = runtimeEntityType.AddKey(
                new[] { InternalId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to table AssetTypes in schema dbo. Passing null for the function, SQL
        /// query, view and view schema annotations means the entity is read from the table itself,
        /// not from a function, raw query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AssetTypes");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Unreadable:Annotation", false);
        }
    }
}
