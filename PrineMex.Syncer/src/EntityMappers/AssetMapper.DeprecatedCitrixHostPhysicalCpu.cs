/*
 * Converts a dynamically typed entity into a CitrixHostPhysicalCpu message as part of the shared
 * AssetMapper partial class. Each of the ten CPU fields is looked up by name with
 * TypesMapper.CheckFieldExists. A present field is read through TypesMapper.GetStringProperty and
 * wrapped in the Stream NullableString alias, and an absent field is left null.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Stream.GRPC;
using Ralvorix.Model.Configuration;
using NullableString2 = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The ternary evaluates only the chosen branch, so a dynamic member access such as
    /// entity.family runs only after CheckFieldExists has reported that field present.
    /// </summary>
    private static CitrixHostPhysicalCpu DynamicToDeprecatedCitrixHostPhysicalCpu(dynamic entity)
    {
        CitrixHostPhysicalCpu deprecatedCitrixHostPhysicalCpu = new CitrixHostPhysicalCpu();
        // The lookup name, the dynamic member and the name passed to GetStringProperty must match.
        // For example, an entity holding only "vendor" yields a message with Vendor set and the
        // other nine fields null.
        deprecatedCitrixHostPhysicalCpu.CitrixHostPhysicalCpuId = TypesMapper.CheckFieldExists(entity, "citrixHostPhysicalCpuId") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.citrixHostPhysicalCpuId, "citrixHostPhysicalCpuId")} : null;
        deprecatedCitrixHostPhysicalCpu.Family = TypesMapper.CheckFieldExists(entity, "family") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.family, "family")} : null;
        deprecatedCitrixHostPhysicalCpu.Features = TypesMapper.CheckFieldExists(entity, "features") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.features, "features")} : null;
        deprecatedCitrixHostPhysicalCpu.Flags = TypesMapper.CheckFieldExists(entity, "flags") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.flags, "flags")} : null;
        deprecatedCitrixHostPhysicalCpu.Model = TypesMapper.CheckFieldExists(entity, "model") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.model, "model")} : null;
        deprecatedCitrixHostPhysicalCpu.ModelName = TypesMapper.CheckFieldExists(entity, "modelName") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.modelName, "modelName")} : null;
        // NumberOfCpus and Speed go through the same string read and NullableString2 wrapping as
        // the text fields.
        deprecatedCitrixHostPhysicalCpu.NumberOfCpus = TypesMapper.CheckFieldExists(entity, "numberOfCpus") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.numberOfCpus, "numberOfCpus")} : null;
        deprecatedCitrixHostPhysicalCpu.Speed = TypesMapper.CheckFieldExists(entity, "speed") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.speed, "speed")} : null;
        deprecatedCitrixHostPhysicalCpu.Stepping = TypesMapper.CheckFieldExists(entity, "stepping") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.stepping, "stepping")} : null;
        deprecatedCitrixHostPhysicalCpu.Vendor = TypesMapper.CheckFieldExists(entity, "vendor") ? new NullableString2{Data = (string)TypesMapper.GetStringProperty(entity.vendor, "vendor")} : null;
        // A new message is built on each call, and no state is kept between calls.
        return deprecatedCitrixHostPhysicalCpu;
    }
}
