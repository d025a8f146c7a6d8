/*
 * Builds compiled Entity Framework Core metadata for the CloudEncryption entity, so the model need
 * not be found by reflection and conventions at startup. Create registers the entity type in a
 * RuntimeModel, adds its three properties and sets its primary key. CreateAnnotations then takes
 * that returned entity type and attaches the table mapping, so Create has to run first. Each
 * property is bound to a public instance property of the domain class through reflection.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class CloudEncryptionEntityType
    {
        /// <summary>
        /// Properties, then the key, must be added in this order, since the key refers to the Id
        /// property object created above.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts size the entity's collections and should match the three AddProperty
            // calls and the single AddKey below.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Lec.CloudEncryption",
                typeof(PrineMex.Domain.Lec.CloudEncryption),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 3,
                keyCount: 1);

            // With OnAdd and a sentinel of 0, an Id still equal to 0 counts as unset, so the
            // database assigns it on insert. Throw makes SaveChanges fail if an already saved Id
            // is changed.
            var cloudEncryptionId = runtimeEntityType.AddProperty(
                "CloudEncryptionId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudEncryption).GetProperty("CloudEncryptionId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudEncryption).GetField("<CloudEncryptionId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The key comes from an IDENTITY column, so a new row gets its value only after the
            // insert runs.
            cloudEncryptionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Without nullable: true this property is required. PropertyAccessMode.Property makes
            // EF read and write through the getter and setter, even though a backing field is also
            // supplied.
            var encryptionFingerprint = runtimeEntityType.AddProperty(
                "EncryptionFingerprint",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudEncryption).GetProperty("EncryptionFingerprint", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudEncryption).GetField("<EncryptionFingerprint>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                valueGenerated: ValueGenerated.Never,
                maxLength: int.MaxValue);
            // The maxLength of int.MaxValue matches this nvarchar(max) column. None applies
            // because the application always supplies the value, so the database never generates
            // it.
            encryptionFingerprint.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            encryptionFingerprint.AddAnnotation("Relational:IsFixedLength", false);
            encryptionFingerprint.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No backing field is given, so EF can reach this value only through the property.
            // Unlike the fingerprint, a null value is allowed here.
            var encryptionParams = runtimeEntityType.AddProperty(
                "EncryptionParams",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudEncryption).GetProperty("EncryptionParams", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: null,
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: int.MaxValue);
            // These annotations mirror the fingerprint column: an unbounded nvarchar(max) column
            // whose value the database never generates.
            encryptionParams.AddAnnotation("Relational:ColumnType", "nvarchar(max)");
            encryptionParams.AddAnnotation("Relational:IsFixedLength", false);
            encryptionParams.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only the identity Id property, so each row is told apart by that
            // single column.
            var key = runtimeEntityType.AddKey(
                new[] { cloudEncryptionId });
            // Setting the key as primary makes EF use it for change tracking, identity resolution
            // and update or delete statements.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller keeps this instance and must pass it to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the type to the table dbo.CloudEncryption, not to a view, function or raw query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // These null values show that none of the function, query or view mappings apply.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", (string)null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "CloudEncryption");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turning off the OUTPUT clause makes SQL Server read the generated identity back
            // another way, so inserts still work on a table that has triggers, where OUTPUT
            // without INTO is rejected.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
