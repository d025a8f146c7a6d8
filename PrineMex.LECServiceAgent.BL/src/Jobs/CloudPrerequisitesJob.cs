/*
 * Runs the cloud prerequisite checks for this scanning server and reports their results as
 * privacy-gated metrics. Execute first reads the cached cloud configuration. When this server is
 * the linked scanning server, Execute stamps the stored checks once the link is over 15 minutes
 * old, and it stops doing anything once the link is over 12 hours old. The checks themselves run
 * in the PerformCheck override, which fills TLS 1.2, internet access and minimum version statuses
 * in that order, because the version step reads the first two results. After each run, the stored
 * checks are walked newest first: finished, unsent checks have their changes sent as metrics, and
 * older sent checks are deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using Ralvorix.Health.GRPC;
using PrineMex.BL;
using PrineMex.BL.Helper;
using PrineMex.BL.HTTP;
using PrineMex.BL.Jobs;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.Privacy;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.URI;
using Newtonsoft.Json;
using static Ralvorix.Health.GRPC.Health;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
	public class CloudPrerequisitesJob : PrerequisitesJob<CloudPrerequisitesCheck>
	{
		/// <summary>
		/// Baseline for comparing and diffing the next finished check. It starts null and lives
		/// only in memory for this job instance.
		/// </summary>
		private CloudPrerequisitesCheck _lastCloudPrerequisitesCheck;
		/// <summary>
		/// UTC time of the last stamping pass. It starts at DateTime.MinValue so that the first
		/// comparison with the last execution time can pass.
		/// </summary>
		private DateTime? _lastLinkCheckTime;
		/// <summary>
		/// The main region's versions URL, or a built-in default when there is no main region or
		/// URL. It is also probed for internet access and matched against failed URLs.
		/// </summary>
		private readonly string _ralvorixVersionEndpoint;
		private readonly IUrlChecker _urlChecker;
		private readonly IRegistryManager _registryManager;
		private readonly IGrpcChannelFactory _grpcChannelFactory;
		private readonly ICloudPrerequisitesCheckRepository _cloudPrerequisitesCheckRepository;
		private readonly IDbContextFactory _dbContextFactory;
		private readonly IPrivacyManager _privacyManager;
		private readonly IMultiregionManager _multiregionManager;
		private readonly CloudPrerequisitesCheckComparer _comparer;

		/// <summary>
		/// Each dependency kept in a field throws ArgumentNullException when null. The base job
		/// receives the shared services, the log section, a display name and the value 10.
		/// </summary>
		[CLSCompliant(false)]
		public CloudPrerequisitesJob(
			IDbContextFactory dbContextFactory,
			ICloudPrerequisitesCheckRepository cloudPrerequisitesCheckRepository,
			IScanConfig scanConfig,
			IUrlChecker urlChecker,
			IRegistryManager registryManager,
			IGrpcChannelFactory grpcChannelFactory,
			IPrivacyManager privacyManager,
			IDateTimeService dateTimeService,
			IMultiregionManager multiregionManager
		) : base(dbContextFactory, cloudPrerequisitesCheckRepository, scanConfig, dateTimeService, LogSection.ServiceAgent, "Cloud prerequisites job", 10)
		{
			_registryManager = registryManager ?? throw new ArgumentNullException(nameof(registryManager));
			_grpcChannelFactory = grpcChannelFactory ?? throw new ArgumentNullException(nameof(grpcChannelFactory));
			_urlChecker = urlChecker ?? throw new ArgumentNullException(nameof(urlChecker));
			_cloudPrerequisitesCheckRepository = cloudPrerequisitesCheckRepository ?? throw new ArgumentNullException(nameof(cloudPrerequisitesCheckRepository));
			_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
			_privacyManager = privacyManager ?? throw new ArgumentNullException(nameof(privacyManager));
			_multiregionManager = multiregionManager ?? throw new ArgumentNullException(nameof(multiregionManager));
			_comparer = new CloudPrerequisitesCheckComparer();
			_lastLinkCheckTime = DateTime.MinValue;
			_ralvorixVersionEndpoint = _multiregionManager.GetMainRegion()?.InstallersVersionApiUrl ?? "https://api.ralvorix.example/api/3rdparty/cloud/scanning_servers/versions";
		}

		public override sealed void Execute(JobExecutionResultEventArgs e)
		{
			// Link timing applies only when a configuration is cached and names this server as its
			// scanning server. Otherwise the checks run on every execution.
			if (_scanConfig.CloudConfigurationCache.Config != null && String.Equals(_scanConfig.CloudConfigurationCache.Config.ScanningServerName, _scanConfig.ThisServer))
			{
				if (_scanConfig.CloudConfigurationCache.Config.LinkStartUtc.HasValue)
				{
					// Stamping happens at most once per execution interval, and only after the
					// link is 15 minutes old. Example: link at 10:00 and now 10:20 gives 10:15 <
					// 10:20, so stamping runs if the last stamp predates the previous execution.
					if (_lastLinkCheckTime < _lastExecutionTime && _scanConfig.CloudConfigurationCache.Config.LinkStartUtc.Value.AddMinutes(15) < _dateTimeService.GetUtcDateTime())
					{
						FixNamesInCloudPrerequisitesList();
					}

					// From 12 hours after the link start, the job returns early and skips both the
					// checks and the cleanup.
					if (_scanConfig.CloudConfigurationCache.Config.LinkStartUtc.Value.AddHours(12) < _dateTimeService.GetUtcDateTime())
					{
						return;
					}
				}
			}
			base.Execute(e);
			// A fresh context loads every stored check for this server. The async cleanup is then
			// awaited synchronously with the server-changed flag false, so only the per-check
			// deletion rule applies.
			using (ContextManager contextManager = new ContextManager(_dbContextFactory, null, null))
			{
				List<CloudPrerequisitesCheck> cloudPrerequisitesChecks = _cloudPrerequisitesCheckRepository.GetAllCloudPrerequisites(_scanConfig.ThisServer, contextManager.Context).ToList();
				DeleteCloudPrerequisitesChecksWhenDone(cloudPrerequisitesChecks, contextManager.Context, false).GetAwaiter().GetResult();
			}
		}
		/// <summary>
		/// Sets MetricsSent on every stored check for this server to the database time, which marks
		/// them as reported without sending metrics. It then records the time so Execute skips this
		/// until a later execution.
		/// </summary>
		private void FixNamesInCloudPrerequisitesList()
		{
			using (ContextManager contextManager = new ContextManager(_dbContextFactory, null, null))
			{
				List<CloudPrerequisitesCheck> cloudPrerequisitesChecks = _cloudPrerequisitesCheckRepository.GetAllCloudPrerequisites(_scanConfig.ThisServer, contextManager.Context).ToList();
				DateTime dbDate = DB.Instance.GetDBDate();
				cloudPrerequisitesChecks.ForEach(check =>
				{
					check.MetricsSent = dbDate;
				});
				contextManager.SaveChanges();

				_lastLinkCheckTime = _dateTimeService.GetUtcDateTime();
			}
		}
		private async Task DeleteCloudPrerequisitesChecksWhenDone(List<CloudPrerequisitesCheck> cloudPrerequisitesChecks, IDbContext context, bool cloudScanningServerChanged)
		{
			// Nullable dates sort null as smallest, so in descending order unsent checks (null
			// MetricsSent) come last, after every sent check.
			cloudPrerequisitesChecks = cloudPrerequisitesChecks.OrderByDescending(check => check.MetricsSent).ToList();
			for (int i = 0; i < cloudPrerequisitesChecks.Count; i++)
			{
				// Whatever check sits in the last position is never deleted, so one record is
				// kept.
				var isLastElement = i == cloudPrerequisitesChecks.Count - 1;
				await DeleteCloudPrerequisitesCheckWhenDone(cloudPrerequisitesChecks[i], isLastElement, context);
				// When the server-changed flag is true, every check except the last is deleted
				// after its own handling. Execute always passes false.
				if (cloudScanningServerChanged && !isLastElement)
				{
					_cloudPrerequisitesCheckRepository.DeleteCloudPrerequisitesCheck(cloudPrerequisitesChecks[i].CloudPrerequisitesCheckId, context);
				}
			}
		}
		private async Task DeleteCloudPrerequisitesCheckWhenDone(CloudPrerequisitesCheck check, bool lastCloudPrerequisitesCheck, IDbContext context)
		{
			// Unfinished checks are left untouched and are neither sent nor deleted.
			if (check.IsWebsiteFinished())
			{
				if (check.MetricsSent == null)
				{
					var sendResultTime = DB.Instance.GetDBDate();
					// A check that differs from the baseline is stamped with the database time
					// before sending, so a failed or privacy-blocked send is not retried. The
					// baseline advances only when the privacy manager reports that the metrics
					// ran.
					if (!_comparer.Equals(_lastCloudPrerequisitesCheck, check))
					{
						var diff = _comparer.CreateCloudPrerequisitesCheckDiff(_lastCloudPrerequisitesCheck, check);
						check.MetricsSent = sendResultTime;
						if (!await _privacyManager.RunMetricsAsync(ForceMetrics.CloudPrerequisites, diff))
						{
							Logger.LogSection(LogSection.ServiceAgent, LogLevel.Trace, "Cloud prerequisites check metrics can't sent. This probably means that privacy isn't fulfilled", LoggingType.ThrowLog);
						}
						else
						{
							_lastCloudPrerequisitesCheck = check;
						}
					}
					else
					{
						// A check identical to the baseline reuses the baseline's sent time, so
						// the same result is not reported twice.
						check.MetricsSent = _lastCloudPrerequisitesCheck.MetricsSent;
					}

					_cloudPrerequisitesCheckRepository.UpdateAndSave(check, context);
				}
				else
				{
					// An already-sent check becomes the baseline and is deleted unless it is in
					// the last position.
					_lastCloudPrerequisitesCheck = check;

					if (!lastCloudPrerequisitesCheck)
					{
						_cloudPrerequisitesCheckRepository.DeleteCloudPrerequisitesCheck(check.CloudPrerequisitesCheckId, context);
					}
				}
			}
		}
		protected override async Task PerformCheck(CloudPrerequisitesCheck check)
		{
			// The TLS registry fix runs once. The flag is then cleared so that later runs do not
			// repeat it.
			if (check.AutoFixTls.GetValueOrDefault(false))
			{
				_registryManager.EnableTls();
				check.AutoFixTls = false;
			}

			CheckHasCloudServiceTls12(check);

			// failedUrls is shared between the two steps: the version step reads what the internet
			// step collected, so this order must stay.
			List<string> failedUrls = new List<string>();
			await CheckServiceAccessToInternet(check, failedUrls);
			await CheckMinimumRalvorixVersion(check, failedUrls);
		}

		private void CheckHasCloudServiceTls12(CloudPrerequisitesCheck check)
		{
			// Each check runs only while its status is Unknown, so a status that is already set is
			// kept.
			if (check.HasServiceTls1Dot2.Equals(PrerequisiteResultStatus.Unknown))
			{
				Logger.LogSection(LogSection.ServiceAgent, LogLevel.Trace, "Checking TLS 1.2 configuration for cloud service", LoggingType.ThrowLog);
				check.HasServiceTls1Dot2 = _registryManager.GetTlsResult("TLS 1.2") ? PrerequisiteResultStatus.Ok : PrerequisiteResultStatus.NotOk;
				LogResult(nameof(check.HasServiceTls1Dot2), check.HasServiceTls1Dot2);
			}
		}

		private async Task CheckServiceAccessToInternet(CloudPrerequisitesCheck check, List<string> failedUrls)
		{
			if (check.HasServiceInternetAccess == PrerequisiteResultStatus.Unknown)
			{
				Logger.LogSection(LogSection.ServiceAgent, LogLevel.Trace, "Checking internet access for cloud service", LoggingType.ThrowLog);
				check.HasServiceInternetAccess = await GetIsInternetAvailable(failedUrls);

				// The reason lists each unreachable URL on its own line and is added only when
				// URLs were collected.
				if (failedUrls.Count > 0)
				{
					check.Reasons.Add	(new CloudPrerequisitesReason
					{
						PrerequisiteType = CloudPrerequisite.InternetAccess,
						Reason = $"Server {_scanConfig.ThisServer} can't reach the following sites, which are required to communicate with {Constants.CloudPlatformSiteAndParticularNoun}: {Environment.NewLine}{string.Join(Environment.NewLine, failedUrls.Select(url => url))}{Environment.NewLine}Configure proxy settings or firewall for the service account in order to reach these sites"
					});
				}
				LogResult(nameof(check.HasServiceInternetAccess), check.HasServiceInternetAccess);
			}
		}

		private async Task CheckMinimumRalvorixVersion(CloudPrerequisitesCheck check, List<string> failedUrls)
		{
			if (check.HasMinimumRalvorixVersion == PrerequisiteResultStatus.Unknown)
			{
				// The version fetch is Skipped when TLS 1.2 is not set up or the versions URL was
				// unreachable, because the request could not be expected to succeed.
				if (check.HasServiceTls1Dot2 == PrerequisiteResultStatus.NotOk || failedUrls.Any(x => IsRalvorixInstallerUrl(x)))
				{
					check.HasMinimumRalvorixVersion = PrerequisiteResultStatus.Skipped;
				}
				else
				{
					var result = await GetOwnRalvorixVersion();
					check.MinimumRalvorixVersion = result?.Version;
					// The check is valid only when a version came back and the service version is
					// at least that version. Example: service 5.2.1 against 5.2.0 gives Ok, and no
					// version gives NotOk. The Version constructor throws on strings it cannot
					// parse.
					bool isValid = string.IsNullOrEmpty(result?.Version) ? false : (new Version(_scanConfig.ServiceVersion) >= new Version(result.Version));
					check.HasMinimumRalvorixVersion = isValid ? PrerequisiteResultStatus.Ok : PrerequisiteResultStatus.NotOk;
					if (!isValid)
					{
						check.Reasons.Add(new CloudPrerequisitesReason
						{
							PrerequisiteType = CloudPrerequisite.MinimumRalvorixVersion,
							Reason = $"Server {_scanConfig.ThisServer} can't communicate with {Constants.CloudPlatform} because it uses Ralvorix software version {_scanConfig.ServiceVersion}. Please update Ralvorix to at least version {result?.Version}"
						});
					}
				}
				LogResult(nameof(check.HasMinimumRalvorixVersion), check.HasMinimumRalvorixVersion);
			}
		}

		/// <summary>
		/// Fetches the version list, going through the client proxy settings if any are configured.
		/// It returns the newest entry by ReleasedOn for the Staging or Live environment. Any other
		/// environment, and any exception after it is logged, yields null.
		/// </summary>
		private async Task<RalvorixVersion> GetOwnRalvorixVersion()
		{
			try
			{
				using (HttpClientHandler handler = new HttpClientHandler())
				{
					var clientProxySettings = new ClientProxySettingsProvider(_scanConfig).GetClientProxySettings();
					if (clientProxySettings != null)
					{
						// The URL is given a valid protocol before the proxy address is built as
						// url:port.
						clientProxySettings.Url = UriHelper.SetValidProtocolToUrl(clientProxySettings.Url, true);
						handler.Proxy = new WebProxy
						{
							Address = new Uri($"{clientProxySettings.Url}:{clientProxySettings.Port}"),
							BypassProxyOnLocal = false,
							UseDefaultCredentials = false,
							Credentials = clientProxySettings.Credential
						};
						handler.UseProxy = true;
					}

					using (System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(handler))
					{
						string ralvorixVersionEndpoint = _ralvorixVersionEndpoint;
						string jsonResponse = await httpClient.GetStringAsync(ralvorixVersionEndpoint);

						List<RalvorixVersion> versions = JsonConvert.DeserializeObject<List<RalvorixVersion>>(jsonResponse);
						switch (EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.ServiceAgent))
						{
							case ConfigurationEnvironment.Staging:
								return versions
									?.Where(x => x.EnvironmentName == "Staging")
									.OrderByDescending(x => x.ReleasedOn)
									.FirstOrDefault();
							case ConfigurationEnvironment.Live:
								return versions
									?.Where(x => x.EnvironmentName == "Live")
									.OrderByDescending(x => x.ReleasedOn)
									.FirstOrDefault();
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogAction(nameof(CloudPrerequisitesCheck.HasMinimumRalvorixVersion), "Error getting own Ralvorix version" + ex.GetInnermostExceptionMessage(string.Empty), null);
			}

			return null;
		}

		/// <summary>
		/// Only an exact, case-insensitive match with the versions URL counts.
		/// </summary>
		private bool IsRalvorixInstallerUrl(string url)
		{
			return _ralvorixVersionEndpoint.CaseInsensitiveEquals(url);
		}

		/// <summary>
		/// With no regions configured, the result is NotOk. Each region probes four URLs at once,
		/// and one region with no failures is enough for Ok.
		/// </summary>
		private async Task<PrerequisiteResultStatus> GetIsInternetAvailable(List<string> failedUrls)
		{
			if (!_multiregionManager.GetRegions().Any())
			{
				return PrerequisiteResultStatus.NotOk;
			}

			// Without an available network interface, no probes run: the result is NotOk and no
			// URLs are collected, so no reason is added.
			bool isInternetAvailable = NetworkInterface.GetIsNetworkAvailable();
			List<string> tempFailedUrls = new List<string>();
			bool atLeastOneRegionSucceeded = false;

			if (isInternetAvailable)
			{
				foreach (var region in _multiregionManager.GetRegions())
				{
					List<string> failedUrlsFromRegion = new List<string>();
					// The versions URL is probed for every region, so it can appear once for each
					// failing region.
					await Task.WhenAll(
						CheckAccessToCloud(region.EdgeGraphQLUrl, failedUrlsFromRegion),
						CheckAccessToCloud(_ralvorixVersionEndpoint, failedUrlsFromRegion),
						CheckAccessToCloud(region.AuthenticationUrl, failedUrlsFromRegion),
						CheckAccessToCloudGrpc(region.EdgeGrpcUrl, failedUrlsFromRegion)
					);

					if (!failedUrlsFromRegion.Any())
					{
						atLeastOneRegionSucceeded = true;
					}
					else
					{
						tempFailedUrls.AddRange(failedUrlsFromRegion);
					}
				}
				// Failures are reported only when every region failed. Example: region A passes
				// and region B fails authentication gives Ok with an empty list. If both fail,
				// both regions' URLs are added.
				if (!atLeastOneRegionSucceeded)
				{
					failedUrls.AddRange(tempFailedUrls);
				}
			}

			return isInternetAvailable && !failedUrls.Any() ? PrerequisiteResultStatus.Ok : PrerequisiteResultStatus.NotOk;
		}
		/// <summary>
		/// Calls the gRPC health check with a fixed access-key header and a deadline, and counts
		/// any exception as unreachable. The flag is set only in the catch, so the "available"
		/// message is logged only when the call completed.
		/// </summary>
		private async Task CheckAccessToCloudGrpc(string url, List<string> failedUrls)
		{
			bool isSucces = false;
			try
			{
				var client = new HealthClient(_grpcChannelFactory.GetChannel(url));
				var headers = new Grpc.Core.Metadata { { "x-grpc-accesskey", "NO_ACCESSKEY" } };
				await client.CheckAsync(new HealthCheckRequest(), headers, GrpcDeadlineProvider.GetDeadline());
			}
			catch (Exception ex)
			{
				isSucces = true;
				LogAction(nameof(CloudPrerequisitesCheck.HasServiceInternetAccess), $"Couldn't reach cloud URL '{url}'", ex);
				failedUrls.Add(url);
			}

			if (!isSucces)
			{
				LogAction(nameof(CloudPrerequisitesCheck.HasServiceInternetAccess), $"Available cloud URL {url}", null);
			}
		}
		private async Task CheckAccessToCloud(string url, ICollection<string> failedUrls)
		{
			// The URL checker decides reachability, and an unreachable URL is logged and added to
			// the caller's list.
			if (!await _urlChecker.IsUrlReachable(LogSection.ServiceAgent, url, "Ralvorix Cloud Prerequisites"))
			{
				LogAction(nameof(CloudPrerequisitesCheck.HasServiceInternetAccess), $"Couldn't reach cloud URL '{url}'", null);
				failedUrls.Add(url);
			}
		}
	}
}
