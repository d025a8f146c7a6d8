/*
 * Builds the string to sign for the SharedKeyLite scheme through one shared instance, created when
 * the type loads. The request method, the Content-MD5 header and the content type go into a
 * SignatureBuilder first. CanonicalizationHelper.lci then receives the builder, and the canonical
 * resource from lcl is added last.
 */
using System.Net;

internal sealed class SharedKeyLiteAuthenticator : AuthenticatorBase
{
    private SharedKeyLiteAuthenticator()
    {
    }

    private static SharedKeyLiteAuthenticator instance = new SharedKeyLiteAuthenticator();

    public static SharedKeyLiteAuthenticator GetInstance()
    {
        return instance;
    }

    public string AuthenticationScheme()
    {
        return StringLookup.GetString(-588340574);
    }

    public string GetStringToSign(HttpWebRequest request, string uri)
    {
        ArgumentChecks.lql(StringLookup.GetString(-588428064), request);
        SignatureBuilder intro = new SignatureBuilder(request.Method, 200);

        intro.ahcx(request.Headers[HttpRequestHeader.ContentMd5]);
        intro.ahcx(request.ContentType);

        // Sits between the content type and the resource line. The string is signed exactly as
        // built, so moving this step would change the signature.
        CanonicalizationHelper.lci(intro, request, true);

        string serviceResource = CanonicalizationHelper.lcl(request.RequestUri, uri, true);
        intro.ahcx(serviceResource);
        return intro.ToString();
    }
}
