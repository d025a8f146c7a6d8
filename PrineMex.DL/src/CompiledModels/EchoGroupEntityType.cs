/*
 * Describes EchoGroup to Entity Framework Core directly through the RuntimeModel API, so its
 * mapping is read from these calls. Create registers the entity type with its eleven scalar
 * properties, a primary key on Id and a non-unique index on Quantity. CreateForeignKey1 then links
 * Quantity to a key on a principal type and attaches the OrderOwner navigation, and
 * CreateAnnotations maps the type to the dbo.EchoGroups table. CreateForeignKey1 finds properties
 * and keys by name, so it must run after both this type and the principal type have been created.
 */
namespace PrineMex.DL.CompiledModels
{
    #pragma warning disable 219, 612, 618
    #nullable disable
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class EchoGroupEntityType
    {
        /// <summary>
        /// Adds EchoGroup to the model and returns its entity type; passing baseEntityType makes
        /// EchoGroup a derived type in the model. The counts tell the model in advance how many
        /// members the type will get, and propertyCount 11 matches the properties added below.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking finds changes by comparing current values with values captured
            // when an entity is loaded or attached, so EchoGroup does not have to raise change
            // notifications.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Echo.EchoGroup",
                typeof(global::PrineMex.Domain.Echo.EchoGroup),
                baseEntityType,
                changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                propertyCount: 11,
                navigationCount: 3,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1);

            // Id is declared on EntityBase, so both reflection lookups search that class; with
            // DeclaredOnly a lookup on EchoGroup would find nothing. OnAdd lets a value be
            // generated on insert while Id still equals its sentinel, and Throw makes saving a
            // changed Id on an already saved entity fail.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(global::System.Guid),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EntityBase).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EntityBase).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            // None keeps SQL Server from treating Id as an identity or sequence column, and every
            // other property below gets the same annotation.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // With FieldDuringConstruction, materializing a row writes the private field directly
            // and bypasses any setter logic; later reads and writes go through the public
            // property.
            var featureToggles = runtimeEntityType.AddProperty(
                "FeatureToggles",
                typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("FeatureToggles", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_featuretoggles", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            featureToggles.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // FreeGroup is non-nullable, and its sentinel is false, the value a newly constructed
            // object already holds.
            var freeGroup = runtimeEntityType.AddProperty(
                "FreeGroup",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("FreeGroup", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_freegroup", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                sentinel: false);
            freeGroup.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LastActivatedAt is a nullable DateTime, so its column accepts NULL.
            var lastActivatedAt = runtimeEntityType.AddProperty(
                "LastActivatedAt",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("LastActivatedAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_lastactivatedat", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            lastActivatedAt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LicensingQueued is mapped like FreeGroup: a non-nullable bool with sentinel false.
            var licensingQueued = runtimeEntityType.AddProperty(
                "LicensingQueued",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("LicensingQueued", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_licensingqueued", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                sentinel: false);
            licensingQueued.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name is an auto-property, so its field is the auto-property backing field, and
            // nullable: true lets the column hold NULL.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), midnight on 1 January of year 1 with Unspecified
            // kind, so an unassigned OrderDate equals it.
            var orderDate = runtimeEntityType.AddProperty(
                "OrderDate",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("OrderDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_orderdate", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            orderDate.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so OrderEmail is mapped as a non-nullable column
            // even though its type is string.
            var orderEmail = runtimeEntityType.AddProperty(
                "OrderEmail",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("OrderEmail", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_orderemail", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction);
            orderEmail.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This scalar OrderOwner uses the field _orderowner; the navigation with the same name
            // in CreateForeignKey1 uses a separate field.
            var orderOwner = runtimeEntityType.AddProperty(
                "OrderOwner",
                typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("OrderOwner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_orderowner", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            orderOwner.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Quantity is nullable and is also the foreign key column and the indexed column, so
            // it drives both the index below and the relationship.
            var quantity = runtimeEntityType.AddProperty(
                "Quantity",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("Quantity", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_quantity", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true);
            quantity.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is a non-nullable enum stored through its auto-property backing field.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(global::PrineMex.Domain.Enums.EchoAssetGroupStatus),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction);
            // The sentinel is taken from a stored value of 0, so the enum value that maps to 0
            // counts as not set.
            status.SetSentinelFromProviderValue(0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Id must be added before this call because the key is built from that property
            // object; it is the only key column.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            // Passing null for the name gives an unnamed index, matching unnamedIndexCount 1;
            // unique: false allows many rows to share one Quantity value.
            runtimeEntityType.AddIndex(
                new[] { quantity },
                name: null,
                unique: false);

            // The same instance is what CreateForeignKey1 expects as declaringEntityType and
            // CreateAnnotations as runtimeEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links EchoGroup as the dependent to principalEntityType. FindKey returns null unless the
        /// principal already has a key on exactly its own Quantity property, so that key must be
        /// registered first.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ClientSetNull makes EF set Quantity to null on tracked EchoGroup rows when their
            // principal is deleted, without a cascade in the database; Quantity being a nullable
            // int makes that null possible.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Quantity") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Quantity") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // onDependent: true puts this navigation on EchoGroup, pointing at the principal as a
            // SystemSchedule, and it is stored in _orderownerNavigation rather than the scalar
            // property's field.
            var orderOwner = declaringEntityType.AddNavigation("OrderOwner",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.SystemSchedule),
                propertyInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetProperty("OrderOwner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Echo.EchoGroup).GetField("_orderownerNavigation", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction);

            // The foreign key is returned so the caller can keep working with the relationship it
            // created.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational annotations that tie EchoGroup to its table; it only needs the
        /// entity type that Create returned.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery, ViewName and ViewSchema are all null, so the type is read
            // from the table alone and not from a function, raw SQL or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Queries and updates for EchoGroup target dbo.EchoGroups, using the schema set above.
            runtimeEntityType.AddAnnotation("Relational:TableName", "EchoGroups");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False means migrations still create and change this table.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
