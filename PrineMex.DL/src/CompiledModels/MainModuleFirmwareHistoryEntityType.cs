/*
 * Builds the runtime metadata that maps ModuleFirmwareHistory, so the model can be loaded without
 * building it from conventions at startup. Create registers the entity type with its five scalar
 * properties, its primary key and one index. CreateForeignKey1 then links that type to a principal
 * type and gives MainModule a collection navigation, and CreateAnnotations attaches entity-level
 * annotations. The methods keep no state of their own and work only on the model objects passed
 * in. CreateForeignKey1 needs Create to have run for both this type and the principal type first,
 * because it looks up properties and a key that those calls add.
 */
using PrineMex.DL.Mappings;
#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Every member is static and takes the model objects it changes as parameters, so the class
    /// itself holds no state between calls.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class MainModuleFirmwareHistoryEntityType
    {
        /// <summary>
        /// Adds ModuleFirmwareHistory to the given model and returns the new RuntimeEntityType,
        /// which callers pass on to CreateForeignKey1 and CreateAnnotations; the default null for
        /// baseEntityType adds it as a root type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking detects changes by comparing current values with a copy taken when
            // the entity is attached, so the CLR class needs no change-notification interfaces.
            // The counts describe what is added for this type: five AddProperty calls below, one
            // key, one index added without a name, and the one foreign key added in
            // CreateForeignKey1; keep them in step when adding or removing any of these.
            var runtimeEntityType = model.AddEntityType(p.apl(-2003418206), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory), baseEntityType, sharedClrType: false, changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot, indexerPropertyInfo: default(global::System.Reflection.PropertyInfo), propertyBag: false, discriminatorProperty: default(string), discriminatorValue: default(object), derivedTypesCount: 0, propertyCount: 5, complexPropertyCount: 0, navigationCount: 0, skipNavigationCount: 0, servicePropertyCount: 0, foreignKeyCount: 1, unnamedIndexCount: 1, namedIndexCount: 0, keyCount: 1, triggerCount: 0);

            // iD is a non-nullable Guid with ValueGenerated.Never, so neither EF nor the database
            // supplies it and the caller must assign it before saving. PreferField makes EF read
            // and write the private instance field found by GetField rather than the property, and
            // DeclaredOnly means both members must be declared on ModuleFirmwareHistory itself,
            // not inherited. AfterSaveBehavior.Throw makes EF throw if the key value is changed
            // after the row is saved. The sentinel is the value EF treats as not set.
            var iD = runtimeEntityType.AddProperty(p.apl(-2003548602), typeof(global::System.Guid), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetProperty(p.apl(-2003548602), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetField(p.apl(-2003548609), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw, maxLength: default(global::System.Nullable<int>), unicode: default(global::System.Nullable<bool>), precision: default(global::System.Nullable<int>), scale: default(global::System.Nullable<int>), providerPropertyType: default(global::System.Type), valueGeneratorFactory: default(global::System.Func<global::Microsoft.EntityFrameworkCore.Metadata.IProperty, global::Microsoft.EntityFrameworkCore.Metadata.ITypeBase, global::Microsoft.EntityFrameworkCore.ValueGeneration.ValueGenerator>), valueConverter: default(global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter), valueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), keyValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), providerValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), jsonValueReaderWriter: default(global::Microsoft.EntityFrameworkCore.Storage.Json.JsonValueReaderWriter), typeMapping: default(global::Microsoft.EntityFrameworkCore.Storage.CoreTypeMapping), sentinel: new global::System.Guid(p.apl(-2003537967)));

            // Each property that has this first annotation uses the same name argument; only the
            // value argument varies from property to property.
            iD.AddAnnotation(p.apl(-2003548924), p.apl(-2003548952));
            // SqlServerValueGenerationStrategy.None tells the SQL Server provider to use no
            // identity column or sequence here, which agrees with ValueGenerated.Never above.
            iD.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // deviceIDType is a required string capped at 100 characters by maxLength. Unlike iD,
            // its AfterSaveBehavior is Save, so it may be updated after insert. Its sentinel is
            // null, the default for a string.
            var deviceIDType = runtimeEntityType.AddProperty(p.apl(-2003417955), typeof(string), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetProperty(p.apl(-2003417955), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetField(p.apl(-2003418265), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, maxLength: 100, unicode: default(global::System.Nullable<bool>), precision: default(global::System.Nullable<int>), scale: default(global::System.Nullable<int>), providerPropertyType: default(global::System.Type), valueGeneratorFactory: default(global::System.Func<global::Microsoft.EntityFrameworkCore.Metadata.IProperty, global::Microsoft.EntityFrameworkCore.Metadata.ITypeBase, global::Microsoft.EntityFrameworkCore.ValueGeneration.ValueGenerator>), valueConverter: default(global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter), valueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), keyValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), providerValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), jsonValueReaderWriter: default(global::Microsoft.EntityFrameworkCore.Storage.Json.JsonValueReaderWriter), typeMapping: default(global::Microsoft.EntityFrameworkCore.Storage.CoreTypeMapping), sentinel: default(object));

            deviceIDType.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            deviceIDType.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // dateAndTime is a nullable DateTime with nullable set to true, so a row may be saved
            // with no value in this column.
            var dateAndTime = runtimeEntityType.AddProperty(p.apl(-2003418297), typeof(global::System.Nullable<global::System.DateTime>), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetProperty(p.apl(-2003418297), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetField(p.apl(-2003418310), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true, concurrencyToken: false, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, maxLength: default(global::System.Nullable<int>), unicode: default(global::System.Nullable<bool>), precision: default(global::System.Nullable<int>), scale: default(global::System.Nullable<int>), providerPropertyType: default(global::System.Type), valueGeneratorFactory: default(global::System.Func<global::Microsoft.EntityFrameworkCore.Metadata.IProperty, global::Microsoft.EntityFrameworkCore.Metadata.ITypeBase, global::Microsoft.EntityFrameworkCore.ValueGeneration.ValueGenerator>), valueConverter: default(global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter), valueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), keyValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), providerValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), jsonValueReaderWriter: default(global::Microsoft.EntityFrameworkCore.Storage.Json.JsonValueReaderWriter), typeMapping: default(global::Microsoft.EntityFrameworkCore.Storage.CoreTypeMapping), sentinel: default(object));

            // Same name and value arguments as the first annotation on modifiedOn, so the two date
            // properties are annotated alike.
            dateAndTime.AddAnnotation(p.apl(-2003548924), p.apl(-2003549999));
            dateAndTime.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // mainModule_ID is the Guid that CreateForeignKey1 uses as the foreign key. Being
            // non-nullable matches required: true there, so every history row must reference a
            // principal row. Its sentinel is built from the same argument as the one for iD.
            var mainModule_ID = runtimeEntityType.AddProperty(p.apl(-2003501885), typeof(global::System.Guid), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetProperty(p.apl(-2003501885), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetField(p.apl(-2003501906), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, maxLength: default(global::System.Nullable<int>), unicode: default(global::System.Nullable<bool>), precision: default(global::System.Nullable<int>), scale: default(global::System.Nullable<int>), providerPropertyType: default(global::System.Type), valueGeneratorFactory: default(global::System.Func<global::Microsoft.EntityFrameworkCore.Metadata.IProperty, global::Microsoft.EntityFrameworkCore.Metadata.ITypeBase, global::Microsoft.EntityFrameworkCore.ValueGeneration.ValueGenerator>), valueConverter: default(global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter), valueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), keyValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), providerValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), jsonValueReaderWriter: default(global::Microsoft.EntityFrameworkCore.Storage.Json.JsonValueReaderWriter), typeMapping: default(global::Microsoft.EntityFrameworkCore.Storage.CoreTypeMapping), sentinel: new global::System.Guid(p.apl(-2003537967)));

            // Unlike the other four properties, mainModule_ID gets only the value-generation
            // annotation and not the first annotation.
            mainModule_ID.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // modifiedOn is a required DateTime with no generated value. Its sentinel, midnight on
            // 1 January of year 1 with Unspecified kind, equals default(DateTime), so an
            // unassigned field counts as not set.
            var modifiedOn = runtimeEntityType.AddProperty(p.apl(-2003418338), typeof(global::System.DateTime), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetProperty(p.apl(-2003418338), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.OT.ModuleFirmwareHistory).GetField(p.apl(-2003418350), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, maxLength: default(global::System.Nullable<int>), unicode: default(global::System.Nullable<bool>), precision: default(global::System.Nullable<int>), scale: default(global::System.Nullable<int>), providerPropertyType: default(global::System.Type), valueGeneratorFactory: default(global::System.Func<global::Microsoft.EntityFrameworkCore.Metadata.IProperty, global::Microsoft.EntityFrameworkCore.Metadata.ITypeBase, global::Microsoft.EntityFrameworkCore.ValueGeneration.ValueGenerator>), valueConverter: default(global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter), valueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), keyValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), providerValueComparer: default(global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer), jsonValueReaderWriter: default(global::Microsoft.EntityFrameworkCore.Storage.Json.JsonValueReaderWriter), typeMapping: default(global::Microsoft.EntityFrameworkCore.Storage.CoreTypeMapping), sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));

            // Only the value-generation annotation differs in purpose; the first annotation
            // repeats the arguments used on dateAndTime.
            modifiedOn.AddAnnotation(p.apl(-2003548924), p.apl(-2003549999));
            modifiedOn.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key has iD as its only property. SetPrimaryKey must come after AddKey
            // because it takes the key object that AddKey returns.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Indexes mainModule_ID, the column the foreign key matches on, so looking up the
            // history rows of one main module can use it; it is added without a name, matching
            // unnamedIndexCount of 1.
            var index = runtimeEntityType.AddIndex(
                new[] { mainModule_ID });

            // Returns the same instance the key and index were added to, for use in the follow-up
            // calls.
            return runtimeEntityType;
        }

        /// <summary>
        /// The navigation below reflects over MainModule, so principalEntityType is expected to be
        /// the runtime type built for MainModule, and declaringEntityType the one Create returned
        /// for this class.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The dependent property is found with the same name argument as mainModule_ID, and
            // the principal key is found through a property whose name argument matches the one
            // for iD. The null-forgiving operators do no checking, so both lookups must succeed.
            // Cascade deletes a main module's history rows along with it, unique false allows many
            // history rows per module, and required true matches the non-nullable mainModule_ID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty(p.apl(-2003501885))! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty(p.apl(-2003548602))! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The navigation is placed only on the principal side (onDependent false), giving
            // MainModule a List<ModuleFirmwareHistory> collection. ModuleFirmwareHistory gets no
            // navigation back, which matches navigationCount 0 in Create. It is not eager-loaded,
            // and lazyLoadingEnabled permits lazy loading for it; otherwise it is filled only when
            // explicitly loaded or included.
            var firmwareHistory = principalEntityType.AddNavigation(p.apl(-2003418377),
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.OT.ModuleFirmwareHistory>),
                propertyInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetProperty(p.apl(-2003418377), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.OT.MainModule).GetField(p.apl(-2003418403), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returns the foreign key with the navigation already attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds seven annotations to the entity type as name and value pairs: four with a null
        /// value, two whose values come from the same call that supplies the names, and one set to
        /// false. It needs the instance Create returned and adds nothing to the properties.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003418444));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
