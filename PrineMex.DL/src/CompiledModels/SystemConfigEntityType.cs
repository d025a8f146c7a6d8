/*
 * Builds the read-only EF Core runtime metadata for the SystemConfig domain class, so a context
 * can load a prebuilt model instead of discovering one by convention at startup. Create registers
 * the entity type on the RuntimeModel it is given. It then adds one scalar property per mapped
 * member, each with its CLR type, backing field, nullability, length and SQL Server column type,
 * and finally declares Version as the single primary key. CreateAnnotations runs afterwards on the
 * entity type that Create returns, and attaches string annotations naming delete and update stored
 * procedures and a no-trigger flag. The code only assembles metadata: it opens no connection,
 * issues no queries and keeps no state of its own between calls.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// Marks the class as EF Core internal API. The framework's analyzer warns when application
    /// code references it, and the class follows the metadata builder surface rather than any
    /// contract of this application.
    /// </summary>
    [EntityFrameworkInternal]
    public class SystemConfigEntityType
    {
        /// <summary>
        /// Registers SystemConfig on the model being assembled and returns the resulting entity
        /// type. The caller passes that return value on to CreateAnnotations. When baseEntityType
        /// keeps its default of null, the type is added with no base type. Every property below is
        /// attached to the same runtimeEntityType instance, so the order of AddProperty calls only
        /// affects declaration order, not behaviour.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount size the entity type's internal collections ahead of the
            // AddProperty and AddKey calls. The name string is the type's identity inside the
            // model. It matches the full name of the CLR type passed beside it, which is how EF
            // Core names entity types that are not shared-type.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.SystemConfig",
                typeof(global::PrineMex.Domain.SystemConfig),
                baseEntityType,
                propertyCount: 48,
                keyCount: 1);

            // Version becomes the primary key further down, so afterSaveBehavior Throw makes EF
            // Core reject a changed value on an already saved, tracked entity instead of trying to
            // update a key column. It is the only string here declared without nullable: true, so
            // it is required. maxLength 50 with unicode false describes a non-Unicode value of at
            // most 50 characters. DeclaredOnly means the property must be declared on SystemConfig
            // itself. If it is renamed or moved to a base class, the lookup returns null.
            var version = runtimeEntityType.AddProperty(
                "Version",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("Version", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<Version>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 50,
                unicode: false);
            // Sets the relational store type to varchar, a single-byte, non-Unicode SQL Server
            // type, so EF Core maps this property as a non-Unicode string rather than nvarchar.
            version.AddAnnotation("Relational:ColumnType", "varchar");
            // None means SQL Server generates nothing for this column: no IDENTITY and no
            // sequence. Every new SystemConfig therefore needs its Version filled in by the
            // application before insert. On the non-key properties below, the same annotation
            // records the same thing: nothing is generated by the store.
            version.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PreferField, used on every property in this method, makes EF Core read and write the
            // auto-property's backing field directly when materializing and saving. Any logic
            // placed in the PROXY setter would be skipped when rows are loaded. PROXY is nullable,
            // up to 400 characters. It has no unicode flag, so only the varchar column type marks
            // it as non-Unicode.
            var pROXY = runtimeEntityType.AddProperty(
                "PROXY",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("PROXY", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<PROXY>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 400);
            pROXY.AddAnnotation("Relational:ColumnType", "varchar");
            pROXY.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string of up to 1000 characters. For nullable strings like this one, null
            // and an empty string stay distinct values, both in the CLR property and in the
            // column.
            var sUSPEND = runtimeEntityType.AddProperty(
                "SUSPEND",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SUSPEND", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SUSPEND>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 1000);
            sUSPEND.AddAnnotation("Relational:ColumnType", "varchar");
            sUSPEND.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no column type annotation, so the store type comes from the
            // provider's default mapping for int. No maxLength applies to a non-string type, and a
            // nullable property needs no explicit sentinel.
            var iISSETINGstime = runtimeEntityType.AddProperty(
                "IISSETINGstime",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("IISSETINGstime", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<IISSETINGstime>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            iISSETINGstime.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SysPass here, SYSPASSa further down and SYSPASS near the end are three separate
            // members. GetProperty and GetField are called without IgnoreCase, so the name match
            // is case-sensitive. SysPass is a nullable string capped at 150 characters, while
            // SYSPASS is a nullable int.
            var sysPass = runtimeEntityType.AddProperty(
                "SysPass",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SysPass", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SysPass>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            sysPass.AddAnnotation("Relational:ColumnType", "varchar");
            sysPass.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, so the property has three states: true, false and null. A null is
            // stored as NULL, not as false, and code that reads it must handle the missing case.
            var traceIIS = runtimeEntityType.AddProperty(
                "TraceIIS",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("TraceIIS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<TraceIIS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            traceIIS.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Capped at 8 characters, the same length as SYSPASSa, PASS and WMIUSER. Unlike those
            // three, it carries no explicit unicode: false, and only the varchar column type marks
            // it as non-Unicode.
            var otherLogin = runtimeEntityType.AddProperty(
                "OtherLogin",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("OtherLogin", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<OtherLogin>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 8);
            otherLogin.AddAnnotation("Relational:ColumnType", "varchar");
            otherLogin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, with the same shape as IISSETINGstime: no column type annotation, no
            // length and no sentinel.
            var nODELIMIT = runtimeEntityType.AddProperty(
                "NODELIMIT",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("NODELIMIT", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<NODELIMIT>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            nODELIMIT.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool, so the column is required. The sentinel is the value EF Core
            // treats as "not set". For a bool that is false, which is also the CLR default. This
            // model declares no database default for LDAP, so a false value is simply written like
            // any other.
            var lDAP = runtimeEntityType.AddProperty(
                "LDAP",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("LDAP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<LDAP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            lDAP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar property with a 200-character limit.
            var sYSADMSECa = runtimeEntityType.AddProperty(
                "SYSADMSECa",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SYSADMSECa", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SYSADMSECa>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            sYSADMSECa.AddAnnotation("Relational:ColumnType", "varchar");
            sYSADMSECa.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Held as a nullable string of up to 100 characters, not as a number, so the model
            // applies no numeric type or range to its contents.
            var tOTALNODES = runtimeEntityType.AddProperty(
                "TOTALNODES",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("TOTALNODES", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<TOTALNODES>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            tOTALNODES.AddAnnotation("Relational:ColumnType", "varchar");
            tOTALNODES.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int with sentinel 0, the CLR default. A new SystemConfig that never
            // sets IEbrowsertype stores 0.
            var iEbrowsertype = runtimeEntityType.AddProperty(
                "IEbrowsertype",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("IEbrowsertype", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<IEbrowsertype>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            iEbrowsertype.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, at most 8 characters, and explicitly non-Unicode. A value of 9 or more
            // characters exceeds the declared length, and characters outside the column's code
            // page cannot be held faithfully by a varchar column.
            var sYSPASSa = runtimeEntityType.AddProperty(
                "SYSPASSa",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SYSPASSa", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SYSPASSa>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 8,
                unicode: false);
            sYSPASSa.AddAnnotation("Relational:ColumnType", "varchar");
            sYSPASSa.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as SYSPASSa: nullable, maxLength 8, unicode false, and varchar as the
            // column type.
            var pASS = runtimeEntityType.AddProperty(
                "PASS",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("PASS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<PASS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 8,
                unicode: false);
            pASS.AddAnnotation("Relational:ColumnType", "varchar");
            pASS.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int with sentinel 0. The column is required, and an unset SaltVal is
            // saved as 0.
            var saltVal = runtimeEntityType.AddProperty(
                "SaltVal",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SaltVal", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SaltVal>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            saltVal.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string capped at 4000 characters. That is within varchar's 8000-byte limit
            // for sized columns, so it does not need varchar(max).
            var rELLS = runtimeEntityType.AddProperty(
                "RELLS",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("RELLS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<RELLS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4000);
            rELLS.AddAnnotation("Relational:ColumnType", "varchar");
            rELLS.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no sentinel, column type or length.
            var nodereset = runtimeEntityType.AddProperty(
                "Nodereset",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("Nodereset", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<Nodereset>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            nodereset.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar string of up to 1000 characters.
            var sNCName = runtimeEntityType.AddProperty(
                "SNCName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SNCName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SNCName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 1000);
            sNCName.AddAnnotation("Relational:ColumnType", "varchar");
            sNCName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar string capped at 100 characters.
            var nODE2 = runtimeEntityType.AddProperty(
                "NODE2",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("NODE2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<NODE2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            nODE2.AddAnnotation("Relational:ColumnType", "varchar");
            nODE2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, handled like NODELIMIT and Nodereset.
            var nODELINE = runtimeEntityType.AddProperty(
                "NODELINE",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("NODELINE", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<NODELINE>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            nODELINE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false. Despite the name, it is a bool and not an
            // identifier value.
            var iNSTALLID = runtimeEntityType.AddProperty(
                "INSTALLID",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("INSTALLID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<INSTALLID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            iNSTALLID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false. An unset SERVER saves as false.
            var sERVER = runtimeEntityType.AddProperty(
                "SERVER",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SERVER", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SERVER>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            sERVER.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool. Null, false and true are three distinct stored states.
            var setupComplete = runtimeEntityType.AddProperty(
                "SetupComplete",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SetupComplete", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SetupComplete>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            setupComplete.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Enum-typed property with neither nullable nor a sentinel argument, so the column is
            // required. With no converter shown here, EF Core's default enum mapping stores the
            // enum's underlying integral value.
            var install = runtimeEntityType.AddProperty(
                "INSTALL",
                typeof(global::PrineMex.Domain.Enums.InstallStatus),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("INSTALL", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<INSTALL>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The sentinel is given in stored terms, the number 0, and mapped back through the
            // property's value conversion. The InstallStatus value equal to 0 therefore becomes
            // the "not set" value. This call needs the property to exist, which is why it follows
            // AddProperty instead of being an argument to it.
            install.SetSentinelFromProviderValue(0);
            install.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int. The model places no range on it, so any int value, or null, is
            // accepted.
            var sNCPort = runtimeEntityType.AddProperty(
                "SNCPort",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SNCPort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SNCPort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            sNCPort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime whose sentinel is 0001-01-01 00:00:00 with Unspecified kind, which
            // is exactly default(DateTime).
            var registrationDate = runtimeEntityType.AddProperty(
                "RegistrationDate",
                typeof(DateTime),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("RegistrationDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<RegistrationDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The SQL Server datetime type covers 1753-01-01 through 9999-12-31 and rounds times
            // to .000, .003 or .007 seconds. A RegistrationDate left at its default of 0001-01-01
            // falls outside that range, so it has to be set before saving. A time such as
            // 12:00:00.0015 comes back rounded, for example to 12:00:00.000.
            registrationDate.AddAnnotation("Relational:ColumnType", "datetime");
            registrationDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar string capped at 20 characters.
            var iPS = runtimeEntityType.AddProperty(
                "IPS",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("IPS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<IPS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            iPS.AddAnnotation("Relational:ColumnType", "varchar");
            iPS.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string of at most 20 characters, stored as text even though it holds a
            // version value.
            var sNMVersion = runtimeEntityType.AddProperty(
                "SNMVersion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SNMVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SNMVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            sNMVersion.AddAnnotation("Relational:ColumnType", "varchar");
            sNMVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No maxLength is given. The column type varchar(max) makes the column unbounded up to
            // SQL Server's large-value limit, and unicode: false agrees with the non-Unicode store
            // type.
            var iEBROWSE = runtimeEntityType.AddProperty(
                "IEBROWSE",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("IEBROWSE", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<IEBROWSE>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                unicode: false);
            iEBROWSE.AddAnnotation("Relational:ColumnType", "varchar(max)");
            iEBROWSE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false.
            var lastWON = runtimeEntityType.AddProperty(
                "LastWON",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("LastWON", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<LastWON>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            lastWON.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar string capped at 300 characters.
            var sNC = runtimeEntityType.AddProperty(
                "SNC",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SNC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SNC>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 300);
            sNC.AddAnnotation("Relational:ColumnType", "varchar");
            sNC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool with three states.
            var runProxydefault = runtimeEntityType.AddProperty(
                "RunProxydefault",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("RunProxydefault", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<RunProxydefault>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            runProxydefault.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool. Null is stored as NULL rather than as false.
            var oUNCscan = runtimeEntityType.AddProperty(
                "OUNCscan",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("OUNCscan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<OUNCscan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            oUNCscan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A bool column named KEY. It is not the entity's key: the primary key declared below
            // is Version alone.
            var kEY = runtimeEntityType.AddProperty(
                "KEY",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("KEY", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<KEY>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            kEY.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0. An unset TRYCOUNT saves as 0.
            var tRYCOUNT = runtimeEntityType.AddProperty(
                "TRYCOUNT",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("TRYCOUNT", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<TRYCOUNT>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            tRYCOUNT.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int. This is a different member from the SysPass string declared earlier,
            // because the name lookup is case-sensitive.
            var sYSPASS = runtimeEntityType.AddProperty(
                "SYSPASS",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SYSPASS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SYSPASS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            sYSPASS.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar string capped at 60 characters.
            var lINES = runtimeEntityType.AddProperty(
                "LINES",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("LINES", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<LINES>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 60);
            lINES.AddAnnotation("Relational:ColumnType", "varchar");
            lINES.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool.
            var fTP = runtimeEntityType.AddProperty(
                "FTP",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("FTP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<FTP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            fTP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false.
            var nEWGENUIHOST = runtimeEntityType.AddProperty(
                "NEWGENUIHOST",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("NEWGENUIHOST", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<NEWGENUIHOST>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            nEWGENUIHOST.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, non-Unicode string of at most 8 characters, matching PASS and SYSPASSa.
            var wMIUSER = runtimeEntityType.AddProperty(
                "WMIUSER",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("WMIUSER", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<WMIUSER>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 8,
                unicode: false);
            wMIUSER.AddAnnotation("Relational:ColumnType", "varchar");
            wMIUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool. Its companion SSLClientCert near the end has the same shape.
            var sSLCert = runtimeEntityType.AddProperty(
                "SSLCert",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SSLCert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SSLCert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            sSLCert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false.
            var lAN = runtimeEntityType.AddProperty(
                "LAN",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("LAN", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<LAN>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            lAN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false, the longest property name in the type.
            var kEEPSERVICECONNECTIONOPEN = runtimeEntityType.AddProperty(
                "KEEPSERVICECONNECTIONOPEN",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("KEEPSERVICECONNECTIONOPEN", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<KEEPSERVICECONNECTIONOPEN>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            kEEPSERVICECONNECTIONOPEN.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar string capped at 4000 characters, the same limit as RELLS.
            var oU = runtimeEntityType.AddProperty(
                "OU",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("OU", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<OU>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4000);
            oU.AddAnnotation("Relational:ColumnType", "varchar");
            oU.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable varchar string of up to 500 characters.
            var nOTESLINK = runtimeEntityType.AddProperty(
                "NOTESLINK",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("NOTESLINK", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<NOTESLINK>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            nOTESLINK.AddAnnotation("Relational:ColumnType", "varchar");
            nOTESLINK.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with sentinel 0. It is an int, not a bool, so values other than 0 and 1
            // are representable.
            var checkForIisSettingsChanges = runtimeEntityType.AddProperty(
                "CheckForIisSettingsChanges",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("CheckForIisSettingsChanges", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<CheckForIisSettingsChanges>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            checkForIisSettingsChanges.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, the last property added. After it, the key is built from properties
            // that already exist.
            var sSLClientCert = runtimeEntityType.AddProperty(
                "SSLClientCert",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.SystemConfig).GetProperty("SSLClientCert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.SystemConfig).GetField("<SSLClientCert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            sSLClientCert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Builds a key from the Version property object created at the top of this method.
            // That is why the key can only be added after AddProperty. The array order sets key
            // column order, and with one element there is no composite ordering to maintain.
            var key = runtimeEntityType.AddKey(
                new[] { version });

            // Promotes the key to primary. Change tracking resolves identity through it, so two
            // SystemConfig instances with the same Version cannot both be tracked by one context.
            runtimeEntityType.SetPrimaryKey(key);

            // Returns the finished entity type without the stored-procedure annotations. Those are
            // added only when CreateAnnotations is called with this value.
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches the Ralvorix-specific annotations that tell the data layer how to reach the
        /// table through stored procedures. Run this after Create, on the entity type it returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Records the function-name annotation with an explicit null value, so a reader finds
            // the key present but empty rather than missing.
            runtimeEntityType.AddAnnotation("Ralvorix:FunctionName", null);
            // The delete procedure text has a single placeholder, @Key=?. It is plain annotation
            // data, so nothing here checks it against the properties in Create. Renaming the
            // procedure or its parameter means editing this string by hand.
            runtimeEntityType.AddAnnotation("Ralvorix:FunctionName:Delete", "[dbo].[RemoveSystemConfig] @Key=?");
            // No insert procedure text is supplied: the Insert annotation holds null, unlike
            // Delete and Update.
            runtimeEntityType.AddAnnotation("Ralvorix:FunctionName:Insert", null);
            // The update procedure text lists its parameter names as literal data, each followed
            // by a ? placeholder. Some appear in current and _Orig pairs, such as @Version and
            // @Version_Orig. Nothing ties these names to the properties defined in Create, so a
            // property rename needs a matching manual edit in this string.
            runtimeEntityType.AddAnnotation("Ralvorix:FunctionName:Update", "[dbo].[UpdateSystemConfig] @Version=?, @SUSPEND=?, @IISSETINGstime=?, @SysPass=?, @TraceIIS=?, @SYSADMSECa=?, @IPS=?, @TOTALNODES=?, @IEbrowsertype=?, @SSLCert=?, @SNCName=?, @LDAP=?, @PROXY=?, @SNC=?, @NODELIMIT=?, @SYSPASSa=?, @Nodereset=?, @OtherLogin=?, @NODE2=?, @IEBROWSE=?, @DARKCOLOR=?, @LINES=?, @SaltVal=?, @NODELINE=?, @RegistrationDate=?, @SNMVersion=?, @FTP=?, @SNCPort=?, @TRYCOUNT=?, @SYSPASS=?, @INSTALLID=?, @BGCOLOR=?, @RELLS=?, @NOTESLINK=?, @SetupComplete=?, @PROVIDER=?, @SERVER=?, @RunProxydefault=?, @PASS=?, @WMIUSER=?, @CheckForIisSettingsChanges=?, @Version_Orig=?, @OU=?, @SSLClientCert=?, @OUNCscan=?, @INSTALL=?, @intGraceDays=?, @LastWON=?, @KEY=?, @Key=?, @Key_Orig=?, @Key0=?, @Key0_Orig=?, @Key1=?, @Key1_Orig=?, @Key2=?, @Key2_Orig=?, @Key3=?, @Key3_Orig=?, @Key4=?, @Key4_Orig=?, @Key5=?, @Key5_Orig=?, @Key6=?, @Key6_Orig=?, @Key7=?, @Key7_Orig=?, @Key8=?, @Key8_Orig=?, @Key9=?, @NEWGENUIHOST=?, @LAN=?, @CLOUDELEMENTAPIURL=?, @CLOUDELEMENTUIURL=?, @KEEPSERVICECONNECTIONOPEN=?, @WorkspaceProductGuid=?");
            // View name and schema are both stored as null, so this entity type carries no view
            // mapping through these annotations.
            runtimeEntityType.AddAnnotation("Ralvorix:ViewName", null);
            runtimeEntityType.AddAnnotation("Ralvorix:ViewSchema", null);
            // Records that the table has no trigger, as a boolean false value rather than a null.
            runtimeEntityType.AddAnnotation("Ralvorix:HasTrigger", false);
        }
    }
}
