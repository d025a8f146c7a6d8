/*
 * Converts a dynamic record into a LinuxOpticalDrive message, one optional string field at a time.
 * For each of the seven keys, CheckFieldExists decides presence. A present value is read through
 * GetStringProperty and wrapped in a NullableString, and an absent key leaves that message field
 * null.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The conditional operator evaluates only the chosen branch, so a dynamic member such as
        /// entity.vendor is read only after its key has been confirmed.
        /// </summary>
        private static LinuxOpticalDrive DynamicToLinuxOpticalDrive(dynamic entity)
        {
            // For example, a record holding only vendor and mount yields a drive with Vendor and
            // Mount set and the other five fields null, and lastChanged stays a string.
            return new LinuxOpticalDrive
            {
                LinuxOpticalDriveId = CheckFieldExists(entity, "linuxOpticalDriveId")
                    ? new NullableString { Data = GetStringProperty(entity.linuxOpticalDriveId, "linuxOpticalDriveId") }
                    : null,
                Vendor = CheckFieldExists(entity, "vendor")
                    ? new NullableString { Data = GetStringProperty(entity.vendor, "vendor") }
                    : null,
                Path = CheckFieldExists(entity, "path")
                    ? new NullableString { Data = GetStringProperty(entity.path, "path") }
                    : null,
                Product = CheckFieldExists(entity, "product")
                    ? new NullableString { Data = GetStringProperty(entity.product, "product") }
                    : null,
                Bus = CheckFieldExists(entity, "bus")
                    ? new NullableString { Data = GetStringProperty(entity.bus, "bus") }
                    : null,
                Mount = CheckFieldExists(entity, "mount")
                    ? new NullableString { Data = GetStringProperty(entity.mount, "mount") }
                    : null,
                LastChanged = CheckFieldExists(entity, "lastChanged")
                    ? new NullableString { Data = GetStringProperty(entity.lastChanged, "lastChanged") }
                    : null,
            };
        }
    }
}
