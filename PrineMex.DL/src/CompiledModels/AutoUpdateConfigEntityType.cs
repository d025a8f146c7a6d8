/*
 * Registers the AutoUpdateConfig entity with an Entity Framework Core runtime model. Create adds
 * the entity type, its ten scalar properties and its single-column primary key to the given model,
 * then returns the new entity type. CreateAnnotations takes that returned entity type and maps it
 * to the dbo.AutoUpdateConfig table, so Create must run first. Each property is bound by
 * reflection to the public property and its auto-property backing field on AutoUpdateConfig, and
 * reads and writes prefer the field.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Reflection;
    using PrineMex.Domain.AutoUpdate;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Holds no state. Both static methods work only on the model or entity type passed in, so
    /// calling them twice on the same model would try to add the entity a second time.
    /// </summary>
    [EntityFrameworkInternal]
    public class AutoUpdateConfigEntityType
    {
        /// <summary>
        /// Builds the entity type in a fixed order: the entity itself, then every property, then
        /// the key, because AddKey needs the already-created ID property object. Passing a
        /// baseEntityType makes AutoUpdateConfig a derived type; the default null makes it a root
        /// type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here have to agree with what follows: exactly 10 AddProperty calls
            // and one AddKey, with no navigations, complex properties or named indexes. Adding or
            // removing a property below means updating propertyCount as well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AutoUpdate.AutoUpdateConfig",
                typeof(AutoUpdateConfig),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 10,
                navigationCount: 0,
                complexPropertyCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // The reflection lookups use DeclaredOnly, so ID and its backing field must be
            // declared on AutoUpdateConfig itself; an inherited member would not be found.
            // Sentinel 0 with OnAdd means an entity whose ID is still 0 is treated as new and gets
            // its value from the store. Throw means changing ID after it is saved raises an error.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null);
            // Marks ID as a SQL Server identity column, which is the store-side source of the
            // OnAdd value above.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // An int with sentinel 0 and ValueGenerated.Never, so 0 is saved as an ordinary value
            // rather than being treated as unset. Both save behaviors are Save, so the value is
            // written on insert and on later updates.
            var debugMode = runtimeEntityType.AddProperty(
                "DebugMode",
                typeof(int),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("DebugMode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<DebugMode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // None keeps SQL Server from applying identity or sequence generation to this non-key
            // column.
            debugMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), the value an unset DateTime property holds;
            // because nothing generates this column, that value is stored as is.
            var lastUpdatedDateTime = runtimeEntityType.AddProperty(
                "LastUpdatedDateTime",
                typeof(DateTime),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("LastUpdatedDateTime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<LastUpdatedDateTime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Tags the property with the constructor binding convention's named-parameter marker.
            // Only some properties in this type carry this tag.
            lastUpdatedDateTime.AddAnnotation("Microsoft.EntityFrameworkCore.Metadata.Conventions.ConstructorBindingConvention:ConstructorParameterBinding", "Microsoft.EntityFrameworkCore.Metadata.Conventions.NamedConstructorParameterBinding");
            lastUpdatedDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, unlike the three nullable properties below, so this
            // string is mapped as non-nullable. maxLength 7 sets the mapped column length to 7
            // characters.
            var lastUpdatedUser = runtimeEntityType.AddProperty(
                "LastUpdatedUser",
                typeof(string),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("LastUpdatedUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<LastUpdatedUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 7);
            lastUpdatedUser.AddAnnotation("Microsoft.EntityFrameworkCore.Metadata.Conventions.ConstructorBindingConvention:ConstructorParameterBinding", "Microsoft.EntityFrameworkCore.Metadata.Conventions.NamedConstructorParameterBinding");
            lastUpdatedUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The bool properties use sentinel false, the CLR default. With ValueGenerated.Never,
            // false is written like any other value.
            var disableSslChecks = runtimeEntityType.AddProperty(
                "DisableSslChecks",
                typeof(bool),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("DisableSslChecks", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<DisableSslChecks>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            disableSslChecks.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var windowsDeployEnabled = runtimeEntityType.AddProperty(
                "WindowsDeployEnabled",
                typeof(bool),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("WindowsDeployEnabled", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<WindowsDeployEnabled>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            windowsDeployEnabled.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GetProperty and GetField are case-sensitive, so the lowercase "f" in this name must
            // match the member on AutoUpdateConfig exactly. Otherwise the lookup returns null and
            // the property is not bound to a CLR member.
            var windowsDeployforceRedeploy = runtimeEntityType.AddProperty(
                "WindowsDeployforceRedeploy",
                typeof(bool),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("WindowsDeployforceRedeploy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<WindowsDeployforceRedeploy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            windowsDeployforceRedeploy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // As a nullable DateTime with nullable: true, this property has no sentinel; null is
            // stored as a database NULL.
            var smartDeployIssuesLastFoundUTC = runtimeEntityType.AddProperty(
                "SmartDeployIssuesLastFoundUTC",
                typeof(DateTime?),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("SmartDeployIssuesLastFoundUTC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<SmartDeployIssuesLastFoundUTC>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            smartDeployIssuesLastFoundUTC.AddAnnotation("Microsoft.EntityFrameworkCore.Metadata.Conventions.ConstructorBindingConvention:ConstructorParameterBinding", "Microsoft.EntityFrameworkCore.Metadata.Conventions.NamedConstructorParameterBinding");
            smartDeployIssuesLastFoundUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The mapped CLR type here is nullable DateTime. It must stay in step with the
            // property's declared type on AutoUpdateConfig, because the reflection lookup binds to
            // that member.
            var updateProxy = runtimeEntityType.AddProperty(
                "UpdateProxy",
                typeof(DateTime?),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("UpdateProxy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<UpdateProxy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            updateProxy.AddAnnotation("Microsoft.EntityFrameworkCore.Metadata.Conventions.ConstructorBindingConvention:ConstructorParameterBinding", "Microsoft.EntityFrameworkCore.Metadata.Conventions.NamedConstructorParameterBinding");
            updateProxy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable string limited to 60 characters. Null is allowed here, unlike
            // LastUpdatedUser.
            var updateProxyAddress = runtimeEntityType.AddProperty(
                "UpdateProxyAddress",
                typeof(string),
                propertyInfo: typeof(AutoUpdateConfig).GetProperty("UpdateProxyAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AutoUpdateConfig).GetField("<UpdateProxyAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 60);
            updateProxyAddress.AddAnnotation("Microsoft.EntityFrameworkCore.Metadata.Conventions.ConstructorBindingConvention:ConstructorParameterBinding", "Microsoft.EntityFrameworkCore.Metadata.Conventions.NamedConstructorParameterBinding");
            updateProxyAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A single-column key over ID, which fills the one slot reserved by keyCount and is
            // made the primary key on the next line.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds table-level relational and SQL Server settings to an entity type that Create has
        /// already built.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view and view schema mean the entity maps only to the
            // table named below, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AutoUpdateConfig");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause when reading back
            // store-generated values such as the identity ID after a save.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
