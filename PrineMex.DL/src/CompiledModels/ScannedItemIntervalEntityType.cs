/*
 * Describes to Entity Framework Core's runtime model how ScannedItemInterval objects map to the
 * dbo.ScannedItemInterval table. Create registers the entity type on the given RuntimeModel, adds
 * its three properties with their column facets and makes Id the primary key. CreateAnnotations
 * then takes the entity type that Create returned and adds the table-level relational mapping, so
 * Create has to run first.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    /// <summary>
    /// The instance constructor does nothing; all mapping work happens in the two static methods,
    /// which take the model or entity type to fill as arguments.
    /// </summary>
    [EntityFrameworkInternal]
    public class ScannedItemIntervalEntityType
    {
        public ScannedItemIntervalEntityType()
        {
        }

        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts match the three AddProperty calls and the single AddKey call below, so
            // they must change when a property or key is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ScannedItemInterval",
                typeof(global::PrineMex.Domain.ScannedItemInterval),
                baseEntityType,
                propertyCount: 3,
                keyCount: 1);

            // DeclaredOnly means only members declared on ScannedItemInterval itself are found,
            // not inherited ones. afterSaveBehavior Throw makes EF reject a change to Id once the
            // row is saved, and sentinel 0 is the value treated as no key set.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScannedItemInterval).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScannedItemInterval).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            id.AddAnnotation("SqlServer:Identity", "1, 1");
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Save before and after saving means this enum is written on both insert and update.
            // The sentinel set next is the member whose stored value is 0, which EF treats as
            // unset.
            var scanItemMode = runtimeEntityType.AddProperty(
                "ScanItemMode",
                typeof(global::PrineMex.Domain.Enums.ScanItemMode),
                propertyInfo: typeof(global::PrineMex.Domain.ScannedItemInterval).GetProperty("ScanItemMode", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScannedItemInterval).GetField("<ScanItemMode>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            scanItemMode.SetSentinelFromProviderValue(0);
            scanItemMode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var timeStamp = runtimeEntityType.AddProperty(
                "TimeStamp",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ScannedItemInterval).GetProperty("TimeStamp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ScannedItemInterval).GetField("<TimeStamp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            timeStamp.SetSentinelFromProviderValue(0m);
            timeStamp.AddAnnotation("Relational:ColumnType", "numeric");
            timeStamp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only Id, and SetPrimaryKey makes it the key EF uses to track and
            // update rows.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema leave the entity mapped only to
            // the table named here.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ScannedItemInterval");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("_EntityFrameworkInternalTypeConfigurationType", false);
        }
    }
}
