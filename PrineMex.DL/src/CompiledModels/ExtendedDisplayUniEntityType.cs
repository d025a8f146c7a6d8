/*
 * Maps the ExtendedDisplayUni class onto a relational table as a ready-made EF Core runtime model,
 * so EF gets its shape from this code and not by scanning the class. Create registers the entity
 * type on a RuntimeModel and adds its 37 scalar properties, each with its CLR type, backing field,
 * nullability, length or decimal precision, and column name. It then makes Id the single-column
 * primary key. CreateAnnotations must receive the entity type that Create returned, and it
 * attaches the table-level mapping: schema and table both named extended_display, with no
 * function, SQL query or view. Every property and backing field is found by reflection on an exact
 * name, so any rename, retype or move on ExtendedDisplayUni has to be repeated here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The EntityFrameworkInternal attribute puts this type on EF Core's internal surface, so EF
    /// Core's analyzer warns when application code refers to it directly.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ExtendedDisplayUniEntityType
    {
        /// <summary>
        /// Builds and returns the entity type. With the default null baseEntityType, the type has
        /// no base entity and is the root of its own hierarchy. The object returned has columns and
        /// a key but no table name yet; it must still be passed to CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The entity is registered under its full type-name string together with the CLR type.
            // sharedClrType false means this class backs only this one entity, and propertyBag
            // false means values live in real properties, not in a dictionary. The property and
            // key counts match what follows: 37 AddProperty calls and one AddKey call. A property
            // added or removed below needs the matching count here.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni",
                typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 37,
                navigationCount: 1,
                keyCount: 1);

            // Id is the int primary key. PreferField makes EF read and write the backing field
            // that C# creates for an auto-implemented property, not the getter and setter. The
            // sentinel 0 combined with OnAdd means an entity whose Id is still 0 gets a
            // database-generated value on insert. beforeSaveBehavior Save sends a non-zero Id set
            // before insert as it is. afterSaveBehavior Throw makes any change to Id after it has
            // been saved throw.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // ColumnOrder 0 places Id as the first column when a table is created from this model.
            // No other property sets an order, so the rest follow after it.
            id.AddAnnotation("Relational:ColumnOrder", 0);
            // IdentityColumn has SQL Server produce Id through an IDENTITY column, which the OnAdd
            // setting above depends on. The values 1, 2, 3 and so on come from the database, not
            // from application code.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Jobid is an optional string of up to 50 characters. Both reflection lookups use
            // DeclaredOnly, so the property and its backing field must be declared on
            // ExtendedDisplayUni itself. If they move into a base class, the lookups find nothing.
            var jobid = runtimeEntityType.AddProperty(
                "Jobid",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Jobid", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Jobid>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // Every column name here is given explicitly. Renaming the C# property keeps the
            // column jobid as long as this annotation keeps its value.
            jobid.AddAnnotation("Relational:ColumnName", "jobid");
            // Strategy None stops SQL Server from applying identity or sequence generation to this
            // column. Every non-key property below has the same setting, so Id is the only
            // generated value.
            jobid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Value is an optional string with a 50-character limit. The model only records the
            // length and does not check it on save, so a 51-character string is left for the
            // database column to refuse.
            var value = runtimeEntityType.AddProperty(
                "Value",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Value", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Value>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            value.AddAnnotation("Relational:ColumnName", "value");
            value.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Pingdelay is stored as text of at most 20 characters, not as a number. Sorting or
            // comparing it in a query is therefore textual, and "100" comes before "20".
            var pingdelay = runtimeEntityType.AddProperty(
                "Pingdelay",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Pingdelay", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Pingdelay>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            pingdelay.AddAnnotation("Relational:ColumnName", "pingdelay");
            pingdelay.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastseenUtc is a nullable decimal with precision 9 and scale 1. That allows at most
            // 8 digits before the point and 1 after, so 12345678.9 fits and 123456789.0 does not.
            // It holds a number, not a DateTime.
            var lastseenUtc = runtimeEntityType.AddProperty(
                "LastseenUtc",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("LastseenUtc", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<LastseenUtc>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            lastseenUtc.AddAnnotation("Relational:ColumnName", "lastseenutc");
            lastseenUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LastchangedUtc is a DateTime, and no nullable flag is passed, so its column is
            // non-nullable. The sentinel equals default(DateTime), which is DateTime.MinValue.
            // Nothing generates this value, so an entity that never sets it is saved with that
            // minimum, and whether the column accepts it depends on its store type.
            var lastchangedUtc = runtimeEntityType.AddProperty(
                "LastchangedUtc",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("LastchangedUtc", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<LastchangedUtc>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            lastchangedUtc.AddAnnotation("Relational:ColumnName", "lastchangedutc");
            lastchangedUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FirstseenUtc uses the same nullable decimal(9,1) layout as LastseenUtc. A null means
            // no value and is stored differently from 0.0.
            var firstseenUtc = runtimeEntityType.AddProperty(
                "FirstseenUtc",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("FirstseenUtc", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<FirstseenUtc>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            firstseenUtc.AddAnnotation("Relational:ColumnName", "firstseenutc");
            firstseenUtc.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Sample is also a nullable decimal with scale 1. A value with two fractional digits,
            // such as 2.45, cannot be kept exactly; only one fractional digit survives the round
            // trip through the column.
            var sample = runtimeEntityType.AddProperty(
                "Sample",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Sample", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Sample>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            sample.AddAnnotation("Relational:ColumnName", "sample");
            sample.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Group is an optional string of up to 50 characters.
            var group = runtimeEntityType.AddProperty(
                "Group",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Group", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Group>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // group is a reserved word in SQL. EF Core delimits identifiers in the SQL it
            // generates (square brackets on SQL Server), so the name works in EF queries, but
            // hand-written SQL must quote it as well.
            group.AddAnnotation("Relational:ColumnName", "group");
            group.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Startswith is an optional string of up to 50 characters and maps to column
            // startswith.
            var startswith = runtimeEntityType.AddProperty(
                "Startswith",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Startswith", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Startswith>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            startswith.AddAnnotation("Relational:ColumnName", "startswith");
            startswith.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Info1 is a string of at most 20 characters. Info2, Info3, Info4 and Info11 to Info13
            // are all decimal(9,1), so code that handles the InfoN members together must allow for
            // this mix of types.
            var info1 = runtimeEntityType.AddProperty(
                "Info1",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Info1", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Info1>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            info1.AddAnnotation("Relational:ColumnName", "info1");
            info1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Endswith is an optional string of up to 50 characters and maps to column endswith.
            var endswith = runtimeEntityType.AddProperty(
                "Endswith",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Endswith", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Endswith>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            endswith.AddAnnotation("Relational:ColumnName", "endswith");
            endswith.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Contains is an optional string of up to 50 characters.
            var contains = runtimeEntityType.AddProperty(
                "Contains",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Contains", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Contains>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            // contains is also a T-SQL keyword. EF's own SQL delimits it, and hand-written SQL has
            // to delimit it too.
            contains.AddAnnotation("Relational:ColumnName", "contains");
            contains.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Less is a nullable bool with three states: true, false and null. It has no
            // column-name annotation, so its column name falls back to the property name Less,
            // unlike the lower-case names set on most other properties.
            var less = runtimeEntityType.AddProperty(
                "Less",
                typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Less", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Less>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Less, More and Removed carry only the strategy annotation; their mapping otherwise
            // comes from the AddProperty arguments alone.
            less.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // More has the same shape as Less: a nullable bool whose column takes the property
            // name More.
            var more = runtimeEntityType.AddProperty(
                "More",
                typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("More", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<More>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            more.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Removed is a nullable bool whose column is named Removed. Null differs from false
            // here, so a filter on Removed == false does not match rows where Removed is null.
            var removed = runtimeEntityType.AddProperty(
                "Removed",
                typeof(global::System.Nullable<bool>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Removed", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Removed>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            removed.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is stored as a nullable decimal(9,1), not as a string or an integer, so a
            // status of 3 is stored as 3.0.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            status.AddAnnotation("Relational:ColumnName", "status");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Iplong is a string of up to 250 characters, and no nullable flag is passed, so its
            // column is NOT NULL. With nullable reference checks disabled in this file, C# still
            // lets the property be null, and the database then refuses the row.
            var iplong = runtimeEntityType.AddProperty(
                "Iplong",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Iplong", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Iplong>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 250);
            iplong.AddAnnotation("Relational:ColumnName", "iplong");
            iplong.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StateReason is an optional string limited to 20 characters and maps to column
            // statereason.
            var stateReason = runtimeEntityType.AddProperty(
                "StateReason",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("StateReason", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<StateReason>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            stateReason.AddAnnotation("Relational:ColumnName", "statereason");
            stateReason.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AssetStateName is declared as a nullable decimal(9,1), not a string, so queries and
            // assignments must use decimal values for it.
            var assetStateName = runtimeEntityType.AddProperty(
                "AssetStateName",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("AssetStateName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<AssetStateName>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            assetStateName.AddAnnotation("Relational:ColumnName", "assetstatename");
            assetStateName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // State is a non-nullable string of up to 250 characters, like Iplong. An entity must
            // carry a State value before it is saved.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("State", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<State>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 250);
            state.AddAnnotation("Relational:ColumnName", "state");
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Deleteafterdays is a nullable int with no column-name annotation, so its column
            // keeps the property's own casing. Outlook, Days, Ignore, Exact and Setto follow the
            // same pattern.
            var deleteafterdays = runtimeEntityType.AddProperty(
                "Deleteafterdays",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Deleteafterdays", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Deleteafterdays>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            deleteafterdays.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Outlook is a nullable int whose column is named Outlook.
            var outlook = runtimeEntityType.AddProperty(
                "Outlook",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Outlook", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Outlook>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            outlook.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Days is a nullable int whose column is named Days. Null and 0 are distinct stored
            // values.
            var days = runtimeEntityType.AddProperty(
                "Days",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Days", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Days>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            days.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Ignore is an ordinary mapped property: AddProperty adds it, so its name has no
            // effect on whether EF maps it.
            var ignore = runtimeEntityType.AddProperty(
                "Ignore",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Ignore", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Ignore>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            ignore.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Exact is a nullable int, not a bool, so the column accepts any int value, not only 0
            // and 1.
            var exact = runtimeEntityType.AddProperty(
                "Exact",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Exact", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Exact>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            exact.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Regex is an optional string of up to 50 characters and maps to column regex.
            var regex = runtimeEntityType.AddProperty(
                "Regex",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Regex", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Regex>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            regex.AddAnnotation("Relational:ColumnName", "regex");
            regex.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Info3 is a decimal with precision 9 and scale 1, the same size as Info2 and Info4.
            var info3 = runtimeEntityType.AddProperty(
                "Info3",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Info3", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Info3>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                precision: 9,
                scale: 1);
            info3.AddAnnotation("Relational:ColumnName", "info3");
            info3.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Info4 is a nullable decimal(9,1) and maps to column info4.
            var info4 = runtimeEntityType.AddProperty(
                "Info4",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Info4", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Info4>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            info4.AddAnnotation("Relational:ColumnName", "info4");
            info4.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // QuickwinsDefData is a nullable decimal(9,1).
            var quickwinsDefData = runtimeEntityType.AddProperty(
                "QuickwinsDefData",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("QuickwinsDefData", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<QuickwinsDefData>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            // quickwins_def_data is the only column here whose name differs from its property by
            // more than letter case. LINQ uses QuickwinsDefData, while raw SQL must use
            // quickwins_def_data.
            quickwinsDefData.AddAnnotation("Relational:ColumnName", "quickwins_def_data");
            quickwinsDefData.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Info2 is a nullable decimal(9,1) and maps to column info2.
            var info2 = runtimeEntityType.AddProperty(
                "Info2",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Info2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Info2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            info2.AddAnnotation("Relational:ColumnName", "info2");
            info2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Git is a nullable decimal(9,1), so it holds a number such as 4.5, not text.
            var git = runtimeEntityType.AddProperty(
                "Git",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Git", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Git>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            git.AddAnnotation("Relational:ColumnName", "git");
            git.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Setto is a nullable int whose column is named Setto.
            var setto = runtimeEntityType.AddProperty(
                "Setto",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Setto", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Setto>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            setto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Fileversion is stored as text of up to 50 characters. Ordering is therefore textual,
            // and "10.0" sorts before "9.0".
            var fileversion = runtimeEntityType.AddProperty(
                "Fileversion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Fileversion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Fileversion>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            fileversion.AddAnnotation("Relational:ColumnName", "fileversion");
            fileversion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Info11, Info12 and Info13 are all nullable decimal(9,1) and map to columns info11,
            // info12 and info13.
            var info11 = runtimeEntityType.AddProperty(
                "Info11",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Info11", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Info11>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            info11.AddAnnotation("Relational:ColumnName", "info11");
            info11.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var info12 = runtimeEntityType.AddProperty(
                "Info12",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Info12", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Info12>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            info12.AddAnnotation("Relational:ColumnName", "info12");
            info12.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var info13 = runtimeEntityType.AddProperty(
                "Info13",
                typeof(global::System.Nullable<decimal>),
                propertyInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetProperty("Info13", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ExtendedDisplay.ExtendedDisplayUni).GetField("<Info13>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                precision: 9,
                scale: 1);
            info13.AddAnnotation("Relational:ColumnName", "info13");
            info13.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key is built from the id property object created at the start, so this call must
            // come after Id's AddProperty. The one-element array makes it a single-column key.
            var key = runtimeEntityType.AddKey(new[] { id });
            // Making this key the primary key lets EF use Id to tell instances apart. Two tracked
            // instances with the same Id value conflict.
            runtimeEntityType.SetPrimaryKey(key);

            // The entity type goes back to the caller without table-level annotations;
            // CreateAnnotations adds those.
            return runtimeEntityType;
        }

        /// <summary>
        /// Takes the entity type returned by Create and sets the store object it maps to. None of
        /// the property or key definitions are touched here.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table share the name extended_display, so the table is addressed as
            // extended_display.extended_display.
            runtimeEntityType.AddAnnotation("Relational:Schema", "extended_display");
            // A null SQL query means the entity is read from its table, not from a defining raw
            // SQL statement.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "extended_display");
            // With no view name or view schema, both reads and writes go to the extended_display
            // table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // When the model runs on SQLite, saves do not use a RETURNING clause to read back
            // generated values such as Id. EF reads them back with a separate statement instead.
            runtimeEntityType.AddAnnotation("Sqlite:UseSqlReturningClause", false);
        }
    }
}
