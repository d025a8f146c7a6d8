#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks this type as part of EF Core's internal surface, so EF Core's
    /// analyzer can warn when application code calls it directly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class SystemCredentialEntityType
    {
        /// <summary>
        /// Builds the runtime metadata for SystemCredential so the context can use it without
        /// building the model at startup. Every property name, CLR type, length and nullability
        /// here must match the domain class and the dbo.SystemCredential table. When the class or
        /// table changes, this file must change with it, or reads and writes will disagree with the
        /// database.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount must equal the number of AddProperty and AddKey calls
            // below, which are 25 and 1. Adding or removing a property without updating the count
            // breaks the model.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemCredential",
                typeof(global::PrineMex.Domain.SystemCredential),
                baseEntityType,
                propertyCount: 25,
                keyCount: 1);

            // ID is the only key column. ValueGenerated.OnAdd together with sentinel 0 means an
            // entity whose ID is still 0 is treated as new, and the database supplies the value. A
            // nonzero ID on a new entity is sent as an explicit value into the identity column.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Id", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            // Annotations are stored under their exact key string. This entry uses the key
            // RelationalColumnMapping, so it is a separate entry from the RelationalTypeMapping
            // entries that most string properties below receive.
            iD.AddAnnotation("RelationalColumnMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // IdentityColumn means the table assigns ID on insert. The value reaches the entity
            // only after SaveChanges completes.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable, with a 200-character limit. EF does not check the length before saving, so
            // longer values fail in the database instead.
            var customer = runtimeEntityType.AddProperty(
                "Customer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Customer", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Customer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Most length-limited string properties below carry this same mapping text. What tells
            // their columns apart is the maxLength passed to each AddProperty call, not this
            // annotation.
            customer.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // With strategy None, neither EF nor SQL Server produces a value for Customer.
            // Whatever the entity holds, null included, is what the INSERT or UPDATE sends.
            customer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, with a 150-character limit.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Description", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Description>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // This is the same mapping text as Customer's. The 150-character limit comes from the
            // AddProperty call above, not from this annotation.
            description.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // With no generation strategy, a Description left null on a new entity is inserted as
            // NULL, and no database default replaces it.
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable int whose sentinel is 0. There is no value generation, so 0 is
            // written as is.
            var encrypted = runtimeEntityType.AddProperty(
                "Encrypted",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Encrypted", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Encrypted>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            // Encrypted gets no RelationalTypeMapping annotation, so its column type follows from
            // the int CLR type. With strategy None, an entity holding 0 inserts 0, and the
            // sentinel plays no part.
            encrypted.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable Guid. A null value stores NULL rather than an empty Guid.
            var inventoryCredentialGUID = runtimeEntityType.AddProperty(
                "InventoryCredentialGUID",
                typeof(global::System.Guid?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("InventoryCredentialGUID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<InventoryCredentialGUID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // This names the provider's Guid mapping rather than the string mapping text used
            // elsewhere. The column is therefore handled as a SQL Server uniqueidentifier, not as
            // text.
            inventoryCredentialGUID.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerGuidTypeMapping");
            // None means no Guid is created on insert by EF or by the table. Code that wants a
            // value in InventoryCredentialGUID has to assign one before SaveChanges.
            inventoryCredentialGUID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable bool, so the column always gets a value, false by default.
            var global = runtimeEntityType.AddProperty(
                "Global",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Global", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Global>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false);
            // Global has no value generation, so its false sentinel has no effect. EF cannot tell
            // an unset Global from one set to false, and both are written as false.
            global.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable with no maxLength, so its length is left to the provider's default string
            // mapping. It is not limited like the other string columns.
            var domain = runtimeEntityType.AddProperty(
                "Domain",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Domain", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Domain>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Domain has neither a maxLength nor a RelationalTypeMapping annotation. With strategy
            // None, its value, including null, is written exactly as the entity holds it.
            domain.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, with a 128-character limit.
            var group = runtimeEntityType.AddProperty(
                "Group",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Group", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Group>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // The property is named Group, a reserved word in SQL. EF Core's SQL Server provider
            // brackets the identifiers it emits, so the name works in generated statements as is.
            group.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // No generation strategy, so a null Group on the entity is stored as NULL. Any value
            // up to 128 characters is sent unchanged.
            group.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, with a 100-character limit.
            var info = runtimeEntityType.AddProperty(
                "Info",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Info", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Info>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // This is the same mapping text as the other bounded strings. The 100-character limit
            // on Info comes from its AddProperty call.
            info.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // With strategy None, Info is written only from the entity's value, and the database
            // supplies nothing.
            info.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // An int, not a bool, so values other than 0 and 1 can be stored and come back
            // unchanged.
            var isInherited = runtimeEntityType.AddProperty(
                "IsInherited",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("IsInherited", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<IsInherited>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            // There is no type mapping annotation, so the column type comes from int. With
            // strategy None, an IsInherited of 0 is inserted as 0 rather than being skipped or
            // defaulted.
            isInherited.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A byte, so values must fit between 0 and 255. A wider value from code would not fit
            // this column type.
            var privilegeElevationMechanism = runtimeEntityType.AddProperty(
                "PrivilegeElevationMechanism",
                typeof(byte),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("PrivilegeElevationMechanism", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<PrivilegeElevationMechanism>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: (byte)0);
            // A C# byte holds 0 to 255, the same range as SQL Server tinyint. Arithmetic in
            // unchecked code wraps before the value reaches EF: for example, a byte of 255 plus 1,
            // cast back to byte, becomes 0, and 0 is what gets saved.
            privilegeElevationMechanism.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // No generation strategy, so PrivilegeElevationMechanism is always taken from the
            // entity, and 0 is written like any other value.
            privilegeElevationMechanism.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable Guid, mapped the same way as InventoryCredentialGUID.
            var privilegedCredentialGUID = runtimeEntityType.AddProperty(
                "PrivilegedCredentialGUID",
                typeof(global::System.Guid?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("PrivilegedCredentialGUID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<PrivilegedCredentialGUID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // This uses the same Guid mapping as InventoryCredentialGUID, so the column is a
            // uniqueidentifier rather than a string column.
            privilegedCredentialGUID.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerGuidTypeMapping");
            // With strategy None, no Guid is generated for PrivilegedCredentialGUID on insert. It
            // stays null unless code assigns one.
            privilegedCredentialGUID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable bool with false as its sentinel and no value generation.
            var isDefaultForVulnerabilityScanning = runtimeEntityType.AddProperty(
                "IsDefaultForVulnerabilityScanning",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("IsDefaultForVulnerabilityScanning", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<IsDefaultForVulnerabilityScanning>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false);
            // As with ID, this entry uses the RelationalColumnMapping key. It is a separate
            // annotation from any RelationalTypeMapping entry.
            isDefaultForVulnerabilityScanning.AddAnnotation("RelationalColumnMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // No generation strategy, so IsDefaultForVulnerabilityScanning is written exactly as
            // set. A new entity that never touches it stores false.
            isDefaultForVulnerabilityScanning.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable with no maxLength, so it gets the provider's default string mapping.
            var keyEncryptionCertificate = runtimeEntityType.AddProperty(
                "KeyEncryptionCertificate",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("KeyEncryptionCertificate", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<KeyEncryptionCertificate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // KeyEncryptionCertificate gets the shared mapping text but, unlike most annotated
            // strings, no maxLength in its AddProperty call.
            keyEncryptionCertificate.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // With strategy None, a null KeyEncryptionCertificate is sent as NULL, and the
            // database fills in nothing.
            keyEncryptionCertificate.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable int. A null value stores NULL, not 0.
            var resultId = runtimeEntityType.AddProperty(
                "ResultId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("ResultId", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<ResultId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // ResultId has no type mapping annotation and no generation. Create adds no foreign
            // key for it, so here it is a plain nullable int column.
            resultId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A non-nullable bool with no value generation.
            var s = runtimeEntityType.AddProperty(
                "S",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("S", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<S>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false);
            // With strategy None, S is sent as whatever bool the entity holds, and false is
            // written rather than left out.
            s.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable DateTime mapped to SQL Server datetime, not datetime2. Stored values are
            // rounded to about 3 ms. Dates before 1753 cannot be saved, so DateTime.MinValue
            // fails; use null for "no value".
            var modified = runtimeEntityType.AddProperty(
                "Modified",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Modified", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Modified>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // The datetime mapping must stay in step with the column type in the table. Changing
            // one without the other changes rounding and range behaviour.
            modified.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.DateTimeTypeMapping(System.DateTime, datetime, SqlDbType 17)");
            // The database does not stamp Modified. If code leaves it null, the row stores NULL,
            // and no current time is filled in by EF.
            modified.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Not marked nullable, so this is a required column limited to 100 characters. Saving
            // a null value fails.
            var modifiedByUsername = runtimeEntityType.AddProperty(
                "ModifiedByUsername",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("ModifiedByUsername", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<ModifiedByUsername>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 100,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // ModifiedByUsername carries both a RelationalColumnMapping and a
            // RelationalTypeMapping entry with the same text. They are different keys, so both
            // stay on the property.
            modifiedByUsername.AddAnnotation("RelationalColumnMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // This is the same RelationalTypeMapping text as the other bounded strings. The
            // 100-character limit comes from maxLength above.
            modifiedByUsername.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // No generation and not nullable, so code must supply ModifiedByUsername on every
            // insert and on every update that includes it. Nothing fills it in automatically.
            modifiedByUsername.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Not marked nullable, so this is required, with a 1000-character limit. Saving a null
            // value fails.
            var protocol = runtimeEntityType.AddProperty(
                "Protocol",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Protocol", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Protocol>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 1000,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // This is the shared string mapping text. Protocol's 1000-character limit is set by
            // its AddProperty call.
            protocol.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // With strategy None, the required Protocol value must come from the entity, because
            // neither EF nor the table generates one.
            protocol.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, with a 1000-character limit.
            var secret2 = runtimeEntityType.AddProperty(
                "Secret2",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Secret2", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Secret2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 1000,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // This is the same mapping text as the other strings. Secret2's 1000-character limit
            // comes from maxLength above.
            secret2.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // No generation strategy, so a null Secret2 is stored as NULL and any other value is
            // sent as given.
            secret2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // An int, not a bool, with sentinel 0 and no value generation. Any int value
            // round-trips unchanged.
            var skipCredentialCheckBeforeProbe = runtimeEntityType.AddProperty(
                "SkipCredentialCheckBeforeProbe",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("SkipCredentialCheckBeforeProbe", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<SkipCredentialCheckBeforeProbe>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            // SkipCredentialCheckBeforeProbe has no type mapping annotation, so its column type
            // follows from int. With strategy None, 0 is inserted as 0.
            skipCredentialCheckBeforeProbe.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable with no maxLength, unlike Secret2's 1000-character limit. It uses the
            // provider's default string mapping.
            var secret1 = runtimeEntityType.AddProperty(
                "Secret1",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("Secret1", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<Secret1>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Secret1 gets the shared mapping text, but no maxLength was passed to its AddProperty
            // call.
            secret1.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // With strategy None, Secret1 is written only from the entity's value, and null is
            // stored as NULL.
            secret1.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength int.MaxValue marks the column as unbounded, so JSON of any size is stored
            // without a length limit.
            var extraDataJson = runtimeEntityType.AddProperty(
                "ExtraDataJson",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("ExtraDataJson", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<ExtraDataJson>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: int.MaxValue,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // This is the shared mapping text, so no converter is attached. Nothing here parses or
            // checks the text as JSON, and any string, valid JSON or not, is stored as given.
            extraDataJson.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // No generation strategy, so a null ExtraDataJson is stored as NULL rather than as an
            // empty document.
            extraDataJson.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable enum. The mapping shows no converter or type annotation, so it is stored
            // by its underlying numeric value. Renumbering enum members changes how existing rows
            // are read.
            var sshKeyCredentialSubType = runtimeEntityType.AddProperty(
                "SshKeyCredentialSubType",
                typeof(global::PrineMex.Utilities.Credentials.SshCredentialSubType?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("SshKeyCredentialSubType", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<SshKeyCredentialSubType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // With strategy None, a null SshKeyCredentialSubType stores NULL. That is distinct
            // from an enum member whose underlying value is 0, which stores 0.
            sshKeyCredentialSubType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, with a 510-character limit.
            var userApp = runtimeEntityType.AddProperty(
                "UserApp",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemCredential).GetProperty("UserApp", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemCredential).GetField("<UserApp>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 510,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // This is the shared string mapping text. UserApp's 510-character limit comes from
            // maxLength above.
            userApp.AddAnnotation("RelationalTypeMapping", 
                "SqlServer.Infrastructure.Storage.SqlServerTypeMappingSource a2b8a42/1.0");
            // No generation strategy, so UserApp is written as the entity holds it, and null
            // becomes NULL.
            userApp.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key consists of ID alone. Entities with the same ID are the same row for
            // change tracking, so two tracked instances with one nonzero ID conflict.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey alone would leave this as an alternate key. SetPrimaryKey makes it the
            // primary key that identity resolution and updates use.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned entity type is the one already added to the model. Callers pass it to
            // CreateAnnotations to finish its table settings.
            return runtimeEntityType;
        }

        /// <summary>
        /// Applies table-level settings. It must run on the entity type that Create returns.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query, view name and view schema mean the entity maps only
            // to the table below. It does not map to a view, a function or a raw query.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", (object)null);
            // Together with the table name, this fixes the mapping to dbo.SystemCredential.
            // Renaming either makes every query target a different table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // Each null setting is still added as an explicit entry, so the metadata records that
            // no raw SQL query backs this entity.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", (object)null);
            // With schema dbo, queries and updates for this entity name the table as
            // [dbo].[SystemCredential].
            runtimeEntityType.AddAnnotation("Relational:TableName", "SystemCredential");
            // A null view name keeps the entity mapped to the table, so reads do not go through a
            // view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", (object)null);
            // The view schema is null to match the null view name. A schema without a view name
            // would have nothing to qualify.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", (object)null);
            // With the OUTPUT clause off, EF reads the new identity value back with a separate
            // statement instead of OUTPUT on the INSERT. That keeps inserts working if the table
            // has triggers, which SQL Server does not allow alongside a plain OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
