/*
 * Builds the Entity Framework Core runtime metadata for the Datastore entity, which is mapped to
 * the table Datastore in schema vCenter. Create registers the entity in the given RuntimeModel
 * with its 16 properties, a primary key on Id and one index on each of the three foreign-key
 * columns. CreateForeignKey1, 2 and 3 link DatacenterId, DatastoreClusterId and VCenterId to the
 * Id key of a principal entity and add the navigations for each link. CreateAnnotations sets the
 * table, schema and save options. The foreign-key methods find properties and keys by name, so
 * Create must run on this type first, and each principal must already have its Id key.
 */
namespace PrineMex.DL.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class DatastoreEntityType
    {
        /// <summary>
        /// Adds the entity to the model and returns it, so callers can pass it on to the
        /// foreign-key and annotation methods. The counts given to AddEntityType size the entity's
        /// member collections ahead of time, so they should change whenever a property, key, index
        /// or foreign key is added or removed here or in the CreateForeignKey methods.
        /// baseEntityType is null unless the caller supplies a parent type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.Datastore",
                typeof(PrineMex.Domain.vCenter.Datastore),
                baseEntityType,
                propertyCount: 16,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                namedIndexCount: 0,
                keyCount: 1);

            // Every property is set to PreferField, so EF Core reads and writes the backing field
            // named in fieldInfo and does not run the property's getter or setter. For Id that
            // field is the auto-property backing field; most other properties name an explicit
            // underscore field, which must keep that exact name or GetField returns null.
            var datastoreId = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.Datastore).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // The CLR property is Id, but the column is DatastoreId. The foreign-key methods below
            // look the key up by the property name "Id", not by this column name.
            datastoreId.AddAnnotation("Relational:ColumnName", "DatastoreId");
            // With the sentinel of 0 and ValueGenerated.OnAdd, SQL Server fills the key as an
            // identity column. For example, a new Datastore with Id 0 is inserted without a key
            // value, and the value the database assigns, say 17, is written back into the field.
            // The Throw after-save behaviour then makes SaveChanges fail if Id is changed once the
            // row has been saved.
            datastoreId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The properties from here down to VCenterId are all nullable, so a null in the entity
            // becomes NULL in the column, and none of them has a generated value.
            var dateStoreCluster = runtimeEntityType.AddProperty(
                "DateStoreCluster",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("DateStoreCluster", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_dateStoreCluster", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // The None strategy keeps this column from being treated as an identity column. The
            // same annotation is repeated on every non-key property below.
            dateStoreCluster.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var datacenterId = runtimeEntityType.AddProperty(
                "DatacenterId",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("DatacenterId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.Datastore).GetField("<DatacenterId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            datacenterId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var datastoreClusterId = runtimeEntityType.AddProperty(
                "DatastoreClusterId",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("DatastoreClusterId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.Datastore).GetField("<DatastoreClusterId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            datastoreClusterId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The 256 limit is kept as the property's max length, while the ColumnType annotation
            // below gives the store type as NVARCHAR. Both should be changed together so the
            // entity metadata and the database column agree.
            var lsExeuid = runtimeEntityType.AddProperty(
                "LsExeuid",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("LsExeuid", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_lsExeuid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 256);
            // An explicit column type takes the place of the store type EF Core would otherwise
            // infer from the string property.
            lsExeuid.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            lsExeuid.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This has the same pattern as LsExeuid, with a 50-character limit.
            var lsPlatformType = runtimeEntityType.AddProperty(
                "LsPlatformType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("LsPlatformType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_lsPlatformType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            lsPlatformType.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            lsPlatformType.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The four LsSourceCodes properties are nullable 64-bit integers stored as BIGINT, so
            // values from long.MinValue to long.MaxValue round-trip unchanged.
            var lsSourceCodes = runtimeEntityType.AddProperty(
                "LsSourceCodes",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("LsSourceCodes", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_lsSourceCodes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            lsSourceCodes.AddAnnotation("Relational:ColumnType", "BIGINT");
            lsSourceCodes.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var lsSourceCodesAlt = runtimeEntityType.AddProperty(
                "LsSourceCodesAlt",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("LsSourceCodesAlt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_lsSourceCodesAlt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            lsSourceCodesAlt.AddAnnotation("Relational:ColumnType", "BIGINT");
            lsSourceCodesAlt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var lsSourceCodesCon = runtimeEntityType.AddProperty(
                "LsSourceCodesCon",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("LsSourceCodesCon", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_lsSourceCodesCon", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            lsSourceCodesCon.AddAnnotation("Relational:ColumnType", "BIGINT");
            lsSourceCodesCon.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var lsSourceCodesCpe = runtimeEntityType.AddProperty(
                "LsSourceCodesCpe",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("LsSourceCodesCpe", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_lsSourceCodesCpe", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            lsSourceCodesCpe.AddAnnotation("Relational:ColumnType", "BIGINT");
            lsSourceCodesCpe.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This nullable bool has no column type annotation, so the provider uses its default
            // mapping for bool.
            var maskingEnabled = runtimeEntityType.AddProperty(
                "MaskingEnabled",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("MaskingEnabled", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_maskingEnabled", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            maskingEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DATETIME2 keeps the full range and precision of System.DateTime. A null value is
            // stored as NULL rather than as DateTime.MinValue.
            var modifiedDate = runtimeEntityType.AddProperty(
                "ModifiedDate",
                typeof(System.DateTime?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("ModifiedDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_modifiedDate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            modifiedDate.AddAnnotation("Relational:ColumnType", "DATETIME2");
            modifiedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is capped at 50 characters and stored as NVARCHAR. The separate NameAlt below
            // is a long, not a string.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            name.AddAnnotation("Relational:ColumnType", "NVARCHAR");
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // NameAlt is typed long? and stored as BIGINT, even though it sits next to the string
            // Name.
            var nameAlt = runtimeEntityType.AddProperty(
                "NameAlt",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("NameAlt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_nameAlt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            nameAlt.AddAnnotation("Relational:ColumnType", "BIGINT");
            nameAlt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var physicalCapacity = runtimeEntityType.AddProperty(
                "PhysicalCapacity",
                typeof(long?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("PhysicalCapacity", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_physicalCapacity", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            physicalCapacity.AddAnnotation("Relational:ColumnType", "BIGINT");
            physicalCapacity.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // VCenterId is the dependent column of the relationship built in CreateForeignKey3. In
            // that relationship its principal is the entity passed in, and its navigation is typed
            // as Esxi.
            var vCenterId = runtimeEntityType.AddProperty(
                "VCenterId",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("VCenterId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_vCenterId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            vCenterId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the only key, built from the single Id property. CreateForeignKey methods on
            // other types that target Datastore.Id would find it through FindKey.
            var key = runtimeEntityType.AddKey(
                new[] { datastoreId });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the three indexes covers one foreign-key column: DatacenterId,
            // DatastoreClusterId and VCenterId. This matches the unnamedIndexCount of 3 given
            // above. The returned index objects are not used further here.
            var index = runtimeEntityType.AddIndex(
                new[] { datacenterId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { datastoreClusterId });

            var index1 = runtimeEntityType.AddIndex(
                new[] { vCenterId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links Datastore.DatacenterId to the Id key of the principal entity passed in, which the
        /// navigation below takes to be DataCenter. The link is optional, matching the nullable
        /// int? column, so a Datastore can exist without a data centre.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull, deleting a principal makes EF Core set DatacenterId to null on
            // the Datastore rows it is tracking. The relationship itself does not ask the database
            // to cascade. The FindProperty and FindKey lookups depend on Create having already
            // added DatacenterId, and on the principal having an Id key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DatacenterId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                required: false);

            // onDependent is false, so the navigation is added to the principal, as
            // DataCenter.Datastores, a List of Datastore that is lazy-loaded and not loaded
            // eagerly. No navigation from Datastore back to the data centre is added here.
            var datastores = principalEntityType.AddNavigation("Datastores",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.vCenter.Datastore>),
                propertyInfo: typeof(PrineMex.Domain.vCenter.DataCenter).GetProperty("Datastores", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.DataCenter).GetField("<Datastores>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // The foreign key is returned so the caller can keep or inspect the finished
            // relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// This follows the same pattern as CreateForeignKey1, but for DatastoreClusterId, with the
        /// principal's collection read through DatastoreCluster.Datastores.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The link is optional with ClientSetNull, so deleting a tracked cluster leaves its
            // Datastore rows in place with DatastoreClusterId set to null.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DatastoreClusterId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                required: false);

            // This collection navigation lives on DatastoreCluster and is found by reflection on
            // that type's auto-property backing field. Renaming the property breaks the GetField
            // lookup.
            var datastores = principalEntityType.AddNavigation("Datastores",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.vCenter.Datastore>),
                propertyInfo: typeof(PrineMex.Domain.vCenter.DatastoreCluster).GetProperty("Datastores", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.DatastoreCluster).GetField("<Datastores>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links VCenterId to the principal's Id key. Unlike the other two links, this one has
        /// navigations on both sides: VcenterNavigation on Datastore and Datastores on Esxi.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // This is optional with ClientSetNull, like the other two links, so a null VCenterId
            // means the Datastore has no related principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VCenterId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                required: false);

            // onDependent is true, so this reference navigation is added to Datastore itself. Its
            // CLR type is Esxi, and it is backed by the _vcenterNavigation field.
            var vcenterNavigation = declaringEntityType.AddNavigation("VcenterNavigation",
                runtimeForeignKey,
                onDependent: true,
                typeof(PrineMex.Domain.vCenter.Esxi),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetProperty("VcenterNavigation", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Datastore).GetField("_vcenterNavigation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection goes on the principal, as Esxi.Datastores. Together with
            // VcenterNavigation, this lets EF Core keep both ends of the relationship in step when
            // it fixes up tracked entities.
            var datastores = principalEntityType.AddNavigation("Datastores",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<PrineMex.Domain.vCenter.Datastore>),
                propertyInfo: typeof(PrineMex.Domain.vCenter.Esxi).GetProperty("Datastores", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.vCenter.Esxi).GetField("<Datastores>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the mapping-level annotations. Entries set to null show that the entity is mapped
        /// to a table, with no function, SQL query or view behind it.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and the table name below together give vCenter.Datastore as the target of
            // every query and save for this entity.
            runtimeEntityType.AddAnnotation("Relational:Schema", "vCenter");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Datastore");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting this to false makes the SQL Server provider save rows without an OUTPUT
            // clause. This changes how generated values such as the identity Id are read back
            // after an insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
