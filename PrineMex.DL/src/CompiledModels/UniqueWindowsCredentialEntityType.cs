/*
 * Describes to Entity Framework Core how UniqueWindowsCredential objects map to the
 * dbo.UniqueWindowsCredentials table and link to a SystemCredential. Create registers the entity
 * with four scalar properties, an identity primary key and an index on CredentialGroupID.
 * CreateForeignKey1 then joins that column to the principal's CredentialID key and attaches the
 * CredentialGroup navigation, and CreateAnnotations sets the table mapping. CreateForeignKey1
 * looks properties and keys up by name, so it only works after Create has run for this type and
 * the principal's key exists. All three calls must act on the same RuntimeEntityType instance.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using PrineMex.Domain;

namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class UniqueWindowsCredentialEntityType
    {
        /// <summary>
        /// Returns the registered entity so the same instance can later be passed to
        /// CreateForeignKey1 and CreateAnnotations; baseEntityType defaults to null, which makes
        /// this a root entity with no inherited members.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity's member collections and match what this method and
            // CreateForeignKey1 add: four properties, one navigation, one foreign key, one unnamed
            // index and one key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential",
                typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The database fills CredentialID on insert, and a value of 0, the sentinel, marks it
            // as not yet set; after saving, PropertySaveBehavior.Throw makes any change to it
            // throw. PreferField makes EF read and write the auto-property backing field rather
            // than the property.
            var credentialId = runtimeEntityType.AddProperty(
                "CredentialID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetProperty("CredentialID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetField("<CredentialID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            credentialId.AddAnnotation("Relational:ColumnName", "CredentialID");
            // IdentityColumn lets SQL Server generate the key, while the other properties use
            // None, so their values are stored exactly as the application sets them.
            credentialId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Name is backed by the _name field rather than an auto-property field, so with
            // PreferField EF loads values straight into _name without going through the property
            // setter; maxLength caps the column at 300 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetField("_name", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 300);
            name.AddAnnotation("Relational:ColumnName", "Name");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Username is the only property explicitly marked nullable, so rows may have no user
            // name; its length is capped at 128 characters.
            var username = runtimeEntityType.AddProperty(
                "Username",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetProperty("Username", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetField("<Username>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 128);
            username.AddAnnotation("Relational:ColumnName", "Username");
            username.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CredentialGroupID holds the foreign key to SystemCredential and is not generated, so
            // its value comes from the application or from the CredentialGroup navigation, with 0
            // treated as unset. It has no column-name annotation, so its column takes the property
            // name.
            var credentialGroupId = runtimeEntityType.AddProperty(
                "CredentialGroupID",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetProperty("CredentialGroupID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetField("<CredentialGroupID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            credentialGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CredentialID alone forms the primary key, and that key is what other entities'
            // foreign keys resolve when they look it up by this property.
            var key = runtimeEntityType.AddKey(
                new[] { credentialId });
            runtimeEntityType.SetPrimaryKey(key);

            // This index on CredentialGroupID backs the foreign key added in CreateForeignKey1, so
            // lookups of all credentials in one group can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { credentialGroupId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this only after Create has run for both entity types, because the lookups below
        /// resolve by name. The principal passed in must be the SystemCredential entity, with a key
        /// on its CredentialID property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With required set and cascade delete, every credential must belong to a group, and
            // deleting a SystemCredential also deletes its UniqueWindowsCredential rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CredentialGroupID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("CredentialID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent places the CredentialGroup navigation on this side, typed as
            // SystemCredential, so it resolves through CredentialGroupID to a single principal.
            var credentialGroup = declaringEntityType.AddNavigation("CredentialGroup",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.SystemCredential),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetProperty("CredentialGroup", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.UniqueWindowsCredential).GetField("<CredentialGroup>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Table-level settings are kept apart from Create. The null function, SQL query and view
        /// entries leave the entity mapped to a plain table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "UniqueWindowsCredentials");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_EntityTypeAllowsNullForeignKeys", false);
        }
    }
}
