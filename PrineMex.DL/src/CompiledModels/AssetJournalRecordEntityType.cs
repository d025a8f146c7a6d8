/*
 * Builds Entity Framework Core's precompiled runtime metadata for AssetJournalRecord, so the model
 * can be loaded without running the usual convention-based model building. Create registers the
 * entity type on the given RuntimeModel. It maps each property to the public property and its
 * compiler-generated backing field, sets the column type, nullability and length, and makes Id the
 * primary key. CreateAnnotations then takes the entity type that Create returned and attaches the
 * table-level mapping to dbo.tblAssetJournal.
 */
using System;
using System.Linq.Expressions;
using System.Numerics;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrineMex.Domain.Lec;
using PrineMex.Domain.DBProducer;
using PrineMex.Domain.Lec.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace PrineMex.DL.CompiledModels;

/// <summary>
/// The attribute marks this type as Entity Framework internal surface; the class is only a holder
/// for two static methods and keeps no state.
/// </summary>
[EntityFrameworkInternal]
public class AssetJournalRecordEntityType
{
	/// <summary>
	/// Each property uses PropertyAccessMode.PreferField, so EF reads and writes the
	/// `&lt;Name&gt;k__BackingField` field directly rather than going through the property setter.
	/// Renaming a property or turning it from auto-implemented into a hand-written one breaks the
	/// GetField lookups, which return null.
	/// </summary>
	public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
	{
		// Snapshot change tracking means EF detects modifications by comparing current values
		// against a copy taken when the entity was attached. A null base type with no
		// discriminator makes this a standalone root type with no inheritance mapping.
		RuntimeEntityType runtimeEntityType = model.AddEntityType("PrineMex.Domain.DBProducer.AssetJournalRecord", typeof(AssetJournalRecord), baseEntityType, sharedClrType: false, changeTrackingStrategy: ChangeTrackingStrategy.Snapshot, indexerPropertyInfo: null, propertyBag: false, discriminatorProperty: null, discriminatorValue: null, derivedTypesCount: 0, propertyCount: 8, complexPropertyCount: 0, navigationCount: 0, skipNavigationCount: 0, servicePropertyCount: 0, foreignKeyCount: 0, unnamedIndexCount: 0, namedIndexCount: 0, keyCount: 1, triggerCount: 0);
		// OnAdd combined with the IdentityColumn strategy lets the database assign Id on insert.
		// The Throw after-save behaviour makes any change to Id on an already saved entity raise
		// an exception. The sentinel is the value EF treats as unset, so it asks the database to
		// generate the key.
		RuntimeProperty runtimeProperty = runtimeEntityType.AddProperty("Id", typeof(int), typeof(AssetJournalRecord).GetProperty("Id", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.DBProducer.AssetJournalRecord).GetField("<Id>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, ValueGenerated.OnAdd, PropertySaveBehavior.Save, PropertySaveBehavior.Throw, sentinel: 0L);
		runtimeProperty.AddAnnotation("Relational:ColumnType", "bigint");
		runtimeProperty.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
		RuntimeProperty runtimeProperty2 = runtimeEntityType.AddProperty("Action", typeof(global::PrineMex.Domain.DBProducer.Enums.AssetJournalCrudAction), typeof(AssetJournalRecord).GetProperty("Action", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), typeof(AssetJournalRecord).GetField("<Action>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, ValueGenerated.Never);
		// The sentinel is given in provider form, meaning the enum's stored numeric value 0,
		// rather than as an enum member.
		runtimeProperty2.SetSentinelFromProviderValue(0);
		// None means no identity or sequence is attached to this column; the value always comes
		// from the entity.
		runtimeProperty2.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
		// Caller is required (nullable false), and the trailing 128 is its maximum length.
		RuntimeProperty runtimeProperty3 = runtimeEntityType.AddProperty("Caller", typeof(string), typeof(AssetJournalRecord).GetProperty("Caller", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), typeof(AssetJournalRecord).GetField("<Caller>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, 128);
		runtimeProperty3.AddAnnotation("Relational:ColumnType", "nvarchar");
		runtimeProperty3.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
		// Date is registered through the long positional overload. The run of nulls fills the
		// optional facets, such as length, unicode, precision and value converter, and leaves them
		// unset. The final argument is the sentinel.
		RuntimeEntityType runtimeEntityType2 = runtimeEntityType;
		string name = "Date";
		Type clrType = typeof(DateTime);
		PropertyInfo propertyInfo = typeof(AssetJournalRecord).GetProperty("Date", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
		FieldInfo fieldInfo = typeof(AssetJournalRecord).GetField("<Date>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
		PropertyAccessMode propertyAccessMode = PropertyAccessMode.PreferField;
		bool nullable = false;
		bool concurrencyToken = false;
		ValueGenerated valueGenerated = ValueGenerated.Never;
		PropertySaveBehavior propertySaveBehavior = PropertySaveBehavior.Save;
		PropertySaveBehavior propertySaveBehavior2 = PropertySaveBehavior.Save;
		RuntimeKey key;
		// new DateTime(1, 1, 1) equals default(DateTime), so an unassigned Date is the sentinel
		// value.
		object obj = new DateTime(1, 1, 1);
		RuntimeProperty runtimeProperty4 = runtimeEntityType2.AddProperty(name, clrType, propertyInfo, fieldInfo, propertyAccessMode, nullable, concurrencyToken, valueGenerated, propertySaveBehavior, propertySaveBehavior2, null, null, null, null, null, null, null, null, null, null, null, null, obj);
		runtimeProperty4.AddAnnotation("Relational:ColumnType", "datetime");
		runtimeProperty4.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
		// DeviceId, TargetId and TargetType are optional; of these three, DeviceId and TargetId
		// are capped at 128 characters.
		RuntimeProperty runtimeProperty5 = runtimeEntityType.AddProperty("DeviceId", typeof(string), typeof(AssetJournalRecord).GetProperty("DeviceId", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), typeof(AssetJournalRecord).GetField("<DeviceId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, 128);
		runtimeProperty5.AddAnnotation("Relational:ColumnType", "nvarchar");
		runtimeProperty5.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
		// ExecutionId passes no maximum length, so only the nvarchar column type bounds it.
		RuntimeProperty runtimeProperty6 = runtimeEntityType.AddProperty("ExecutionId", typeof(string), typeof(AssetJournalRecord).GetProperty("ExecutionId", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), typeof(AssetJournalRecord).GetField("<ExecutionId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, ValueGenerated.Never);
		runtimeProperty6.AddAnnotation("Relational:ColumnType", "nvarchar");
		runtimeProperty6.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
		RuntimeProperty runtimeProperty7 = runtimeEntityType.AddProperty("TargetId", typeof(string), typeof(AssetJournalRecord).GetProperty("TargetId", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), typeof(AssetJournalRecord).GetField("<TargetId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, 128);
		runtimeProperty7.AddAnnotation("Relational:ColumnType", "nvarchar");
		runtimeProperty7.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
		// TargetType also passes no maximum length, unlike DeviceId and TargetId.
		RuntimeProperty runtimeProperty8 = runtimeEntityType.AddProperty("TargetType", typeof(string), typeof(AssetJournalRecord).GetProperty("TargetType", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), typeof(AssetJournalRecord).GetField("<TargetType>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save);
		runtimeProperty8.AddAnnotation("Relational:ColumnType", "nvarchar");
		runtimeProperty8.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
		// TargetVersion is capped at 50 characters.
		RuntimeProperty runtimeProperty9 = runtimeEntityType.AddProperty("TargetVersion", typeof(string), typeof(AssetJournalRecord).GetProperty("TargetVersion", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly), typeof(AssetJournalRecord).GetField("<TargetVersion>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, ValueGenerated.Never, PropertySaveBehavior.Save, PropertySaveBehavior.Save, 50);
		runtimeProperty9.AddAnnotation("Relational:ColumnType", "nvarchar");
		runtimeProperty9.AddAnnotation(SqlServerAnnotationNames.ValueGenerationStrategy, Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
		// The key can only be built after the Id property exists. It consists of Id alone and
		// becomes the entity's only key.
		key = runtimeEntityType.AddKey(new[] { runtimeProperty });
		runtimeEntityType.SetPrimaryKey(key);
		return runtimeEntityType;
	}

	/// <summary>
	/// The entity is mapped to a table rather than to a function or raw SQL query, which is why
	/// those annotations are null. It stays included in migrations because
	/// IsTableExcludedFromMigrations is false.
	/// </summary>
	public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
	{
		runtimeEntityType.AddAnnotation("Relational:ExceptionProcessor", null);
		runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
		runtimeEntityType.AddAnnotation("Relational:GeneratedRoutineReturnValueName", null);
		runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
		runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
		runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
		// The table name differs from the CLR type name, so queries and migrations target
		// tblAssetJournal in the dbo schema.
		runtimeEntityType.AddAnnotation("Relational:TableName", "tblAssetJournal");
	}
}
