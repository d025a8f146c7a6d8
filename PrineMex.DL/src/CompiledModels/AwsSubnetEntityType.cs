/*
 * Describes to Entity Framework Core how AwsSubnet maps to a SQL Server table by building runtime
 * metadata. Create registers the entity type with eleven properties, a primary key on elmntId and
 * an index on AWSVPCID, then returns the type. CreateForeignKey1 ties AWSVPCID to the elmntId key
 * of the Container entity type and gives Container an awsSubnets collection. CreateAnnotations
 * maps the type to its schema and table. CreateForeignKey1 looks up properties and keys by name,
 * so it only works once Create has run for this type and the container's elmntId key exists.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The class has only static methods and no fields, so each call works solely on the model and
    /// entity types passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class AwsSubnetEntityType
    {
        /// <summary>
        /// baseEntityType defaults to null, which registers AwsSubnet with no parent type. The
        /// first argument is the name the model stores the type under, here the full name of
        /// AwsSubnet.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here must equal the properties, navigations, keys and indexes this
            // type actually adds. The runtime model sizes its storage from them, so adding a
            // property means raising propertyCount as well.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AWS.EC2.AwsSubnet",
                typeof(AwsSubnet),
                baseEntityType,
                propertyCount: 11,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // elmntId is the identity key. With ValueGenerated.OnAdd and sentinel 0, an AwsSubnet
            // added with elmntId still 0 counts as having no key yet. The database assigns the
            // value on insert and it is read back into the entity, so a fresh subnet goes from 0
            // to whatever the identity produces. afterSaveBehavior Throw makes SaveChanges raise
            // an exception if the key of an already saved entity is changed.
            var elmntId = runtimeEntityType.AddProperty(
                "elmntId",
                typeof(int),
                propertyInfo: typeof(AwsSubnet).GetProperty("elmntId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<elmntId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Column names repeat the property names exactly, case included, and SQL is built with
            // these names as written.
            elmntId.AddAnnotation("Relational:ColumnName", "elmntId");
            // IdentityColumn maps elmntId to a SQL Server IDENTITY column. Every other property
            // below sets None, so no other column gets a database-generated value.
            elmntId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Every GetProperty and GetField call uses DeclaredOnly, so the property and its
            // auto-property backing field must be declared on AwsSubnet itself. An inherited or
            // renamed member is not found, and null is passed in its place.
            var AWSRegion = runtimeEntityType.AddProperty(
                "AWSRegion",
                typeof(string),
                propertyInfo: typeof(AwsSubnet).GetProperty("AWSRegion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<AWSRegion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            AWSRegion.AddAnnotation("Relational:ColumnName", "AWSRegion");
            // The explicit column types and the maxLength values must agree. A change to one
            // without the other leaves parameter sizes that differ from the column.
            AWSRegion.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            AWSRegion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var AWSSubnetID = runtimeEntityType.AddProperty(
                "AWSSubnetID",
                typeof(int?),
                propertyInfo: typeof(AwsSubnet).GetProperty("AWSSubnetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<AWSSubnetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // A nullable int with no value generation, so whatever the application sets is written
            // as it is, and null is allowed.
            AWSSubnetID.AddAnnotation("Relational:ColumnName", "AWSSubnetID");
            AWSSubnetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AWSVPCID is a non-nullable int, which matches required: true on the foreign key in
            // CreateForeignKey1, so each subnet row points at a container. Sentinel 0 marks it as
            // unset. Adding a subnet to a container's awsSubnets list lets the change tracker copy
            // the container's elmntId into it.
            var AWSVPCID = runtimeEntityType.AddProperty(
                "AWSVPCID",
                typeof(int),
                propertyInfo: typeof(AwsSubnet).GetProperty("AWSVPCID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<AWSVPCID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            AWSVPCID.AddAnnotation("Relational:ColumnName", "AWSVPCID");
            AWSVPCID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // maxLength 50 sizes the parameters EF sends. Longer strings are not trimmed by this
            // metadata, so the nvarchar(50) column is what limits them.
            var assetId = runtimeEntityType.AddProperty(
                "assetId",
                typeof(string),
                propertyInfo: typeof(AwsSubnet).GetProperty("assetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<assetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            assetId.AddAnnotation("Relational:ColumnName", "assetId");
            assetId.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            assetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // dateCreatedUTC sets no Relational:ColumnType, unlike lastChangeTimeUTC below, so the
            // SQL Server default for DateTime, datetime2, applies. The two timestamps therefore
            // differ in range and precision.
            var dateCreatedUTC = runtimeEntityType.AddProperty(
                "dateCreatedUTC",
                typeof(DateTime?),
                propertyInfo: typeof(AwsSubnet).GetProperty("dateCreatedUTC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<dateCreatedUTC>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            dateCreatedUTC.AddAnnotation("Relational:ColumnName", "dateCreatedUTC");
            dateCreatedUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable bool, so the column holds three states: true, false or null.
            var defaultForAz = runtimeEntityType.AddProperty(
                "defaultForAz",
                typeof(bool?),
                propertyInfo: typeof(AwsSubnet).GetProperty("defaultForAz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<defaultForAz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            defaultForAz.AddAnnotation("Relational:ColumnName", "defaultForAz");
            defaultForAz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // lastChangeTimeUTC is non-nullable, and its sentinel is year 1 with Unspecified kind,
            // the default DateTime value. Nothing in this metadata converts a value to UTC or
            // checks its kind.
            var lastChangeTimeUTC = runtimeEntityType.AddProperty(
                "lastChangeTimeUTC",
                typeof(DateTime),
                propertyInfo: typeof(AwsSubnet).GetProperty("lastChangeTimeUTC", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<lastChangeTimeUTC>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            lastChangeTimeUTC.AddAnnotation("Relational:ColumnName", "lastChangeTimeUTC");
            // The datetime type only stores years 1753 to 9999, so lastChangeTimeUTC must be set
            // before saving. Its default of year 1 lies outside that range.
            lastChangeTimeUTC.AddAnnotation("Relational:ColumnType", "datetime");
            lastChangeTimeUTC.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // relIDCreatedBy is the only one of the three relID strings that allows null.
            // relIDCreatedByAWS and relIDLastChangedBy omit nullable and so map to NOT NULL
            // columns.
            var relIDCreatedBy = runtimeEntityType.AddProperty(
                "relIDCreatedBy",
                typeof(string),
                propertyInfo: typeof(AwsSubnet).GetProperty("relIDCreatedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<relIDCreatedBy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            relIDCreatedBy.AddAnnotation("Relational:ColumnName", "relIDCreatedBy");
            relIDCreatedBy.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            relIDCreatedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This string is not nullable, so saving a subnet with it still null fails in the
            // database rather than storing null. The same holds for relIDLastChangedBy below.
            var relIDCreatedByAWS = runtimeEntityType.AddProperty(
                "relIDCreatedByAWS",
                typeof(string),
                propertyInfo: typeof(AwsSubnet).GetProperty("relIDCreatedByAWS", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<relIDCreatedByAWS>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            relIDCreatedByAWS.AddAnnotation("Relational:ColumnName", "relIDCreatedByAWS");
            relIDCreatedByAWS.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            relIDCreatedByAWS.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var relIDLastChangedBy = runtimeEntityType.AddProperty(
                "relIDLastChangedBy",
                typeof(string),
                propertyInfo: typeof(AwsSubnet).GetProperty("relIDLastChangedBy", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AwsSubnet).GetField("<relIDLastChangedBy>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            relIDLastChangedBy.AddAnnotation("Relational:ColumnName", "relIDLastChangedBy");
            relIDLastChangedBy.AddAnnotation("Relational:ColumnType", "nvarchar(50)");
            relIDLastChangedBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AddKey comes before SetPrimaryKey because a key must exist on the type before it can
            // be made primary. This single-column key is the one keyCount declared in
            // AddEntityType.
            var key = runtimeEntityType.AddKey(
                new[] { elmntId });
            runtimeEntityType.SetPrimaryKey(key);

            // This is the unnamed index counted in AddEntityType. It backs lookups from a
            // container to its subnets and the cascade delete on AWSVPCID.
            var index = runtimeEntityType.AddIndex(
                new[] { AWSVPCID });

            // The returned type is the declaringEntityType that CreateForeignKey1 needs, since
            // that method finds AWSVPCID on it by name.
            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType is the AwsSubnet type built by Create. The awsSubnets navigation
        /// reads its property and backing field from typeof(Container), so principalEntityType must
        /// be the Container type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key finds its properties by name, so "AWSVPCID" here and "elmntId" on
            // the container must match the names passed to AddProperty. If either lookup fails,
            // the model cannot be built. Deleting a container cascades to every subnet row that
            // points at it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AWSVPCID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("elmntId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent false puts the collection on the container side, so each Container holds
            // a List of its subnets. It is not eager loaded, so queries must ask for it with
            // Include.
            var awsSubnets = principalEntityType.AddNavigation("awsSubnets",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AwsSubnet>),
                propertyInfo: typeof(Container).GetProperty("awsSubnets", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Container).GetField("<awsSubnets>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // The awsSubnets navigation is already attached to runtimeForeignKey when it is
            // returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Takes the type returned by Create and adds its relational mapping, which EF reads when
        /// it builds SQL against the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null values state that this entity maps to a table, not to a view, function or
            // raw SQL query.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Rows live in awsSyncAllAccounts.awsSubnetUpdates. Renaming the schema or the table
            // here must be matched by the database, because this runtime model does not create it.
            runtimeEntityType.AddAnnotation("Relational:Schema", "awsSyncAllAccounts");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "awsSubnetUpdates");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
