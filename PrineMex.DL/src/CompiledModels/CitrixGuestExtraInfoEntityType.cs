/*
 * Describes the CitrixGuestExtraInfo entity to Entity Framework Core as ready-built runtime
 * metadata, so the model does not have to be built by convention when the application starts.
 * Create registers the entity type with its five columns, primary key and index. CreateForeignKey1
 * then links it to the CitrixGuest entity type and adds that type's collection navigation.
 * CreateAnnotations maps it to the dbo.CitrixGuestExtraInfos table. CreateForeignKey1 looks up the
 * CitrixGuestId property by name, so Create must run on the declaring type first, and the
 * principal type must already hold a key on its Id property.
 */
namespace PrineMex.DL.CompiledModels;

[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
public class CitrixGuestExtraInfoEntityType
{
    public CitrixGuestExtraInfoEntityType()
    {
    }

    #pragma warning disable 219, 612, 618
    /// <summary>
    /// Registers the entity type in the shared RuntimeModel and fills it in. The counts passed to
    /// AddEntityType agree with what follows: five AddProperty calls, one foreign key (added later
    /// by CreateForeignKey1), one unnamed index and one key. If a property, key or index is added
    /// or removed below, the matching count should change with it.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
    {
        var runtimeEntityType = model.AddEntityType(
            "PrineMex.Domain.Citrix.CitrixGuestExtraInfo",
            typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo),
            baseEntityType,
            propertyCount: 5,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // Id is the database identity value. Because its sentinel is 0, an Id of 0 counts as
        // unset, so EF Core leaves the value to the database on insert. AfterSaveBehavior Throw
        // makes any change to Id after the row is saved raise an exception. PreferField means EF
        // reads and writes the auto-property's backing field directly and does not go through the
        // property accessors.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            sentinel: 0);
        // IdentityColumn tells the SQL Server provider to create this column as an IDENTITY
        // column.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

        // CitrixGuestId holds the parent guest's Id. It is never generated, so the caller must set
        // it before saving. CreateForeignKey1 later finds this property by its name, so renaming
        // it here would break that lookup.
        var citrixGuestId = runtimeEntityType.AddProperty(
            "CitrixGuestId",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetProperty("CitrixGuestId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetField("<CitrixGuestId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        // None means the SQL Server provider applies no identity or sequence to this plain integer
        // column.
        citrixGuestId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // CpuCount is a required integer with no value generation. An unset value is stored as 0,
        // which is also its sentinel.
        var cpuCount = runtimeEntityType.AddProperty(
            "CpuCount",
            typeof(int),
            propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetProperty("CpuCount", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetField("<CpuCount>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            sentinel: 0);
        cpuCount.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // DisplayType is optional, so null is stored as SQL NULL. The 150 limit in maxLength
        // matches the nvarchar(150) column type set just below.
        var displayType = runtimeEntityType.AddProperty(
            "DisplayType",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetProperty("DisplayType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetField("<DisplayType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 150);
        displayType.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
        displayType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // OsType is configured the same way as DisplayType: optional, at most 150 characters,
        // stored in an nvarchar(150) column.
        var osType = runtimeEntityType.AddProperty(
            "OsType",
            typeof(string),
            propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetProperty("OsType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo).GetField("<OsType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            concurrencyToken: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 150);
        osType.AddAnnotation("Relational:ColumnType", "nvarchar(150)");
        osType.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // The key has a single column, Id, and is set as the primary key. It accounts for the one
        // key declared in keyCount.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        // This unnamed index on CitrixGuestId is the one declared in unnamedIndexCount. It serves
        // lookups by parent guest through the foreign key on that column.
        var index = runtimeEntityType.AddIndex(
            new[] { citrixGuestId });

        return runtimeEntityType;
    }

    /// <summary>
    /// Adds the relationship from CitrixGuestExtraInfo.CitrixGuestId to CitrixGuest.Id. Required
    /// means every extra-info row must point to an existing guest. Cascade means that deleting a
    /// guest also deletes its extra-info rows.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CitrixGuestId") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
            principalEntityType,
            deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            required: true);

        // The navigation is added on the principal side (onDependent false), so each CitrixGuest
        // exposes its rows as a List through its CitrixGuestExtraInfos backing field. The
        // dependent side gets no navigation back to the guest. Because eagerLoaded is false,
        // queries load this collection only when asked to, for example through Include.
        var citrixGuestExtraInfos = principalEntityType.AddNavigation("CitrixGuestExtraInfos",
            runtimeForeignKey,
            onDependent: false,
            typeof(global::System.Collections.Generic.List<global::PrineMex.Domain.Citrix.CitrixGuestExtraInfo>),
            propertyInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetProperty("CitrixGuestExtraInfos", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::PrineMex.Domain.Citrix.CitrixGuest).GetField("<CitrixGuestExtraInfos>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            eagerLoaded: false);

        return runtimeForeignKey;
    }

    /// <summary>
    /// Maps the entity to the CitrixGuestExtraInfos table in the dbo schema. The null function, SQL
    /// query and view settings mean it is read and written through that table alone.
    /// </summary>
    public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "CitrixGuestExtraInfos");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        runtimeEntityType.AddAnnotation("_Weak", false);
    }
    #pragma warning restore 219, 612, 618
}
