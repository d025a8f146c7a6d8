/*
 * Describes the SystemFile entity to Entity Framework Core as runtime metadata. Create registers
 * the entity type on a RuntimeModel, with three properties and a primary key on Id, and returns
 * it. CreateAnnotations is then given that returned type to map it to the dbo.SystemFiles table.
 * Create must run first, because CreateAnnotations only annotates an entity type that already
 * exists in the model.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using PrineMex.Domain;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class SystemFileEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here size the entity type up front and match what follows: three
            // AddProperty calls, no navigations and one key. Snapshot tracking means changes are
            // found by comparing current values against a copy taken when the entity is loaded.
            var runtimeEntityType = model.AddEntityType(
                // type name
                "PrineMex.Domain.SystemFile",
                typeof(SystemFile),
                baseEntityType,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 3,
                navigationCount: 0,
                complexPropertyCount: 0,
                namedIndexCount: 0,
                keyCount: 1
                );

            // Because of PreferField, Id is read and written through the private field _Id rather
            // than the property. The sentinel 0 marks an unset key, so a new entity with Id 0 gets
            // its value from the database on insert. afterSaveBehavior Throw makes any change to
            // Id after it is saved raise an exception.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                typeof(SystemFile).GetProperty("Id", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(SystemFile).GetField("_Id", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGeneratorFactory: null,
                providerValueComparer: null,
                sentinel: 0);
            // IdentityColumn makes SQL Server generate Id as an identity column.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // IsArchived goes through the auto-property's backing field and is never generated;
            // its sentinel false is simply the default of bool.
            var isArchived = runtimeEntityType.AddProperty(
                "IsArchived",
                typeof(bool),
                typeof(SystemFile).GetProperty("IsArchived", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(SystemFile).GetField("<IsArchived>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGeneratorFactory: null,
                providerValueComparer: null,
                sentinel: false);
            // None states that SQL Server generates no value for this column.
            isArchived.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PackageName is required and limited to 1000 characters, and it has no converter or
            // custom comparer.
            var packageName = runtimeEntityType.AddProperty(
                "PackageName",
                typeof(string),
                typeof(SystemFile).GetProperty("PackageName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                typeof(SystemFile).GetField("<PackageName>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1000,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                keyValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null);
            // Fixed length makes the column a fixed-size string type of length 1000, so SQL Server
            // pads shorter values with trailing spaces when they are stored.
            packageName.AddAnnotation("Relational:IsFixedLength", true);
            packageName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key can only be built after id exists, since it is made from that property
            // object. SetPrimaryKey then makes it the key used for identity and change tracking.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema leave the entity mapped only to
            // the table named below, in schema dbo.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SystemFiles");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps deletes as ordinary DELETE statements instead of a stored procedure
            // call.
            runtimeEntityType.AddAnnotation("Sproc:DeleteUsingStoredProcedure", false);
        }
    }
}
