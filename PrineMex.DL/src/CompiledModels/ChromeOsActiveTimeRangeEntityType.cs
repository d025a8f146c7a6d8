/*
 * Builds the runtime Entity Framework Core metadata for the ChromeOsActiveTimeRange entity so the
 * model can be used without building it from conventions at startup. Create registers the entity's
 * five properties, its primary key on CRM_FIELD_ID and an index on RANK. CreateForeignKey1 then
 * links RANK to the CRM_FIELD_ID key of a principal entity and adds the ActiveTimeRanges
 * collection on ChromeOs. It needs Create to have run on the declaring type, and the principal's
 * key to exist, because it finds both by name. CreateAnnotations adds the table mapping to
 * dbo.CHROMEOS_ACTIVETIMERANGE.
 */
namespace PrineMex.DL.CompiledModels
{
	#pragma warning disable 219, 612, 618
	#nullable disable

	/// <summary>
	/// The attribute flags the class as Entity Framework Core internal API, meant for use by the
	/// framework's model loading rather than application code.
	/// </summary>
	[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
	public class ChromeOsActiveTimeRangeEntityType
	{
		/// <summary>
		/// Returns the entity type it adds to the model, so the FK and annotation methods can be
		/// applied to the same instance afterwards.
		/// </summary>
		public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
		{
			// The counts size the entity's collections up front and match what follows: five
			// AddProperty calls, one foreign key added later, one unnamed index and one key, so
			// adding a member means updating them too.
			var runtimeEntityType = model.AddEntityType(
				"PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange",
				typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange),
				baseEntityType,
				propertyCount: 5,
				foreignKeyCount: 1,
				unnamedIndexCount: 1,
				keyCount: 1);

			// PreferField makes EF read and write the compiler backing field directly, so renaming
			// the property or giving it a body changes the field name these lookups depend on.
			var cRM_FIELD_ID = runtimeEntityType.AddProperty("CRM_FIELD_ID", typeof(int),
				propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetProperty("CRM_FIELD_ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetField("<CRM_FIELD_ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				sentinel: 0,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			cRM_FIELD_ID.AddAnnotation("Relational:ColumnName", "CRM_FIELD_ID");
			// IdentityColumn maps the key to a SQL Server identity column, which is where the
			// OnAdd value comes from.
			cRM_FIELD_ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

			// Declared as a nullable int, so rows may omit it and nothing is generated for it.
			var eNDDATE = runtimeEntityType.AddProperty("ENDDATE", typeof(int?),
				propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetProperty("ENDDATE", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetField("<ENDDATE>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			eNDDATE.AddAnnotation("Relational:ColumnName", "ENDDATE");
			eNDDATE.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// RANK is a non-nullable int with no valueGenerated setting; it is the column
			// CreateForeignKey1 uses as the foreign key, so every row must carry a value.
			var rANK = runtimeEntityType.AddProperty("RANK", typeof(int),
				propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetProperty("RANK", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetField("<RANK>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				sentinel: 0,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			rANK.AddAnnotation("Relational:ColumnName", "RANK");
			rANK.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			var sTARTDATE = runtimeEntityType.AddProperty("STARTDATE", typeof(global::System.DateTime?),
				propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetProperty("STARTDATE", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetField("<STARTDATE>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				nullable: true,
				valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			sTARTDATE.AddAnnotation("Relational:ColumnName", "STARTDATE");
			// Only the two DateTime properties get an explicit datetime2 column type.
			sTARTDATE.AddAnnotation("Relational:ColumnType", "datetime2");
			sTARTDATE.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// Non-nullable DateTime whose sentinel is DateTime's default value, so an unset value
			// reads as January 1 of year 1.
			var tIMEZONEBIAS = runtimeEntityType.AddProperty("TIMEZONEBIAS", typeof(global::System.DateTime),
				propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetProperty("TIMEZONEBIAS", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange).GetField("<TIMEZONEBIAS>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified),
				afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
				beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
			tIMEZONEBIAS.AddAnnotation("Relational:ColumnName", "TIMEZONEBIAS");
			tIMEZONEBIAS.AddAnnotation("Relational:ColumnType", "datetime2");
			tIMEZONEBIAS.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			// The primary key is the single CRM_FIELD_ID column; CreateForeignKey1 finds a
			// principal's key the same way, by its CRM_FIELD_ID property.
			var key = runtimeEntityType.AddKey(
				new[] { cRM_FIELD_ID });
			runtimeEntityType.SetPrimaryKey(key);

			// Indexing RANK speeds the lookups of all ranges that belong to one principal through
			// the foreign key.
			var index = runtimeEntityType.AddIndex(
				new[] { rANK });

			return runtimeEntityType;
		}

		/// <summary>
		/// Both arguments must already hold their properties and keys, since FindProperty and
		/// FindKey search by name and do not create anything.
		/// </summary>
		public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
		{
			// Cascade means deleting a principal row deletes its ranges; required marks the
			// relationship as mandatory, in line with RANK being non-nullable.
			var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RANK") },
				principalEntityType.FindKey(new[] { principalEntityType.FindProperty("CRM_FIELD_ID") }),
				principalEntityType,
				deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
				required: true);

			// onDependent false places the navigation on the principal side, as a List of ranges
			// on ChromeOs; the range entity itself has no navigation back.
			var activeTimeRanges = principalEntityType.AddNavigation("ActiveTimeRanges",
				runtimeForeignKey,
				onDependent: false,
				typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.ChromeOs.ChromeOsActiveTimeRange>),
				propertyInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetProperty("ActiveTimeRanges", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(global::PrineMex.Domain.ChromeOs.ChromeOs).GetField("<ActiveTimeRanges>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
				propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
				eagerLoaded: false,
				lazyLoadingEnabled: true);

			return runtimeForeignKey;
		}

		/// <summary>
		/// Call this on the entity type returned by Create, so that the table mapping is attached
		/// to that same instance.
		/// </summary>
		public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
		{
			// Null function, SQL query and view entries leave the entity mapped to its table only.
			runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
			runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
			runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
			runtimeEntityType.AddAnnotation("Relational:TableName", "CHROMEOS_ACTIVETIMERANGE");
			runtimeEntityType.AddAnnotation("Relational:ViewName", null);
			runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
			// False keeps the table under migrations, so schema changes to this entity appear in
			// future migrations.
			runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
		}
	}
}
