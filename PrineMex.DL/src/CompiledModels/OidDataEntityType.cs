/*
 * Builds the Entity Framework Core runtime metadata for the OidData domain type, for use in a
 * RuntimeModel. Create registers the entity with its seven mapped properties, an identity primary
 * key and two single-column indexes. CreateForeignKey1 then links OidData to an Asset principal,
 * and CreateForeignKey2 links it to an OidTarget principal. Both foreign-key methods look up
 * properties and keys by name, so Create must have run for both entity types first.
 * CreateAnnotations adds entity-level annotations, and every member and annotation name comes from
 * a Pattern.apl call with a fixed numeric argument rather than a literal.
 */
using Pattern = PrineMex.DL.Mappings.p;
namespace PrineMex.DL.CompiledModels {
    /// <summary>
    /// Marks the class as part of Entity Framework Core's internal surface rather than API for
    /// application code.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute()]
    public class OidDataEntityType {
        
        /// <summary>
        /// Adds the OidData entity type to model, optionally under baseEntityType, and returns it
        /// so the foreign-key and annotation methods can be applied to the same instance.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null) {
            // The declared counts match what this file adds to OidData: seven properties, two
            // foreign keys, two indexes, one key and one navigation. The navigation is Asset from
            // CreateForeignKey1; the collection from CreateForeignKey2 is added to the principal
            // type instead.
            var runtimeEntityType = model.AddEntityType(
                Pattern.apl(-2003403121),
                typeof(PrineMex.Domain.Oid.OidData),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);
            // Every property uses PreferField, so values are read and written through the named
            // private field, found with DeclaredOnly, rather than through the property setter.
            var id = runtimeEntityType.AddProperty(
                Pattern.apl(-2003403165),
                clrType: typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidData).GetProperty(name: Pattern.apl(-2003403165), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidData).GetField(name: Pattern.apl(-2003403181), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                sentinel: 0);
            // Identity column strategy: with ValueGenerated.OnAdd and sentinel 0, an id still at 0
            // on insert is treated as unset and is generated by the database. The Throw after-save
            // behavior rejects any change to it once saved.
            id.AddAnnotation(name: Pattern.apl(-2003548688), value: global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);
            // The int column that CreateForeignKey1 finds by the same name and uses as the foreign
            // key to the Asset principal.
            var targetId = runtimeEntityType.AddProperty(
                Pattern.apl(-2003548773),
                clrType: typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidData).GetProperty(name: Pattern.apl(-2003548773), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidData).GetField(name: Pattern.apl(-2003548791), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            // Strategy None means the database generates no identity value for this column, unlike
            // id above.
            targetId.AddAnnotation(name: Pattern.apl(-2003548688), value: global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Held as a string, not a DateTime, and the only string column here with no length
            // limit. nullable is true, so a row may leave it empty.
            var endDate = runtimeEntityType.AddProperty(
                Pattern.apl(-2003538037),
                clrType: typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidData).GetProperty(name: Pattern.apl(-2003538037), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidData).GetField(name: Pattern.apl(-2003538050), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            // This annotation name also appears on entityKey, loweredKey and startDate, each with
            // its own value except the two key columns, which share one.
            endDate.AddAnnotation(name: Pattern.apl(-2003548924), value: Pattern.apl(-2003564007));
            endDate.AddAnnotation(name: Pattern.apl(-2003548688), value: global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // No nullable argument is passed, so this column stays non-nullable, unlike endDate
            // and loweredKey. maxLength caps it at 300 characters.
            var entityKey = runtimeEntityType.AddProperty(
                Pattern.apl(-2003529411),
                clrType: typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidData).GetProperty(name: Pattern.apl(-2003529411), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidData).GetField(name: Pattern.apl(-2003529417), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 300);
            // Same annotation value as loweredKey, so both string key columns are described alike
            // apart from their length and nullability.
            entityKey.AddAnnotation(name: Pattern.apl(-2003548924), value: Pattern.apl(-2003549006));
            entityKey.AddAnnotation(name: Pattern.apl(-2003548688), value: global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // Nullable and capped at 150 characters, half of entityKey's 300.
            var loweredKey = runtimeEntityType.AddProperty(
                Pattern.apl(-2003415427),
                clrType: typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidData).GetProperty(name: Pattern.apl(-2003415427), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidData).GetField(name: Pattern.apl(-2003415439), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            loweredKey.AddAnnotation(name: Pattern.apl(-2003548924), value: Pattern.apl(-2003549006));
            loweredKey.AddAnnotation(name: Pattern.apl(-2003548688), value: global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The sentinel equals default(DateTime), 0001-01-01 with kind Unspecified, so an unset
            // startDate is recognised as that default value.
            var startDate = runtimeEntityType.AddProperty(
                Pattern.apl(-2003542534),
                clrType: typeof(global::System.DateTime),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidData).GetProperty(name: Pattern.apl(-2003542534), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidData).GetField(name: Pattern.apl(-2003542556), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: new global::System.DateTime(0001, 01, 01, 00, 00, 00, global::System.DateTimeKind.Unspecified));
            startDate.AddAnnotation(name: Pattern.apl(-2003548924), value: Pattern.apl(-2003549999));
            startDate.AddAnnotation(name: Pattern.apl(-2003548688), value: global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The int column that CreateForeignKey2 finds by the same name and uses as the foreign
            // key to OidTarget.
            var targetType = runtimeEntityType.AddProperty(
                Pattern.apl(-2003403220),
                clrType: typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Oid.OidData).GetProperty(name: Pattern.apl(-2003403220), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(PrineMex.Domain.Oid.OidData).GetField(name: Pattern.apl(-2003403229), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            targetType.AddAnnotation(name: Pattern.apl(-2003548688), value: global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // A single-column key on id. No other key is added, which matches keyCount 1.
            var key = runtimeEntityType.AddKey(
                properties: new[] {
                        id});
            runtimeEntityType.SetPrimaryKey(key);
            // Indexes targetId, the column used by the Asset foreign key.
            var index = runtimeEntityType.AddIndex(
                properties: new[] {
                        targetId});
            // Indexes targetType, the column used by the OidTarget foreign key. These two indexes
            // account for unnamedIndexCount 2.
            var index0 = runtimeEntityType.AddIndex(
                properties: new[] {
                        targetType});
            return runtimeEntityType;
        }
        
        /// <summary>
        /// Adds the foreign key from OidData's targetId column to the key of principalEntityType,
        /// whose key property is also found by name. declaringEntityType must be the OidData type
        /// built by Create, since the navigation reflects on OidData.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType) {
            // Cascade delete removes the dependent OidData rows when the principal is deleted.
            // unique false allows many OidData rows per principal, and required means targetId
            // must reference an existing principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(properties: new[] {
                        declaringEntityType.FindProperty(name: Pattern.apl(-2003548773))}, principalKey: principalEntityType.FindKey(properties: new[] {
                            principalEntityType.FindProperty(name: Pattern.apl(-2003548602))}), principalEntityType: principalEntityType, deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade, unique: false, required: true, requiredDependent: false);
            // The reference navigation lives on the dependent and is typed as Asset. It is not
            // eager-loaded but may be lazy-loaded, and is read through its property and backing
            // field on OidData.
            var asset = declaringEntityType.AddNavigation(name: Pattern.apl(-2003538657), foreignKey: runtimeForeignKey, onDependent: true, typeof(PrineMex.Domain.Asset), propertyInfo: typeof(PrineMex.Domain.Oid.OidData).GetProperty(name: Pattern.apl(-2003538657), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance), fieldInfo: typeof(PrineMex.Domain.Oid.OidData).GetField(name: Pattern.apl(-2003538669), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), eagerLoaded: false, lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// Adds the foreign key from OidData's targetType column to principalEntityType's key. Only
        /// the inverse navigation is created, so OidData gets no reference navigation for this
        /// relationship.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType) {
            // Same shape as CreateForeignKey1: cascade delete, non-unique, required. A deleted
            // OidTarget therefore takes its OidData rows with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(properties: new[] {
                        declaringEntityType.FindProperty(name: Pattern.apl(-2003403220))}, principalKey: principalEntityType.FindKey(properties: new[] {
                            principalEntityType.FindProperty(name: Pattern.apl(-2003403261))}), principalEntityType: principalEntityType, deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade, unique: false, required: true, requiredDependent: false);
            // The navigation is added to principalEntityType with onDependent false and reflects
            // on OidTarget. principalEntityType must therefore be the OidTarget entity type, which
            // exposes a List of OidData.
            var oidResolution = principalEntityType.AddNavigation(name: Pattern.apl(-2003403283), foreignKey: runtimeForeignKey, onDependent: false, typeof(System.Collections.Generic.List<PrineMex.Domain.Oid.OidData>), propertyInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetProperty(name: Pattern.apl(-2003403283), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance), fieldInfo: typeof(PrineMex.Domain.Oid.OidTarget).GetField(name: Pattern.apl(-2003403300), bindingAttr: global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), eagerLoaded: false, lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// Adds seven entity-level annotations: four with null values, two with strings and one
        /// with false. They are stored on the entity type, not on a property.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType) {
            runtimeEntityType.AddAnnotation(name: Pattern.apl(-2003549074), value: null);
            runtimeEntityType.AddAnnotation(name: Pattern.apl(-2003549108), value: Pattern.apl(-2003549132));
            runtimeEntityType.AddAnnotation(name: Pattern.apl(-2003549138), value: null);
            runtimeEntityType.AddAnnotation(name: Pattern.apl(-2003549168), value: Pattern.apl(-2003403332));
            runtimeEntityType.AddAnnotation(name: Pattern.apl(-2003549216), value: null);
            runtimeEntityType.AddAnnotation(name: Pattern.apl(-2003549238), value: null);
            runtimeEntityType.AddAnnotation(name: Pattern.apl(-2003549266), value: false);
        }
    }
}
