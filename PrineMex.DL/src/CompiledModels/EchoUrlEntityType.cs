/*
 * Builds the runtime Entity Framework Core metadata for the EchoUrl entity. Create registers the
 * entity type on a RuntimeModel with a Guid Id key and a Url string property. CreateAnnotations
 * then takes the entity type that Create returns and attaches table-level relational annotations,
 * which map it to the EchoUrl table.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;

    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class EchoUrlEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The propertyCount and keyCount arguments match the two AddProperty calls and the
            // single AddKey below, so they need updating whenever those calls change.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Echo.EchoUrl",
                typeof(global::PrineMex.Domain.Echo.EchoUrl),
                baseEntityType,
                propertyCount: 2,
                keyCount: 1);

            // Id is declared on EntityBase, so reflection searches that type with DeclaredOnly.
            // PreferField makes EF read and write the compiler-generated backing field. The
            // all-zero sentinel marks an Id as unset, which triggers generation on add. Changing
            // Id after saving throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(global::System.Guid),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EntityBase).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EntityBase).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            // With a null identity seed and increment and a strategy of None, SQL Server does not
            // treat Id as an identity column.
            id.AddAnnotation("SqlServer:IdentityIncrement", null);
            id.AddAnnotation("SqlServer:IdentitySeed", null);
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A maxLength of 256 together with IsUnicode false below maps Url to a non-Unicode
            // column limited to 256 characters.
            var url = runtimeEntityType.AddProperty(
                "Url",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoUrl).GetProperty("Url", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoUrl).GetField("<Url>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 256);
            url.AddAnnotation("SqlServer:IsUnicode", false);
            url.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key consists of Id alone, so each EchoUrl row is identified by its Guid.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("PropertyAccessorsFactory", null);
            runtimeEntityType.AddAnnotation("QueryFilter", null);
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // A null schema leaves the EchoUrl table in the database's default schema, and a null
            // view name means no view mapping.
            runtimeEntityType.AddAnnotation("Relational:TableName", "EchoUrl");
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:Sql", null);
            // Because this is false, migrations create and alter the EchoUrl table.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
