/*
 * Builds gRPC configuration requests: GetDefaultEntity creates an empty request with headers
 * parsed from the header data, and DynamicToEntityRequest builds on it by adding the entity name
 * and a configuration converted from the entity object.
 */
using PrineMex.Syncer.GrpcSender;
using System;
using GrpcReqRes = Ralvorix.Configuration.GRPC;
using GrpcTypes = Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class ConfigurationMapper
    {
        #region Private Methods

        internal static GrpcReqRes.Request GetDefaultEntity(GrpcHeadersData headersData)
        {
            var request = new GrpcReqRes.Request();

            // With null header data, Headers keeps its default value.
            if (headersData != null)
            {
                request.Headers = ParseHeader(headersData);
            }

            return request;
        }

        internal static GrpcReqRes.Request DynamicToEntityRequest(object entity, string entityName, GrpcHeadersData headersData)
        {
            // A null entity is rejected before any request is built.
            if (entity == null)
                throw new ArgumentNullException("entity");

            var request = GetDefaultEntity(headersData);
            request.EntityName = entityName;
            request.Configuration = DynamicToConfiguration(entity);

            return request;
        }

        #endregion Private Methods
    }
}
