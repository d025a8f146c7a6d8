/*
 * Builds the precompiled EF Core runtime metadata for the AWS scanning region credential entity.
 * Create registers the entity type, its five properties, an identity primary key and two
 * non-unique indexes. Each property maps to a member of the generic ScanningTargetCredential base
 * closed over AwsScanningRegion. CreateForeignKey1 and CreateForeignKey2 then attach relationships
 * from CredId and LStimId to a principal's ScanningRegionId key, each with an eager-loaded
 * navigation. They find this type's properties by name, so Create must already have run on the
 * declaring type. CreateAnnotations maps the type to a table in schema dl.
 */
namespace PrineMex.DL.CompiledModels
{
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    
    [EntityFrameworkInternal]
    public class AwsScanningRegionCredentialEntityType
    {
        /// <summary>
        /// Only the entity type, its properties, key and indexes are built here; relationships come
        /// from the separate foreign-key methods. This lets every entity type exist before any
        /// foreign key looks up a principal. A null baseEntityType registers the type as a root
        /// with no inherited members.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts presize the model's collections. They must match the AddProperty,
            // AddNavigation, AddForeignKey, AddIndex and AddKey calls made across this class and
            // its foreign-key methods (5, 2, 2, 2, 1), or building the runtime model fails.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargetCredentials.AwsScanningRegionCredential",
                typeof(PrineMex.Domain.ScanningTargetCredentials.AwsScanningRegionCredential),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);
    
            // Properties are resolved on the generic ScanningTargetCredential base closed over
            // AwsScanningRegion. DeclaredOnly only finds members declared on that type, so moving
            // a property to another class breaks the lookup at runtime.
            var ScanningRegionId = runtimeEntityType.AddProperty(
                "ScanningRegionId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetProperty("ScanningRegionId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetField("<ScanningRegionId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            ScanningRegionId.AddAnnotation("Relational:ColumnName", "ScanningRegionId");
            // SQL Server fills this column as an IDENTITY on insert. Together with
            // ValueGenerated.OnAdd and sentinel 0 above, a new entity whose ScanningRegionId is
            // still 0 gets its id from the database. The Throw save behavior makes any change to
            // the id after saving an error.
            ScanningRegionId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
    
            // Unlike the other properties, SystemId is backed by the named field _systemId rather
            // than a compiler-generated backing field. Renaming that field means the GetField
            // lookup finds nothing.
            var SystemId = runtimeEntityType.AddProperty(
                "SystemId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetProperty("SystemId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetField("_systemId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                nullable: true,
                maxLength: 128,
                sentinel: null);
            SystemId.AddAnnotation("Relational:ColumnName", "SystemId");
            // The maxLength of 128 and the nvarchar(128) column type state the same limit.
            // Changing one without the other makes the model and the column disagree.
            SystemId.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            // None means the application always supplies this value; no database generation is set
            // up. The same holds for CredId, ServiceName and LStimId below.
            SystemId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // The variable is called CredentialId, but the EF property name is CredId. Lookups
            // such as FindProperty in CreateForeignKey1 must use CredId.
            var CredentialId = runtimeEntityType.AddProperty(
                "CredId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetProperty("CredId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetField("<CredId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                nullable: false,
                sentinel: 0);
            // Only the database column is named CredentialId; the model property stays CredId.
            CredentialId.AddAnnotation("Relational:ColumnName", "CredentialId");
            CredentialId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // No value generation is configured for this property, so a ServiceName of 0 is saved
            // as 0 rather than treated as a value the database should fill.
            var ServiceName = runtimeEntityType.AddProperty(
                "ServiceName",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetProperty("ServiceName", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetField("<ServiceName>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                nullable: false,
                sentinel: 0);
            ServiceName.AddAnnotation("Relational:ColumnName", "ServiceName");
            ServiceName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            var LStimId = runtimeEntityType.AddProperty(
                "LStimId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetProperty("LStimId", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetField("<LStimId>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                nullable: false,
                sentinel: 0);
            LStimId.AddAnnotation("Relational:ColumnName", "LStimId");
            LStimId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // The primary key is the identity column alone, so one region id cannot have two rows
            // here.
            var key = runtimeEntityType.AddKey(
                new[] { ScanningRegionId });
            runtimeEntityType.SetPrimaryKey(key);
    
            // This non-unique index supports joins from CredentialId to the credential.
            var index = runtimeEntityType.AddIndex(
                new[] { CredentialId },
                unique: false);
    
            // This index supports joins on LStimId.
            var index0 = runtimeEntityType.AddIndex(
                new[] { LStimId },
                unique: false);
    
            // At this point the type has its properties, key and indexes but none of the two
            // foreign keys or two navigations counted above; those appear only once both
            // foreign-key methods have run.
            return runtimeEntityType;
        }
    
        /// <summary>
        /// Links CredId to the principal's single-column ScanningRegionId key. Because required is
        /// true, every row must reference an existing principal. Because unique is true, the
        /// relationship is one-to-one, so two rows may not carry the same CredId. ClientSetNull
        /// puts no cascading action in the database; EF handles a deleted principal only for
        /// dependents it is tracking.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column CredentialId is matched against the principal's key through
            // FindKey, so the principal type must already have that key when this runs. Otherwise
            // FindKey returns null and the foreign key cannot be built.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CredId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ScanningRegionId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true,
                unique: true);
    
            // The navigation sits on this dependent type, and no inverse navigation is added on
            // the principal. With eagerLoaded set, queries for this entity load Credential without
            // an explicit Include.
            var Credential = declaringEntityType.AddNavigation("Credential",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.SystemCredential),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetProperty("Credential", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetField("<Credential>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                eagerLoaded: true);
    
            // The foreign key is returned with its navigation already attached, so nothing further
            // is needed to make the relationship usable.
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// Has the same shape as CreateForeignKey1 but on LStimId: required, one-to-one, and
        /// ClientSetNull on delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // This uses the same lookup as CreateForeignKey1, so the principal's key must exist
            // before this is called.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LStimId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ScanningRegionId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true,
                unique: true);
    
            // The navigation type is AwsScanningRegion, the same type the generic base is closed
            // over. It is also eager-loaded, so a query for this entity brings in both the
            // Credential and LStim principals.
            var LStim = declaringEntityType.AddNavigation("LStim",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.ScanningTargets.AwsScanningRegion),
                propertyInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetProperty("LStim", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                fieldInfo: typeof(PrineMex.Domain.ScanningTargetCredentials.ScanningTargetCredential<PrineMex.Domain.ScanningTargets.AwsScanningRegion>).GetField("<LStim>k__BackingField", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                eagerLoaded: true);
    
            // As with CreateForeignKey1, the returned key already carries its LStim navigation.
            return runtimeForeignKey;
        }
    
        /// <summary>
        /// The entity maps to the table dl.AwsScanningRegionCredentials. Explicit nulls record that
        /// it is not backed by a function, SQL query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // EF's relational layer reads these keys when it generates SQL. Because FunctionName,
            // SqlQuery and the view names are null, reads and writes go straight to the
            // dl.AwsScanningRegionCredentials table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dl");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AwsScanningRegionCredentials");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting this to false leaves property access to EF's default mode instead of forcing
            // a specific field or property path.
            runtimeEntityType.AddAnnotation("UsePropertyAccessMode", false);
        }
    }
}
