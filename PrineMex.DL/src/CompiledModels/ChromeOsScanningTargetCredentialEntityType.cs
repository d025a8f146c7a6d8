/*
 * Describes to Entity Framework Core's runtime model how ChromeOsScanningTargetCredential maps to
 * the SQL Server table dbo.enterpriseScanningTargetCredentials. Create registers the entity with
 * five scalar properties, a primary key and two indexes. CreateForeignKey1 and CreateForeignKey2
 * then tie it to a SystemCredential and a ChromeOsScanningTarget, and CreateAnnotations sets the
 * table-level mapping. Both foreign key methods find columns by name, so Create must already have
 * run for the declaring type, and each principal type must already have a key on its Id property.
 */
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The class keeps no state, so the caller that builds the model decides the order in which
    /// these static methods run.
    /// </summary>
    [EntityFrameworkInternal]
    public class ChromeOsScanningTargetCredentialEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType must match what the method adds: five properties, one
        /// key and two unnamed indexes here, plus two foreign keys and two navigations added later
        /// by the CreateForeignKey methods. A null baseEntityType records no inheritance parent in
        /// the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargetCredentials.ChromeOsScanningTargetCredential",
                typeof(ChromeOsScanningTargetCredential),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // The database assigns Id on insert as an identity column. The sentinel 0 means an
            // entity whose Id is 0 counts as new and unkeyed. Because of
            // PropertySaveBehavior.Throw, changing Id after it has been saved raises an exception.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The property is Id, but the column is credentialId, so raw SQL and migrations must
            // use the column name.
            id.AddAnnotation("Relational:ColumnName", "credentialId");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Name may be null, and both the model and the column type cap it at 128 characters.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetProperty("Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetField("<Name>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128,
                sentinel: null);
            name.AddAnnotation("Relational:ColumnName", "Name");
            // The column type is set explicitly here and matches the 128-character limit above.
            name.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This non-nullable int is the foreign key column used by CreateForeignKey1. With
            // sentinel 0, a value of 0 reads as not set.
            var systemCredentialId = runtimeEntityType.AddProperty(
                "SystemCredentialId",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetProperty("SystemCredentialId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetField("<SystemCredentialId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            systemCredentialId.AddAnnotation("Relational:ColumnName", "SystemCredentialId");
            systemCredentialId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TenantId is stored as a plain column: no key, index or foreign key in this file
            // refers to it.
            var tenantId = runtimeEntityType.AddProperty(
                "TenantId",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetProperty("TenantId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetField("<TenantId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            tenantId.AddAnnotation("Relational:ColumnName", "TenantId");
            tenantId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign key column used by CreateForeignKey2, which points to the
            // ChromeOS scanning target.
            var scanningTargetId = runtimeEntityType.AddProperty(
                "ScanningTargetId",
                typeof(int),
                propertyInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetProperty("ScanningTargetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetField("<ScanningTargetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            scanningTargetId.AddAnnotation("Relational:ColumnName", "ScanningTargetId");
            scanningTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone, so the credentialId column identifies each row.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The two indexes back the two foreign key columns. No uniqueness is set, so many rows
            // may share a SystemCredentialId or a ScanningTargetId.
            var index = runtimeEntityType.AddIndex(
                new[] { systemCredentialId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { scanningTargetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// SystemCredentialId refers to the principal's key on Id. The navigation's type shows the
        /// principal is SystemCredential. The link is required and deletes cascade, so removing a
        /// system credential removes its rows here. Only the dependent side gets a navigation, and
        /// the principal has no collection back to these rows.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving operators assume FindProperty and FindKey succeed. If the
            // principal has no key on Id yet, this call gets null instead of a key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SystemCredentialId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var systemCredential = declaringEntityType.AddNavigation("SystemCredential",
                runtimeForeignKey,
                onDependent: true,
                typeof(SystemCredential),
                propertyInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetProperty("SystemCredential", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetField("<SystemCredential>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// ScanningTargetId refers to the ChromeOsScanningTarget's Id. The link is required and
        /// deletes cascade, so deleting a target deletes its credentials. Unlike CreateForeignKey1,
        /// this method also adds a collection navigation on the principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ScanningTargetId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Despite the name ScanningTargetCredential, this navigation holds the
            // ChromeOsScanningTarget that the row belongs to. It is read through the generic
            // ScanningTargetCredential<ChromeOsScanningTarget> type.
            var scanningTargetCredential = declaringEntityType.AddNavigation("ScanningTargetCredential",
                runtimeForeignKey,
                onDependent: true,
                typeof(ChromeOsScanningTarget),
                propertyInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetProperty("ScanningTargetCredential", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ScanningTargetCredential<ChromeOsScanningTarget>).GetField("<ScanningTargetCredential>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This is the inverse side: each ChromeOsScanningTarget holds its credentials in a
            // List<ChromeOsScanningTargetCredential> property named ScanningTargetCredentials.
            var scanningTargetCredentials = principalEntityType.AddNavigation("ScanningTargetCredentials",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ChromeOsScanningTargetCredential>),
                propertyInfo: typeof(ChromeOsScanningTarget).GetProperty("ScanningTargetCredentials", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ChromeOsScanningTarget).GetField("<ScanningTargetCredentials>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Null function, SQL query and view annotations leave the entity mapped only to its table,
        /// dbo.enterpriseScanningTargetCredentials.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "enterpriseScanningTargetCredentials");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the entity is not marked for manual view splitting.
            runtimeEntityType.AddAnnotation("UseManualViewSplitting", false);
        }
    }
}
