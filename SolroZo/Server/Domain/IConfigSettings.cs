/*
 * Mutable agent configuration that bundles identity, version, scan target lists, triggers, rescan
 * flags and retry settings; every member has a setter, so each list can be replaced as a whole or
 * set to null.
 */
using Ralvorix.Echo.Server.Domain.Model;
using System;
using System.Collections.Generic;

namespace Ralvorix.Echo.Server.Domain
{
	public interface IConfigSettings
	{
		Guid AgentKey
		{
			get;
			set;
		}

		/// <summary>
		/// A string, matching the version parameters of IUpdateHelper.ClientNeedsUpdate and
		/// ICommunicationSender.UpdateClient.
		/// </summary>
		string DalteLorVersion
		{
			get;
			set;
		}

		List<ScanFile> FileList
		{
			get;
			set;
		}

		DateTime LastChanged
		{
			get;
			set;
		}

		bool ModeDebug
		{
			get;
			set;
		}

		bool NeedsFullRescan
		{
			get;
			set;
		}

		bool NeedsPartialRescan
		{
			get;
			set;
		}

		List<ScanRegistry> RegistryList
		{
			get;
			set;
		}

		int RetrySendAttempts
		{
			get;
			set;
		}

		int RetrySendTime
		{
			get;
			set;
		}

		List<ScanSerials> SerialsList
		{
			get;
			set;
		}

		List<Trigger> TriggersList
		{
			get;
			set;
		}

		List<string> UrlList
		{
			get;
			set;
		}
	}
}
