/*
 * Converts dynamically typed entity data into gRPC Intune messages: a container whose three string
 * fields are copied only when their keys exist, and lists built by casting the input to a sequence
 * of objects and mapping each element through a per-item converter.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static IntuneContainer DynamicToIntuneContainer(dynamic entity)
        {
            // Fields whose key is missing are left unset on the message instead of getting an
            // empty NullableString, so an absent value stays distinct from a present one.
            IntuneContainer container = new();

            if (TypesMapper.CheckFieldExists(entity, "intuneAccount"))
            {
                container.IntuneAccount = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.intuneAccount, "intuneAccount")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "appId"))
            {
                container.AppId = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.appId, "appId")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "tenantId"))
            {
                container.TenantId = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.tenantId, "tenantId")
                };
            }

            return container;
        }
        
        private static IntuneDeviceApplicationList DynamicToIntuneDeviceApplicationList(dynamic entities)
        {
            IntuneDeviceApplicationList list = new();
            // Adding the mapped sequence appends every element in input order; if entities is
            // null, Select throws ArgumentNullException.
            list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToIntuneDeviceApplication(e)));
            return list;
        }
        
        private static IntuneDeviceActionResultList DynamicToIntuneDeviceActionResultList(dynamic entities)
        {
            IntuneDeviceActionResultList list = new();
            // This follows the same pattern as the application list, with each element going
            // through the action-result converter.
            list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToIntuneDeviceActionResult(e)));
            return list;
        }
    }
}
