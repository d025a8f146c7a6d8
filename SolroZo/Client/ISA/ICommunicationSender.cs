/*
 * Sender with a read-only agent key plus a settable asset id and OS family; unlike
 * IAssetServiceAgent, its methods take no keys or ids.
 */
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using System;
using System.IO;

namespace Ralvorix.Echo.Client.ISA
{
	public interface ICommunicationSender
	{
		Guid AgentKey
		{
			get;
		}

		Guid AssetId
		{
			get;
			set;
		}

		OperatingSystemFamily OperatingSystem
		{
			get;
			set;
		}

		AssetStatus GetAssetStatus();

		string GetConfigFile();

		bool CreateAndSendScan(byte[] content);

		MemoryStream UpdateClient(string dalteLorVersion);
	}
}
