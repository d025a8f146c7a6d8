/*
 * Registers the AdProperty domain class with an Entity Framework Core runtime model, in the same
 * two steps as AdObjectEntityType. Create adds the entity type with five scalar properties and
 * makes the integer id its primary key. CreateAnnotations then annotates the type that Create
 * returned. Names, column settings and annotation keys all come from p.apl calls with fixed
 * numbers, and several reuse the numbers used for AdObject. Each property maps both a public
 * instance property and a private backing field, and EF prefers the field when reading and
 * writing.
 */
using PrineMex.DL.Mappings;
namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AdPropertyEntityType
    {
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // Sized for five properties and one key. No navigation count is given, unlike
            // AdObject. A null baseEntityType leaves AdProperty without a base type.
            var runtimeEntityType = model.AddEntityType(p.apl(-2003542998), typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty), baseEntityType, propertyCount: 5, keyCount: 1);

            // Configured exactly like the AdObject key: sentinel 0 means the database assigns the
            // value on insert, and an update after save throws.
            var id = runtimeEntityType.AddProperty(p.apl(-2003548602), typeof(int), propertyInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetProperty(p.apl(-2003548602), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetField(p.apl(-2003548609), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, sentinel: 0, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Only the annotation value differs from the AdObject key column, giving this id its
            // own column setting.
            id.AddAnnotation(p.apl(-2003548639), p.apl(-2003543059));
            id.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Required int that is never generated. EF writes whatever the entity holds, so an
            // unassigned field stores 0. It gets no max length or column annotation, only the
            // no-generation strategy.
            var adObjId = runtimeEntityType.AddProperty(p.apl(-2003548728), typeof(int), propertyInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetProperty(p.apl(-2003548728), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetField(p.apl(-2003548743), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, sentinel: 0, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            adObjId.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The sentinel, 1/1/1 00:00 with unspecified kind, equals default(DateTime), which is
            // what an unassigned field holds. Nothing generates this value. If the entity never
            // sets it, that minimum date is the value sent to the database.
            var dateCreated = runtimeEntityType.AddProperty(p.apl(-2003542534), typeof(global::System.DateTime), propertyInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetProperty(p.apl(-2003542534), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetField(p.apl(-2003542556), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified), afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Column annotation whose value is used by no other column in either entity type.
            dateCreated.AddAnnotation(p.apl(-2003548924), p.apl(-2003549999));
            dateCreated.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Plain required int with no generation. Its 0 sentinel matches default(int), so a new
            // entity stores depth 0 unless it is set.
            var depth = runtimeEntityType.AddProperty(p.apl(-2003543080), typeof(int), propertyInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetProperty(p.apl(-2003543080), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetField(p.apl(-2003543091), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, sentinel: 0, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            depth.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required string capped at 1024 characters. The cap is enforced by the column and the
            // model, not by this call. It carries the same column annotation pair as the guid
            // column of AdObject.
            var value = runtimeEntityType.AddProperty(p.apl(-2003543117), typeof(string), propertyInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetProperty(p.apl(-2003543117), global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.AdProperty).GetField(p.apl(-2003543129), global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField, nullable: false, sentinel: null, afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never, beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save, maxLength: 1024);
            value.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            value.AddAnnotation(p.apl(-2003548688), global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Single-column primary key on id. It must be added after id, because AddKey takes
            // that property object.
            var key = runtimeEntityType.AddKey(new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the same seven annotation keys, in the same order, as AdObjectEntityType. Three
        /// carry null and the last carries false. Only the fourth call's value is specific to
        /// AdProperty.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003543164));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
