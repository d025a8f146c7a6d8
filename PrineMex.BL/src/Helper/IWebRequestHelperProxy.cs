using System.Net;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace PrineMex.BL.Helper;

/// <summary>
/// Both calls take the scan config so the proxy and SSL settings come from one place.
/// </summary>
public interface IWebRequestHelperProxy
{
	#region JSON
	/// <summary>
	/// Sends a POST request to the specified URL, including json body and handles proxy and SSL settings.
	/// </summary>
	/// <param name="scanConfig">The configuration for scanning, used for proxy and SSL settings.</param>
	/// <param name="url">The URL to send the request to.</param>
	/// <param name="jsonString">The JSON string to be sent in the request body.</param>
	/// <returns>The response string from the server.</returns>
	Task<string> SendPostRequestAsync(IScanConfig scanConfig, string url, string jsonString);

	/// <summary>
	/// Sends a GET request to the specified URL and handles proxy and SSL settings.
	/// </summary>
	/// <param name="scanConfig">The configuration for scanning, used for proxy and SSL settings.</param>
	/// <param name="url">The URL to send the request to.</param>
	/// <param name="headers">The headers to add to the request.</param>
	/// <returns>The response string from the server.</returns>
	Task<string> SendGetRequestAsync(IScanConfig scanConfig, string url, WebHeaderCollection? headers = null);
	#endregion
}
