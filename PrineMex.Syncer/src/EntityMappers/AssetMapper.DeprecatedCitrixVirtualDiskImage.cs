/*
 * Builds a CitrixVirtualDiskImage message from a dynamic entity, copying each known field only
 * when the entity carries it, so absent fields stay unset rather than getting a default. Text
 * fields are read through TypesMapper.GetStringProperty and flag fields through
 * GetDefaultProperty, and each value is wrapped in a nullable wrapper type. After the fields are
 * copied, KeyMapper derives the image key and, when a storage id was read, the storage key, both
 * scoped by installKey. Both keys depend on ids copied earlier, so the copying must come first.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json.Linq;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper {
	/// <summary>
	/// installKey is used only to scope the keys built at the end; the entity's own fields are
	/// copied as read.
	/// </summary>
	static CitrixVirtualDiskImage DynamicToDeprecatedCitrixVirtualDiskImage(dynamic entity, string installKey) {
		var result = new CitrixVirtualDiskImage {};
		if (TypesMapper.CheckFieldExists(entity, "citrixVirtualDiskImageId")) {result.CitrixVirtualDiskImageId = new NullableString {Data = TypesMapper.GetStringProperty(entity.citrixVirtualDiskImageId, "citrixVirtualDiskImageId")};}
		if (TypesMapper.CheckFieldExists(entity, "name")) {result.Name = new NullableString {Data = TypesMapper.GetStringProperty(entity.name, "name")};}
		if (TypesMapper.CheckFieldExists(entity, "description")) {result.Description = new NullableString {Data = TypesMapper.GetStringProperty(entity.description, "description")};}
		// Flag fields go through GetDefaultProperty rather than GetStringProperty, and its result
		// becomes the Data of a NullableBool.
		if (TypesMapper.CheckFieldExists(entity, "allowCaching")) {result.AllowCaching = new NullableBool {Data = TypesMapper.GetDefaultProperty(entity.allowCaching, "allowCaching")};}
		if (TypesMapper.CheckFieldExists(entity, "isASnapshot")) {result.IsASnapshot = new NullableBool {Data = TypesMapper.GetDefaultProperty(entity.isASnapshot, "isASnapshot")};}
		if (TypesMapper.CheckFieldExists(entity, "location")) {result.Location = new NullableString {Data = TypesMapper.GetStringProperty(entity.location, "location")};}
		if (TypesMapper.CheckFieldExists(entity, "managed")) {result.Managed = new NullableBool {Data = TypesMapper.GetDefaultProperty(entity.managed, "managed")};}
		if (TypesMapper.CheckFieldExists(entity, "metaDataLatest")) {result.MetaDataLatest = new NullableBool {Data = TypesMapper.GetDefaultProperty(entity.metaDataLatest, "metaDataLatest")};}
		if (TypesMapper.CheckFieldExists(entity, "missing")) {result.Missing = new NullableBool {Data = TypesMapper.GetDefaultProperty(entity.missing, "missing")};}
		if (TypesMapper.CheckFieldExists(entity, "onBoot")) {result.OnBoot = new NullableString {Data = TypesMapper.GetStringProperty(entity.onBoot, "onBoot")};}
		// physicalUtilisation, like virtualSize below, is kept as a string rather than converted
		// to a number.
		if (TypesMapper.CheckFieldExists(entity, "physicalUtilisation")) {result.PhysicalUtilisation = new NullableString {Data = TypesMapper.GetStringProperty(entity.physicalUtilisation, "physicalUtilisation")};}
		if (TypesMapper.CheckFieldExists(entity, "readOnly")) {result.ReadOnly = new NullableBool {Data = TypesMapper.GetDefaultProperty(entity.readOnly, "readOnly")};}
		if (TypesMapper.CheckFieldExists(entity, "sharable")) {result.Sharable = new NullableBool {Data = TypesMapper.GetDefaultProperty(entity.sharable, "sharable")};}
		if (TypesMapper.CheckFieldExists(entity, "storageLock")) {result.StorageLock = new NullableBool {Data = TypesMapper.GetDefaultProperty(entity.storageLock, "storageLock")};}
		if (TypesMapper.CheckFieldExists(entity, "tags")) {result.Tags = new NullableString {Data = TypesMapper.GetStringProperty(entity.tags, "tags")};}
		if (TypesMapper.CheckFieldExists(entity, "type")) {result.Type = new NullableString {Data = TypesMapper.GetStringProperty(entity.type, "type")};}
		if (TypesMapper.CheckFieldExists(entity, "virtualSize")) {result.VirtualSize = new NullableString {Data = TypesMapper.GetStringProperty(entity.virtualSize, "virtualSize")};}
		if (TypesMapper.CheckFieldExists(entity, "citrixStorageId")) {result.CitrixStorageId = new NullableString {Data = TypesMapper.GetStringProperty(entity.citrixStorageId, "citrixStorageId")};}
		// The image key is built from the id copied at the top, the fixed type name and
		// installKey. Unlike the copied fields, it is set without a presence check.
		result.CitrixVirtualDiskImageKey = new NullableString {Data = KeyMapper.BuildKey(result.CitrixVirtualDiskImageId.Data, "CitrixVirtualDiskImage", installKey)};
		// A storage key is built only when citrixStorageId was present in the entity; otherwise
		// both storage fields stay unset.
		if (result.CitrixStorageId is not null) {result.CitrixStorageKey = new NullableString {Data = KeyMapper.BuildKey(result.CitrixStorageId.Data, "CitrixStorage", installKey)};}
    	return result;
    }
}
