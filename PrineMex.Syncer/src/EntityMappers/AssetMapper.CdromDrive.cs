/*
 * Copies a dynamic entity's CD-ROM drive fields into an Asset.GRPC.CdromDrive message. Each field
 * is copied only if TypesMapper.CheckFieldExists finds its key on the entity, so fields missing
 * from the input stay unset on the message. Text values go into Stream.GRPC.NullableString
 * wrappers and numeric values into Asset.GRPC.NullableFloat wrappers.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes a dynamic entity, so each member access such as entity.caption is resolved at run
        /// time, and every read is guarded by a key check.
        /// </summary>
        private static Asset.GRPC.CdromDrive DynamicToCdromDrive(dynamic entity)
        {
            Asset.GRPC.CdromDrive cdromDrive = new Asset.GRPC.CdromDrive();
            // The key string passed to CheckFieldExists must match the member name read on the
            // next lines, because the check is what guards the dynamic access.
            if (TypesMapper.CheckFieldExists(entity, "cdromDriveId"))
                cdromDrive.CdromDriveId = new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.cdromDriveId, "cdromDriveId")
                };
            if (TypesMapper.CheckFieldExists(entity, "capability"))
                cdromDrive.Capability = new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.capability, "capability")
                };
            if (TypesMapper.CheckFieldExists(entity, "caption"))
                cdromDrive.Caption = new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.caption, "caption")
                };
            if (TypesMapper.CheckFieldExists(entity, "drive"))
                cdromDrive.Drive = new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.drive, "drive")
                };
            if (TypesMapper.CheckFieldExists(entity, "manufacturer"))
                cdromDrive.Manufacturer = new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
                };
            // scsiBus, scsiLogicalUnit and scsiPort are read with GetDefaultProperty and stored as
            // NullableFloat.
            if (TypesMapper.CheckFieldExists(entity, "scsiBus"))
                cdromDrive.ScsiBus = new Asset.GRPC.NullableFloat
                {
                    Data = TypesMapper.GetDefaultProperty(entity.scsiBus, "scsiBus")
                };
            if (TypesMapper.CheckFieldExists(entity, "scsiLogicalUnit"))
                cdromDrive.ScsiLogicalUnit = new Asset.GRPC.NullableFloat
                {
                    Data = TypesMapper.GetDefaultProperty(entity.scsiLogicalUnit, "scsiLogicalUnit")
                };
            if (TypesMapper.CheckFieldExists(entity, "scsiPort"))
                cdromDrive.ScsiPort = new Asset.GRPC.NullableFloat
                {
                    Data = TypesMapper.GetDefaultProperty(entity.scsiPort, "scsiPort")
                };
            // scsiTargetId is read as a string into NullableString, unlike the other three SCSI
            // fields.
            if (TypesMapper.CheckFieldExists(entity, "scsiTargetId"))
                cdromDrive.ScsiTargetId = new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.scsiTargetId, "scsiTargetId")
                };
            // lastChanged is read with GetDateTimeProperty, and its result is stored in a
            // NullableString wrapper.
            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
                cdromDrive.LastChanged = new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                };
            // Returns the message even when no keys matched, so callers get a CdromDrive with
            // every field unset.
            return cdromDrive;
        }
    }
}
