/*
 * Converts a dynamically typed record into a CitrixHostPhysicalCpu message as one of the
 * per-entity conversions in the partial AssetMapper class. Each of nine camelCase fields is first
 * checked with TypesMapper.CheckFieldExists. If the field is missing, the matching property stays
 * null. If it is present, its value is read through TypesMapper.GetStringProperty and wrapped in a
 * NullableString. Every value, the CPU count and speed included, is carried as a string.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.MasterData;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json;
using SqlKata;

#nullable disable
namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The argument is dynamic, so member reads such as entity.family bind at run time. Each read
    /// happens only after CheckFieldExists has confirmed that field, so an absent member is never
    /// read.
    /// </summary>
    private static CitrixHostPhysicalCpu DynamicToCitrixHostPhysicalCpu(dynamic entity)
    {
        CitrixHostPhysicalCpu physicalCpu1 = new CitrixHostPhysicalCpu();
        // physicalCpu2 through physicalCpu10 all refer to the same object as physicalCpu1, so each
        // assignment below fills in the single instance returned at the end.
        CitrixHostPhysicalCpu physicalCpu2 = physicalCpu1;
        NullableString str1;
        // A null wrapper keeps an absent field distinct from a present one. For example, a record
        // with only vendor and model yields a message whose other seven properties are null.
        if (!TypesMapper.CheckFieldExists(entity, "family"))
            str1 = null;
        else
            str1 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.family, "family")
            };
        physicalCpu2.Family = str1;
        CitrixHostPhysicalCpu physicalCpu3 = physicalCpu1;
        NullableString str2;
        if (!TypesMapper.CheckFieldExists(entity, "features"))
            str2 = null;
        else
            str2 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.features, "features")
            };
        physicalCpu3.Features = str2;
        CitrixHostPhysicalCpu physicalCpu4 = physicalCpu1;
        NullableString str3;
        if (!TypesMapper.CheckFieldExists(entity, "flags"))
            str3 = null;
        else
            str3 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.flags, "flags")
            };
        physicalCpu4.Flags = str3;
        CitrixHostPhysicalCpu physicalCpu5 = physicalCpu1;
        NullableString str4;
        if (!TypesMapper.CheckFieldExists(entity, "model"))
            str4 = null;
        else
            str4 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.model, "model")
            };
        physicalCpu5.Model = str4;
        CitrixHostPhysicalCpu physicalCpu6 = physicalCpu1;
        NullableString str5;
        if (!TypesMapper.CheckFieldExists(entity, "modelName"))
            str5 = null;
        else
            str5 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.modelName, "modelName")
            };
        physicalCpu6.ModelName = str5;
        CitrixHostPhysicalCpu physicalCpu7 = physicalCpu1;
        NullableString str6;
        // The CPU count goes through the same string getter as the text fields, so Data holds it
        // as text rather than as a number.
        if (!TypesMapper.CheckFieldExists(entity, "numberOfCpus"))
            str6 = null;
        else
            str6 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.numberOfCpus, "numberOfCpus")
            };
        physicalCpu7.NumberOfCpus = str6;
        CitrixHostPhysicalCpu physicalCpu8 = physicalCpu1;
        NullableString str7;
        // Speed is likewise carried as text in Data.
        if (!TypesMapper.CheckFieldExists(entity, "speed"))
            str7 = null;
        else
            str7 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.speed, "speed")
            };
        physicalCpu8.Speed = str7;
        CitrixHostPhysicalCpu physicalCpu9 = physicalCpu1;
        NullableString str8;
        if (!TypesMapper.CheckFieldExists(entity, "stepping"))
            str8 = null;
        else
            str8 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.stepping, "stepping")
            };
        physicalCpu9.Stepping = str8;
        CitrixHostPhysicalCpu physicalCpu10 = physicalCpu1;
        NullableString str9;
        if (!TypesMapper.CheckFieldExists(entity, "vendor"))
            str9 = null;
        else
            str9 = new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.vendor, "vendor")
            };
        physicalCpu10.Vendor = str9;
        // Properties for fields the record lacks remain null on the returned object.
        return physicalCpu1;
    }
}
