/*
 * Describes the LinuxMemoryModule entity to Entity Framework Core's runtime model: its ten mapped
 * properties, primary key, an index, a required foreign key to Asset with its navigation, and its
 * table mapping. The three static methods share no state of their own and work only on the
 * RuntimeModel and RuntimeEntityType objects passed in. Create must run first, because
 * CreateForeignKey1 looks up the LinuxMemoryAssetId property that Create adds. The principal Asset
 * type must also already have its Id key. CreateAnnotations then attaches the table-level settings
 * to the same entity type.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using PrineMex.Domain;
using PrineMex.Domain.Linux;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods and carries no instance state.
    /// </summary>
    [EntityFrameworkInternal]
    public class LinuxMemoryModuleEntityType
    {
        /// <summary>
        /// A null baseEntityType registers LinuxMemoryModule as a root type with no inheritance
        /// parent; the returned entity type is the object later passed to CreateForeignKey1 and
        /// CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is added to this type: ten properties and one key and index
            // here, plus the one foreign key and one navigation added later in CreateForeignKey1;
            // adding or removing a member means updating the matching count.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Linux.LinuxMemoryModule",
                typeof(LinuxMemoryModule),
                baseEntityType,
                propertyCount: 10,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property backing field directly instead
            // of going through the property. With OnAdd and sentinel 0, an Id still equal to 0
            // counts as unset, so the database supplies it on insert. Throw makes any change to Id
            // after saving fail.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Column positions come from these ColumnOrder annotations, not from the order
            // properties are added: Delete 0, Type 1, FormFactor 2, SerialNumber 3, PopulatedSlot
            // 4, BankLocator 6, DateAdded 8, Id 9, Version 10; LinuxMemoryAssetId has none.
            id.AddAnnotation("Relational:ColumnOrder", 9);
            // Only Id gets the IdentityColumn strategy; every other property is set to None, so no
            // other column has generated values.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Non-nullable int holding the owning asset's Id; it is the dependent side of the
            // foreign key built in CreateForeignKey1, and 0 is its unset sentinel.
            var linuxMemoryAssetId = runtimeEntityType.AddProperty(
                "LinuxMemoryAssetId",
                typeof(int),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("LinuxMemoryAssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<LinuxMemoryAssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            linuxMemoryAssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The string properties are nullable and carry a maxLength. Here, Type, SerialNumber,
            // BankLocator and Version are 20; FormFactor and PopulatedSlot are 50. That length
            // bounds the mapped column, so longer values will not fit.
            var @delete = runtimeEntityType.AddProperty(
                "Delete",
                typeof(string),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("Delete", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<Delete>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            @delete.AddAnnotation("Relational:ColumnOrder", 0);
            @delete.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<Type>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            type.AddAnnotation("Relational:ColumnOrder", 1);
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var formFactor = runtimeEntityType.AddProperty(
                "FormFactor",
                typeof(string),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("FormFactor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<FormFactor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            formFactor.AddAnnotation("Relational:ColumnOrder", 2);
            formFactor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var serialNumber = runtimeEntityType.AddProperty(
                "SerialNumber",
                typeof(string),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("SerialNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<SerialNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            serialNumber.AddAnnotation("Relational:ColumnOrder", 3);
            serialNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var populatedSlot = runtimeEntityType.AddProperty(
                "PopulatedSlot",
                typeof(string),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("PopulatedSlot", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<PopulatedSlot>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            populatedSlot.AddAnnotation("Relational:ColumnOrder", 4);
            populatedSlot.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateAdded is a non-nullable DateTime whose sentinel is default(DateTime). It has no
            // value generation, so the application must set it. A row saved without setting it
            // stores that default.
            var dateAdded = runtimeEntityType.AddProperty(
                "DateAdded",
                typeof(DateTime),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("DateAdded", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<DateAdded>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            dateAdded.AddAnnotation("Relational:ColumnOrder", 8);
            dateAdded.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var bankLocator = runtimeEntityType.AddProperty(
                "BankLocator",
                typeof(string),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("BankLocator", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<BankLocator>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            bankLocator.AddAnnotation("Relational:ColumnOrder", 6);
            bankLocator.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<Version>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            version.AddAnnotation("Relational:ColumnOrder", 10);
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is Id alone, and it is the key the foreign key lookups on this type
            // rely on for identity.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index over LinuxMemoryAssetId, so finding all modules of one asset can use
            // the index; this is the single unnamed index counted in Create.
            var index = runtimeEntityType.AddIndex(
                new[] { linuxMemoryAssetId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links LinuxMemoryAssetId to the principal's key on its Id property. The principal passed
        /// in must already have that key, and Create must already have run on declaringEntityType.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting an asset deletes its memory modules too. required true means
            // every module must point to an existing asset.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LinuxMemoryAssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true puts the LinuxMemoryAsset navigation on LinuxMemoryModule, typed as
            // Asset. No inverse collection is added to the principal here. The property lookup
            // includes NonPublic flags, so a non-public LinuxMemoryAsset property is still found.
            var linuxMemoryAsset = declaringEntityType.AddNavigation("LinuxMemoryAsset",
                runtimeForeignKey,
                onDependent: true,
                typeof(Asset),
                propertyInfo: typeof(LinuxMemoryModule).GetProperty("LinuxMemoryAsset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LinuxMemoryModule).GetField("<LinuxMemoryAsset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The created foreign key is returned so the caller can keep a reference to the
            // relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table LinuxMemoryModule in schema dbo. Function, SQL query and view
        /// names are null, so the table is the only relational mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LinuxMemoryModule");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Sets the entity-level identity default to false. Id is still marked as an identity
            // column through its own ValueGenerationStrategy annotation in Create.
            runtimeEntityType.AddAnnotation("SqlServer:UseIdentityColumns", false);
        }
    }
}
