/*
 * Builds the Entity Framework Core runtime metadata for the KeyboardLayout domain entity. Create
 * registers the entity type on a RuntimeModel with six properties: an int identity key, three
 * length-limited strings, a DateTime that the database generates, and a nullable string. It then
 * makes the int property the primary key and returns the entity type. CreateAnnotations adds
 * entity-level annotations to an entity type that already exists, such as the one Create returns.
 */
using System;
using PrineMex.DL.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class KeyboardLayoutEntityType
    {
        public KeyboardLayoutEntityType()
        {
        }

        /// <summary>
        /// Adds the entity type to the model, maps each property to both its public property and
        /// its private backing field, and returns the result. The property keys are resolved
        /// through p.apl calls.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts 6 and 1 match the six AddProperty calls and the single AddKey below, so
            // update them together when members change.
            var runtimeEntityType = model.AddEntityType(p.apl(-2003462267), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout), baseEntityType, propertyCount: 6, keyCount: 1);

            // With PreferField, EF reads and writes through the backing field rather than the
            // property. Sentinel 0 means "not set", so a new entity with 0 gets its value from the
            // database on insert. Any later change to this value throws on save.
            var uid = runtimeEntityType.AddProperty(p.apl(-2003462323), typeof(int), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetProperty(p.apl(-2003462323), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetField(p.apl(-2003462348), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: false, valueGenerated: ValueGenerated.OnAdd, afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: 0);
            // Marks the key as a SQL Server identity column, which fits ValueGenerated.OnAdd
            // above.
            uid.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.IdentityColumn);

            // Limited to 100 characters, while the two string properties below are limited to 16.
            var name = runtimeEntityType.AddProperty(p.apl(-2003538415), typeof(string), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetProperty(p.apl(-2003538415), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetField(p.apl(-2003538429), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, maxLength: 100);
            // The string properties below repeat this same pair of annotations: this key with this
            // value, then value generation None.
            name.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            // None means SQL Server generates nothing for this column; the application supplies
            // the value.
            name.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            var languageType = runtimeEntityType.AddProperty(p.apl(-2003462388), typeof(string), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetProperty(p.apl(-2003462388), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetField(p.apl(-2003462397), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, maxLength: 16);
            languageType.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            languageType.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            var localizationName = runtimeEntityType.AddProperty(p.apl(-2003462429), typeof(string), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetProperty(p.apl(-2003462429), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetField(p.apl(-2003462452), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, maxLength: 16);
            localizationName.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            localizationName.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // OnAddOrUpdate together with Ignore before and after save means EF never writes this
            // value on insert or update. The database provides it, and the sentinel equals
            // default(DateTime).
            var modifiedDateTimeUTC = runtimeEntityType.AddProperty(p.apl(-2003542534), typeof(DateTime), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetProperty(p.apl(-2003542534), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetField(p.apl(-2003542556), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, valueGenerated: ValueGenerated.OnAddOrUpdate, beforeSaveBehavior: PropertySaveBehavior.Ignore, afterSaveBehavior: PropertySaveBehavior.Ignore, sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Uses the same annotation key as the strings but passes a different value.
            modifiedDateTimeUTC.AddAnnotation(p.apl(-2003548924), p.apl(-2003549999));
            modifiedDateTimeUTC.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // The only property that is explicitly nullable, and it has no maximum length.
            var longName = runtimeEntityType.AddProperty(p.apl(-2003462482), typeof(string), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetProperty(p.apl(-2003462482), global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), typeof(global::PrineMex.Domain.Keyboard.KeyboardLayout).GetField(p.apl(-2003462500), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, nullable: true);
            longName.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // The key has only one column, uid, so changing the key means rebuilding it here and
            // in the SetPrimaryKey call.
            var key = runtimeEntityType.AddKey(new[] { uid });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds seven annotations to the entity type as a whole: four with null values, two with
        /// values from p.apl, and one with false.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003462525));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            // The last annotation is the only one with a boolean value.
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
