/*
 * Describes the UniqueIPCredential entity to an Entity Framework Core runtime model, giving the
 * table, columns, key, index and relationship directly. Create registers the entity with its five
 * properties, primary key and foreign-key index, and returns the entity type that the other two
 * methods take. CreateForeignKey1 looks up the property that Create added and a key on the
 * principal's Id. It therefore has to run after Create, and after the principal entity has that
 * key. CreateAnnotations then maps the entity to the dbo.UniqueIPCredentials table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargetCredentials;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Groups the static builders that describe one entity to a RuntimeModel; nothing in it keeps
    /// instance state.
    /// </summary>
    [EntityFrameworkInternal]
    public class UniqueIPCredentialEntityType
    {
        /// <summary>
        /// A null baseEntityType registers the entity with no parent type; the returned entity type
        /// is the one later passed to CreateForeignKey1 and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what the methods below add: five AddProperty calls, one key, one
            // unnamed index, and the one foreign key and SystemCredential navigation added in
            // CreateForeignKey1. Adding a member here means changing the matching count too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargetCredentials.UniqueIPCredential",
                typeof(UniqueIPCredential),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The identity key: with OnAdd and sentinel 0, an entity whose SCCredentialsId is
            // still 0 is inserted without a value and SQL Server supplies one, while the Throw
            // after-save behavior makes any later change to a saved key raise an exception.
            var sCCredentialsId = runtimeEntityType.AddProperty(
                "SCCredentialsId",
                typeof(int),
                propertyInfo: typeof(UniqueIPCredential).GetProperty("SCCredentialsId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(UniqueIPCredential).GetField("<SCCredentialsId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The property name ends in "Id" but the column ends in "ID"; both spellings must stay
            // as they are to keep matching the class and the table.
            sCCredentialsId.AddAnnotation("Relational:ColumnName", "SCCredentialsID");
            sCCredentialsId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional string of at most 128 characters, always supplied by the application rather
            // than the database.
            var uniqueIPAddress = runtimeEntityType.AddProperty(
                "UniqueIPAddress",
                typeof(string),
                propertyInfo: typeof(UniqueIPCredential).GetProperty("UniqueIPAddress", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(UniqueIPCredential).GetField("<UniqueIPAddress>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 128,
                valueGenerated: ValueGenerated.Never);
            uniqueIPAddress.AddAnnotation("Relational:ColumnName", "UniqueIPAddress");
            uniqueIPAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This name differs from the key property above only by case; both exist on the class,
            // and this one holds the foreign key value. Its column is CredID, so it does not fall
            // on the key's column under a case-insensitive collation.
            var scCredentialsID = runtimeEntityType.AddProperty(
                "scCredentialsID",
                typeof(int),
                propertyInfo: typeof(UniqueIPCredential).GetProperty("scCredentialsID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(UniqueIPCredential).GetField("<scCredentialsID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            scCredentialsID.AddAnnotation("Relational:ColumnName", "CredID");
            scCredentialsID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Capped at 15 characters, so longer values are rejected by the column length rather
            // than truncated by the model.
            var sCCredentialsSName = runtimeEntityType.AddProperty(
                "SCCredentialsSName",
                typeof(string),
                propertyInfo: typeof(UniqueIPCredential).GetProperty("SCCredentialsSName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(UniqueIPCredential).GetField("<SCCredentialsSName>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 15,
                valueGenerated: ValueGenerated.Never);
            sCCredentialsSName.AddAnnotation("Relational:ColumnName", "SCCredentialsSName");
            sCCredentialsSName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With no ColumnName annotation, this property maps to a column of the same name,
            // UnauditedTenantID.
            var unauditedTenantID = runtimeEntityType.AddProperty(
                "UnauditedTenantID",
                typeof(int),
                propertyInfo: typeof(UniqueIPCredential).GetProperty("UnauditedTenantID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(UniqueIPCredential).GetField("<UnauditedTenantID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            unauditedTenantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the identity column alone, not the case-variant foreign-key
            // property.
            var key = runtimeEntityType.AddKey(
                new[] { sCCredentialsId });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on the foreign-key column, counted by unnamedIndexCount above,
            // serves lookups of credentials by their parent.
            var index = runtimeEntityType.AddIndex(
                new[] { scCredentialsID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Finds scCredentialsID by its exact lower-case spelling, so it must run after Create. The
        /// principal must already have a key on its Id property, or FindKey has nothing to return
        /// for the foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade with required true: every row must point at an existing principal, and
            // deleting that principal also deletes its UniqueIPCredential rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("scCredentialsID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true puts the navigation on this side, pointing from each
            // UniqueIPCredential to its single SystemCredential. It is not eager loaded, so
            // queries include it only when asked, or on first access when lazy loading is
            // configured.
            var systemCredential = declaringEntityType.AddNavigation("SystemCredential",
                runtimeForeignKey,
                onDependent: true,
                typeof(SystemCredential),
                propertyInfo: typeof(UniqueIPCredential).GetProperty("SystemCredential", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(UniqueIPCredential).GetField("<SystemCredential>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null function, SQL query and view annotations leave the entity mapped only to the
        /// table. The false exclusion flag keeps the table under migrations.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "UniqueIPCredentials");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
