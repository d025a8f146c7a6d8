/*
 * Contract for a scan result that renders itself as an XML string.
 */
using Ralvorix.Echo.Shared.Tools;
using System.Security.Cryptography;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public interface IScanResult
	{
		string ToXml();
	}
}
