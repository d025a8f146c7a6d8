/*
 * Builds the Entity Framework Core runtime metadata for the Office365ScanningTargetCredential
 * entity and maps it to the usgc_Credentials table. Create registers the five scalar properties,
 * the primary key and two indexes. It must run before either foreign-key method, because those
 * methods look up properties by name on the entity type it returns. CreateForeignKey1 ties
 * SysCredentialsId to a SystemCredential, CreateForeignKey2 ties ScanningTargetId to an
 * Office365ScanningTarget, and each adds navigations that read and write auto-property backing
 * fields. CreateAnnotations supplies the table-level relational settings.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable enable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class Office365ScanningTargetCredentialEntityType
    {
        /// <summary>
        /// Adds the entity type to the model, optionally under a base entity type. The count
        /// arguments size its collections and match what this type declares: five properties, two
        /// foreign keys, two navigations, two indexes and one key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargetCredentials.Office365ScanningTargetCredential",
                typeof(Office365ScanningTargetCredential),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // Each property is resolved on the closed generic
            // ScanningTargetCredential<Office365ScanningTarget> with DeclaredOnly, so the members
            // must be declared on that type. EF reads and writes values through the auto-property
            // backing field named alongside each property.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The CLR property ID is stored in a column named CredentialID, so raw SQL against
            // this table must use CredentialID.
            ID.AddAnnotation("Relational:ColumnName", "CredentialID");
            // SQL Server assigns the value as an identity on insert. The sentinel 0 tells EF that
            // an entity whose ID is still 0 is new and needs a generated key. Changing ID after
            // the entity has been saved throws.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var KeyHash = runtimeEntityType.AddProperty(
                "KeyHash",
                typeof(string),
                propertyInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetProperty("KeyHash", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetField("<KeyHash>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            KeyHash.AddAnnotation("Relational:ColumnName", "KeyHash");
            // char(64) is fixed length, so SQL Server pads shorter values with trailing spaces: a
            // 40-character hash is stored as those 40 characters plus 24 spaces. The maxLength of
            // 64 matches the column width.
            KeyHash.AddAnnotation("Relational:ColumnType", "char(64)");
            KeyHash.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ScanningTargetId = runtimeEntityType.AddProperty(
                "ScanningTargetId",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetProperty("ScanningTargetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetField("<ScanningTargetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            ScanningTargetId.AddAnnotation("Relational:ColumnName", "ScanningTargetId");
            ScanningTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var SysCredentialsId = runtimeEntityType.AddProperty(
                "SysCredentialsId",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetProperty("SysCredentialsId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetField("<SysCredentialsId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            SysCredentialsId.AddAnnotation("Relational:ColumnName", "SysCredentialsId");
            SysCredentialsId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Tenant is a plain int column; this mapping gives it no key, index or relationship.
            var Tenant = runtimeEntityType.AddProperty(
                "Tenant",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetProperty("Tenant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetField("<Tenant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            Tenant.AddAnnotation("Relational:ColumnName", "Tenant");
            Tenant.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The single-column key on ID becomes the primary key. The foreign-key methods below
            // look up a key over a property named ID on the principal types, not on this one.
            var runtimeKey = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(runtimeKey);

            // These two indexes cover the two foreign-key columns, one per relationship added by
            // CreateForeignKey1 and CreateForeignKey2.
            var index = runtimeEntityType.AddIndex(
                new[] { SysCredentialsId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { ScanningTargetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links SysCredentialsId to the ID key of the principal type passed in. The FindProperty
        /// and FindKey results are asserted non-null with !, so Create must already have run on the
        /// declaring type, and the principal must have a key on exactly its ID property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because the relationship is required, the column can't hold null. Because it
            // cascades, deleting the principal row also deletes its credential rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SysCredentialsId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // With onDependent true, the SysCredential navigation sits on this entity and is typed
            // as SystemCredential.
            var SysCredential = declaringEntityType.AddNavigation("SysCredential",
                runtimeForeignKey,
                onDependent: true,
                typeof(SystemCredential),
                propertyInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetProperty("SysCredential", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetField("<SysCredential>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Follows the same steps as CreateForeignKey1 for ScanningTargetId against the
        /// Office365ScanningTarget principal, and also adds the inverse collection on that
        /// principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanningTargetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var Target = declaringEntityType.AddNavigation("Target",
                runtimeForeignKey,
                onDependent: true,
                typeof(Office365ScanningTarget),
                propertyInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetProperty("Target", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ScanningTargetCredential<Office365ScanningTarget>).GetField("<Target>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // With onDependent false, the navigation is placed on Office365ScanningTarget. Its
            // USGCCredentials property, a List of these credentials, is filled with every
            // credential whose ScanningTargetId points at that target.
            var ScanningTargetCredentials = principalEntityType.AddNavigation("USGCCredentials",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Office365ScanningTargetCredential>),
                propertyInfo: typeof(Office365ScanningTarget).GetProperty("USGCCredentials", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Office365ScanningTarget).GetField("<USGCCredentials>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Holds the table-level settings. The null function, schema, SQL query and view entries
        /// mean the entity maps only to the usgc_Credentials table in the default schema. UseHiLo
        /// false keeps key generation on the identity column instead of HiLo.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "usgc_Credentials");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("UseHiLo", false);
        }
    }
}
