/*
 * Describes the WebsiteAdGroup entity to Entity Framework Core as prebuilt runtime metadata, so
 * the mapping does not have to be discovered by reflection and conventions at startup. Create
 * registers the entity type with the model, adds each mapped property with its backing field and
 * column settings, and sets the primary key. CreateAnnotations takes the entity type that Create
 * returned and attaches the table mapping. Create must run first, because CreateAnnotations needs
 * its result.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using PrineMex.Domain.ActiveDirectory;

#pragma warning disable 219, 612, 618

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Static holder for the metadata of one entity; it keeps no state of its own, and every value
    /// it produces lives in the RuntimeModel passed to Create.
    /// </summary>
    [EntityFrameworkInternal]
    public class WebsiteAdGroupEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The entity type is registered under its full CLR name and type, and it becomes the
            // owner of every property and key added below.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ActiveDirectory.WebsiteAdGroup",
                typeof(WebsiteAdGroup),
                baseEntityType,
                propertyCount: 7,
                keyCount: 1);

            // Id is filled in by the database on insert. The sentinel of 0 marks an unsaved
            // entity, so an Id left at 0 lets the database assign the value. The Throw save
            // behavior makes EF raise an error if Id is changed after the entity has been saved.
            var ID = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(WebsiteAdGroup).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteAdGroup).GetField("_id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Because of this identity-column strategy, SQL Server generates the Id value and EF
            // reads it back after each insert.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // EF reads and writes Deleted through the private _deleted field, not through the
            // property accessor.
            var deleted = runtimeEntityType.AddProperty(
                "Deleted",
                typeof(bool),
                propertyInfo: typeof(WebsiteAdGroup).GetProperty("Deleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteAdGroup).GetField("_deleted", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            deleted.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GroupName has no named backing field, so EF binds to the compiler-generated
            // auto-property field. The value may be null and is limited to 70 characters.
            var groupName = runtimeEntityType.AddProperty(
                "GroupName",
                typeof(string),
                propertyInfo: typeof(WebsiteAdGroup).GetProperty("GroupName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.WebsiteAdGroup).GetField("<GroupName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 70);
            // The varchar(70) column type has to agree with maxLength above. If the length is
            // changed, change both places.
            groupName.AddAnnotation("Relational:ColumnType", "varchar(70)");
            groupName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateAdded is required. The sentinel is default(DateTime), which is the value an
            // unset field holds.
            var dateAdded = runtimeEntityType.AddProperty(
                "DateAdded",
                typeof(DateTime),
                propertyInfo: typeof(WebsiteAdGroup).GetProperty("DateAdded", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteAdGroup).GetField("_dateAdded", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The column is stored as SQL Server datetime, not datetime2, so it has datetime's
            // range and precision.
            dateAdded.AddAnnotation("Relational:ColumnType", "datetime");
            dateAdded.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastUpdate is nullable, so a row that has never been updated keeps NULL in this
            // column.
            var lastUpdate = runtimeEntityType.AddProperty(
                "LastUpdate",
                typeof(DateTime?),
                propertyInfo: typeof(WebsiteAdGroup).GetProperty("LastUpdate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteAdGroup).GetField("_lastUpdate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lastUpdate.AddAnnotation("Relational:ColumnType", "datetime");
            lastUpdate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var reviewed = runtimeEntityType.AddProperty(
                "Reviewed",
                typeof(bool),
                propertyInfo: typeof(WebsiteAdGroup).GetProperty("Reviewed", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteAdGroup).GetField("_reviewed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            reviewed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(bool),
                propertyInfo: typeof(WebsiteAdGroup).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteAdGroup).GetField("_status", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var workStationCheck = runtimeEntityType.AddProperty(
                "WorkStationCheck",
                typeof(bool),
                propertyInfo: typeof(WebsiteAdGroup).GetProperty("WorkStationCheck", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(WebsiteAdGroup).GetField("_workStationCheck", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            workStationCheck.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key consists of Id alone, so EF tracks entity identity and matches rows
            // by that column.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the relational target for the entity. The null function, SQL query and view entries
        /// mean it maps only to the table named below.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the TableName annotation, this sends queries and saves to
            // dbo.WebsiteAdGroups.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WebsiteAdGroups");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, EF's SQL Server provider uses a different
            // statement shape to read back generated values such as the identity Id.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
