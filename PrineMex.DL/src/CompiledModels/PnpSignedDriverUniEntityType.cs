/*
 * Gives Entity Framework Core a prebuilt runtime description of how PnpSignedDriverUni rows are
 * stored in SQL Server. Create registers the entity type on the given RuntimeModel and binds each
 * of its seven properties to a member found by reflection and to a column. It then makes Id the
 * primary key. CreateAnnotations takes the type Create returned and adds the table mapping, so it
 * can only run after Create.
 */
namespace PrineMex.DL.CompiledModels {
    using PrineMex.Domain.DriverScanning;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System;
    using System.Reflection;
    
    [EntityFrameworkInternalAttribute()]
    public class PnpSignedDriverUniEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity type's storage up front, and propertyCount 7 matches the
            // seven AddProperty calls below.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.DriverScanning.PnpSignedDriverUni",
                typeof(PnpSignedDriverUni),
                baseEntityType,
                sharedClrType: false,
                propertyCount: 7,
                navigationCount: 1,
                keyCount: 1);

            // The database fills Id on insert. The sentinel 0 means not yet assigned, so EF leaves
            // the value out of the INSERT and reads the identity back. PropertySaveBehavior.Throw
            // makes SaveChanges fail if Id is changed on a tracked row after it was saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PnpSignedDriverUni).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.DriverScanning.PnpSignedDriverUni).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The property Id is stored in column DriverId, so raw SQL against this table must use
            // that name.
            id.AddAnnotation("Relational:ColumnName", "DriverId");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // DateCollected is a required DateTime, and EF treats its sentinel, default(DateTime),
            // as the unset value.
            var dateCollected = runtimeEntityType.AddProperty(
                "DateCollected",
                typeof(DateTime),
                propertyInfo: typeof(PnpSignedDriverUni).GetProperty("DateCollected", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PnpSignedDriverUni).GetField("_dateCollected", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            dateCollected.AddAnnotation("Relational:ColumnName", "DateCollected");
            // None marks the column as not generated by SQL Server, unlike Id's identity column.
            dateCollected.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The string properties from here on are nullable and bounded: Driver up to 400
            // characters, DriverVer 60, Provider 300, Type and Type_ 200 each.
            var driver = runtimeEntityType.AddProperty(
                "Driver",
                typeof(string),
                propertyInfo: typeof(PnpSignedDriverUni).GetProperty("Driver", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PnpSignedDriverUni).GetField("_driver", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 400);
            driver.AddAnnotation("Relational:ColumnName", "Driver");
            driver.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var driverVer = runtimeEntityType.AddProperty(
                "DriverVer",
                typeof(string),
                propertyInfo: typeof(PnpSignedDriverUni).GetProperty("DriverVer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PnpSignedDriverUni).GetField("_driverVer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 60);
            driverVer.AddAnnotation("Relational:ColumnName", "DriverVer");
            driverVer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var provider = runtimeEntityType.AddProperty(
                "Provider",
                typeof(string),
                propertyInfo: typeof(PnpSignedDriverUni).GetProperty("Provider", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PnpSignedDriverUni).GetField("_provider", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 300);
            provider.AddAnnotation("Relational:ColumnName", "Provider");
            provider.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(PnpSignedDriverUni).GetProperty("Type", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PnpSignedDriverUni).GetField("_type", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 200);
            type.AddAnnotation("Relational:ColumnName", "Type");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GetProperty and GetField use DeclaredOnly, so Type_ and _type_ must be declared on
            // PnpSignedDriverUni itself, and renaming either there breaks this lookup.
            var type_ = runtimeEntityType.AddProperty(
                "Type_",
                typeof(string),
                propertyInfo: typeof(PnpSignedDriverUni).GetProperty("Type_", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PnpSignedDriverUni).GetField("_type_", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 200);
            // The member Type_ is read from and written to column Type2, not a column named Type_.
            type_.AddAnnotation("Relational:ColumnName", "Type2");
            type_.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key can reference id only because id was already added, and SetPrimaryKey makes
            // it the value EF uses to track and update rows.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Rows live in dbo.pnpSignedDriversUNI, and the null function, SQL query and view entries
        /// leave that table as the entity's only mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "pnpSignedDriversUNI");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not put an OUTPUT clause in the statements
            // it generates when saving, including when it reads back the identity Id.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
