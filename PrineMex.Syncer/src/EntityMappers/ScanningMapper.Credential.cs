/*
 * Turns a dynamically typed credential record into the gRPC Credential message, then passes it
 * with its SSH subtype through HandleCustomCredentialMapping and returns that result.
 */
using Ralvorix.ScanningAPI.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
    /// <summary>
    /// Required fields are copied straight from the entity, while optional ones are first checked
    /// with CheckFieldExists so an absent key does not have to be read.
    /// </summary>
    private static Credential DynamicToCredential(dynamic entity)
    {
        // A missing optional key leaves its message field null, which differs from a present key
        // whose wrapper holds an empty or false Data. For example, an entity without keyHashValid
        // gives KeyHashValid null, not a wrapper with false. sshSubType instead falls back to 1
        // when absent.
        Credential c = new()
        {
            CredentialId = entity.credentialId,
            SccmServer = TypesMapper.CheckFieldExists(entity, "sccmServer") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "sccmServer") } : null,
            CredentialName = entity.credentialName,
            UserName = TypesMapper.CheckFieldExists(entity, "userName") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "userName") } : null,
            CredentialTypeId = entity.credentialTypeId,
            Blank = entity.blank,
            Flag = entity.flag,
            GlobalKey = entity.globalKey,
            ApiUrl = TypesMapper.CheckFieldExists(entity, "apiUrl") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "apiUrl") } : null,
            AzureApplicationId = TypesMapper.CheckFieldExists(entity, "azureApplicationId") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "azureApplicationId") } : null,
            IntuneApplicationId = TypesMapper.CheckFieldExists(entity, "intuneApplicationId") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "intuneApplicationId") } : null,
            Context = TypesMapper.CheckFieldExists(entity, "context") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "context") } : null,
            CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "cloudId") } : null,
            KeyHashValid = TypesMapper.CheckFieldExists(entity, "keyHashValid") ? new NullableBoolean() { Data = TypesMapper.GetDefaultProperty<bool>(entity, "keyHashValid") } : null,
            CredComplete = TypesMapper.CheckFieldExists(entity, "credComplete") ? new NullableBoolean() { Data = TypesMapper.GetDefaultProperty<bool>(entity, "credComplete") } : null,
            SshSubType = TypesMapper.CheckFieldExists(entity, "sshSubType") ? entity.sshSubType : 1,
            UpdatedAt = TypesMapper.CheckFieldExists(entity, "updatedAt") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetDateTimeProperty(entity, "updatedAt") } : null,
            AuthenticationDigest = entity.authenticationDigest,
            PrivacyProtocol = entity.privacyProtocol
        };

        // This runs after construction, so c.SshSubType already holds the value that may have
        // defaulted to 1. Reassigning c means whatever the custom mapping returns, even a
        // different object, is what the caller receives.
        c = HandleCustomCredentialMapping(c, c.SshSubType);

        return c;
    }
}
