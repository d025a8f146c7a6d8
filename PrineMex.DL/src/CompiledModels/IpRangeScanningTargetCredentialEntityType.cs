/*
 * Builds the Entity Framework Core runtime metadata for the IpRangeScanningTargetCredential
 * entity. Create registers the entity with its five scalar properties, a primary key on Id and two
 * non-unique indexes. CreateForeignKey1 and CreateForeignKey2 then look those properties up by
 * name to link the entity to SystemCredential and IpRangeScanningTarget. CreateAnnotations maps
 * the entity to its table. Create must run before the foreign-key methods, and each principal
 * entity type must already hold a key on its Id property, because both sides are resolved by name.
 */
namespace PrineMex.DL.CompiledModels {
    using PrineMex.Domain;
    using PrineMex.Domain.ScanningTargetCredentials;
    using PrineMex.Domain.ScanningTargets;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System.Linq.Expressions;
    using System.Numerics;
    using System.Reflection;
    
    [EntityFrameworkInternal]
    public partial class IpRangeScanningTargetCredentialEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts passed here match what this class adds: five properties, two navigations,
            // two foreign keys, two indexes and one key. Any member added later needs its count
            // raised to match.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargetCredentials.IpRangeScanningTargetCredential",
                typeof(IpRangeScanningTargetCredential),
                baseEntityType,
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);
    
            // Id uses a sentinel of 0L, so an entity whose Id is still 0 is treated as unsaved and
            // gets its value from the database on insert. PropertySaveBehavior.Throw makes any
            // change to Id after it has been saved raise an error instead of being written.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(long),
                propertyInfo: typeof(IpRangeScanningTargetCredential).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(IpRangeScanningTargetCredential).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            id.AddAnnotation("Relational:ColumnName", "Id");
            id.AddAnnotation("Relational:ColumnType", "bigint");
            // IdentityColumn ties the OnAdd generation above to a SQL Server identity column, so
            // the application never supplies Id values.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
    
            // Uuid is the only nullable property in this file. Its maxLength of 128 matches the
            // nvarchar(128) column type set just below.
            var uuid = runtimeEntityType.AddProperty(
                "Uuid",
                typeof(string),
                propertyInfo: typeof(IpRangeScanningTargetCredential).GetProperty("Uuid", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(IpRangeScanningTargetCredential).GetField("<Uuid>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true,
                maxLength: 128);
            uuid.AddAnnotation("Relational:ColumnType", "nvarchar(128)");
            uuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // SystemCredentialId is the dependent side of CreateForeignKey1. Value generation is
            // set to None, so the application must set it. A value of 0 equals the sentinel, that
            // is, the CLR default.
            var systemCredentialId = runtimeEntityType.AddProperty(
                "SystemCredentialId",
                typeof(int),
                propertyInfo: typeof(IpRangeScanningTargetCredential).GetProperty("SystemCredentialId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(IpRangeScanningTargetCredential).GetField("<SystemCredentialId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            systemCredentialId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            var IpRangeScanningTargetId = runtimeEntityType.AddProperty(
                "IpRangeScanningTargetId",
                typeof(int),
                propertyInfo: typeof(IpRangeScanningTargetCredential).GetProperty("IpRangeScanningTargetId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(IpRangeScanningTargetCredential).GetField("<IpRangeScanningTargetId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            IpRangeScanningTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // UniqueId is the property CreateForeignKey2 uses to reach IpRangeScanningTarget. Its
            // column is named "uniqueid" rather than "UniqueId".
            var uniqueId = runtimeEntityType.AddProperty(
                "UniqueId",
                typeof(int),
                propertyInfo: typeof(IpRangeScanningTargetCredential).GetProperty("UniqueId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(IpRangeScanningTargetCredential).GetField("<UniqueId>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            uniqueId.AddAnnotation("Relational:ColumnName", "uniqueid");
            uniqueId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
    
            // The primary key covers Id alone. The foreign-key methods in this class look up each
            // principal's key on Id in the same way.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
    
            // These two indexes cover the dependent columns of the two foreign keys,
            // SystemCredentialId and UniqueId. Neither index is marked unique.
            var index = runtimeEntityType.AddIndex(
                new[] { systemCredentialId });
    
            var index0 = runtimeEntityType.AddIndex(
                new[] { uniqueId });
    
            return runtimeEntityType;
        }
    
        /// <summary>
        /// Links SystemCredentialId to the principal's Id key. The link is required, so every row
        /// needs a matching SystemCredential. Cascade means deleting that SystemCredential also
        /// deletes its rows here. The ! operators only silence nullability warnings; a property or
        /// key missing by name would still cause a failure at run time.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SystemCredentialId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);
    
            // onDependent: true places the SystemCredential navigation on this entity, not on the
            // principal. The property and its compiler-generated backing field are both bound, so
            // EF Core can read and write the reference directly.
            var systemCredential = declaringEntityType.AddNavigation("SystemCredential",
                runtimeForeignKey,
                onDependent: true,
                typeof(SystemCredential),
                propertyInfo: typeof(IpRangeScanningTargetCredential).GetProperty("SystemCredential", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(IpRangeScanningTargetCredential).GetField("<SystemCredential>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
    
            return runtimeForeignKey;
        }
    
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column here is UniqueId, not IpRangeScanningTargetId. A row therefore
            // points at the IpRangeScanningTarget whose Id equals its uniqueid value. Deleting
            // that target cascades to the rows that point at it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UniqueId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);
    
            var ipRangeScanningTarget = declaringEntityType.AddNavigation("IpRangeScanningTarget",
                runtimeForeignKey,
                onDependent: true,
                typeof(IpRangeScanningTarget),
                propertyInfo: typeof(IpRangeScanningTargetCredential).GetProperty("IpRangeScanningTarget", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(IpRangeScanningTargetCredential).GetField("<IpRangeScanningTarget>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
    
            return runtimeForeignKey;
        }
    
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Each null clears that mapping, so the entity maps only to the table named below.
            // Queries run against that table, not against a function, a view or a SQL query.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ipRangeScanningTargetCredential");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // This applies only when the Sqlite provider reads the model. Under that provider, Id
            // does not get the AUTOINCREMENT keyword.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
