#pragma warning disable CA1861, CS0218, CS1591, CS0162
namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class WindowsComputerBaseScanningTargetEntityType
    {
        /// <summary>
        /// Creates and initializes the <see cref="global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType" />.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="baseEntityType">The base entity type.</param>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // Registers the entity type under its full CLR name and links it to baseEntityType,
            // which defaults to null, so calling Create without a base type registers this entity
            // as a hierarchy root. The counts agree with what this class adds: eleven AddProperty
            // calls below, one complex property (ScanSchedule), one key, one unnamed index on
            // Type, and the one foreign key and one navigation added in CreateForeignKey1. When a
            // member is added or removed further down, the matching count has to be changed with
            // it so the two stay in step.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget",
                typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 11,
                navigationCount: 1,
                complexPropertyCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The key property is looked up on WindowsComputerBaseScanningTarget itself, while
            // most of the other shared properties are looked up on ScanningTarget. DeclaredOnly
            // only finds members declared directly on the given type, so each lookup has to name
            // the class that really declares the property. The backing field name is the hidden
            // field that an auto-implemented property gets. ValueGenerated.OnAdd with sentinel 0
            // means a new entity whose id is still 0 counts as unset and gets its value from the
            // database on insert. For example, add a target with ScanningTargetId 0, save it, and
            // the identity value the database assigns is written back into the entity.
            // afterSaveBehavior Throw makes EF raise an exception if code changes the id of an
            // entity that has already been saved.
            var scanningTargetId = runtimeEntityType.AddProperty(
                "ScanningTargetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetProperty("ScanningTargetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetField("<ScanningTargetId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Gives the property the same JSON property name when the Cosmos provider is used; the
            // relational mapping ignores this annotation.
            scanningTargetId.AddAnnotation("Cosmos:PropertyName", "ScanningTargetId");
            // Tells SQL Server to back the key with an IDENTITY column, which is how the OnAdd
            // value above is produced on insert.
            scanningTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Name is declared on ScanningTarget, so both reflection lookups target that class.
            // With DeclaredOnly, searching WindowsComputerBaseScanningTarget instead would return
            // null. The property is nullable, and maxLength 128 caps the stored length.
            // FieldDuringConstruction means EF writes the backing field directly when it
            // materializes an entity from a query, and goes through the property accessors at
            // other times.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Name>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 128);
            name.AddAnnotation("Cosmos:PropertyName", "Name");
            // varchar is a non-Unicode column type, so text is stored in the database's code page
            // rather than as UTF-16 the way nvarchar stores it. The same applies to every property
            // below that carries this annotation.
            name.AddAnnotation("Relational:ColumnType", "varchar");
            // None keeps SQL Server from generating values for this column. Every non-key property
            // in this file carries the same setting.
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string with a limit of 1000 characters, stored as varchar and found on
            // ScanningTarget.
            var create_Account = runtimeEntityType.AddProperty(
                "Create_Account",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Create_Account", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Create_Account>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 1000);
            create_Account.AddAnnotation("Cosmos:PropertyName", "Create_Account");
            create_Account.AddAnnotation("Relational:ColumnType", "varchar");
            create_Account.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable bool whose sentinel is false, so false is treated as the unset CLR
            // default. Because ValueGenerated is Never, whatever the entity holds, false included,
            // is saved as it is.
            var create_AutoOff = runtimeEntityType.AddProperty(
                "Create_AutoOff",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Create_AutoOff", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Create_AutoOff>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: false);
            create_AutoOff.AddAnnotation("Cosmos:PropertyName", "Create_AutoOff");
            create_AutoOff.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable varchar property found on ScanningTarget, with a length cap of 250.
            var address = runtimeEntityType.AddProperty(
                "Address",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Address", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Address>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 250);
            address.AddAnnotation("Cosmos:PropertyName", "Address");
            address.AddAnnotation("Relational:ColumnType", "varchar");
            address.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable DateTime, so it has no sentinel: null already marks "no value", which
            // here presumably means the target has not been scanned yet, though the code only
            // shows that the column may be empty.
            var lastScanned = runtimeEntityType.AddProperty(
                "LastScanned",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("LastScanned", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<LastScanned>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            lastScanned.AddAnnotation("Cosmos:PropertyName", "LastScanned");
            // SQL Server's datetime type stores time in steps of about a third of a millisecond,
            // so values that come back from the database can differ slightly from those written.
            // For example, 10:15:30.002 is stored as 10:15:30.003. The type also cannot hold dates
            // as early as DateTime's default value.
            lastScanned.AddAnnotation("Relational:ColumnType", "datetime");
            lastScanned.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Declared on WindowsComputerBaseScanningTarget itself rather than on ScanningTarget,
            // which is why the lookups use the derived type. It is required (nullable false) with
            // at most 150 characters, so saving an entity with a null value is rejected.
            var homeInstallation = runtimeEntityType.AddProperty(
                "HomeInstallation",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetProperty("HomeInstallation", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetField("<HomeInstallation>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 150);
            homeInstallation.AddAnnotation("Cosmos:PropertyName", "HomeInstallation");
            homeInstallation.AddAnnotation("Relational:ColumnType", "varchar");
            homeInstallation.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Declared on ScanningTarget; a required bool with sentinel false, handled the same
            // way as Create_AutoOff.
            var istroubleShooting = runtimeEntityType.AddProperty(
                "IsTroubleShooting",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("IsTroubleShooting", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<IsTroubleShooting>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: false);
            istroubleShooting.AddAnnotation("Cosmos:PropertyName", "IsTroubleShooting");
            istroubleShooting.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Despite its name, this is a required string and not a date: varchar with up to 1024
            // characters, declared on WindowsComputerBaseScanningTarget.
            var lastLogin = runtimeEntityType.AddProperty(
                "LastLogin",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetProperty("LastLogin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetField("<LastLogin>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 1024);
            lastLogin.AddAnnotation("Cosmos:PropertyName", "LastLogin");
            lastLogin.AddAnnotation("Relational:ColumnType", "varchar");
            lastLogin.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A plain required int on the derived class. It is not part of any key or foreign key
            // in this file and is never generated, so its stored value is whatever the application
            // sets. Sentinel 0 is the CLR default that EF treats as unset.
            var windowsComputerBaseScanningTargetId = runtimeEntityType.AddProperty(
                "WindowsComputerBaseScanningTargetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetProperty("WindowsComputerBaseScanningTargetId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetField("<WindowsComputerBaseScanningTargetId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            windowsComputerBaseScanningTargetId.AddAnnotation("Cosmos:PropertyName", "WindowsComputerBaseScanningTargetId");
            windowsComputerBaseScanningTargetId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Type has three roles in this file. It is the discriminator property named in
            // CreateAnnotations, the indexed column added below, and the foreign-key column used
            // by CreateForeignKey1. It is required and capped at 60 characters. sentinel null
            // matches the default value of a string reference.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 60,
                sentinel: null);
            type.AddAnnotation("Cosmos:PropertyName", "Type");
            type.AddAnnotation("Relational:ColumnType", "varchar");
            type.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the ScanSchedule complex property and its fourteen columns to this entity. It
            // runs after the scalar properties and before the key and index are built, and it
            // works directly on runtimeEntityType.
            WindowsComputerBaseScanningTargetEntityType.ScanScheduleComplexProperty.Create(runtimeEntityType);

            // The primary key has a single column, ScanningTargetId, so two rows that share an id
            // conflict no matter what their Type is.
            var key = runtimeEntityType.AddKey(
                new[] { scanningTargetId });
            // Marks the key just added as the primary key. Without this call the key would exist
            // only as an alternate key, and tracking and updates would have no identity to use.
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index on Type. It covers the discriminator filter and the
            // foreign-key column that CreateForeignKey1 points at the principal.
            var index = runtimeEntityType.AddIndex(
                new[] { type });

            // The returned type still has no foreign key, navigation or table annotations; the
            // caller has to run CreateForeignKey1 and CreateAnnotations on it next.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity to the AsServer principal type through the Type columns of both types
        /// and adds the AsServer navigation on this side. Both types must already hold a property
        /// called Type, and the principal must already have a key made of its Type property. The
        /// trailing ! only silences nullable warnings and checks nothing at run time.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The dependent column is this entity's Type, and it refers to the principal's key on
            // Type, so a target row belongs to the AsServer whose Type value equals its own.
            // required true means that value must match an existing principal. Cascade means
            // deleting that principal also deletes the dependents that refer to it. For example,
            // deleting an AsServer with Type "A" removes the target rows whose Type is "A".
            // ownership true marks the principal as the owner of this entity.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Type")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Type")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true,
                ownership: true);

            // onDependent true places the navigation on this entity, pointing at its AsServer
            // principal. eagerLoaded false means queries leave it empty unless it is included
            // explicitly. lazyLoadingEnabled true lets it load on first access, but only if the
            // context has lazy loading turned on.
            declaringEntityType.AddNavigation("AsServer",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::PrineMex.Domain.AsServer),
                propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetProperty("AsServer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget).GetField("<AsServer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // Returned so the caller can use the new foreign key, for example to wire the matching
            // navigation on the principal side.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the table, view, Cosmos and temporal annotations for this entity; it runs after
        /// Create.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null container name means this entity type does not set its own Cosmos container.
            runtimeEntityType.AddAnnotation("Cosmos:ContainerName", null);
            // Names Type as the Cosmos discriminator property, the same string property that also
            // serves as the foreign key.
            runtimeEntityType.AddAnnotation("Cosmos:DiscriminatorProperty", "Type");
            // No discriminator value is set for this type here.
            runtimeEntityType.AddAnnotation("Cosmos:DiscriminatorValue", null);
            // Maps the entity to the ScanningTarget table. Its columns, including the
            // complex-property columns, are read from and written to that table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScanningTarget");
            // ViewName and ViewSchema are null, so the entity maps to no view and queries read the
            // table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Marks the table as non-temporal, so SQL Server keeps no system-versioned history for
            // these rows.
            runtimeEntityType.AddAnnotation("SqlServer:IsTemporal", false);
        }

        /// <summary>
        /// Holds the builder for the ScanSchedule complex property, kept apart from the entity's
        /// own scalar properties.
        /// </summary>
        public static class ScanScheduleComplexProperty
        {
            /// <summary>
            /// Adds ScanSchedule as a single, non-nullable complex property of type
            /// ScanScheduleBase. It then adds the fourteen schedule properties to its complex type
            /// and copies the table annotations onto that type. It returns the complex property,
            /// though Create ignores the return value.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The CLR property comes from the generic base ScanningTarget<ScanScheduleBase>,
                // and the backing field is looked up on that same base type. Both lookups must still
                // resolve after any change to the class hierarchy. nullable false means
                // ScanSchedule must not be null when an entity is saved. collection false means
                // one schedule per target row.
                var complexProperty = declaringType.AddComplexProperty(
                    "ScanSchedule",
                    typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase),
                    "PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget.ScanSchedule#ScanScheduleBase",
                    typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase),
                    collection: false,
                    propertyInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget<global::PrineMex.Domain.ScanSchedules.ScanScheduleBase>).GetProperty("ScanSchedule", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanningTargets.ScanningTarget<global::PrineMex.Domain.ScanSchedules.ScanScheduleBase>).GetField("<ScanSchedule>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    propertyCount: 14);

                // The complex type is created together with the complex property; the schedule
                // properties below are added to it rather than to the entity type.
                var runtimeComplexType = complexProperty.ComplexType;

                // A required bool declared on ScanScheduleBase. Like every other schedule member
                // in this method, it is looked up on that class with DeclaredOnly.
                var isEnabled = runtimeComplexType.AddProperty(
                    "IsEnabled",
                    typeof(bool),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsEnabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                // Schedule columns get Cosmos property names the same way entity properties do.
                isEnabled.AddAnnotation("Cosmos:PropertyName", "IsEnabled");
                isEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A required DateTime whose sentinel is default(DateTime), the earliest value
                // DateTime can hold. That value is below the lowest date the SQL Server datetime
                // column type accepts, so the value has to be set to a real date and time before
                // saving. All the other day-time properties in this method have the same sentinel
                // and column type.
                var mondayScheduleTime = runtimeComplexType.AddProperty(
                    "MondayScheduleTime",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("MondayScheduleTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<MondayScheduleTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                mondayScheduleTime.AddAnnotation("Cosmos:PropertyName", "MondayScheduleTime");
                // Stored as datetime, with the same precision and range limits described for
                // LastScanned.
                mondayScheduleTime.AddAnnotation("Relational:ColumnType", "datetime");
                mondayScheduleTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A required bool with sentinel false; at run time nothing links this flag to
                // MondayScheduleTime, because each column is saved on its own.
                var isMondayEnabled = runtimeComplexType.AddProperty(
                    "IsMondayEnabled",
                    typeof(bool),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsMondayEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsMondayEnabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                isMondayEnabled.AddAnnotation("Cosmos:PropertyName", "IsMondayEnabled");
                isMondayEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required time for Tuesday, with the same default-value sentinel and datetime
                // mapping as Monday.
                var tuesdayScheduleTime = runtimeComplexType.AddProperty(
                    "TuesdayScheduleTime",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("TuesdayScheduleTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<TuesdayScheduleTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                tuesdayScheduleTime.AddAnnotation("Cosmos:PropertyName", "TuesdayScheduleTime");
                tuesdayScheduleTime.AddAnnotation("Relational:ColumnType", "datetime");
                tuesdayScheduleTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required bool for Tuesday, mapped like the Monday flag.
                var isTuesdayEnabled = runtimeComplexType.AddProperty(
                    "IsTuesdayEnabled",
                    typeof(bool),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsTuesdayEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsTuesdayEnabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                isTuesdayEnabled.AddAnnotation("Cosmos:PropertyName", "IsTuesdayEnabled");
                isTuesdayEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required time for Wednesday, mapped like the other day times.
                var wednesdayScheduleTime = runtimeComplexType.AddProperty(
                    "WednesdayScheduleTime",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("WednesdayScheduleTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<WednesdayScheduleTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                wednesdayScheduleTime.AddAnnotation("Cosmos:PropertyName", "WednesdayScheduleTime");
                wednesdayScheduleTime.AddAnnotation("Relational:ColumnType", "datetime");
                wednesdayScheduleTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required bool for Wednesday, mapped like the other day flags.
                var isWednesdayEnabled = runtimeComplexType.AddProperty(
                    "IsWednesdayEnabled",
                    typeof(bool),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsWednesdayEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsWednesdayEnabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                isWednesdayEnabled.AddAnnotation("Cosmos:PropertyName", "IsWednesdayEnabled");
                isWednesdayEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required time for Thursday, mapped like the other day times. The next call adds
                // the Friday flag, so no Thursday flag is added anywhere in this method.
                var thursdayScheduleTime = runtimeComplexType.AddProperty(
                    "ThursdayScheduleTime",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("ThursdayScheduleTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<ThursdayScheduleTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                thursdayScheduleTime.AddAnnotation("Cosmos:PropertyName", "ThursdayScheduleTime");
                thursdayScheduleTime.AddAnnotation("Relational:ColumnType", "datetime");
                thursdayScheduleTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required bool for Friday. It is added before FridayScheduleTime, while for the
                // earlier days the time comes first. The fourteen AddProperty calls here still
                // match propertyCount 14.
                var isFridayEnabled = runtimeComplexType.AddProperty(
                    "IsFridayEnabled",
                    typeof(bool),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsFridayEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsFridayEnabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                isFridayEnabled.AddAnnotation("Cosmos:PropertyName", "IsFridayEnabled");
                isFridayEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required time for Friday, mapped like the other day times.
                var fridayScheduleTime = runtimeComplexType.AddProperty(
                    "FridayScheduleTime",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("FridayScheduleTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<FridayScheduleTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                fridayScheduleTime.AddAnnotation("Cosmos:PropertyName", "FridayScheduleTime");
                fridayScheduleTime.AddAnnotation("Relational:ColumnType", "datetime");
                fridayScheduleTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required bool for Saturday, mapped like the other day flags.
                var isSaturdayEnabled = runtimeComplexType.AddProperty(
                    "IsSaturdayEnabled",
                    typeof(bool),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsSaturdayEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsSaturdayEnabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                isSaturdayEnabled.AddAnnotation("Cosmos:PropertyName", "IsSaturdayEnabled");
                isSaturdayEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required time for Saturday, mapped like the other day times.
                var saturdayScheduleTime = runtimeComplexType.AddProperty(
                    "SaturdayScheduleTime",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("SaturdayScheduleTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<SaturdayScheduleTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                saturdayScheduleTime.AddAnnotation("Cosmos:PropertyName", "SaturdayScheduleTime");
                saturdayScheduleTime.AddAnnotation("Relational:ColumnType", "datetime");
                saturdayScheduleTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required bool for Sunday, mapped like the other day flags.
                var isSundayEnabled = runtimeComplexType.AddProperty(
                    "IsSundayEnabled",
                    typeof(bool),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("IsSundayEnabled", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<IsSundayEnabled>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                isSundayEnabled.AddAnnotation("Cosmos:PropertyName", "IsSundayEnabled");
                isSundayEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required time for Sunday; this is the last of the fourteen schedule properties.
                var sundayScheduleTime = runtimeComplexType.AddProperty(
                    "SundayScheduleTime",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetProperty("SundayScheduleTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::PrineMex.Domain.ScanSchedules.ScanScheduleBase).GetField("<SundayScheduleTime>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.FieldDuringConstruction,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                sundayScheduleTime.AddAnnotation("Cosmos:PropertyName", "SundayScheduleTime");
                sundayScheduleTime.AddAnnotation("Relational:ColumnType", "datetime");
                sundayScheduleTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type gets the same container, discriminator, table and view
                // annotations as the entity in CreateAnnotations, so its columns resolve to the
                // ScanningTarget table.
                runtimeComplexType.AddAnnotation("Cosmos:ContainerName", null);
                runtimeComplexType.AddAnnotation("Cosmos:DiscriminatorProperty", "Type");
                runtimeComplexType.AddAnnotation("Cosmos:DiscriminatorValue", null);
                // Stores the complex-type columns in the same ScanningTarget table as the owning
                // entity, not in a table of their own.
                runtimeComplexType.AddAnnotation("Relational:TableName", "ScanningTarget");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned for callers that need the complex property; the runtime entity type
                // already holds it.
                return complexProperty;
            }
        }
    }
}
