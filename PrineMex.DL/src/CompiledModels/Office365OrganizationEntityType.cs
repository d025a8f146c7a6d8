#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute places this class in EF Core's internal API surface, meaning it is model
    /// plumbing for the library rather than a type for application code to call.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class Office365OrganizationEntityType
    {
        /// <summary>
        /// Returns the entity type it adds to model, so the caller can pass it on to
        /// CreateAnnotations later; leaving baseEntityType null registers the entity with no
        /// inheritance parent.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The first argument is the entity's name in the model, the CLR full name of the
            // class, and the type argument ties instances of that class to this metadata;
            // propertyCount 12 equals the number of AddProperty calls below, and keyCount 1
            // matches the single AddKey call.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Office365.Office365Organization",
                typeof(global::PrineMex.Domain.Office365.Office365Organization),
                baseEntityType,
                propertyCount: 12,
                navigationCount: 8,
                keyCount: 1);

            // Id uses the hidden backing field that C# gives an auto-property, and PreferField
            // makes EF read and write that field directly instead of going through the setter.
            // With OnAdd and sentinel 0, an entity added while Id is still 0 counts as having no
            // key yet, so the database supplies it, while a non-zero Id is sent as given.
            // afterSaveBehavior Throw makes SaveChanges raise an exception if Id is changed on an
            // entity that was already saved. DeclaredOnly means GetProperty and GetField search
            // only this class, not its base types.
            var ID = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Seed 1 and increment 1 mean the first inserted row normally gets Id 1, the next 2,
            // and so on; the annotation after this one tells the SQL Server provider to create the
            // key as an IDENTITY column.
            ID.AddAnnotation("SqlServer:Identity", "1, 1");
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // CreatedBy is stored through the private field _createdBy, so logic in the property's
            // getter or setter is bypassed when EF loads or saves the entity. nullable true lets a
            // null string persist as NULL, and maxLength 500 sizes the column and parameters; for
            // a Unicode string this becomes nvarchar(500). With both save behaviours set to Save,
            // the value is written on insert and again on every later update.
            var CreatedBy = runtimeEntityType.AddProperty(
                "CreatedBy",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("CreatedBy", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_createdBy", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            // The column name is pinned explicitly, so renaming the C# property would not change
            // the database column unless this string is changed too.
            CreatedBy.AddAnnotation("Relational:ColumnName", "CreatedBy");
            // None tells the SQL Server provider to generate nothing for this column, so the
            // stored value comes only from the entity.
            CreatedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable DateTime needs no length; a null value is saved as NULL, and the field
            // _createdDateTime is what EF reads and writes.
            var CreatedDateTime = runtimeEntityType.AddProperty(
                "CreatedDateTime",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("CreatedDateTime", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_createdDateTime", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // The column is named CreatedDate even though the property is CreatedDateTime, so SQL
            // written against the table has to use CreatedDate.
            CreatedDateTime.AddAnnotation("Relational:ColumnName", "CreatedDate");
            CreatedDateTime.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 16 limits the column to 16 characters, so a longer time-zone ID does not
            // fit when it is saved.
            var CreatedDateTimeZoneID = runtimeEntityType.AddProperty(
                "CreatedDateTimeZoneID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("CreatedDateTimeZoneID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_createdDateTimeZoneID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 16);
            // The explicit column name here is the same as the property name.
            CreatedDateTimeZoneID.AddAnnotation("Relational:ColumnName", "CreatedDateTimeZoneID");
            CreatedDateTimeZoneID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This time-zone name is allowed up to 500 characters, far more than the 16 allowed
            // for the zone ID and zone type.
            var CreatedDateTimeZoneName = runtimeEntityType.AddProperty(
                "CreatedDateTimeZoneName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("CreatedDateTimeZoneName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_createdDateTimeZoneName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 500);
            CreatedDateTimeZoneName.AddAnnotation("Relational:ColumnName", "CreatedDateTimeZoneName");
            CreatedDateTimeZoneName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable bool, so three states persist: true, false and NULL.
            var CreatedDateTimeZoneSupportsDaylightSaving = runtimeEntityType.AddProperty(
                "CreatedDateTimeZoneSupportsDaylightSaving",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("CreatedDateTimeZoneSupportsDaylightSaving", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_createdDateTimeZoneSupportsDaylightSaving", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Unlike the properties around it, this one gets no Relational:ColumnName annotation,
            // so its column name falls back to EF's default, which is the property name.
            CreatedDateTimeZoneSupportsDaylightSaving.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The standard name is capped at 256 characters and is read and written through
            // _createdDateTimeZoneStandardName.
            var CreatedDateTimeZoneStandardName = runtimeEntityType.AddProperty(
                "CreatedDateTimeZoneStandardName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("CreatedDateTimeZoneStandardName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_createdDateTimeZoneStandardName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 256);
            CreatedDateTimeZoneStandardName.AddAnnotation("Relational:ColumnName", "CreatedDateTimeZoneStandardName");
            CreatedDateTimeZoneStandardName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The zone type shares the 16-character limit used for the zone ID.
            var CreatedDateTimeZoneType = runtimeEntityType.AddProperty(
                "CreatedDateTimeZoneType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("CreatedDateTimeZoneType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_createdDateTimeZoneType", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 16);
            CreatedDateTimeZoneType.AddAnnotation("Relational:ColumnName", "CreatedDateTimeZoneType");
            CreatedDateTimeZoneType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local variable is called DisplayName, but the model name and both reflection
            // lookups use "Displayname" with a lower-case n. These lookups are case-sensitive
            // because no IgnoreCase flag is passed, so the string must match the domain member
            // exactly. The field is the auto-property's hidden backing field.
            var DisplayName = runtimeEntityType.AddProperty(
                "Displayname",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("Displayname", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("<Displayname>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 256);
            // The column is DisplayName, which differs from the property name Displayname only in
            // letter case.
            DisplayName.AddAnnotation("Relational:ColumnName", "DisplayName");
            DisplayName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OrganizationName is stored through _organizationName, is optional, and is capped at
            // 256 characters.
            var OrganizationName = runtimeEntityType.AddProperty(
                "OrganizationName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("OrganizationName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_organizationName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 256);
            OrganizationName.AddAnnotation("Relational:ColumnName", "OrganizationName");
            OrganizationName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // WindowsLiveID is the shortest string column in this entity, limited to 50
            // characters.
            var WindowsLiveID = runtimeEntityType.AddProperty(
                "WindowsLiveID",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("WindowsLiveID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_windowsLiveID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            WindowsLiveID.AddAnnotation("Relational:ColumnName", "WindowsLiveID");
            WindowsLiveID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // OrganizationID is a non-nullable Guid, so its column is NOT NULL. Because
            // valueGenerated is Never, neither EF nor the database creates a value for it:
            // whatever _organizationID holds at save time is what gets written.
            var OrganizationID = runtimeEntityType.AddProperty(
                "OrganizationID",
                typeof(global::System.Guid),
                propertyInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetProperty("OrganizationID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::PrineMex.Domain.Office365.Office365Organization).GetField("_organizationID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            // The column name matches the property name exactly, including the upper-case ID.
            OrganizationID.AddAnnotation("Relational:ColumnName", "OrganizationID");
            OrganizationID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key holds only ID; a composite key would list several properties here, and their
            // order would define the key's column order.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            // Setting the primary key is what EF uses to track identity and to target rows in
            // updates and deletes; without it the entity would have no primary key.
            runtimeEntityType.SetPrimaryKey(key);

            // The entity type is returned without its table annotations; those are added only when
            // CreateAnnotations is called with it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds table-level annotations to an entity type that already exists, such as the one
        /// Create returns, so Create has to run first.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Setting the function, SQL query and view annotations to null means the entity is
            // mapped to none of these, which leaves the table set below as its only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with TableName below, the schema gives dbo.Office365Organization as the
            // table that queries and saves target.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is set explicitly rather than taken from a convention.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Office365Organization");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false maps the entity to an ordinary disk-based table rather than a SQL Server
            // memory-optimized one.
            runtimeEntityType.AddAnnotation("SqlServer:MemoryOptimized", false);
        }
    }
}
