/*
 * Contract that applies proxy settings to an HttpWebRequest, or returns them as
 * ClientProxySettings, from a server cache row and a PasswordEncoder.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.HttpClient;
using System.Net;
using System.Runtime.Versioning;

namespace PrineMex.BL.Proxy;

public interface IProxyHelperProxy
{
	void InitProxyForRequest(HttpWebRequest req, ITsysASServersCachedRow server, PasswordEncoder passwordEncoder);

	ClientProxySettings GetProxySettings(ITsysASServersCachedRow server, PasswordEncoder passwordEncoder);
}
