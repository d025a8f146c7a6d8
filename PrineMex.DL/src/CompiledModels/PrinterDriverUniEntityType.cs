/*
 * Builds the runtime Entity Framework Core metadata for the PrinterDriverUni domain class, so a
 * compiled model can describe the entity without scanning the class at startup. Create registers
 * the entity type in the given RuntimeModel, adds its six mapped properties with nullability,
 * length and value-generation settings, and makes the integer identifier the primary key.
 * CreateAnnotations then attaches entity-level annotations to the RuntimeEntityType that Create
 * returned, so Create must run first. Property and backing-field names, and every annotation key
 * and most values, come from p.apl calls with integer arguments.
 */
namespace PrineMex.DL.CompiledModels {
    using System;
    using PrineMex.DL.Mappings;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
    
    /// <summary>
    /// Stateless holder of static builder methods; nothing is cached between calls, so each call
    /// adds fresh metadata to whatever model or entity type it is given.
    /// </summary>
    [EntityFrameworkInternalAttribute()]
    public class PrinterDriverUniEntityType {
        
        /// <summary>
        /// Returns the registered entity type without relationship or entity-level annotations;
        /// passing a baseEntityType places it under that type, and the default null registers it as
        /// a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null) {
            // propertyCount 6 and keyCount 1 match the six AddProperty calls and the single AddKey
            // call below, so adding or removing a property here means keeping propertyCount in
            // step.
            var runtimeEntityType = model.AddEntityType(
                p.apl( -2003427547)
                , typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni), baseEntityType, sharedClrType: false, indexerPropertyInfo: null, propertyBag: false, propertyCount: 6, navigationCount: 1, foreignKeyCount: 0, unnamedIndexCount: 0, keyCount: 1);
            
            // DeclaredOnly limits both reflection lookups to members declared on PrinterDriverUni
            // itself, and the field is looked up under its own name with NonPublic; PreferField
            // makes EF read and write that field rather than the property.
            var id = runtimeEntityType.AddProperty(
                p.apl( -2003548602), typeof(int),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetProperty(p.apl(-2003548602), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetField(p.apl(-2003548609), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            
            // Annotation on the key column whose value differs from the one the other properties
            // share under the next key down.
            id.AddAnnotation(
                p.apl( -2003548639), p.apl( -2003435256));
            
            // Sentinel 0 means an Id of 0 counts as unset, so on insert the value comes from a SQL
            // Server identity column; afterSaveBehavior Throw makes any change to Id after saving
            // fail.
            id.AddAnnotation(
                p.apl( -2003548688), SqlServerValueGenerationStrategy.IdentityColumn);
            
            // Non-nullable DateTime with no generation; its sentinel is default(DateTime), so an
            // unassigned value is indistinguishable from that default.
            var scanningDate = runtimeEntityType.AddProperty(
                p.apl( -2003545241), typeof(global::System.DateTime),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetProperty(p.apl(-2003545241), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetField(p.apl(-2003545262), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));
            
            // Same annotation key as the string columns but a different value, because this column
            // holds a DateTime.
            scanningDate.AddAnnotation(
                p.apl( -2003548924), p.apl( -2003549999));
            
            // Every non-key property sets this strategy annotation to None, so only Id uses
            // identity generation.
            scanningDate.AddAnnotation(
                p.apl( -2003548688), SqlServerValueGenerationStrategy.None);
            
            // Nullable string capped at 200 characters; like the others it is saved on every
            // update because afterSaveBehavior is Save.
            var manufacturerName = runtimeEntityType.AddProperty(
                p.apl( -2003566035), typeof(global::System.String),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetProperty(p.apl(-2003566035), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetField(p.apl(-2003566056), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                maxLength: 200);
            
            manufacturerName.AddAnnotation(
                p.apl( -2003548924), p.apl( -2003549006));
            
            manufacturerName.AddAnnotation(
                p.apl( -2003548688), SqlServerValueGenerationStrategy.None);
            
            // Unlike the neighbouring strings this one is non-nullable, so saving an entity with a
            // null value for it is refused.
            var name = runtimeEntityType.AddProperty(
                p.apl( -2003542656), typeof(global::System.String),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetProperty(p.apl(-2003542656), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetField(p.apl(-2003542661), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                maxLength: 200);
            
            name.AddAnnotation(
                p.apl( -2003548924), p.apl( -2003549006));
            
            name.AddAnnotation(
                p.apl( -2003548688), SqlServerValueGenerationStrategy.None);
            
            // Nullable, 200-character limit, same annotations as manufacturerName.
            var status = runtimeEntityType.AddProperty(
                p.apl( -2003427611), typeof(global::System.String),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetProperty(p.apl(-2003427611), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetField(p.apl(-2003427628), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                maxLength: 200);
            
            status.AddAnnotation(
                p.apl( -2003548924), p.apl( -2003549006));
            
            status.AddAnnotation(
                p.apl( -2003548688), SqlServerValueGenerationStrategy.None);
            
            // The shortest column in the type, capped at 40 characters instead of 200.
            var pumStatusIndication = runtimeEntityType.AddProperty(
                p.apl( -2003427660), typeof(global::System.String),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetProperty(p.apl(-2003427660), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                typeof(global::PrineMex.Domain.DriverScanning.PrinterDriverUni).GetField(p.apl(-2003427684), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                maxLength: 40);
            
            pumStatusIndication.AddAnnotation(
                p.apl( -2003548924), p.apl( -2003549006));
            
            pumStatusIndication.AddAnnotation(
                p.apl( -2003548688), SqlServerValueGenerationStrategy.None);
            
            // The key holds only id, so the key is a single column.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            
            // Promoting the key to primary lets EF track and look up entities by Id alone.
            runtimeEntityType.SetPrimaryKey(key);
            
            // The caller keeps this instance and later hands it to CreateAnnotations.
            return runtimeEntityType;
        }
        
        /// <summary>
        /// Adds seven entity-level annotations, four with a null value, one with false and two with
        /// strings from p.apl; any annotation added twice under the same key would clash, so each
        /// key appears once.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType) {
            runtimeEntityType.AddAnnotation(
                p.apl( -2003549074), null);
            
            runtimeEntityType.AddAnnotation(
                p.apl( -2003549108), p.apl( -2003549132));
            
            runtimeEntityType.AddAnnotation(
                p.apl( -2003549138), null);
            
            runtimeEntityType.AddAnnotation(
                p.apl( -2003549168), p.apl( -2003427723));
            
            runtimeEntityType.AddAnnotation(
                p.apl( -2003549216), null);
            
            runtimeEntityType.AddAnnotation(
                p.apl( -2003549238), null);
            
            // The only annotation here with a boolean value.
            runtimeEntityType.AddAnnotation(
                p.apl( -2003549266), false);
        }
    }
}
