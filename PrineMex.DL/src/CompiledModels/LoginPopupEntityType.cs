/*
 * Describes the LoginPopup domain class to Entity Framework Core as a RuntimeEntityType. Create
 * registers the type with the given RuntimeModel, adds its seven scalar properties bound to their
 * auto-property backing fields, and makes Id the primary key. CreateAnnotations then attaches the
 * relational mapping to the dbo.LoginPopup table. The two methods share no state, so a caller runs
 * Create first and passes the entity type it returns to CreateAnnotations.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks this type as Entity Framework infrastructure rather than application
    /// API.
    /// </summary>
    [EntityFrameworkInternal]
    public class LoginPopupEntityType
    {
        public LoginPopupEntityType() {}
        /// <summary>
        /// The counts given to AddEntityType describe what follows: seven AddProperty calls, one
        /// AddKey, and no navigations or complex properties. Keep them in step when a property is
        /// added or removed.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.LoginPopup",
                typeof(PrineMex.Domain.LoginPopup),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 0,
                keyCount: 1,
                complexPropertyCount: 0);

            // Each property is bound both to its public getter and to the compiler-named backing
            // field, so EF can read and write values through the field. For Id, OnAdd with
            // sentinel 0 means a new LoginPopup whose Id is still 0 is inserted without an Id and
            // receives one from the database. Throw makes any change to Id after saving raise an
            // exception.
            var idProperty = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.LoginPopup).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LoginPopup).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that the column itself produces the key
            // values.
            idProperty.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.IdentityColumn);

            // The maxLength of 250 and the nvarchar(250) column type state the same limit, so they
            // change together.
            var nameProperty = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.LoginPopup).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LoginPopup).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 250);
            nameProperty.AddAnnotation(
                "Relational:ColumnType",
                "nvarchar(250)");
            // None means SQL Server generates no value here; the application supplies Name.
            nameProperty.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // The sentinel equals default(DateTime). SQL Server's datetime type cannot hold values
            // before 1753, so a StartTime left at that default cannot be stored.
            var startTimeProperty = runtimeEntityType.AddProperty(
                "StartTime",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.LoginPopup).GetProperty("StartTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LoginPopup).GetField("<StartTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            startTimeProperty.AddAnnotation(
                "Relational:ColumnType",
                "datetime");
            startTimeProperty.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // PermissionId gets no column type annotation, so the provider's default mapping for a
            // non-nullable int applies.
            var systemPermissionIdProperty = runtimeEntityType.AddProperty(
                "PermissionId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.LoginPopup).GetProperty("PermissionId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LoginPopup).GetField("<PermissionId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            systemPermissionIdProperty.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // The length limit of 150 is declared twice, as maxLength and as nvarchar(150), and
            // both must agree.
            var urlPropertyProperty = runtimeEntityType.AddProperty(
                "UrlProperty",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.LoginPopup).GetProperty("UrlProperty", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LoginPopup).GetField("<UrlProperty>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 150);
            urlPropertyProperty.AddAnnotation(
                "Relational:ColumnType",
                "nvarchar(150)");
            urlPropertyProperty.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // Type sets no length or column type, so SQL Server's default string mapping,
            // nvarchar(max), applies.
            var loginPopupTypeIdProperty = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.LoginPopup).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LoginPopup).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            loginPopupTypeIdProperty.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // EndTime is configured like StartTime, with the same sentinel and datetime column.
            var endTimeProperty = runtimeEntityType.AddProperty(
                "EndTime",
                typeof(DateTime),
                propertyInfo: typeof(PrineMex.Domain.LoginPopup).GetProperty("EndTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.LoginPopup).GetField("<EndTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            endTimeProperty.AddAnnotation(
                "Relational:ColumnType",
                "datetime");
            endTimeProperty.AddAnnotation(
                "SqlServer:ValueGenerationStrategy",
                SqlServerValueGenerationStrategy.None);

            // The key is built from Id alone. SetPrimaryKey then makes it the key used for
            // identity resolution and change tracking.
            var key = runtimeEntityType.AddKey(
                new[] { idProperty });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Only table mapping is set here. A null FunctionName, SqlQuery or ViewName means the
        /// entity is not read from a function, a raw query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LoginPopup");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the LoginPopup table under migrations, so schema changes to it are
            // scripted.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
