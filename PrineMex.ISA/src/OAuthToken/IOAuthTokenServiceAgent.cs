/*
 * Contract for fetching an OAuth token from an endpoint with client id, secret and audience,
 * returning the token together with its expiry value.
 */
namespace PrineMex.ISA.OAuthToken;

public struct OAuthRequestOptions
{
    public string Endpoint;
    public string ClientId;
    public string ClientSecret;
    public string Audience;
}

public struct OAuthTokenInfo
{
    public long ExpiresIn;
    public string Token;
}

public interface IOAuthTokenServiceAgent
{
    OAuthTokenInfo GetOAuthTokenFromEndpoint(OAuthRequestOptions options);
}
