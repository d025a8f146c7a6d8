/*
 * Converts a dynamically typed entity into a gRPC AwsVolume message, one field at a time. Each
 * field is checked with TypesMapper.CheckFieldExists first; a present field is wrapped in a
 * nullable wrapper message, and an absent field is left null, so a missing key can be told apart
 * from an empty value.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Model.Asset;
using GRPCModel = Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
	/// <summary>
	/// Reads each property by name on the dynamic entity, so the key strings passed to TypesMapper
	/// must match the entity's property names exactly, including case.
	/// </summary>
	private static GRPCModel.AwsVolume DynamicToAwsVolume(dynamic entity)
	{
		GRPCModel.AwsVolume gRPCModel = new GRPCModel.AwsVolume();
		// The existence check must run before entity.awsVolumeId is touched, because reading a
		// missing member on a dynamic object fails at run time rather than at compile time.
		gRPCModel.AwsVolumeId = TypesMapper.CheckFieldExists(entity, "awsVolumeId")
		                        ? new Ralvorix.Stream.GRPC.NullableString
		                        {
			                        Data = TypesMapper.GetStringProperty(entity.awsVolumeId, "awsVolumeId")
		                        }
		                        : null;
		// Date values such as creationDate are copied as strings through GetStringProperty and are
		// not parsed into timestamps.
		gRPCModel.CreationDate = (TypesMapper.CheckFieldExists(entity, "creationDate")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.creationDate, "creationDate")
			}
			: null);
		// Booleans and numbers use GetDefaultProperty, and its result is assigned to Data of
		// NullableBool or NullableInt64, so the raw value must convert to bool or long at run
		// time.
		gRPCModel.Encrypted = (TypesMapper.CheckFieldExists(entity, "encrypted")
			? new GRPCModel.NullableBool
			{
				Data = TypesMapper.GetDefaultProperty(entity.encrypted, "encrypted")
			}
			: null);
		// Size and, further down, iops both go into NullableInt64.
		gRPCModel.Size = (TypesMapper.CheckFieldExists(entity, "size")
			? new GRPCModel.NullableInt64
			{
				Data = TypesMapper.GetDefaultProperty(entity.size, "size")
			}
			: null);
		gRPCModel.State = (TypesMapper.CheckFieldExists(entity, "state")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.state, "state")
			}
			: null);
		gRPCModel.VolumeId = (TypesMapper.CheckFieldExists(entity, "volumeId")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.volumeId, "volumeId")
			}
			: null);
		gRPCModel.VolumeType = (TypesMapper.CheckFieldExists(entity, "volumeType")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.volumeType, "volumeType")
			}
			: null);
		gRPCModel.SnapshotId = (TypesMapper.CheckFieldExists(entity, "snapshotId")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.snapshotId, "snapshotId")
			}
			: null);
		gRPCModel.DeleteOnTermination = (TypesMapper.CheckFieldExists(entity, "deleteOnTermination")
			? new GRPCModel.NullableBool
			{
				Data = TypesMapper.GetDefaultProperty(entity.deleteOnTermination, "deleteOnTermination")
			}
			: null);
		gRPCModel.Iops = (TypesMapper.CheckFieldExists(entity, "iops")
			? new GRPCModel.NullableInt64
			{
				Data = TypesMapper.GetDefaultProperty(entity.iops, "iops")
			}
			: null);
		// As with creationDate, lastChanged and attachTime keep whatever string format the entity
		// holds.
		gRPCModel.LastChanged = (TypesMapper.CheckFieldExists(entity, "lastChanged")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged")
			}
			: null);
		gRPCModel.AvailabilityZone = (TypesMapper.CheckFieldExists(entity, "availabilityZone")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.availabilityZone, "availabilityZone")
			}
			: null);
		gRPCModel.KmsKeyId = (TypesMapper.CheckFieldExists(entity, "kmsKeyId")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.kmsKeyId, "kmsKeyId")
			}
			: null);
		gRPCModel.AttachTime = (TypesMapper.CheckFieldExists(entity, "attachTime")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.attachTime, "attachTime")
			}
			: null);
		gRPCModel.Device = (TypesMapper.CheckFieldExists(entity, "device")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.device, "device")
			}
			: null);
		gRPCModel.AttachmentState = (TypesMapper.CheckFieldExists(entity, "attachmentState")
			? new Ralvorix.Stream.GRPC.NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.attachmentState, "attachmentState")
			}
			: null);
		// Every field is set or left null by this point; the message returned is a new one on each
		// call.
		return gRPCModel;
	}
}
