/*
 * Converts a dynamically typed entity into a gRPC Disk message, one field at a time. For each disk
 * attribute it asks TypesMapper whether the entity carries that field. If it does, it reads the
 * value through a TypesMapper getter that matches the target wrapper type and stores the value in
 * a new nullable wrapper. If it does not, the message field stays null. DynamicToDisk is private,
 * so it can be called only from within the partial AssetMapper class.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
	public static partial class AssetMapper
	{
		/// <summary>
		/// Every property follows the same check-then-wrap pattern, so the presence of each field
		/// is judged on its own and does not affect the others.
		/// </summary>
		private static Disk DynamicToDisk(dynamic entity)
		{
			Disk disk = new Disk();
			// The conditional operator evaluates entity.diskId only when the check passes, so an
			// absent member is never read through the dynamic binder. A present field always gets
			// a new wrapper whose Data comes from the getter.
			disk.DiskId = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "diskId") ? new NullableString
			{
				Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.diskId, "diskId")
			} : null);
			// Counts and sizes go into NullableFloat wrappers filled by GetDefaultProperty. Of the
			// numeric fields, only totalSectors differs.
			disk.BytesPerSector = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "bytesPerSector") ? new NullableFloat
			{
				Data = TypesMapper.GetDefaultProperty(typeof(TypesMapper), entity.bytesPerSector, "bytesPerSector")
			} : null);
			disk.InterfaceType = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "interfaceType") ? new NullableString
			{
				Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.interfaceType, "interfaceType")
			} : null);
			disk.Manufacturer = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "manufacturer") ? new NullableString
			{
				Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.manufacturer, "manufacturer")
			} : null);
			disk.Model = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "model") ? new NullableString
			{
				Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.model, "model")
			} : null);
			disk.Name = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "name") ? new NullableString
			{
				Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.name, "name")
			} : null);
			disk.Partitions = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "partitions") ? new NullableFloat
			{
				Data = TypesMapper.GetDefaultProperty(typeof(TypesMapper), entity.partitions, "partitions")
			} : null);
			disk.SectorsPerTrack = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "sectorsPerTrack") ? new NullableFloat
			{
				Data = TypesMapper.GetDefaultProperty(typeof(TypesMapper), entity.sectorsPerTrack, "sectorsPerTrack")
			} : null);
			disk.Size = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "size") ? new NullableFloat
			{
				Data = TypesMapper.GetDefaultProperty(typeof(TypesMapper), entity.size, "size")
			} : null);
			disk.TotalCylinders = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "totalCylinders") ? new NullableFloat
			{
				Data = TypesMapper.GetDefaultProperty(typeof(TypesMapper), entity.totalCylinders, "totalCylinders")
			} : null);
			disk.TotalHeads = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "totalHeads") ? new NullableFloat
			{
				Data = TypesMapper.GetDefaultProperty(typeof(TypesMapper), entity.totalHeads, "totalHeads")
			} : null);
			// Only totalSectors uses NullableDouble and GetDoubleProperty; every other numeric
			// field here uses NullableFloat.
			disk.TotalSectors = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "totalSectors") ? new NullableDouble
			{
				Data = TypesMapper.GetDoubleProperty(typeof(TypesMapper), entity.totalSectors, "totalSectors")
			} : null);
			disk.TotalTracks = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "totalTracks") ? new NullableFloat
			{
				Data = TypesMapper.GetDefaultProperty(typeof(TypesMapper), entity.totalTracks, "totalTracks")
			} : null);
			disk.TracksPerCylinder = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "tracksPerCylinder") ? new NullableFloat
			{
				Data = TypesMapper.GetDefaultProperty(typeof(TypesMapper), entity.tracksPerCylinder, "tracksPerCylinder")
			} : null);
			// lastChanged is read with GetDateTimeProperty, yet its result is placed in a
			// NullableString wrapper rather than a numeric one.
			disk.LastChanged = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "lastChanged") ? new NullableString
			{
				Data = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.lastChanged, "lastChanged")
			} : null);
			disk.FirmwareRevision = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "firmwareRevision") ? new NullableString
			{
				Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.firmwareRevision, "firmwareRevision")
			} : null);
			disk.SerialNumber = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "serialNumber") ? new NullableString
			{
				Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.serialNumber, "serialNumber")
			} : null);
			disk.Status = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "status") ? new NullableString
			{
				Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.status, "status")
			} : null);
			// Fields missing from the entity stay null on the returned message, so an absent value
			// remains distinguishable from a present one.
			return disk;
		}
	}
}
