/*
 * Prepares credential data for the scanning gRPC API. One helper changes a Credential's type when
 * the SSH subtype is 2, and the other builds a DomainCredential from a dynamic entity.
 */
using Ralvorix.ScanningAPI.GRPC;
using PrineMex.Syncer.Extensions;
using Credential = Ralvorix.ScanningAPI.GRPC.Credential;
using DomainCredential = Ralvorix.ScanningAPI.GRPC.DomainCredential;
using NullableInt32 = Ralvorix.Stream.GRPC.NullableInt32;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        // Custom mapper for Credential to handle specific scenarios
        private static dynamic HandleCustomCredentialMapping(Credential credential, int? sshSubType)
        {
            // A null subtype or any value other than 2 leaves the credential unchanged.
            if (sshSubType == 2)
            {
                // Sets the type on the passed instance itself, so the caller's object also
                // changes.
                credential.CredentialTypeId = 6;
            }

            // Returns that same instance, typed as dynamic.
            return credential;
        }

        // Custom mapper for DomainCredential
        private static DomainCredential DynamicToDomainCredential(dynamic entity)
        {
            // Priority stays null unless the entity has a "priority" field; otherwise its value is
            // wrapped in NullableInt32.
            return new DomainCredential
            {
                DomainCredentialsId = entity.domainCredentialsId,
                DomainName = entity.domainName,
                CredentialId = entity.credentialId,
                Priority = TypesMapper.CheckFieldExists(entity, "priority") ? new NullableInt32 { Data = TypesMapper.GetDefaultProperty(entity.priority, "priority") } : null,
                IsWorkGroup = entity.isWorkGroup,
                CredentialCloudId = GetCredentialCloudId(entity)
            };
        }
    }
}
