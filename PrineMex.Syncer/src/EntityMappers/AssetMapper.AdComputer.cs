/*
 * Builds an AdComputer gRPC message from a dynamic entity, as one part of the partial AssetMapper.
 * Each field is wrapped in its Nullable message only when the entity carries that field, so absent
 * fields stay null rather than taking a default. Groups, the AD object and BitLocker keys go
 * through sibling mappers. Lookup keys are then derived from the mapped ids and the install key in
 * headersData.
 */
using System.Collections.Generic;
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Logging;
using Grpc.Core;
using Grpc.Net.Client;
using PrineMex.Syncer.Exceptions;
using Newtonsoft.Json;
using System.Dynamic;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static AdComputer DynamicToAdComputer(dynamic entity, GrpcHeadersData headersData)
        {
            // A present field whose value is null still gets a wrapper, so presence and value stay
            // distinct. adGroups is passed true as its third argument, and both nested mappers
            // receive headersData.
            AdComputer adComputer = new()
            {
                IsEnabled = TypesMapper.CheckFieldExists(entity, "isEnabled") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity, "isEnabled") } : null,
                Comment = TypesMapper.CheckFieldExists(entity, "comment") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "comment") } : null,
                Company = TypesMapper.CheckFieldExists(entity, "company") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "company") } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "description") } : null,
                Location = TypesMapper.CheckFieldExists(entity, "location") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "location") } : null,
                Ou = TypesMapper.CheckFieldExists(entity, "ou") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "ou") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null,
                AdObjectId = TypesMapper.CheckFieldExists(entity, "adObjectId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "adObjectId") } : null,
                ManagerAdObjectId = TypesMapper.CheckFieldExists(entity, "managerAdObjectId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "managerAdObjectId") } : null,
                AdGroups = TypesMapper.CheckFieldExists(entity, "adGroups") ? new NullableAdGroupList { Data = DynamicToAdGroupList(entity.adGroups, headersData, true) } : null,
                AdObject = TypesMapper.CheckFieldExists(entity, "adObject") ? new NullableAdObject { Data = DynamicToAdObject(entity.adObject, headersData) } : null
            };

            // The recovery keys are appended after construction with AddRange instead of being set
            // in the initializer. Without the field, the collection is left as the message created
            // it.
            if (TypesMapper.CheckFieldExists(entity, "bitLockerRecoveryKeys"))
            {
                adComputer.BitLockerRecoveryKeys.AddRange(DynamicToBitLockerRecoveryKeys(entity.bitLockerRecoveryKeys));
            }

            // Keys are derived only after the initializer has set the ids. Both use the "AdObject"
            // type name, so a manager id yields the same key shape as an AD object id, and a
            // missing id leaves its key null.
            if (adComputer.AdObjectId is not null)
                adComputer.AdObjectKey = new NullableString { Data = KeyMapper.BuildKey(adComputer.AdObjectId.Data,"AdObject",headersData.InstallKey) };
            if (adComputer.ManagerAdObjectId is not null)
                adComputer.ManagerAdObjectKey = new NullableString { Data = KeyMapper.BuildKey(adComputer.ManagerAdObjectId.Data,"AdObject",headersData.InstallKey) };

            return adComputer;
        }
    }
}
