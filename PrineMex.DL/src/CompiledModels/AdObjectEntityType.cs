/*
 * Registers the AdObject domain class with an Entity Framework Core runtime model. Create adds the
 * entity type with three scalar properties and an integer primary key. CreateAnnotations then
 * attaches entity-level annotations to the type that Create returned, so it expects that object.
 * Every name, column setting and annotation key comes from a p.apl call with a fixed number. Each
 * property is bound by reflection to both a public instance property and a private backing field
 * declared on AdObject itself.
 */
using PrineMex.DL.Mappings;
namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AdObjectEntityType
    {
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity type for three properties, two navigations and one key.
            // Create adds only the three properties and the key. baseEntityType stays null unless
            // a caller passes one, so by default AdObject is added without a base type.
            var runtimeEntityType = model.AddEntityType(p.apl(-2003542801), typeof(global::PrineMex.Domain.ActiveDirectory.AdObject), baseEntityType, propertyCount: 3, navigationCount: 2, keyCount: 1);

            // Non-nullable int key with sentinel 0. An entity whose field still holds 0 counts as
            // having no key yet, so the database supplies the value on insert (OnAdd). Changing it
            // after the entity is saved throws instead of writing. PreferField makes EF read and
            // write the backing field rather than the property.
            var id = runtimeEntityType.AddProperty(p.apl(-2003548602), typeof(int), propertyInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdObject).GetProperty(p.apl(-2003548602), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdObject).GetField(p.apl(-2003548609), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, sentinel: 0, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // This column annotation's value is specific to AdObject; the matching id annotation
            // in AdPropertyEntityType uses a different value.
            id.AddAnnotation(p.apl(-2003548639), p.apl(-2003542864));
            id.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // The only nullable column here. It is never generated, so whatever the entity holds,
            // null included, is written as is.
            var name = runtimeEntityType.AddProperty(p.apl(-2003542879), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdObject).GetProperty(p.apl(-2003542879), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdObject).GetField(p.apl(-2003542890), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: true, sentinel: null, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            name.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required string capped at 150 characters. It carries the same column annotation key
            // and value as the value column of AdPropertyEntityType.
            var guid = runtimeEntityType.AddProperty(p.apl(-2003542924), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdObject).GetProperty(p.apl(-2003542924), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdObject).GetField(p.apl(-2003542943), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, sentinel: null, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, maxLength: 150);
            guid.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            guid.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // AddKey takes the property object, so the key can only be built after id exists. It
            // becomes a single-column primary key on id.
            var key = runtimeEntityType.AddKey(new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Adds seven entity-level annotations: three null, then false on the last. The value
            // set on the fourth call is the only one that differs from the matching call in
            // AdPropertyEntityType.
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003542977));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
