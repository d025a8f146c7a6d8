/*
 * Builds a gRPC CodecFile message from a dynamically typed entity, field by field. Each of the 22
 * known keys is tested with TypesMapper.CheckFieldExists. A key that is present becomes a wrapper
 * message such as NullableString, NullableBool or NullableFloat around the converted value. A
 * missing key leaves that property null, so the message can tell "not supplied" apart from a
 * default value.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json;
using Exception = System.Exception;
using Asset = Ralvorix.Asset.GRPC.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Takes the entity as dynamic, so every member access and conversion below is resolved at run
    /// time. A value that cannot be converted to its target type throws at that point. Nothing here
    /// catches it, so the exception reaches the caller and no partial message is returned.
    /// </summary>
    private static CodecFile DynamicToCodecFile(dynamic entity)
    {
        // String fields are cast to string and fileSize is cast to float, while boolean fields are
        // assigned without a cast and are converted when they are assigned. For example, an entity
        // holding only fileName "a.txt" and hidden true gives FileName.Data "a.txt" and
        // Hidden.Data true, with the other twenty properties null. Date-like fields such as
        // installDate and lastChanged are copied as strings and not parsed, so their format is
        // whatever the entity holds.
        return new CodecFile
        {
            CodeFileId = TypesMapper.CheckFieldExists(entity,"codeFileId")? new NullableString
            {
                Data = (string)entity.codeFileId
            } : null,
            Archive = TypesMapper.CheckFieldExists(entity,"archive")? new NullableBool
            {
                Data = entity.archive
            }: null,
            Caption = TypesMapper.CheckFieldExists(entity,"caption") ? new NullableString
            {
                Data = (string)entity.caption
            } : null,
            Compressed = TypesMapper.CheckFieldExists(entity,"compressed")?new NullableBool
            {
                Data = entity.compressed
            }: null,
            CompressionMethod = TypesMapper.CheckFieldExists(entity,"compressionMethod")? new NullableString
            {
                Data = (string)entity.compressionMethod
            }: null,
            Description = TypesMapper.CheckFieldExists(entity,"description")? new NullableString
            {
                Data = (string)entity.description
            }: null,
            Drive = TypesMapper.CheckFieldExists(entity,"drive")? new NullableString
            {
                Data = (string)entity.drive
            }: null,
            Encrypted = TypesMapper.CheckFieldExists(entity,"encrypted")? new NullableBool
            {
                Data = entity.encrypted
            }: null,
            EncryptionMethod = TypesMapper.CheckFieldExists(entity,"encryptionMethod")? new NullableString
            {
                Data = (string)entity.encryptionMethod
            }: null,
            Extension = TypesMapper.CheckFieldExists(entity,"extension")? new NullableString
            {
                Data = (string)entity.extension
            }: null,
            FileName =  TypesMapper.CheckFieldExists(entity,"fileName")? new NullableString
            {
                Data = (string)entity.fileName
            }: null,
            FileSize = TypesMapper.CheckFieldExists(entity,"fileSize")? new NullableFloat 
            {
                Data = (float)entity.fileSize
            }: null,
            FileType =  TypesMapper.CheckFieldExists(entity,"fileType")? new NullableString
            {
                Data = (string)entity.fileType
            }: null,
            FsName = TypesMapper.CheckFieldExists(entity,"fsName")? new NullableString
            {
                Data = (string)entity.fsName
            }: null,
            CodecFileClass = TypesMapper.CheckFieldExists(entity,"codecFileClass")? new NullableString
            {
                Data = (string)entity.codecFileClass
            }: null,
            Hidden = TypesMapper.CheckFieldExists(entity,"hidden")? new NullableBool
            {
                Data = entity.hidden
            }: null,
            InstallDate = TypesMapper.CheckFieldExists(entity,"installDate")? new NullableString
            {
                Data = (string)entity.installDate
            }: null,
            Manufacturer = TypesMapper.CheckFieldExists(entity,"manufacturer")? new NullableString
            {
                Data = (string)entity.manufacturer
            }: null,
            Status = TypesMapper.CheckFieldExists(entity,"status")? new NullableString
            {
                Data = (string)entity.status
            }: null,
            System = TypesMapper.CheckFieldExists(entity,"system")? new NullableBool
            {
                Data = entity.system
            }: null,
            Version = TypesMapper.CheckFieldExists(entity,"version")? new NullableString
            {
                Data = (string)entity.version
            }: null,
            LastChanged = TypesMapper.CheckFieldExists(entity,"lastChanged")? new NullableString()
            {
                Data = (string)entity.lastChanged
            }: null
        };
    }
}
