/*
 * Converts a dynamic collection of recovery-key records into BitLockerRecoveryKey objects, copying
 * recoveryKey and lastChanged where each record has them.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    #region Private

    private static IEnumerable<BitLockerRecoveryKey> DynamicToBitLockerRecoveryKeys(dynamic entity)
    {
        List<BitLockerRecoveryKey> bitLockerRecoveryKeys = new List<BitLockerRecoveryKey>();

        // Null or non-enumerable input fails this pattern, and the method returns an empty list.
        if (entity is IEnumerable<object> enumerable)
        {
            foreach (dynamic item in enumerable)
            {
                // Each item yields one key even when both fields are absent, so the output count
                // equals the input count.
                BitLockerRecoveryKey bitLockerRecoveryKey = new BitLockerRecoveryKey();

                // An absent field leaves the property null rather than an empty wrapper.
                bitLockerRecoveryKey.RecoveryKey = TypesMapper.CheckFieldExists(item, "recoveryKey")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(item.recoveryKey, "recoveryKey")
                    }
                    : null;

                // This uses the same presence check, but the value is read through the date-time
                // helper.
                bitLockerRecoveryKey.LastChanged = TypesMapper.CheckFieldExists(item, "lastChanged")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetDateTimeProperty(item.lastChanged, "lastChanged")
                    }
                    : null;

                bitLockerRecoveryKeys.Add(bitLockerRecoveryKey);
            }
        }

        return bitLockerRecoveryKeys;
    }

    #endregion // Private
}
