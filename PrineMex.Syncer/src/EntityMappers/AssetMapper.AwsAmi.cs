/*
 * Converts a loosely typed dynamic record into the gRPC AwsAmi message. Each field is copied only
 * when TypesMapper.CheckFieldExists finds it on the record. A present value is read through a
 * TypesMapper getter and wrapped in a NullableString or NullableBool, and a missing one leaves the
 * property null. After the fields are copied, the key is rebuilt by KeyMapper from the image id
 * and the install key, so the id must already be set by then.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, each member access such as entity.imageId binds at runtime, and
    /// the CheckFieldExists guard runs before it. installKey is used only for the final key.
    /// </summary>
    private static AwsAmi DynamicToAwsAmi(dynamic entity, string installKey)
    {
        AwsAmi item;
        // awsAmiId is read first, and the key built at the end depends on it.
        AwsAmi awsAmi = (item = new AwsAmi
        {
            AwsAmiId =
                TypesMapper.CheckFieldExists(entity,
                    "awsAmiId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsAmiId, "awsAmiId") }
                    : null
        });
        // Every string field follows this pattern. For example, a record without imageId leaves
        // ImageId null rather than holding an empty wrapper.
        awsAmi.ImageId = ((TypesMapper.CheckFieldExists(entity, "imageId")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.imageId, "imageId") }
            : null) ?? null);
        // The timestamp is read with GetDateTimeProperty, but the result is stored in a string
        // field, as creationDate is below.
        awsAmi.LastChanged = ((TypesMapper.CheckFieldExists(entity, "lastChanged")
            ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
            : null) ?? null);
        awsAmi.Architecture = ((TypesMapper.CheckFieldExists(entity, "architecture")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.architecture, "architecture") }
            : null) ?? null);
        awsAmi.CreationDate = ((TypesMapper.CheckFieldExists(entity, "creationDate")
            ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.creationDate, "creationDate") }
            : null) ?? null);
        awsAmi.Description = ((TypesMapper.CheckFieldExists(entity, "description")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") }
            : null) ?? null);
        // Flag fields are read with GetDefaultProperty and wrapped in NullableBool instead of
        // NullableString.
        awsAmi.EnaSupport =
            TypesMapper.CheckFieldExists(entity, "enaSupport")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.enaSupport, "enaSupport") }
                : null;
        awsAmi.ImageLocation = ((TypesMapper.CheckFieldExists(entity, "imageLocation")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.imageLocation, "imageLocation") }
            : null) ?? null);
        awsAmi.ImageOwnerAlias = ((TypesMapper.CheckFieldExists(entity, "imageOwnerAlias")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.imageOwnerAlias, "imageOwnerAlias") }
            : null) ?? null);
        awsAmi.ImageType = ((TypesMapper.CheckFieldExists(entity, "imageType")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.imageType, "imageType") }
            : null) ?? null);
        awsAmi.Name = ((TypesMapper.CheckFieldExists(entity, "name")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
            : null) ?? null);
        awsAmi.OwnerId = ((TypesMapper.CheckFieldExists(entity, "ownerId")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ownerId, "ownerId") }
            : null) ?? null);
        // @public escapes the C# keyword, so the dynamic lookup binds the member named public.
        awsAmi.Public =
            TypesMapper.CheckFieldExists(entity, "public")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.@public, "public") }
                : null;
        awsAmi.State = ((TypesMapper.CheckFieldExists(entity, "state")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.state, "state") }
            : null) ?? null);
        awsAmi.StateReason = ((TypesMapper.CheckFieldExists(entity, "stateReason")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.stateReason, "stateReason") }
            : null) ?? null);
        awsAmi.Rootdevicename = ((TypesMapper.CheckFieldExists(entity, "rootdevicename")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.rootdevicename, "rootdevicename") }
            : null) ?? null);
        awsAmi.Rootdevicetype = ((TypesMapper.CheckFieldExists(entity, "rootdevicetype")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.rootdevicetype, "rootdevicetype") }
            : null) ?? null);
        awsAmi.SriovNetSupport = ((TypesMapper.CheckFieldExists(entity, "sriovNetSupport")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.sriovNetSupport, "sriovNetSupport") }
            : null) ?? null);
        awsAmi.VirtualizationType = ((TypesMapper.CheckFieldExists(entity, "virtualizationType")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.virtualizationType, "virtualizationType") }
            : null) ?? null);
        awsAmi.Platform = ((TypesMapper.CheckFieldExists(entity, "platform")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.platform, "platform") }
            : null) ?? null);
        awsAmi.Hypervisor = ((TypesMapper.CheckFieldExists(entity, "hypervisor")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.hypervisor, "hypervisor") }
            : null) ?? null);
        // Whatever value is copied here is replaced by the key assigned a few lines later.
        awsAmi.AwsAmiKey = ((TypesMapper.CheckFieldExists(entity, "awsAmiKey")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsAmiKey, "awsAmiKey") }
            : null) ?? null);

        item = awsAmi;
        // The key is derived from AwsAmiId.Data, the "AwsAmi" type name and installKey, with the
        // last two arguments null. If the record lacked awsAmiId, AwsAmiId is null here and
        // reading .Data throws a NullReferenceException, so every input must carry that field.
        item.AwsAmiKey = new NullableString
        {
            Data = KeyMapper.BuildKey(item.AwsAmiId.Data, "AwsAmi", installKey, null, null),
        };
        // The caller receives the same instance that was filled above, with its key rebuilt.
        return item;
    }
}
