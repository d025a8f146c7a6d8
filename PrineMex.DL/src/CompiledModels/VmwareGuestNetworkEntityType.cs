/*
 * Describes to Entity Framework Core, through its runtime model API, how VmwareGuestNetwork rows
 * map to the dbo.VmwareGuestNetwork table on SQL Server. Create registers the entity, its twelve
 * properties, the AssetId primary key and an index on RelatedVmAssetId. CreateForeignKey1 then
 * ties RelatedVmAssetId to a principal's AssetId key and adds the VirtualMachine collection
 * navigation. CreateAnnotations sets the table mapping. CreateForeignKey1 looks properties up by
 * name, so Create must already have run for both the dependent and the principal entity type.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Security.Claims;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class VmwareGuestNetworkEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts declare what this type receives: twelve AddProperty calls and one key
            // here, one unnamed index here, and one foreign key added later by CreateForeignKey1.
            // Adding or removing a property, key, index or relationship means changing the
            // matching count too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.vCenter.VmwareGuestNetwork",
                typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork),
                baseEntityType,
                propertyCount: 12,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property passes both the public property and its auto-property backing field,
            // so EF Core can reach the value through either member.
            var AssetId = runtimeEntityType.AddProperty(
                "AssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("AssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<AssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            AssetId.AddAnnotation("Relational:ColumnName", "AssetId");
            // Pairs with ValueGenerated.OnAdd: SQL Server's identity column supplies the key. For
            // example, adding an entity with AssetId 0 leaves the column out of the INSERT, and
            // the assigned number, say 17, is written back into the entity.
            AssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var Description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1024);
            // Under this case-insensitive collation, comparisons in SQL ignore case. For example,
            // a filter on "server" matches "SERVER" when the query runs in the database.
            Description.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            // None tells SQL Server not to generate this column; the application sets it.
            Description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var IpAddress = runtimeEntityType.AddProperty(
                "IpAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("IpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<IpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 255);
            IpAddress.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            IpAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var MacAddress = runtimeEntityType.AddProperty(
                "MacAddress",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("MacAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<MacAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            MacAddress.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            MacAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This and the other bool? flags hold three states: true, false and null. Null is
            // stored as a database NULL, not as false.
            var P_IsApproved = runtimeEntityType.AddProperty(
                "P_IsApproved",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("P_IsApproved", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<P_IsApproved>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var P_HashValue = runtimeEntityType.AddProperty(
                "P_HashValue",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("P_HashValue", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<P_HashValue>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 1024);
            P_HashValue.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            P_HashValue.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var P_IsDefektSent = runtimeEntityType.AddProperty(
                "P_IsDefektSent",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("P_IsDefektSent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<P_IsDefektSent>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var P_ToBeDeleted = runtimeEntityType.AddProperty(
                "P_ToBeDeleted",
                typeof(bool?),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("P_ToBeDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<P_ToBeDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save)
                .AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var NetworkName = runtimeEntityType.AddProperty(
                "NetworkName",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("NetworkName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<NetworkName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            // The explicit column name equals the property name, so the column name does not
            // change if this annotation is dropped.
            NetworkName.AddAnnotation("Relational:ColumnName", "NetworkName");
            NetworkName.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            NetworkName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var DefaultGateway = runtimeEntityType.AddProperty(
                "DefaultGateway",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("DefaultGateway", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<DefaultGateway>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 255);
            DefaultGateway.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            DefaultGateway.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var P_Username = runtimeEntityType.AddProperty(
                "P_Username",
                typeof(string),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("P_Username", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<P_Username>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            P_Username.AddAnnotation("Relational:Collation", "SQL_Latin1_General_CP1_CI_AS");
            P_Username.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Not nullable and not generated, so every row must carry a VirtualMachine key that
            // the application sets. The sentinel 0 counts as unset, which lets EF Core fill the
            // value from a tracked VirtualMachine through the relationship.
            var RelatedVmAssetId = runtimeEntityType.AddProperty(
                "RelatedVmAssetId",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetProperty("RelatedVmAssetId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.vCenter.VmwareGuestNetwork).GetField("<RelatedVmAssetId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            RelatedVmAssetId.AddAnnotation("Relational:ColumnName", "RelatedVmAssetId");
            RelatedVmAssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key built here is the one the relationship uses: CreateForeignKey1 finds the
            // principal's key by its AssetId property.
            var key = runtimeEntityType.AddKey(
                new[] { AssetId });
            // AddKey only registers the key; SetPrimaryKey makes it the identity EF Core tracks
            // entities by.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on the foreign key column, so that loading the networks of one
            // VirtualMachine does not scan the whole table.
            runtimeEntityType.AddIndex(
                new[] { RelatedVmAssetId });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links each row to a VirtualMachine by RelatedVmAssetId. FindProperty and FindKey
            // resolve by name, so Create must have added RelatedVmAssetId to this type and an
            // AssetId key to the principal.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RelatedVmAssetId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AssetId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false,
                required: true);

            // The only navigation added is on the principal side (onDependent: false), the
            // VirtualMachine.VmwareGuestNetwork list. A row therefore has no navigation back to
            // its VirtualMachine, only the RelatedVmAssetId value. Because eagerLoaded is false,
            // the list is filled only when a query includes it or the rows are already tracked.
            principalEntityType.AddNavigation("VmwareGuestNetwork", runtimeForeignKey, onDependent: false, typeof(List<global::PrineMex.Domain.vCenter.VmwareGuestNetwork>), propertyInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetProperty("VmwareGuestNetwork", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.vCenter.VirtualMachine).GetField("<VmwareGuestNetwork>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), eagerLoaded: false);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null FunctionName, SqlQuery, ViewName and ViewSchema leave the entity mapped to a
            // table rather than to a function, a raw SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and TableName together target dbo.VmwareGuestNetwork.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VmwareGuestNetwork");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False keeps the table under migrations, so schema changes to this mapping are
            // carried into migrations.
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
