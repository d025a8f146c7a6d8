/*
 * Describes one entity type to the Entity Framework Core runtime model so a SQL Server context can
 * map VMwareWorkspaceOneUemUser objects to rows without building the model from conventions at
 * startup. Create adds the entity type with its scalar properties, primary key and index to the
 * shared RuntimeModel. CreateForeignKey1 links OrganizationGroupId to an organization group entity
 * and adds the users collection on that side. CreateAnnotations binds the type to a table.
 * CreateForeignKey1 looks up properties and keys by name with FindProperty and FindKey, so Create,
 * and the principal type's own key on Id, must exist before it is called.
 */
using Microsoft.EntityFrameworkCore.Metadata;

namespace PrineMex.DL.CompiledModels
{
	#pragma warning disable 219, 612, 618
	#nullable disable

	/// <summary>
	/// Holds no state of its own: its three static methods write into the RuntimeModel and the
	/// RuntimeEntityType objects passed to them.
	/// </summary>
	[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
	public class VMwareWorkspaceOneUemUserEntityType
	{
		/// <summary>
		/// Registers the type under its full CLR name and returns it with properties, primary key
		/// and index in place, but with no foreign key and no table annotations yet; a null
		/// baseEntityType makes it a root type with no inheritance.
		/// </summary>
		public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
		{
			// The counts size the type's member collections; they agree with what Create adds
			// below: 24 AddProperty calls, one AddKey and one unnamed AddIndex.
			var runtimeEntityType = model.AddEntityType(
				"PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser",
				typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser),
				baseEntityType,
				propertyCount: 24,
				navigationCount: 1,
				foreignKeyCount: 1,
				unnamedIndexCount: 1,
				keyCount: 1);

			// Reflection looks up the public property and the compiler's auto-property backing
			// field by name, so renaming Id on the domain class without changing these strings
			// leaves GetProperty and GetField returning null. OnAdd with sentinel 0 means an
			// entity whose Id is still 0 is inserted without an Id and the database supplies one,
			// for example 17. PropertySaveBehavior.Throw then makes any later change to that saved
			// Id, say to 18, raise an error on save instead of updating the key.
			var id = runtimeEntityType.AddProperty(
				"Id",
				typeof(int),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
				sentinel: 0);
			// The column name repeats the property name; changing either string alone remaps the
			// property to a different column.
			id.AddAnnotation("Relational:ColumnName", "Id");
			// IdentityColumn makes SQL Server's IDENTITY produce the key, which is what the OnAdd
			// setting above relies on for new rows.
			id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

			// About sets the pattern for the string columns: nullable, at most 200 characters, and
			// PreferField, so EF reads and writes the backing field directly and skips any logic
			// in the property's getter or setter.
			var about = runtimeEntityType.AddProperty(
				"About",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("About", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<About>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			about.AddAnnotation("Relational:ColumnName", "About");
			// The explicit column type pins the SQL type to nvarchar(200), so the database column
			// and maxLength 200 agree on the same limit for a value such as a 201-character text.
			about.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			// None turns off identity or sequence generation for this column; its value comes only
			// from the object being saved, and a null is stored as NULL.
			about.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// AccountType, Device, DisplayName, Domain, Email and the later nvarchar(200) columns
			// repeat the About configuration, differing only in name.
			var accountType = runtimeEntityType.AddProperty(
				"AccountType",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("AccountType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<AccountType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			accountType.AddAnnotation("Relational:ColumnName", "AccountType");
			accountType.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			accountType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var device = runtimeEntityType.AddProperty(
				"Device",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Device", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Device>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			device.AddAnnotation("Relational:ColumnName", "Device");
			device.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			device.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var displayName = runtimeEntityType.AddProperty(
				"DisplayName",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("DisplayName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<DisplayName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			displayName.AddAnnotation("Relational:ColumnName", "DisplayName");
			displayName.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			displayName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var domain = runtimeEntityType.AddProperty(
				"Domain",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Domain", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Domain>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			domain.AddAnnotation("Relational:ColumnName", "Domain");
			domain.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			domain.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var email = runtimeEntityType.AddProperty(
				"Email",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Email", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Email>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			email.AddAnnotation("Relational:ColumnName", "Email");
			email.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			email.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// A nullable bool with sentinel null: no column type annotation is added, so the SQL
			// Server default mapping for bool, bit, is used, and null becomes NULL rather than
			// false.
			var enableMessaging = runtimeEntityType.AddProperty(
				"EnableMessaging",
				typeof(bool?),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("EnableMessaging", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<EnableMessaging>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				sentinel: null);
			enableMessaging.AddAnnotation("Relational:ColumnName", "EnableMessaging");
			enableMessaging.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// ExternalId is a plain optional string column; no key, index or uniqueness is
			// declared on it, so duplicates and nulls are both accepted.
			var externalId = runtimeEntityType.AddProperty(
				"ExternalId",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("ExternalId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<ExternalId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			externalId.AddAnnotation("Relational:ColumnName", "ExternalId");
			externalId.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			externalId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var firstName = runtimeEntityType.AddProperty(
				"FirstName",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("FirstName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<FirstName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			firstName.AddAnnotation("Relational:ColumnName", "FirstName");
			firstName.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			firstName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// GroupName is typed int? in the domain class, so it maps to a nullable int column
			// with the provider's default int type and holds numbers, not text.
			var groupName = runtimeEntityType.AddProperty(
				"GroupName",
				typeof(int?),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("GroupName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<GroupName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				sentinel: null);
			groupName.AddAnnotation("Relational:ColumnName", "GroupName");
			groupName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// LastLogin is stored as text in nvarchar(200), not as a date type, so the database
			// neither checks nor sorts its contents as dates.
			var lastLogin = runtimeEntityType.AddProperty(
				"LastLogin",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("LastLogin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<LastLogin>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			lastLogin.AddAnnotation("Relational:ColumnName", "LastLogin");
			lastLogin.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			lastLogin.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var lastName = runtimeEntityType.AddProperty(
				"LastName",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("LastName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<LastName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			lastName.AddAnnotation("Relational:ColumnName", "LastName");
			lastName.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			lastName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Locale follows the same optional 200-character text mapping as the other string
			// columns, with no format checks at the model level.
			var locale = runtimeEntityType.AddProperty(
				"Locale",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Locale", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Locale>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			locale.AddAnnotation("Relational:ColumnName", "Locale");
			locale.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			locale.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// OperatingSystems is a non-nullable DateTime, so its column is required. Its sentinel
			// equals default(DateTime), the value EF treats as not set.
			var os = runtimeEntityType.AddProperty(
				"OperatingSystems",
				typeof(global::System.DateTime),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("OperatingSystems", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<OperatingSystems>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
			os.AddAnnotation("Relational:ColumnName", "OperatingSystems");
			// SQL Server datetime stores time in steps of roughly a third of a millisecond,
			// rounding fractions to .000, .003 or .007 seconds, so a value read back can differ
			// slightly from the one saved.
			os.AddAnnotation("Relational:ColumnType", "datetime");
			os.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// PhoneNumber is free text up to 200 characters with no format constraint in the
			// model.
			var phoneNumber = runtimeEntityType.AddProperty(
				"PhoneNumber",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("PhoneNumber", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<PhoneNumber>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			phoneNumber.AddAnnotation("Relational:ColumnName", "PhoneNumber");
			phoneNumber.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			phoneNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Platforms, like GroupName and Type, is a nullable int with sentinel null, stored
			// with the default int mapping and no length or type annotation.
			var platforms = runtimeEntityType.AddProperty(
				"Platforms",
				typeof(int?),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Platforms", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Platforms>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				sentinel: null);
			platforms.AddAnnotation("Relational:ColumnName", "Platforms");
			platforms.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Status is stored as free text in nvarchar(200); no set of allowed values is enforced
			// by this mapping.
			var status = runtimeEntityType.AddProperty(
				"Status",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			status.AddAnnotation("Relational:ColumnName", "Status");
			status.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var syncDate = runtimeEntityType.AddProperty(
				"SyncDate",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("SyncDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<SyncDate>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 50);
			syncDate.AddAnnotation("Relational:ColumnName", "SyncDate");
			syncDate.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			syncDate.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Type is a nullable int column; the variable name type only holds the property
			// builder and does not affect the mapping.
			var type = runtimeEntityType.AddProperty(
				"Type",
				typeof(int?),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Type", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				sentinel: null);
			type.AddAnnotation("Relational:ColumnName", "Type");
			type.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// UemUserType is a nullable bool, mapped to bit like EnableMessaging, with NULL kept
			// apart from false.
			var uemUserType = runtimeEntityType.AddProperty(
				"UemUserType",
				typeof(bool?),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("UemUserType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<UemUserType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				sentinel: null);
			uemUserType.AddAnnotation("Relational:ColumnName", "UemUserType");
			uemUserType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Uuid is kept as a 200-character string rather than a uniqueidentifier column, so
			// values are stored and compared as text.
			var uuid = runtimeEntityType.AddProperty(
				"Uuid",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("Uuid", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<Uuid>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			uuid.AddAnnotation("Relational:ColumnName", "Uuid");
			uuid.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			uuid.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// UserName is optional text; no index or unique constraint is declared on it here, so
			// two rows may share a name.
			var userName = runtimeEntityType.AddProperty(
				"UserName",
				typeof(string),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("UserName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<UserName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				maxLength: 200);
			userName.AddAnnotation("Relational:ColumnName", "UserName");
			userName.AddAnnotation("Relational:ColumnType", "nvarchar(200)");
			userName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// OrganizationGroupId is the foreign key column that CreateForeignKey1 finds by this
			// exact name. As a non-nullable int with no value generation, every user row must
			// carry a group id, and a new entity left at 0 keeps that value, so it must be set
			// before saving.
			var organizationGroupId = runtimeEntityType.AddProperty(
				"OrganizationGroupId",
				typeof(int),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetProperty("OrganizationGroupId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser).GetField("<OrganizationGroupId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				sentinel: 0);
			// With no column type annotation this uses the default int mapping, matching the int
			// Id key it references on the principal side.
			organizationGroupId.AddAnnotation("Relational:ColumnName", "OrganizationGroupId");
			organizationGroupId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// The primary key is Id alone; EF uses it to track each loaded instance, and a second
			// tracked object with the same Id in one context is rejected.
			var key = runtimeEntityType.AddKey(
				new[] { id });
			// SetPrimaryKey marks this key as the primary one, so its single column is used for
			// identity, for updates and deletes, and as the target of other types' foreign keys.
			runtimeEntityType.SetPrimaryKey(key);

			// A non-unique index on OrganizationGroupId speeds lookups and joins from a group to
			// its users; many users may share one group id.
			var index = runtimeEntityType.AddIndex(
				new[] { organizationGroupId });

			// The caller still has to run CreateForeignKey1 and CreateAnnotations on this object
			// to complete the relationship and table mapping.
			return runtimeEntityType;
		}

		/// <summary>
		/// Connects this type as dependent to principalEntityType through OrganizationGroupId.
		/// principalEntityType.FindKey on its Id property returns null if the principal has no key
		/// over exactly that property, so the principal must be built with its key before this
		/// runs.
		/// </summary>
		public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
		{
			// Restrict stops EF from cascading a delete: removing a group that users still
			// reference fails on save instead of deleting those users or clearing their
			// OrganizationGroupId, which could not hold null anyway.
			var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("OrganizationGroupId") },
				principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
				principalEntityType,
				deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

			// The navigation is added to the principal, not the user: onDependent false puts a
			// List of users on the organization group class under the property name
			// VMwareWorkspaceOneUemUser. The binding flags include NonPublic, so that property and
			// its backing field may be non-public. It is not eagerly loaded; lazyLoadingEnabled
			// only has an effect when lazy loading is configured on the context, otherwise the
			// list stays unloaded until Include or explicit loading fills it.
			var vMwareWorkspaceOneUemOrganizationGroup = principalEntityType.AddNavigation("VMwareWorkspaceOneUemUser",
				runtimeForeignKey,
				onDependent: false,
				typeof(global::System.Collections.Generic.List<PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemUser>),
				propertyInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemOrganizationGroup).GetProperty("VMwareWorkspaceOneUemUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(PrineMex.Domain.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemOrganizationGroup).GetField("<VMwareWorkspaceOneUemUser>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				eagerLoaded: false,
				lazyLoadingEnabled: true);

			// No navigation from the user back to the group is added here, so from a user only the
			// OrganizationGroupId value is reachable.
			return runtimeForeignKey;
		}

		/// <summary>
		/// Sets the relational mapping on the entity type: table VMwareWorkspaceOneUemUsers in the
		/// dbo schema, with the null function, SQL query and view entries meaning the type is read
		/// from and written to that table only.
		/// </summary>
		public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
		{
			runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
			runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
			runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
			runtimeEntityType.AddAnnotation("Relational:TableName", "VMwareWorkspaceOneUemUsers");
			runtimeEntityType.AddAnnotation("Relational:ViewName", null);
			runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
			// With the OUTPUT clause turned off, the SQL Server provider reads back the generated
			// Id after an insert without OUTPUT, which keeps saves working where OUTPUT is not
			// allowed, such as tables that carry triggers.
			runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
		}
	}
}
