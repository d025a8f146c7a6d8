/*
 * Describes the IntuneContainer entity to Entity Framework Core as a prebuilt runtime model entry,
 * mapping its four properties to the dbo.IntuneContainer SQL Server table. Create registers the
 * entity type, its properties and its primary key on the RuntimeModel and returns the type.
 * CreateAnnotations then adds the table-level relational annotations to that returned type, so
 * Create must run first.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    
    [EntityFrameworkInternal]
    public class IntuneContainerEntityType
    {
        /// <summary>
        /// Registers the entity under its full CLR type name and optional base type. The property
        /// and backing-field lookups use DeclaredOnly, so members inherited from a base class are
        /// not found here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking means EF detects changes by comparing current values with a copy
            // taken when the entity was loaded, so the class needs no change notifications.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Intune.IntuneContainer",
                typeof(PrineMex.Domain.Intune.IntuneContainer),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                4,
                0,
                1,
                0,
                0,
                0,
                0,
                0,
                1,
                0);

            // With OnAdd and sentinel 0, an entity whose IntuneContainerId is 0 is treated as new
            // and gets its key from the database on insert. Throw makes EF raise an error if the
            // key is changed after it has been saved.
            var intuneContainerIntuneContainerId = runtimeEntityType.AddProperty(
                "IntuneContainerId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneContainer).GetProperty("IntuneContainerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneContainer).GetField("<IntuneContainerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps the key to a SQL Server IDENTITY column, which is what supplies the value on
            // insert.
            intuneContainerIntuneContainerId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name is optional, and its 50-character limit matches the nvarchar(50) column type
            // set below.
            var intuneContainerNameLookup = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneContainer).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneContainer).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            intuneContainerNameLookup.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            // None means SQL Server generates no value for this string column.
            intuneContainerNameLookup.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OriginalName is optional and allows up to 255 characters, matching the nvarchar(255)
            // column type.
            var intuneContainerName = runtimeEntityType.AddProperty(
                "OriginalName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneContainer).GetProperty("OriginalName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneContainer).GetField("<OriginalName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            intuneContainerName.AddAnnotation("Relational:ColumnType", "nvarchar(255)");
            intuneContainerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IntuneId is a non-nullable Guid and, unlike the key, has no ValueGenerated setting.
            var intuneContainerIntuneId = runtimeEntityType.AddProperty(
                "IntuneId",
                typeof(Guid),
                propertyInfo: typeof(PrineMex.Domain.Intune.IntuneContainer).GetProperty("IntuneId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Intune.IntuneContainer).GetField("<IntuneId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Gives the column a database default of newid(), so a row inserted without this
            // column receives a new GUID from SQL Server.
            intuneContainerIntuneId.AddAnnotation("Relational:DefaultValueSql", "newid()");
            intuneContainerIntuneId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is IntuneContainerId alone; IntuneId is not part of any key.
            var key = runtimeEntityType.AddKey(
                new[] { intuneContainerIntuneContainerId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// The null function, query and view annotations leave the entity mapped only to the
        /// dbo.IntuneContainer table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "IntuneContainer");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to it are generated and
            // applied.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
