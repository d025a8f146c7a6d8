/*
 * Registers the AutorunLoc class with an Entity Framework Core runtime model and maps it to the
 * autorun_loc table. Create adds the entity type, an int identity key Id and an optional
 * ReportPath string, then returns the type. CreateAnnotations then attaches the table mapping to
 * the object that Create returned, so Create must run first.
 */
using System.Reflection;
using PrineMex.Domain.Autorun;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class AutorunLocEntityType
    {
        public AutorunLocEntityType()
        {
        }

        /// <summary>
        /// Adds AutorunLoc to the model, under baseEntityType when a caller supplies one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name must stay the full CLR name of AutorunLoc. Snapshot tracking detects edits
            // by comparing against a copy of the values taken at load, so the class needs no
            // change notifications.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Autorun.AutorunLoc",
                typeof(AutorunLoc),
                baseEntityType,
                sharedClrType: false,
                ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                false,
                null,
                null,
                0,
                2,
                0,
                1,
                0,
                0,
                0,
                0,
                0,
                1,
                0);

            // PreferField makes EF use the compiler-generated backing field, so this lookup
            // depends on Id staying an auto-property. A value of 0 counts as unset, so the
            // database assigns it on insert. Throw makes SaveChanges fail if Id changes once
            // saved.
            var idProperty = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                typeof(AutorunLoc).GetProperty("Id", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(AutorunLoc).GetField("<Id>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            idProperty.AddAnnotation("Relational:ColumnType", "int");
            idProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // maxLength 400 must agree with the varchar(400) column type set below; an empty value
            // is stored as NULL only if the property itself holds null.
            var reportPathProperty = runtimeEntityType.AddProperty(
                "ReportPath",
                typeof(string),
                typeof(AutorunLoc).GetProperty("ReportPath", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(AutorunLoc).GetField("<ReportPath>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 400);
            reportPathProperty.AddAnnotation("Relational:ColumnType", "varchar(400)");
            reportPathProperty.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Change tracking identifies each tracked AutorunLoc instance by this one-column key.
            var key = runtimeEntityType.AddKey(
                new[] { idProperty });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// The null schema and view entries leave the table in the default schema and map it to no
        /// view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Comment", null);
            runtimeEntityType.AddAnnotation("Relational:Name", "AutorunLoc");
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "autorun_loc");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UseHistoryTable", false);
        }
    }
}
