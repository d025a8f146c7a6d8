/*
 * Describes the InvalidWarrantySerial entity to Entity Framework Core as runtime metadata, without
 * model building at startup. Create registers the entity type on the supplied RuntimeModel, adds
 * its four properties with their SQL Server column settings, and makes ID the primary key.
 * CreateAnnotations then maps that type to a table. It needs the RuntimeEntityType that Create
 * returns, so Create must run first.
 */
using PrineMex.Domain.Warranty;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class InvalidWarrantySerialEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The property and key counts match the four AddProperty calls and the single AddKey
            // below, so they must be updated whenever members are added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Warranty.InvalidWarrantySerial",
                typeof(InvalidWarrantySerial),
                baseEntityType,
                propertyCount: 4,
                keyCount: 1);

            // ID is assigned by the database on insert. A sentinel of 0 means an entity whose ID
            // is still 0 counts as unsaved, and EF leaves the value to the database. Throw makes
            // EF reject any change to ID once the row is saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(InvalidWarrantySerial).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(InvalidWarrantySerial).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The identity-column strategy is what makes SQL Server produce the OnAdd value.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Date is produced by the database on both insert and update. Ignore on both save
            // behaviors means a value set in code is never written, and EF reads the stored value
            // back instead. The sentinel equals default(DateTime).
            var date = runtimeEntityType.AddProperty(
                "Date",
                typeof(DateTime),
                propertyInfo: typeof(InvalidWarrantySerial).GetProperty("Date", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(InvalidWarrantySerial).GetField("<Date>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            date.AddAnnotation("Relational:ColumnType", "datetime2");
            date.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ErrorMessage is the only optional column, and it is capped at 100 characters.
            var errorMessage = runtimeEntityType.AddProperty(
                "ErrorMessage",
                typeof(string),
                propertyInfo: typeof(InvalidWarrantySerial).GetProperty("ErrorMessage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(InvalidWarrantySerial).GetField("<ErrorMessage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            // The explicit nvarchar(100) column type agrees with maxLength: 100 above, so both
            // must change together.
            errorMessage.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            errorMessage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Serialnumber is required and also limited to 100 characters.
            var serialnumber = runtimeEntityType.AddProperty(
                "Serialnumber",
                typeof(string),
                propertyInfo: typeof(InvalidWarrantySerial).GetProperty("Serialnumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(InvalidWarrantySerial).GetField("<Serialnumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 100);
            serialnumber.AddAnnotation("Relational:ColumnType", "nvarchar(100)");
            serialnumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has one column, so an entity's identity rests on ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view entries tie the entity to a plain table,
            // dbo.InvalidWarrantySerial, set below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "InvalidWarrantySerial");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps this table under migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
