/*
 * Builds the runtime EF Core metadata for the Sensor entity. Create registers the entity type on a
 * RuntimeModel with five properties and a single-property primary key, and CreateAnnotations then
 * attaches entity-level annotations to the type that Create returned. Each property is bound by
 * reflection to a public instance property and a non-public backing field, and PreferField makes
 * EF read and write the field directly. Every name and annotation key comes from a p.apl lookup by
 * integer id.
 */
using System;
using PrineMex.DL.Mappings;
using System.Reflection;
using PrineMex.Domain.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the type as EF Core infrastructure rather than an API for application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class SensorEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount match the five AddProperty calls and the one AddKey call
            // below. A null baseEntityType leaves Sensor as a root type with no inheritance
            // parent.
            var runtimeEntityType = model.AddEntityType(p.apl(-2003420198), typeof(Sensor), baseEntityType, propertyCount: 5, keyCount: 1);

            // The Guid property is required and generated on add. afterSaveBehavior Throw makes EF
            // reject any change to it once saved, which fits its role as the key. EF generates a
            // value when the property still equals the sentinel.
            var m_Guid = runtimeEntityType.AddProperty(p.apl(-2003548602), typeof(Guid), propertyInfo: typeof(Sensor).GetProperty(p.apl(-2003548602), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, fieldInfo: typeof(Sensor).GetField(p.apl(-2003548609), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: false, concurrencyToken: false, valueGenerated: ValueGenerated.OnAdd, beforeSaveBehavior: PropertySaveBehavior.Save, afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: new Guid(p.apl(-2003537967)));
            m_Guid.AddAnnotation(p.apl(-2003548924), p.apl(-2003548952));
            m_Guid.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // HardwareID is an optional string capped at 255 characters. It is never generated, so
            // its value must come from the entity itself.
            var m_HardwareID = runtimeEntityType.AddProperty(p.apl(-2003542879), typeof(string), propertyInfo: typeof(Sensor).GetProperty(p.apl(-2003542879), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, fieldInfo: typeof(Sensor).GetField(p.apl(-2003542890), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, maxLength: 255, valueGenerated: ValueGenerated.Never);
            m_HardwareID.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            m_HardwareID.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // Despite its name, Id is a plain nullable string and not the key; the primary key is
            // the Guid property.
            var m_Id = runtimeEntityType.AddProperty(p.apl(-2003542656), typeof(string), propertyInfo: typeof(Sensor).GetProperty(p.apl(-2003542656), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, fieldInfo: typeof(Sensor).GetField(p.apl(-2003542661), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, maxLength: 255, valueGenerated: ValueGenerated.Never);
            m_Id.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            m_Id.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // This int property has no max length and no nullable flag. Unlike the other four
            // properties, it gets only the generation-strategy annotation.
            var m_LastArpDetectionTimeUtc = runtimeEntityType.AddProperty(p.apl(-2003420244), typeof(int), propertyInfo: typeof(Sensor).GetProperty(p.apl(-2003420244), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, fieldInfo: typeof(Sensor).GetField(p.apl(-2003420258), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, valueGenerated: ValueGenerated.Never, sentinel: 0);
            m_LastArpDetectionTimeUtc.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // SecurityGroup is capped at 50 characters, shorter than the 255 allowed for the other
            // string properties.
            var m_SecurityGroup = runtimeEntityType.AddProperty(p.apl(-2003516227), typeof(string), propertyInfo: typeof(Sensor).GetProperty(p.apl(-2003516227), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, fieldInfo: typeof(Sensor).GetField(p.apl(-2003516238), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!, propertyAccessMode: PropertyAccessMode.PreferField, nullable: true, maxLength: 50, valueGenerated: ValueGenerated.Never);
            m_SecurityGroup.AddAnnotation(p.apl(-2003548924), p.apl(-2003549006));
            m_SecurityGroup.AddAnnotation(p.apl(-2003548688), SqlServerValueGenerationStrategy.None);

            // The key holds m_Guid alone. AddKey must run first because SetPrimaryKey takes the
            // key object it returns.
            var key = runtimeEntityType.AddKey(new[] { m_Guid });
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the entity type produced by Create. Entries whose value is null are still added
        /// as annotations under their keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation(p.apl(-2003549074), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549108), p.apl(-2003549132));
            runtimeEntityType.AddAnnotation(p.apl(-2003549138), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549168), p.apl(-2003420295));
            runtimeEntityType.AddAnnotation(p.apl(-2003549216), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549238), null);
            runtimeEntityType.AddAnnotation(p.apl(-2003549266), false);
        }
    }
}
