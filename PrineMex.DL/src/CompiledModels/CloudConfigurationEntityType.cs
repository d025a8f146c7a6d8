/*
 * Registers the CloudConfiguration domain class with an Entity Framework Core runtime model as an
 * entity type with 40 mapped properties and one primary key on Id. Create builds the entity type,
 * and CreateAnnotations attaches entity-level annotations to the object that Create returns, so
 * Create must run first. Each property is bound to its public instance property and, where one
 * exists, the auto-property backing field, both found by reflection. The binding also sets the
 * property's CLR type, nullability, maximum length, access mode and annotations. Only Id uses SQL
 * Server identity generation; every other property is explicitly marked with no value-generation
 * strategy.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Runtime metadata for CloudConfiguration. The EntityFrameworkInternal attribute marks it as
    /// infrastructure that EF Core can change between releases, so application code should reach
    /// this type through the model rather than calling it directly.
    /// </summary>
    [EntityFrameworkInternal]
    public class CloudConfigurationEntityType
    {
        /// <summary>
        /// Builds and returns the entity type so the model can hold it. Every property is added
        /// before the key is defined, because AddKey takes the property objects returned by
        /// AddProperty. Pass baseEntityType only when CloudConfiguration is mapped as a derived
        /// type. Each reflection lookup uses DeclaredOnly, so a property moved to a base class
        /// would no longer be found here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // propertyCount and keyCount size the entity type's internal storage in advance, and
            // they must match what this method adds: 40 AddProperty calls and one AddKey call.
            // Adding or removing a property below means changing propertyCount as well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Lec.CloudConfiguration",
                typeof(PrineMex.Domain.Lec.CloudConfiguration),
                baseEntityType,
                propertyCount: 40,
                keyCount: 1);

            // The key property. PreferField lets EF read and write the backing field directly.
            // ValueGenerated.OnAdd with sentinel 0 means an entity whose Id is still 0 is treated
            // as unset, and its value comes from the database on insert. afterSaveBehavior Throw
            // makes any change to Id after the row has been saved raise an exception instead of
            // being written.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy is what ties ValueGenerated.OnAdd to SQL Server, which
            // assigns the next identity value on insert. No other property in this method gets
            // this strategy.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable string capped at 4000 characters. PropertyAccessMode.Property sends every
            // read and write through the public getter and setter, so any logic in them runs when
            // EF loads or saves this value.
            var configurationName = runtimeEntityType.AddProperty(
                "ConfigurationName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ConfigurationName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ConfigurationName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 4000);
            // A custom annotation under the key "ConfigurationName" whose value is the property's
            // own name. It appears on exactly the seven properties that use
            // PropertyAccessMode.Property: ConfigurationName, CreatedUser, Description,
            // OverringUser, ModifiedUser, ProductCode and Extensions. Code that reads this
            // annotation will find it only on those seven.
            configurationName.AddAnnotation("ConfigurationName", "ConfigurationName");
            configurationName.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            configurationName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime with no maxLength, since length limits apply only to string and
            // binary values. A null here means no date has been stored.
            var createdDate = runtimeEntityType.AddProperty(
                "CreatedDate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("CreatedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<CreatedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            createdDate.AddAnnotation("Relational:ColumnName", "CreatedDate");
            createdDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like ConfigurationName, this goes through the property accessors and is capped at
            // 4000 characters. It also carries the custom "ConfigurationName" annotation with the
            // value "CreatedUser".
            var createdUser = runtimeEntityType.AddProperty(
                "CreatedUser",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("CreatedUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<CreatedUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 4000);
            createdUser.AddAnnotation("ConfigurationName", "CreatedUser");
            createdUser.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            createdUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A shorter cap of 500 characters. A longer value cannot fit a column built from this
            // metadata, and the database rejects or truncates it on save depending on its
            // settings.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 500);
            description.AddAnnotation("ConfigurationName", "Description");
            description.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the accessor-based strings, this one is read and written through its backing
            // field, so setter logic is bypassed when EF materializes it. Its length is capped at
            // 2000.
            var overridenValue = runtimeEntityType.AddProperty(
                "OverridenValue",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("OverridenValue", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<OverridenValue>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 2000);
            overridenValue.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            overridenValue.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Uses property access and a 4000-character cap like CreatedUser, and carries the
            // custom annotation with its own name as the value.
            var overringUser = runtimeEntityType.AddProperty(
                "OverringUser",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("OverringUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<OverringUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 4000);
            overringUser.AddAnnotation("ConfigurationName", "OverringUser");
            overringUser.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            overringUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An enum-typed property. No nullable argument is passed, and the type is a
            // non-nullable enum, so a value is required for every row.
            var deleteAction = runtimeEntityType.AddProperty(
                "DeleteAction",
                typeof(PrineMex.Domain.Lec.Enums.CloudConfigurationDeleteAction),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("DeleteAction", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<DeleteAction>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The sentinel is given as the store value 0 rather than an enum member. EF converts
            // it to the enum through the property's value conversion, so whichever member maps to
            // 0 is the value EF treats as unset.
            deleteAction.SetSentinelFromProviderValue(0);
            deleteAction.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 255 characters and accessed through its backing field.
            var configurationDescription = runtimeEntityType.AddProperty(
                "ConfigurationDescription",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ConfigurationDescription", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ConfigurationDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            configurationDescription.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            configurationDescription.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength int.MaxValue sets no practical upper bound on the string. Keep it if the
            // column must hold arbitrarily long text.
            var configurationGUID = runtimeEntityType.AddProperty(
                "ConfigurationGUID",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ConfigurationGUID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ConfigurationGUID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: int.MaxValue);
            configurationGUID.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            configurationGUID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool? with nullable true, so null, true and false can all be stored. No variable is
            // kept because only one annotation is added, which is chained directly onto the
            // returned property.
            runtimeEntityType.AddProperty(
                "ConfigurationNonNull",
                typeof(bool?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ConfigurationNonNull", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ConfigurationNonNull>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Correlation identifier string, nullable and capped at 255 characters. It is
            // field-accessed like the other identifier-style strings here.
            var mostRecentWebServicesCorrelationId = runtimeEntityType.AddProperty(
                "MostRecentWebServicesCorrelationId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("MostRecentWebServicesCorrelationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<MostRecentWebServicesCorrelationId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            mostRecentWebServicesCorrelationId.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            mostRecentWebServicesCorrelationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another nullable DateTime read through its backing field. A null value stays null
            // and is not replaced by a default date.
            var configurationDate = runtimeEntityType.AddProperty(
                "ConfigurationDate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ConfigurationDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ConfigurationDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            configurationDate.AddAnnotation("Relational:ColumnName", "CreatedDate");
            configurationDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same unbounded-length setting as ConfigurationGUID. Values of any size pass the
            // metadata's length check.
            var configurationValue = runtimeEntityType.AddProperty(
                "ConfigurationValue",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ConfigurationValue", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ConfigurationValue>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: int.MaxValue);
            configurationValue.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            configurationValue.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is written as (byte)0 so its type matches the byte property. Without
            // the cast, a plain 0 would be an int and would not match the CLR type. Because byte
            // is non-nullable, 0 is also the value a new instance starts with.
            var configurationType = runtimeEntityType.AddProperty(
                "ConfigurationType",
                typeof(byte),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ConfigurationType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ConfigurationType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: (byte)0);
            configurationType.AddAnnotation("Relational:ColumnName", "ConfigurationType");
            configurationType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime. The nullable flag matches the DateTime? CLR type; setting
            // nullable false on a nullable CLR type would contradict it.
            var modifiedDate = runtimeEntityType.AddProperty(
                "ModifiedDate",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ModifiedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ModifiedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            modifiedDate.AddAnnotation("Relational:ColumnName", "CreatedDate");
            modifiedDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Property-accessed string with a 500-character cap, carrying the custom annotation
            // valued "ModifiedUser".
            var modifiedUser = runtimeEntityType.AddProperty(
                "ModifiedUser",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ModifiedUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ModifiedUser>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 500);
            modifiedUser.AddAnnotation("ConfigurationName", "ModifiedUser");
            modifiedUser.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            modifiedUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string capped at 1000 characters, read and written through its backing
            // field.
            var versionCheck = runtimeEntityType.AddProperty(
                "VersionCheck",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("VersionCheck", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<VersionCheck>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 1000);
            versionCheck.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            versionCheck.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is given, so this string is required, unlike the other strings
            // in this type. Saving a null here is rejected, and any value must fit in 40
            // characters.
            var apitags = runtimeEntityType.AddProperty(
                "APITags",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("APITags", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<APITags>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 40);
            apitags.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            apitags.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool whose sentinel false equals the CLR default. An entity that was
            // never assigned this flag cannot be told apart from one explicitly set to false.
            runtimeEntityType.AddProperty(
                "StoreInNode",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("StoreInNode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<StoreInNode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as StoreInNode: a required bool with sentinel false, field-accessed, and
            // no value generation.
            runtimeEntityType.AddProperty(
                "System",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("System", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<System>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false. Like the other plain bool properties, it has no
            // database-generated value.
            runtimeEntityType.AddProperty(
                "User",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("User", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<User>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool, field-accessed with sentinel false. It is stored independently of
            // OverridenValue and OverringUser; nothing in this metadata links them.
            runtimeEntityType.AddProperty(
                "IsOverriden",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("IsOverriden", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<IsOverriden>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int. No sentinel is given, so for this property null is the natural unset
            // value.
            runtimeEntityType.AddProperty(
                "ValueFromComputer",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ValueFromComputer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ValueFromComputer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same mapping as ValueFromComputer: an optional int accessed through its backing
            // field.
            runtimeEntityType.AddProperty(
                "ValueFromContact",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ValueFromContact", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ValueFromContact>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false, matching the other boolean flags in this type.
            runtimeEntityType.AddProperty(
                "ShowCredentialInfo",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ShowCredentialInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ShowCredentialInfo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime read through its field. A null value means the row carries no
            // removal time.
            var removedOnUtc = runtimeEntityType.AddProperty(
                "RemovedOnUtc",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("RemovedOnUtc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<RemovedOnUtc>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            removedOnUtc.AddAnnotation("Relational:ColumnName", "CreatedDate");
            removedOnUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Declared as DateTime? despite its name, so EF stores and compares it as a DateTime,
            // not a DateTimeOffset. Changing the CLR type on the class means changing this typeof
            // as well.
            runtimeEntityType.AddProperty(
                "RemovedOnUtcDateTimeOffset",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("RemovedOnUtcDateTimeOffset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<RemovedOnUtcDateTimeOffset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int with sentinel 0. A new entity starts at 0, the sentinel value, and
            // nothing here generates a replacement.
            runtimeEntityType.AddProperty(
                "StateId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("StateId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<StateId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same as StateId: a required int whose sentinel is the CLR default 0.
            runtimeEntityType.AddProperty(
                "TypeId",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("TypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<TypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so this property can be left empty, unlike StateId and TypeId.
            runtimeEntityType.AddProperty(
                "AssetTypeId",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("AssetTypeId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<AssetTypeId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Property-accessed string with a 500-character cap, carrying the custom annotation
            // valued "ProductCode".
            var productCode = runtimeEntityType.AddProperty(
                "ProductCode",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ProductCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ProductCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 500);
            productCode.AddAnnotation("ConfigurationName", "ProductCode");
            productCode.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            productCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Property-accessed and capped at 500 characters like ProductCode, with the custom
            // annotation valued "Extensions".
            var extensions = runtimeEntityType.AddProperty(
                "Extensions",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("Extensions", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<Extensions>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.Property,
                nullable: true,
                maxLength: 500);
            extensions.AddAnnotation("ConfigurationName", "Extensions");
            extensions.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            extensions.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, field-accessed string capped at 255 characters, the same limits as
            // MostRecentWebServicesCorrelationId.
            var mostRecentWebServicesRequestMessageCorrelationId = runtimeEntityType.AddProperty(
                "MostRecentWebServicesRequestMessageCorrelationId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("MostRecentWebServicesRequestMessageCorrelationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<MostRecentWebServicesRequestMessageCorrelationId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            mostRecentWebServicesRequestMessageCorrelationId.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            mostRecentWebServicesRequestMessageCorrelationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false and no value generation.
            runtimeEntityType.AddProperty(
                "FromCloudRadius",
                typeof(bool),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("FromCloudRadius", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<FromCloudRadius>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with a 60-character cap, far shorter than ProductCode's 500. A value
            // copied from ProductCode into this property must therefore fit in 60 characters.
            var productCodeFrom = runtimeEntityType.AddProperty(
                "ProductCodeFrom",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("ProductCodeFrom", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<ProductCodeFrom>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 60);
            productCodeFrom.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            productCodeFrom.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The EF property is named "Status", although the local variable uses a longer name.
            // Lookups by name must use "Status".
            var configurationStatus = runtimeEntityType.AddProperty(
                "Status",
                typeof(PrineMex.Domain.Lec.CloudConfigurationStatus),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // As with DeleteAction, the sentinel is the store value 0 converted to the enum type.
            // A CloudConfigurationStatus member that maps to 0 therefore counts as unset.
            configurationStatus.SetSentinelFromProviderValue(0);
            configurationStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime read through its backing field.
            var deletedOnUtc = runtimeEntityType.AddProperty(
                "DeletedOnUtc",
                typeof(DateTime?),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("DeletedOnUtc", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<DeletedOnUtc>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            deletedOnUtc.AddAnnotation("Relational:ColumnName", "CreatedDate");
            deletedOnUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string capped at 255 characters, field-accessed.
            var deletedOnCorrelationId = runtimeEntityType.AddProperty(
                "DeletedOnCorrelationId",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("DeletedOnCorrelationId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<DeletedOnCorrelationId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            deletedOnCorrelationId.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            deletedOnCorrelationId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Last property added. Together with the properties above, this brings the total to
            // the 40 declared in propertyCount.
            var deletedOnMachine = runtimeEntityType.AddProperty(
                "DeletedOnMachine",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetProperty("DeletedOnMachine", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PrineMex.Domain.Lec.CloudConfiguration).GetField("<DeletedOnMachine>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255);
            deletedOnMachine.AddAnnotation("Relational:ColumnName", "ConfigurationName");
            deletedOnMachine.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the id variable returned earlier, so it refers to the same
            // property object that carries the identity strategy. A single-element array makes a
            // one-column key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making this key primary is what lets EF track, find and update entities by Id. It
            // uses the one key declared in keyCount.
            runtimeEntityType.SetPrimaryKey(key);

            // The caller receives the fully populated entity type. CreateAnnotations should be
            // called on this same object to add the entity-level annotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches entity-level name/value annotations to an entity type returned by Create.
        /// Calling it twice on the same object adds the same names again, which the annotation
        /// store may reject as duplicates.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Several annotations carry null as their value. They are still added under their
            // names, so a name lookup finds the annotation even though its value is null.
            runtimeEntityType.AddAnnotation("ConfigurationId", null);
            runtimeEntityType.AddAnnotation("DefaultLogLevel", "Debug");
            runtimeEntityType.AddAnnotation("DeltaLogLevel", null);
            runtimeEntityType.AddAnnotation("EFCoreLogLevel", "Debug");
            runtimeEntityType.AddAnnotation("ErrorLogLevel", null);
            runtimeEntityType.AddAnnotation("FatalLogLevel", null);
            runtimeEntityType.AddAnnotation("InfoLogLevel", false);
        }
    }
}
