/*
 * Describes, for Entity Framework Core's runtime model, how the CitrixHost domain class maps to
 * the dbo.Citrix_Host SQL Server table: its 25 columns, primary key, one index, a foreign key to
 * CitrixPool and a many-to-many link to CitrixPhysicalInterface. Create must run first, because it
 * adds the properties and key that CreateForeignKey1 and CreateSkipNavigation1 later look up by
 * name string. Those two methods then join this entity type to other types already in the same
 * RuntimeModel. CreateAnnotations supplies the table and schema mapping.
 */
namespace PrineMex.DL.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    
    /// <summary>
    /// Holds only static builders that take and return runtime metadata objects, so it keeps no
    /// state of its own. The EntityFrameworkInternal attribute marks it as infrastructure for EF
    /// Core's model building and not for application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class CitrixHostEntityType
    {
        
        /// <summary>
        /// Registers CitrixHost in the given model and returns the entity type so that the other
        /// builders can receive it. Each property is bound to both the public property and its
        /// auto-property backing field. EF Core can then read and write values without calling the
        /// setter. The counts passed to AddEntityType must agree with the members this type
        /// receives. For example, propertyCount is 25, and this method makes exactly 25 AddProperty
        /// calls, from InternalID through UpTimeSeconds. Adding or removing a column means changing
        /// that number as well.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Citrix.CitrixHost",
                typeof(global::PrineMex.Domain.Citrix.CitrixHost),
                baseEntityType,
                propertyCount: 25,
                navigationCount: 7,
                skipNavigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Primary key column. ValueGenerated.OnAdd together with sentinel 0 means that an
            // entity whose InternalID is still 0 is treated as new, and the database supplies the
            // value on insert. PropertySaveBehavior.Throw makes EF Core raise an error if code
            // changes the key after the row has been saved.
            var InternalID = runtimeEntityType.AddProperty(
                "InternalID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("InternalID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<InternalID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks the column as a SQL Server IDENTITY, so the number comes from the database and
            // not from the client. The other columns set the strategy to None so that only this
            // column receives identity handling.
            InternalID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional string mapped to varchar(150). Because the column type is varchar and not
            // nvarchar, the column is stored as non-Unicode text. The maxLength value sets the
            // size of the column and of query parameters.
            var Name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            Name.AddAnnotation("Relational:ColumnType", "varchar");
            Name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with no value generation, so whatever the application assigns,
            // including 0, is written as is. The sentinel of 0 is simply the CLR default for int.
            var CascadeID = runtimeEntityType.AddProperty(
                "CascadeID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("CascadeID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<CascadeID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            CascadeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so a host can have no value here. This property is not part of the key
            // or the index, and it has no foreign key in this model.
            var CascadeMasterID = runtimeEntityType.AddProperty(
                "CascadeMasterID",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("CascadeMasterID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<CascadeMasterID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            CascadeMasterID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same mapping pattern as Name: optional varchar(150), with no identity strategy.
            var CitrixVersion = runtimeEntityType.AddProperty(
                "CitrixVersion",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("CitrixVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<CitrixVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            CitrixVersion.AddAnnotation("Relational:ColumnType", "varchar");
            CitrixVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional varchar with a shorter limit of 100 characters. Writing a longer value to
            // this column fails at the database.
            var Coordinates = runtimeEntityType.AddProperty(
                "Coordinates",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("Coordinates", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<Coordinates>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            Coordinates.AddAnnotation("Relational:ColumnType", "varchar");
            Coordinates.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional varchar(150), with the same shape as Name and CitrixVersion.
            var DNSName = runtimeEntityType.AddProperty(
                "DNSName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("DNSName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<DNSName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            DNSName.AddAnnotation("Relational:ColumnType", "varchar");
            DNSName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Mapped to the CLR bool type with no value generation, so the value the entity holds
            // is saved as is.
            var IsMaster = runtimeEntityType.AddProperty(
                "IsMaster",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("IsMaster", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<IsMaster>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            IsMaster.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional varchar(50). The tighter length means values longer than 50 characters are
            // rejected at the database.
            var ExtraLicServer = runtimeEntityType.AddProperty(
                "ExtraLicServer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("ExtraLicServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<ExtraLicServer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            ExtraLicServer.AddAnnotation("Relational:ColumnType", "varchar");
            ExtraLicServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as varchar(50) text and not as a date type, so the database applies no date
            // validation or ordering to it.
            var FirstSeen = runtimeEntityType.AddProperty(
                "FirstSeen",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("FirstSeen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<FirstSeen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            FirstSeen.AddAnnotation("Relational:ColumnType", "varchar");
            FirstSeen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike most string columns here, this one omits nullable: true, so EF Core treats it
            // as required. Saving a null value fails validation or the NOT NULL constraint.
            var LicenseServer = runtimeEntityType.AddProperty(
                "LicenseServer",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicenseServer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicenseServer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 150);
            // Sets the required LicenseServer column to non-Unicode varchar. The limit of 150
            // comes from the maxLength passed above.
            LicenseServer.AddAnnotation("Relational:ColumnType", "varchar");
            LicenseServer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool with sentinel false. A value of false is therefore
            // indistinguishable from "not set", but since no value generation is configured, false
            // is simply written.
            var LicenseVdt = runtimeEntityType.AddProperty(
                "LicenseVdt",
                typeof(bool),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicenseVdt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicenseVdt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            LicenseVdt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, so null is stored as SQL NULL.
            var ReliabilityStartDate = runtimeEntityType.AddProperty(
                "ReliabilityStartDate",
                typeof(DateTime?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("ReliabilityStartDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<ReliabilityStartDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Forces the legacy SQL Server datetime type instead of EF Core's default datetime2.
            // This gives the narrower range and precision of datetime.
            ReliabilityStartDate.AddAnnotation("Relational:ColumnType", "datetime");
            ReliabilityStartDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, so this column has three states: true, false and NULL.
            var LicenseVdt_Server = runtimeEntityType.AddProperty(
                "LicenseVdt_Server",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicenseVdt_Server", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicenseVdt_Server>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            LicenseVdt_Server.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no column type override, so it uses the provider's default int
            // mapping.
            var LicenseVdt_ServerPoints = runtimeEntityType.AddProperty(
                "LicenseVdt_ServerPoints",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicenseVdt_ServerPoints", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicenseVdt_ServerPoints>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            LicenseVdt_ServerPoints.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable long. The explicit bigint column type matches the default mapping for long,
            // and the same setting is repeated on the next two Exp columns.
            var LicenseVdtExp = runtimeEntityType.AddProperty(
                "LicenseVdtExp",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicenseVdtExp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicenseVdtExp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            LicenseVdtExp.AddAnnotation("Relational:ColumnType", "bigint");
            LicenseVdtExp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bigint, configured like LicenseVdtExp.
            var LicenseVdtMaintExp = runtimeEntityType.AddProperty(
                "LicenseVdtMaintExp",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicenseVdtMaintExp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicenseVdtMaintExp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            LicenseVdtMaintExp.AddAnnotation("Relational:ColumnType", "bigint");
            LicenseVdtMaintExp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bigint, configured like the other two Exp columns.
            var LicenseVdtUserExp = runtimeEntityType.AddProperty(
                "LicenseVdtUserExp",
                typeof(long?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicenseVdtUserExp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicenseVdtUserExp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            LicenseVdtUserExp.AddAnnotation("Relational:ColumnType", "bigint");
            LicenseVdtUserExp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Second required string column: nullable is not set, so NULL cannot be saved. It maps
            // to varchar(150).
            var LicStatus = runtimeEntityType.AddProperty(
                "LicStatus",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 150);
            LicStatus.AddAnnotation("Relational:ColumnType", "varchar");
            LicStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The local variable is spelled PoolID, but the model property is named "PoolId".
            // CreateForeignKey1 finds the property through that exact string, so renaming it here
            // requires the same change there. The property is nullable, which lets a host exist
            // without a pool.
            var PoolID = runtimeEntityType.AddProperty(
                "PoolId",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("PoolId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<PoolId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            PoolID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Install date kept as varchar(50) text, like FirstSeen, and not as a date type.
            var OsInstallDate = runtimeEntityType.AddProperty(
                "OsInstallDate",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("OsInstallDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<OsInstallDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            OsInstallDate.AddAnnotation("Relational:ColumnType", "varchar");
            OsInstallDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional varchar(150), with the same pattern as Name.
            var HwType = runtimeEntityType.AddProperty(
                "HwType",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("HwType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<HwType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 150);
            HwType.AddAnnotation("Relational:ColumnType", "varchar");
            HwType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable bool, configured like LicenseVdt_Server.
            var LicenseVdt_Desktop = runtimeEntityType.AddProperty(
                "LicenseVdt_Desktop",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("LicenseVdt_Desktop", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<LicenseVdt_Desktop>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            LicenseVdt_Desktop.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int version number, with no column type override.
            var PvsVersion = runtimeEntityType.AddProperty(
                "PvsVersion",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("PvsVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<PvsVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            PvsVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Despite holding a seconds count, it is stored as varchar(300) text. Comparisons and
            // sorting in the database are therefore textual: "90" sorts after "100".
            var UpTimeSeconds = runtimeEntityType.AddProperty(
                "UpTimeSeconds",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("UpTimeSeconds", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<UpTimeSeconds>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 300);
            UpTimeSeconds.AddAnnotation("Relational:ColumnType", "varchar");
            UpTimeSeconds.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Builds the single key from InternalID. This is the key that CreateSkipNavigation1
            // looks up by the InternalID property.
            var key = runtimeEntityType.AddKey(
                new[] { InternalID });
            // Promotes that key to primary key. Without this step, the entity would have a key but
            // no primary key for tracking and updates.
            runtimeEntityType.SetPrimaryKey(key);

            // Adds the one unnamed index, on PoolId, which matches unnamedIndexCount of 1. It
            // supports lookups and joins through the pool foreign key. The returned index object
            // is not used further.
            var index = runtimeEntityType.AddIndex(
                new[] { PoolID });

            // The returned entity type is what the model-wide setup passes on to the later
            // builders and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links CitrixHost.PoolId to a key made of the PoolId property on the principal type,
        /// CitrixPool. Both entity types must already have been created, with those properties and
        /// that key, before this method is called. FindProperty and FindKey only look up existing
        /// metadata. unique: false makes the relationship one-to-many, so many hosts can share a
        /// pool. required: false lets PoolId be null. With ClientSetNull, deleting a pool makes EF
        /// Core set PoolId to null on hosts it is tracking. The database itself does not cascade
        /// the delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PoolId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("PoolId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Adds the collection navigation on the pool side, not on CitrixHost. onDependent:
            // false means it belongs to the principal, and it is typed List<CitrixHost>. With lazy
            // loading enabled, the list can be filled on first access if lazy-loading proxies are
            // in use.
            var CitrixHosts = principalEntityType.AddNavigation("CitrixHosts",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Citrix.CitrixHost>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPool).GetProperty("CitrixHosts", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixPool).GetField("<CitrixHosts>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            // Returns the foreign key so the caller can attach it to the model or reference it
            // later.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Declares CitrixHost.PhysicalInterfaces as a many-to-many collection that goes through a
        /// join entity. The foreign key it uses is the one on the join entity that targets this
        /// type's InternalID key. That foreign key, and the InternalID property on the join type,
        /// must already exist when this method runs.
        /// </summary>
        public static RuntimeSkipNavigation CreateSkipNavigation1(RuntimeEntityType declaringEntityType, RuntimeEntityType targetEntityType, RuntimeEntityType joinEntityType)
        {
            var runtimeSkipNavigation = declaringEntityType.AddSkipNavigation("PhysicalInterfaces",
                targetEntityType,
                joinEntityType.FindForeignKey(new[] { joinEntityType.FindProperty("InternalID") },
                    declaringEntityType.FindKey(new[] { declaringEntityType.FindProperty("InternalID") }),
                    declaringEntityType),
                collection: true,
                onDependent: false,
                typeof(List<global::PrineMex.Domain.Citrix.CitrixPhysicalInterface>),
                propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetProperty("PhysicalInterfaces", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixHost).GetField("<PhysicalInterfaces>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            // Looks for the opposite side of the many-to-many link, a skip navigation named
            // "CitrixHosts" on the target type.
            var inverse = targetEntityType.FindSkipNavigation("CitrixHosts");
            // The null check lets this method run before the target's CitrixHosts skip navigation
            // exists. In that case no pairing happens here.
            if (inverse != null)
            {
                // Sets both directions so each skip navigation knows its inverse. This lets EF
                // Core keep the two collections in step when one of them changes.
                runtimeSkipNavigation.Inverse = inverse;
                inverse.Inverse = runtimeSkipNavigation;
            }

            // Returns the new skip navigation to the caller.
            return runtimeSkipNavigation;
        }

        /// <summary>
        /// Maps the entity to the table dbo.Citrix_Host. Call it after Create, on the entity type
        /// that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            // Null SqlQuery and, in the next lines, null ViewName and ViewSchema mean the entity
            // is read from the table directly, not through a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Citrix_Host");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps Citrix_Host under migrations, so schema changes to it are included in
            // migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
