using System;
using System.ComponentModel;
using System.Reflection;
using PrineMex.Domain.IoMT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework infrastructure, so application code that
    /// calls it gets an analyzer warning. The class keeps no state of its own, and everything it
    /// builds lives on the RuntimeModel and RuntimeEntityType objects passed between its two static
    /// methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class IomtDeviceCatalogBrandEntityType
    {
        /// <summary>
        /// Builds the runtime metadata for IomtDeviceCatalogBrand. propertyCount and keyCount must
        /// match the AddProperty and AddKey calls below: 23 properties and one key. Adding or
        /// removing a property means changing this count as well.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string is the one under which the model stores and looks up this entity
            // type, so it has to stay in step with the CLR type given next. A null baseEntityType
            // registers the type with no inheritance parent.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.IoMT.IomtDeviceCatalogBrand",
                typeof(IomtDeviceCatalogBrand),
                baseEntityType,
                propertyCount: 23,
                keyCount: 1);

            // The key is a long that the database never generates, because the strategy is None.
            // The caller must set ID before insert. The sentinel of 0 is the value EF treats as
            // "not set" when it decides whether an entity is new.
            var ID = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // afterSaveBehavior Throw was set above, so ID may be assigned before the first
            // insert. Changing ID on an entity that is already saved and tracked makes SaveChanges
            // throw instead of sending an update.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AuxKey1 and AuxKey2 allow up to 128 characters each.
            var AuxKey1 = runtimeEntityType.AddProperty(
                "AuxKey1",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("AuxKey1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<AuxKey1>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            // The column name is spelled out rather than inferred, so a rename on the database
            // side means changing this string, whatever the C# property is called.
            AuxKey1.AddAnnotation("Relational:ColumnName", "AuxKey1");
            // Every property in this type, not only the key, carries strategy None, so the SQL
            // Server provider treats no column as an identity column.
            AuxKey1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GetProperty and GetField both use DeclaredOnly, so the member must be declared on
            // IomtDeviceCatalogBrand itself. An inherited member, or a property that stops being
            // an auto-property, makes reflection return null here.
            var AuxKey2 = runtimeEntityType.AddProperty(
                "AuxKey2",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("AuxKey2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<AuxKey2>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            // Like AuxKey1, this maps to a nullable column of the same name, so a missing value is
            // stored as NULL rather than an empty string.
            AuxKey2.AddAnnotation("Relational:ColumnName", "AuxKey2");
            AuxKey2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AuxKey6 allows up to 256 characters.
            var AuxKey6 = runtimeEntityType.AddProperty(
                "AuxKey6",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("AuxKey6", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<AuxKey6>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            // maxLength sets the column size EF uses in its string mapping and command parameters.
            // EF does not reject a longer string before sending it, so an over-long value fails at
            // the database.
            AuxKey6.AddAnnotation("Relational:ColumnName", "AuxKey6");
            AuxKey6.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AuxKey7 is the shortest aux key, at 10 characters.
            var AuxKey7 = runtimeEntityType.AddProperty(
                "AuxKey7",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("AuxKey7", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<AuxKey7>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            // As a worked case, an 11-character value exceeds this limit by one character, while
            // the same value fits easily in AuxKey8 or AuxKey9 below at 64.
            AuxKey7.AddAnnotation("Relational:ColumnName", "AuxKey7");
            AuxKey7.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AuxKey8 and AuxKey9 allow up to 64 characters each.
            var AuxKey8 = runtimeEntityType.AddProperty(
                "AuxKey8",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("AuxKey8", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<AuxKey8>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            // EF reads and writes through the backing field passed as fieldInfo, so logic placed
            // in this property's setter does not run when rows are loaded.
            AuxKey8.AddAnnotation("Relational:ColumnName", "AuxKey8");
            AuxKey8.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var AuxKey9 = runtimeEntityType.AddProperty(
                "AuxKey9",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("AuxKey9", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<AuxKey9>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            AuxKey9.AddAnnotation("Relational:ColumnName", "AuxKey9");
            AuxKey9.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ChangeDate is not nullable and is never generated. An unset value is written as the
            // DateTime default, year 1 with an unspecified kind, so callers must set it on every
            // save.
            var ChangeDate = runtimeEntityType.AddProperty(
                "ChangeDate",
                typeof(DateTime),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("ChangeDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<ChangeDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The CLR type is DateTime, not DateTime?, so this property cannot hold a null read
            // from the database. Every row is expected to have a value in this column.
            ChangeDate.AddAnnotation("Relational:ColumnName", "ChangeDate");
            ChangeDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // CreateDate is nullable, unlike ChangeDate, so rows may exist without it.
            var CreateDate = runtimeEntityType.AddProperty(
                "CreateDate",
                typeof(DateTime?),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("CreateDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<CreateDate>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // No sentinel is given, so an unset value is null and is saved as NULL. Code reading
            // CreateDate must handle HasValue being false.
            CreateDate.AddAnnotation("Relational:ColumnName", "CreateDate");
            CreateDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Description is capped at 64 characters, shorter than SchemaText, TransText and Type
            // at 256.
            var Description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<Description>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            // A 65-character description is one over the limit. This column is the same width as
            // Tag and LogicalKey, and a quarter of SchemaText's 256.
            Description.AddAnnotation("Relational:ColumnName", "Description");
            Description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EditEntityText allows up to 128 characters.
            var EditEntityText = runtimeEntityType.AddProperty(
                "EditEntityText",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("EditEntityText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<EditEntityText>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            // EditEntityText has the same 128-character width as AuxKey1 and AuxKey2, and twice
            // the width of the 64-character columns.
            EditEntityText.AddAnnotation("Relational:ColumnName", "EditEntityText");
            EditEntityText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EditSessionKey has no column name annotation, unlike its neighbours, so its column
            // takes the property name. It is a nullable byte, which holds 0 to 255 or null.
            var EditSessionKey = runtimeEntityType.AddProperty(
                "EditSessionKey",
                typeof(byte?),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("EditSessionKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<EditSessionKey>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // In C#, a value outside the byte range needs a cast. An unchecked cast such as
            // (byte)300 wraps to 44 before EF ever sees it, so range errors surface as wrong data
            // rather than as exceptions.
            EditSessionKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LogicalID is a plain nullable string. No index or uniqueness is declared for it
            // here.
            var LogicalID = runtimeEntityType.AddProperty(
                "LogicalID",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("LogicalID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<LogicalID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            // At 256 characters, LogicalID is four times the width of LogicalKey below. Values
            // that fit here may not fit if they are copied into LogicalKey.
            LogicalID.AddAnnotation("Relational:ColumnName", "LogicalID");
            LogicalID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LogicalKey allows up to 64 characters, with no index or uniqueness declared.
            var LogicalKey = runtimeEntityType.AddProperty(
                "LogicalKey",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("LogicalKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<LogicalKey>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            // Because no index is declared in this metadata, lookups by LogicalKey rely on
            // whatever the database table already provides.
            LogicalKey.AddAnnotation("Relational:ColumnName", "LogicalKey");
            LogicalKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LowerName is stored as given. Nothing here derives it from another column or
            // enforces lower case.
            var LowerName = runtimeEntityType.AddProperty(
                "LowerName",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("LowerName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<LowerName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            // A value that differs from another only in letter case is stored unchanged. Whether
            // the two compare equal in queries depends on the column collation, not on this code.
            LowerName.AddAnnotation("Relational:ColumnName", "LowerName");
            LowerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SchemaText allows up to 256 characters and is nullable, like most string columns in
            // this type.
            var SchemaText = runtimeEntityType.AddProperty(
                "SchemaText",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("SchemaText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<SchemaText>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            SchemaText.AddAnnotation("Relational:ColumnName", "SchemaText");
            SchemaText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Tag is a nullable string of up to 64 characters mapped to a column of the same name.
            var Tag = runtimeEntityType.AddProperty(
                "Tag",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("Tag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<Tag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            Tag.AddAnnotation("Relational:ColumnName", "Tag");
            Tag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TransText allows up to 256 characters, the widest limit used in this type, shared
            // with LogicalID, SchemaText, Type and U_sequence.
            var TransText = runtimeEntityType.AddProperty(
                "TransText",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("TransText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<TransText>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            TransText.AddAnnotation("Relational:ColumnName", "TransText");
            TransText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property is named Type, and the local variable takes the same name. That local
            // shadows the System.Type name only inside Create after this point, and no later line
            // here needs System.Type.
            var Type = runtimeEntityType.AddProperty(
                "Type",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("Type", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<Type>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            Type.AddAnnotation("Relational:ColumnName", "Type");
            Type.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // U_sequence and U_time are strings, not numeric or date types, so any ordering on
            // them compares text.
            var U_sequence = runtimeEntityType.AddProperty(
                "U_sequence",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("U_sequence", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<U_sequence>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 256);
            // Compared as text, "10" sorts before "9" because '1' precedes '9'. Numeric ordering
            // on U_sequence needs equal-width values or a conversion in the query.
            U_sequence.AddAnnotation("Relational:ColumnName", "U_sequence");
            U_sequence.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // U_time allows only 64 characters, against 256 for U_sequence, so the two text
            // columns are not interchangeable in width.
            var U_time = runtimeEntityType.AddProperty(
                "U_time",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("U_time", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<U_time>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            U_time.AddAnnotation("Relational:ColumnName", "U_time");
            U_time.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UpdField is the tightest limit in the table, at 8 characters.
            var UpdField = runtimeEntityType.AddProperty(
                "UpdField",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("UpdField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<UpdField>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 8);
            // For example, a 9-character value is one over this limit. This is the narrowest
            // column in the type, narrower than AuxKey7 at 10.
            UpdField.AddAnnotation("Relational:ColumnName", "UpdField");
            UpdField.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UpdProcess allows up to 64 characters.
            var UpdProcess = runtimeEntityType.AddProperty(
                "UpdProcess",
                typeof(string),
                propertyInfo: typeof(IomtDeviceCatalogBrand).GetProperty("UpdProcess", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(IomtDeviceCatalogBrand).GetField("<UpdProcess>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            // UpdProcess is nullable, so rows may have no value here even though ChangeDate is
            // required.
            UpdProcess.AddAnnotation("Relational:ColumnName", "UpdProcess");
            UpdProcess.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key must be added before SetPrimaryKey. FindKey only returns keys that are
            // already registered, so swapping these two steps would pass null.
            runtimeEntityType.AddKey(
                new[] { ID });
            // The primary key is ID alone, so the change tracker identifies entities by that
            // value. Attaching a second instance whose ID is already tracked in the same context
            // raises an exception instead of merging the two.
            runtimeEntityType.SetPrimaryKey(runtimeEntityType.FindKey(new[] { ID }));

            // The same instance that was added to the model is returned, and it is the object
            // CreateAnnotations expects to receive.
            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the entity to a table and to nothing else. The function, SQL query and view entries
        /// are null, so queries and saves go straight to dbo.IomtDeviceCatalogBrand.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means no database function is mapped for this entity, so
            // queries do not go through one.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name must match the existing database object, because this metadata
            // does not create or rename it.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // With no SQL query mapped, EF builds its own SELECT against the table named below
            // instead of wrapping a custom query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the CLR class name here. If either is renamed, this string
            // keeps the mapping pointed at the table as it exists.
            runtimeEntityType.AddAnnotation("Relational:TableName", "IomtDeviceCatalogBrand");
            // ViewName and ViewSchema are both null, so reads use the same table as writes rather
            // than a separate view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Sqlite autoincrement is off, which agrees with ID being supplied by the caller on
            // the SQL Server side.
            runtimeEntityType.AddAnnotation("Sqlite:Autoincrement", false);
        }
    }
}
