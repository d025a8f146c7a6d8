/*
 * Turns an arbitrary object and its sync header data into one gRPC send-one request.
 * DynamicToEntityRequest is the entry point: it checks the object, gets a request with headers
 * from GetDefaultEntity, which hands header mapping to ParseHeader, and then sets the entity name
 * and the converted body.
 */
namespace PrineMex.Syncer.EntityMappers
{
    using System;
    using System.Linq;
    using Ralvorix.AsServer.GRPC;
    using PrineMex.Syncer;
    using Google.Protobuf.WellKnownTypes;
    using PrineMex.Syncer.GrpcSender;
    using Newtonsoft.Json;
    using Stream = Ralvorix.Stream.GRPC;

    internal static partial class AsServerSyncMapper
    {
        #region public methods

        /// <summary>
        /// Returns a request with no Headers when headersData is null; otherwise Headers is built
        /// from it.
        /// </summary>
        public static SyncAsServerServiceSendOneRequest GetDefaultEntity(GrpcHeadersData headersData)
        {
            var entity = new SyncAsServerServiceSendOneRequest();
            if (headersData != null)
            {
                entity.Headers = ParseHeader(headersData);
            }

            return entity;
        }

        public static SyncAsServerServiceSendOneRequest DynamicToEntityRequest(object entity, string entityName, GrpcHeadersData headersData)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // headersData must not be null here, because InstallKey is read before
            // GetDefaultEntity runs, so a null value throws NullReferenceException even though
            // GetDefaultEntity accepts null.
            var _installKey = headersData.InstallKey;
            var request = GetDefaultEntity(headersData);
            request.EntityName = entityName;
            // The install key read above is passed with the object to build the request body.
            request.AsServer = DynamicToAsServer(entity, _installKey);

            return request;
        }

        #endregion

        #region private methods


        /// <summary>
        /// Action is cast by its numeric value, so each value of the source enum must have the same
        /// number as its Stream.Action counterpart.
        /// </summary>
        private static Stream.Headers ParseHeader(GrpcHeadersData headersData)
        {
            // Every sync type other than FullSync is sent as a regular sync. The retry count goes in
            // a nullable wrapper, and the last sync time is converted under the name "lastSynced".
            var headers = new Stream.Headers
            {
                Action = (Stream.Action)headersData.Action,
                EntityId = headersData.EntityId.ToString(),
                EntityKey = headersData.EntityKey,
                EntityName = headersData.EntityName,
                SyncType = headersData.SyncType.Equals(SyncType.FullSync)
                    ? Stream.SyncType.Fulllsync
                    : Stream.SyncType.Regularsync,
                RetryNumber = new Stream.NullableInt32 { Data = headersData.RetryCount },
                LastSynced = TypesMapper.GetDateTimeProperty(headersData.LastSynced, "lastSynced")
            };

            // Policies and PropertiesChanged stay unset when their lists are empty, so only
            // non-empty lists are sent; both lists must be non-null, because Any() throws on null.
            if (headersData.Policies.Any())
            {
                headers.Policies = new Stream.NullableStringList()
                {
                    Data = new Stream.StringList
                    {
                        Items =
                        {
                            headersData.Policies
                        }
                    }
                };
            }

            if (headersData.PropertiesChanged.Any())
            {
                headers.PropertiesChanged = new Stream.NullableStringList()
                {
                    Data = new Stream.StringList
                    {
                        Items =
                        {
                            headersData.PropertiesChanged
                        }
                    }
                };
            }

            return headers;
        }


        #endregion
    }
}
