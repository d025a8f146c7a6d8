/*
 * Builds the runtime EF Core metadata that maps the WindowsComputerExclusion entity onto the
 * dbo.WindowsComputerExclusions table. Create registers the entity type on a RuntimeModel, adds
 * six scalar properties bound to their auto-property backing fields, and makes Id the primary key.
 * CreateAnnotations then attaches the table-level relational and SQL Server settings. It takes the
 * entity type that Create returns, so Create must run first. Id and ExclusionType are looked up on
 * AssetExclusion, and the other four on WindowsComputerExclusion itself.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class WindowsComputerExclusionEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts passed here match what follows: six AddProperty calls, one key, and no
            // navigations, foreign keys or indexes, so adding or removing a property below means
            // changing propertyCount too.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.AssetExclusion.WindowsComputerExclusion",
                typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorProperty: null,
                discriminatorValue: null,
                propertyCount: 6,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 0,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                keyCount: 1);

            // DeclaredOnly makes reflection search only AssetExclusion itself, so the property and
            // its backing field must be declared there and not on a subclass. PreferField makes EF
            // read and write the field directly. With sentinel 0 and OnAdd, an Id of 0 counts as
            // unset and the database supplies it on insert. Changing Id after a save throws.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(PrineMex.Domain.AssetExclusion.AssetExclusion).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AssetExclusion.AssetExclusion).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("Relational:ColumnName", "Id");
            // The identity column lets SQL Server generate Id, which fits the OnAdd setting above.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AccountID is a nullable int with no value generation, so EF sends whatever the
            // object holds, including null.
            var accountID = runtimeEntityType.AddProperty(
                "AccountID",
                typeof(int?),
                propertyInfo: typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion).GetProperty("AccountID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion).GetField("<AccountID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            accountID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed here, unlike the string properties below. The 150
            // limit is the column size EF uses.
            var computerName = runtimeEntityType.AddProperty(
                "ComputerName",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion).GetProperty("ComputerName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion).GetField("<ComputerName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 150);
            // A fixed-length flag makes the column a fixed-size type of the given length rather
            // than a variable one. The same applies to the other string columns.
            computerName.AddAnnotation("Relational:IsFixedLength", true);
            computerName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ExclusionType, like Id, is read from AssetExclusion's declared members. The subclass
            // entity still maps it into this table.
            var exclusionType = runtimeEntityType.AddProperty(
                "ExclusionType",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AssetExclusion.AssetExclusion).GetProperty("ExclusionType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AssetExclusion.AssetExclusion).GetField("<ExclusionType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 128);
            exclusionType.AddAnnotation("Relational:IsFixedLength", true);
            exclusionType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ipAddress = runtimeEntityType.AddProperty(
                "IpAddress",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion).GetProperty("IpAddress", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion).GetField("<IpAddress>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 150);
            ipAddress.AddAnnotation("Relational:IsFixedLength", true);
            ipAddress.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TargetID has the smallest limit of the string columns, at 60 characters.
            var targetID = runtimeEntityType.AddProperty(
                "TargetID",
                typeof(string),
                propertyInfo: typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion).GetProperty("TargetID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PrineMex.Domain.AssetExclusion.WindowsComputerExclusion).GetField("<TargetID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 60);
            targetID.AddAnnotation("Relational:IsFixedLength", true);
            targetID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key has a single column, Id, so each row is identified by its generated identity
            // value alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Takes the entity type built by Create and sets where it lives in the database.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries leave the entity mapped only to the
            // table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", (string)null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", (string)null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "WindowsComputerExclusions");
            runtimeEntityType.AddAnnotation("Relational:ViewName", (string)null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", (string)null);
            // With false, the SQL Server provider reads generated values such as Id back on save
            // without using an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
