/*
 * Turns dynamically typed entity data into the deprecated Intune gRPC messages for AssetMapper.
 * The container mapper copies each string field that exists on the entity into a NullableString
 * and then rebuilds the container key from the id and the install key. The list mappers cast their
 * input to a sequence and map each element with a per-item converter.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

using Google.Protobuf;
using Google.Protobuf.Collections;

using Ralvorix.Asset.GRPC;

using IntuneContainer = Ralvorix.Asset.GRPC.IntuneContainer;
using IntuneDeviceApplication = Ralvorix.Asset.GRPC.IntuneDeviceApplication;
using IntuneDeviceApplicationList = Ralvorix.Asset.GRPC.IntuneDeviceApplicationList;
using IntuneDeviceActionResult = Ralvorix.Asset.GRPC.IntuneDeviceActionResult;
using IntuneDeviceActionResultList = Ralvorix.Asset.GRPC.IntuneDeviceActionResultList;
using NullableString = Ralvorix.Stream.GRPC.NullableString;


namespace PrineMex.Syncer.EntityMappers {
    public static partial class AssetMapper {
        /// <summary>
        /// A field missing from the entity is left null rather than set to an empty NullableString.
        /// </summary>
        private static IntuneContainer DynamicToDeprecatedIntuneContainer(dynamic entity, string installKey) {
            var retVal = new IntuneContainer{
                IntuneContainerId = TypesMapper.CheckFieldExists(entity, "intuneContainerId")
                    ? new NullableString{Data = TypesMapper.GetStringProperty(entity, "intuneContainerId")}
                    : null,
                IntuneAccount = TypesMapper.CheckFieldExists(entity, "intuneAccount")
                    ? new NullableString{Data = TypesMapper.GetStringProperty(entity, "intuneAccount")}
                    : null,
                AppId = TypesMapper.CheckFieldExists(entity, "appId")
                    ? new NullableString{Data = TypesMapper.GetStringProperty(entity, "appId")}
                    : null,
                IntuneContainerKey = TypesMapper.CheckFieldExists(entity, "intuneContainerKey")
                    ? new NullableString{Data = TypesMapper.GetStringProperty(entity, "intuneContainerKey")}
                    : null,
            };

            // Any key read from the entity is overwritten here by a key built from the container
            // id, the literal type name and installKey. The entity must carry intuneContainerId,
            // because its Data is read without a null check.
            retVal.IntuneContainerKey = new NullableString{Data = KeyMapper.BuildKey(retVal.IntuneContainerId.Data, "IntuneContainer", installKey)};
            return retVal;
        }

        private static IntuneDeviceApplicationList DynamicToDeprecatedIntuneDeviceApplicationList(dynamic entities) {
            var retVal = new IntuneDeviceApplicationList();
            // The dynamic input must cast to IEnumerable<object>. RepeatedField.Add takes the
            // whole mapped sequence and keeps input order, so an empty input yields an empty list.
            retVal.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedIntuneDeviceApplication(e)));
            return retVal;
        }

        private static IntuneDeviceActionResultList DynamicToDeprecatedIntuneDeviceActionResultList(dynamic entities) {
            var retVal = new IntuneDeviceActionResultList();
            // Works the same way as the application list, using the action-result converter for
            // each element.
            retVal.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedIntuneDeviceActionResult(e)));
            return retVal;
        }
    }
}
