/*
 * Describes the SystemPackage domain class to Entity Framework Core as a RuntimeEntityType. Create
 * registers the type in the RuntimeModel it is given and adds thirteen scalar properties, each
 * bound to its public getter and a private field, with lengths, nullability and sentinels. It then
 * makes SystemPackagesId the single primary key. CreateAnnotations attaches type-level settings to
 * the object Create returned, so Create must run first. The class keeps no state of its own;
 * everything it builds lands in the model passed in.
 */
namespace PrineMex.DL.CompiledModels;

#pragma warning disable 219, 612, 618
#nullable disable

/// <summary>
/// Marked as an internal Entity Framework Core API. Its two static methods only add to the model
/// they receive and hold nothing between calls.
/// </summary>
[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
public class SystemPackageEntityType
{
    /// <summary>
    /// Registers SystemPackage in the model and returns the new entity type. baseEntityType
    /// defaults to null, which registers the type with no mapped parent.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
    {
        // propertyCount and keyCount give how many properties and keys are added below: 13
        // AddProperty calls and one AddKey. Keep these counts in step when a property is added or
        // removed.
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.SystemPackage",
            typeof(global::PrineMex.Domain.SystemPackage),
            baseEntityType,
            propertyCount: 13,
            keyCount: 1);

        // The store generates this key on insert. Sentinel 0 means a new entity whose id is still
        // 0 counts as unset, so the database value is used. PropertySaveBehavior.Throw makes any
        // change to the key after it is saved raise an exception. Every field lookup uses
        // Instance, NonPublic and DeclaredOnly, so only private fields declared on SystemPackage
        // itself are found, never inherited ones.
        var SystemPackagesId = runtimeEntityType.AddProperty(
            "SystemPackagesId",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("SystemPackagesId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_SystemPackagesId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            sentinel: 0);
        // Under the CosmosDB:PropertyName key, the key is given the name id, while every other
        // property keeps its own name under the same key.
        SystemPackagesId.AddAnnotation("CosmosDB:PropertyName", "id");
        // IdentityColumn makes SQL Server fill this column on insert, which matches
        // ValueGenerated.OnAdd above.
        SystemPackagesId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

        // Binds to the auto-property's hidden backing field. PreferField makes EF read and write
        // that field directly rather than go through the property accessors. Null is allowed, and
        // maxLength caps the column at 255 characters.
        var PackageName = runtimeEntityType.AddProperty(
            "PackageName",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("PackageName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("<PackageName>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 255);
        PackageName.AddAnnotation("CosmosDB:PropertyName", "PackageName");
        // Sets the relational column name. Properties that lack this annotation (the key,
        // IsSystem, AssetTypeId, AssetId, both PackageCategory properties and RevisionID) get
        // their column names by convention.
        PackageName.AddAnnotation("Relational:ColumnName", "PackageName");
        // None means SQL Server generates nothing here, so the value written is whatever the
        // entity holds.
        PackageName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // A non-nullable DateTime. Its sentinel, DateTime(1,1,1) with Unspecified kind, equals
        // default(DateTime), so a value never assigned is what EF treats as unset. No value
        // generation is set, so EF does not fill the date itself.
        var DateCreated = runtimeEntityType.AddProperty(
            "DateCreated",
            typeof(global::System.DateTime),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("DateCreated", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("<DateCreated>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
        DateCreated.AddAnnotation("CosmosDB:PropertyName", "DateCreated");
        DateCreated.AddAnnotation("Relational:ColumnName", "DateCreated");
        DateCreated.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Unlike PackageName, this property maps to a named private field, _ApplicationName. With
        // PreferField, EF writes into that field directly when it loads rows.
        var ApplicationName = runtimeEntityType.AddProperty(
            "ApplicationName",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("ApplicationName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_ApplicationName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 255);
        ApplicationName.AddAnnotation("CosmosDB:PropertyName", "ApplicationName");
        ApplicationName.AddAnnotation("Relational:ColumnName", "ApplicationName");
        ApplicationName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // At 1000 characters this is the widest string column in the type, while the other strings
        // allow 255.
        var UninstallString = runtimeEntityType.AddProperty(
            "UninstallString",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("UninstallString", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_UninstallString", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 1000);
        UninstallString.AddAnnotation("CosmosDB:PropertyName", "UninstallString");
        UninstallString.AddAnnotation("Relational:ColumnName", "UninstallString");
        UninstallString.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // No propertyAccessMode is passed here, so the model's default access mode applies. A
        // sentinel of false marks false as the unset value.
        var IsSystem = runtimeEntityType.AddProperty(
            "IsSystem",
            typeof(bool),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("IsSystem", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_IsSystem", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            sentinel: false);
        IsSystem.AddAnnotation("CosmosDB:PropertyName", "IsSystem");
        IsSystem.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Nullable DateTime, so null is a valid stored value and no sentinel is given.
        var DateModified = runtimeEntityType.AddProperty(
            "DateModified",
            typeof(global::System.Nullable<global::System.DateTime>),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("DateModified", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("<DateModified>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true);
        DateModified.AddAnnotation("CosmosDB:PropertyName", "DateModified");
        DateModified.AddAnnotation("Relational:ColumnName", "DateModified");
        DateModified.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Unlike the other string properties, this one is not marked nullable, so the model treats
        // it as required even though it still caps the length at 255.
        var ApplicationVersion = runtimeEntityType.AddProperty(
            "ApplicationVersion",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("ApplicationVersion", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_ApplicationVersion", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            maxLength: 255);
        ApplicationVersion.AddAnnotation("CosmosDB:PropertyName", "ApplicationVersion");
        ApplicationVersion.AddAnnotation("Relational:ColumnName", "ApplicationVersion");
        ApplicationVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Like IsSystem, no access mode is given and the sentinel is false, so the model default
        // access mode applies.
        var AssetTypeId = runtimeEntityType.AddProperty(
            "AssetTypeId",
            typeof(bool),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("AssetTypeId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_AssetTypeId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            sentinel: false);
        AssetTypeId.AddAnnotation("CosmosDB:PropertyName", "AssetTypeId");
        AssetTypeId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Plain int with sentinel 0 and no value generation, so a 0 left on a new entity is stored
        // as 0.
        var AssetId = runtimeEntityType.AddProperty(
            "AssetId",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("AssetId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_AssetId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            sentinel: 0);
        AssetId.AddAnnotation("CosmosDB:PropertyName", "AssetId");
        AssetId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Both PackageCategory and PackageCategoryId are nullable ints. Neither takes part in a
        // key here, so each maps to an ordinary scalar column.
        var PackageCategory = runtimeEntityType.AddProperty(
            "PackageCategory",
            typeof(global::System.Nullable<int>),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("PackageCategory", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_PackageCategory", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true);
        PackageCategory.AddAnnotation("CosmosDB:PropertyName", "PackageCategory");
        PackageCategory.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        var PackageCategoryId = runtimeEntityType.AddProperty(
            "PackageCategoryId",
            typeof(global::System.Nullable<int>),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("PackageCategoryId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_PackageCategoryId", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true);
        PackageCategoryId.AddAnnotation("CosmosDB:PropertyName", "PackageCategoryId");
        PackageCategoryId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // No concurrencyToken flag is passed, so EF does not check this value on update; it is
        // stored like any other int column. Sentinel is 0.
        var RevisionID = runtimeEntityType.AddProperty(
            "RevisionID",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.SystemPackage).GetProperty("RevisionID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.SystemPackage).GetField("_RevisionID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            sentinel: 0);
        RevisionID.AddAnnotation("CosmosDB:PropertyName", "RevisionID");
        RevisionID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // The key covers SystemPackagesId alone. Two tracked SystemPackage instances with the same
        // id would therefore clash in the change tracker.
        var key = runtimeEntityType.AddKey(
            new[] { SystemPackagesId });
        // Promotes that key to the primary key, which EF uses for identity resolution, updates and
        // deletes.
        runtimeEntityType.SetPrimaryKey(key);
        
        // The caller hands this same object to CreateAnnotations.
        return runtimeEntityType;
    }

    /// <summary>
    /// Adds type-level annotations to the entity type returned by Create. It assumes that type
    /// already exists in the model.
    /// </summary>
    public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        // A null container name and, below, a null property bag leave those Cosmos settings unset
        // at the type level.
        runtimeEntityType.AddAnnotation("Cosmos:ContainerName", null);
        runtimeEntityType.AddAnnotation("Cosmos:FunctionName", "PrineMex.Domain.SystemPackage");
        runtimeEntityType.AddAnnotation("Cosmos:PropertyBag", null);
        runtimeEntityType.AddAnnotation("Relational:FromSql", "INSERT INTO [dbo].[SystemPackages] ([AssetId], [AssetTypeId], [ApplicationName], [ApplicationVersion], [BundleName], [DateCreated], [DateModified], [InstallDate], [IsServer], [IsSystem], [PackageCategory], [PackageCategoryId], [PackageName], [PackageType], [RevisionID], [SoftwareHash], [UninstallString], [Vendor])\r\nOUTPUT INSERTED.[SystemPackagesId]\r\nVALUES (@AssetId, @AssetTypeId, @ApplicationName, @ApplicationVersion, @BundleName, @DateCreated, @DateModified, @InstallDate, @IsServer, @IsSystem, @PackageCategory, @PackageCategoryId, @PackageName, @PackageType, @p00, @SoftwareHash, @UninstallString, @Vendor);");
        // A null value means inserts run as ordinary SQL statements rather than through a stored
        // procedure.
        runtimeEntityType.AddAnnotation("Relational:InsertStoredProcedure", null);
        // A null view name means the type is not mapped to a database view.
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        // False keeps the table included when migrations are produced for this model.
        runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
    }
}
