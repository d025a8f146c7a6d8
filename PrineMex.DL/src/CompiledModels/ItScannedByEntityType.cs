/*
 * Describes the ItScannedBy entity to Entity Framework Core's runtime model: its five scalar
 * properties, their SQL Server column mappings and its primary key. Create runs first, registering
 * the entity type and its properties on the given RuntimeModel, and CreateAnnotations then
 * attaches table-level metadata to the entity type it returned. Each property is bound by
 * reflection to both its public property and its auto-property backing field, so renaming either
 * on the domain class makes that lookup return null.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain.IT;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ItScannedByEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The propertyCount and keyCount values match what is added below: five properties
            // (Id, DateRemoved, DateScannedinUTC, ItId, MachineName) and one key. Adding a
            // property means updating the count too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IT.ItScannedBy",
                typeof(ItScannedBy),
                baseEntityType,
                propertyCount: 5,
                keyCount: 1);

            // With ValueGenerated.OnAdd and a sentinel of 0, an entity whose Id is still 0 is
            // treated as new and receives a database-assigned value. PropertySaveBehavior.Throw
            // makes changing Id after it has been saved an error. PreferField has EF read and
            // write the backing field rather than the property accessors.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ItScannedBy).GetProperty("Id", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ItScannedBy).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("Relational:ColumnType", "int");
            // The IdentityColumn strategy maps Id to a SQL Server IDENTITY column, which is where
            // the OnAdd value comes from.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // DateRemoved is an int column with no value generation. Like Id, it is accessed
            // through its backing field, and its sentinel is 0.
            var dateRemoved = runtimeEntityType.AddProperty(
                "DateRemoved",
                typeof(int),
                propertyInfo: typeof(ItScannedBy).GetProperty("DateRemoved", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ItScannedBy).GetField("<DateRemoved>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            dateRemoved.AddAnnotation("Relational:ColumnName", "DateRemoved");
            dateRemoved.AddAnnotation("Relational:ColumnType", "int");
            dateRemoved.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No access mode is given here, so EF Core's default applies. The sentinel equals
            // default(DateTime). With no column type annotation, the provider's default DateTime
            // mapping is used.
            var dateScannedinUTC = runtimeEntityType.AddProperty(
                "DateScannedinUTC",
                typeof(DateTime),
                propertyInfo: typeof(ItScannedBy).GetProperty("DateScannedinUTC", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ItScannedBy).GetField("<DateScannedinUTC>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            dateScannedinUTC.AddAnnotation("Relational:ColumnName", "DateScannedinUTC");
            dateScannedinUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ItId is a non-nullable Guid column with no value generation. Only a plain column is
            // set up here, with no relationship to another entity.
            var itId = runtimeEntityType.AddProperty(
                "ItId",
                typeof(Guid),
                propertyInfo: typeof(ItScannedBy).GetProperty("ItId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ItScannedBy).GetField("<ItId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: new Guid("7f7f7f7f-7f7f-7f7f-7f7f-7f7f7f7f7f7f"));
            itId.AddAnnotation("Relational:ColumnName", "ItId");
            itId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MachineName is the only nullable property. maxLength 100 bounds its column size, so
            // a longer string cannot be stored in full.
            var machineName = runtimeEntityType.AddProperty(
                "MachineName",
                typeof(string),
                propertyInfo: typeof(ItScannedBy).GetProperty("MachineName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(ItScannedBy).GetField("<MachineName>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 100);
            machineName.AddAnnotation("Relational:ColumnName", "MachineName");
            machineName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key consists of Id alone. SetPrimaryKey makes it the key EF uses to track
            // instances and to build update and delete statements.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// This must receive the entity type returned by Create. It places the entity in the
        /// dbo.ItScannedBy table, and the null view name and view schema leave it mapped to no
        /// view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("DocumentTypeRefreshConvention:Ignore", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ItScannedBy");
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Both of these entries are stored only as model metadata. A null value records the
            // annotation with no value, and IsAuditable is false for this entity.
            runtimeEntityType.AddAnnotation("Ralvorix:AuditableManyToMany", null);
            runtimeEntityType.AddAnnotation("Ralvorix:IsAuditable", false);
        }
    }
}
