/*
 * Describes the BitLockerRecoveryKey entity to Entity Framework Core as runtime metadata, mapping
 * it to the SQL Server table dbo.BitLockerRecoveryKey. Create adds the entity type, its three
 * properties and its primary key to the model and returns the new type. CreateAnnotations then
 * sets table-level mapping on that returned type, so it can only run after Create.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class BitLockerRecoveryKeyEntityType
    {
        /// <summary>
        /// propertyCount and keyCount are sized to match the three AddProperty calls and the single
        /// AddKey call below, so adding a property or key means updating these counts.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType("PrineMex.Domain.ActiveDirectory.BitLockerRecoveryKey", typeof(BitLockerRecoveryKey), baseEntityType, propertyCount: 3, keyCount: 1);
            // With sentinel 0, an Id of 0 counts as unset, so inserting such an entity lets the
            // identity column supply the value. PropertySaveBehavior.Throw makes changing Id on an
            // already saved entity raise an exception.
            var ID = runtimeEntityType.AddProperty("Id", typeof(int), propertyInfo: typeof(BitLockerRecoveryKey).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.BitLockerRecoveryKey).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), valueGenerated: ValueGenerated.OnAdd, afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: 0);
            ID.AddAnnotation("Relational:ColumnName", "KeyID");
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // Values are read and written through the _assetFkKeyID field, not an auto-property
            // backing field. There is no column-name annotation here, so the column takes the
            // property name.
            var Asset_Fk_KeyID = runtimeEntityType.AddProperty("Asset_Fk_KeyID", typeof(int), propertyInfo: typeof(BitLockerRecoveryKey).GetProperty("Asset_Fk_KeyID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(BitLockerRecoveryKey).GetField("_assetFkKeyID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), sentinel: 0);
            Asset_Fk_KeyID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The maxLength of 256 bounds the column size and the length of strings the model
            // accepts.
            var RecoveryKey = runtimeEntityType.AddProperty("RecoveryKey", typeof(string), propertyInfo: typeof(BitLockerRecoveryKey).GetProperty("RecoveryKey", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(global::PrineMex.Domain.ActiveDirectory.BitLockerRecoveryKey).GetField("<RecoveryKey>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), maxLength: 256);
            RecoveryKey.AddAnnotation("Relational:ColumnName", "RecoveryKey");
            RecoveryKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The primary key is built from Id alone, so its identity value must be unique per
            // row.
            var key = runtimeEntityType.AddKey(new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null annotations record that there is no discriminator, no function, SQL query or
            // SQL mapping, so the entity maps directly to the table, which stays in migrations.
            runtimeEntityType.AddAnnotation("Relational:DiscriminatorProperty", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BitLockerRecoveryKey");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:Sql", null);
            runtimeEntityType.AddAnnotation("Relational:IsTableExcludedFromMigrations", false);
        }
    }
}
