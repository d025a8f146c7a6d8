/*
 * Reads and updates scan server records through the AsServer set of the repository base, and runs
 * two raw SQL queries that fill a ScanServerData object in place. The SQL methods return the same
 * instance they were given. Entity methods pass the caller's context, which may be null in some of
 * them, to a ContextManager along with the factory and work on the context it exposes. The two SQL
 * methods instead open their own connection from the passed database's connection string, and they
 * read result columns by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.Domain.v2;
using PrineMex.IDL;
using PrineMex.Utilities.Data;
using Microsoft.Data.SqlClient;
using DbContext = PrineMex.DL.DatabaseContext;

namespace PrineMex.DL.Repositories
{
	public class AsServerRepository : RepositoryBase<AsServer>, IAsServerRepository
	{
		public AsServerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
		{
		}

		public bool HasAnyServerAssetRecognitionEnabled(IDbContext context)
		{
			// The passed context is used directly, without a ContextManager, so a null context
			// throws here.
			return context.Set<AsServer>().Any(server => server.EnableAssetRecognition == true);
		}

		public AsServer GetAsServerByServerName(string servername, IDbContext context)
		{
			if (string.IsNullOrWhiteSpace(servername))
				return null;

			// The input is lowered once, and the column is lowered inside the query, so "SCAN01"
			// matches a stored "scan01". Blank names return null before any query runs.
			var serverNameLower = servername.ToLowerInvariant();
			using ContextManager contextManager = new ContextManager(this.DbContextFactory, context);
            return GetDbSet(contextManager.Context).FirstOrDefault(server => server.Servername.ToLower() == serverNameLower);
		}

		public bool ToggleAssetRadarCompatibility(AsServer server, IDbContext context, DateTime? currentDateTime,
			bool enableCompatibility = true)
		{
			// A null server or a blank name returns false without saving, so false can mean either
			// disabled or rejected.
			if (server == null || string.IsNullOrWhiteSpace(server.Servername))
				return false;

			server.IsAssetRadarCompatible = enableCompatibility;
			server.AssetRadarCompatibleLastScanned = currentDateTime;

			// The flag and the scan time are set on the caller's entity before saving, so the
			// caller's object matches the stored row.
			return UpdateAndSave(server, context).IsAssetRadarCompatible;
		}

		public void UpdateMultipleConfigProperties(AsServer server, Dictionary<string, object> properties, IDbContext context)
		{
			UpdateMultipleProperties(server, properties, context);
		}

		public void UpdateAutoUpdateFeedbackMessage(AsServer server, string message, IDbContext context = null)
		{
			server.AutoUpdateFeedbackMessage = message;
			// The in-memory entity is updated too, but only this one property is handed on for the
			// update.
			UpdateMultipleProperties(server, new Dictionary<string, object> { { nameof(AsServer.AutoUpdateFeedbackMessage), message } }, context);
		}

		public void SetAutoUpdateTypeAndMaintenanceTimeFrameForServers(List<string> serverNames, PrineMex.Domain.Enums.AutoUpdateType autoUpdateType, IDbContext context = null)
		{
			// The servers take the fetcher's type and its installation window.
			using var contextManager = new ContextManager(DbContextFactory, context);
			var servers = GetDbSet(contextManager.Context);
			// When no server is marked as fetcher, only the type changes, and each server keeps
			// its previous installation window.
			var fetcher = servers.FirstOrDefault(server => server.IsAutoUpdateFetcher);
			// ToList loads the matches before they are modified. One SaveChanges below then writes
			// every change together.
			foreach (var server in servers.Where(server => serverNames.Contains(server.Servername)).ToList())
			{
				server.AutoUpdateType = autoUpdateType;
				if (fetcher != null)
				{
					server.AvailableUpdateInstallationTimeFrameStart = fetcher.AvailableUpdateInstallationTimeFrameStart;
					server.AvailableUpdateInstallationTimeFrameEnd = fetcher.AvailableUpdateInstallationTimeFrameEnd;
				}
			}
			contextManager.Context.SaveChanges();
		}

		public ScanServerData GetTotalScannedAndScannedLast30DaysByAsServerName(ScanServerData serverData, IDB database, IDbContext context)
		{
			using (var connection = database.NewDbConnection(database.ConnectionString))
			{
				using (var cmd = database.NewDbCommand(
					IAsServerRepositoryQueries.GetTotalScannedAndLast30DaysScannedByServerQuery, connection,
					DB.Instance.NewDBParameter(ParameterNames.ParamScanServerName, serverData.ScanServerName)))
				{
					connection.Open();
					using (var reader = cmd.ExecuteReader())
					{
						// With no rows, the passed object comes back untouched.
						if (!reader.HasRows)
							return serverData;

						while (reader.Read())
						{
							// Column 0 is the count of new assets in the last 30 days and column 1
							// is the total. If several rows come back, the last one wins.
							serverData.NewAssetsLast30Days = reader.GetInt32(0);
							serverData.TotalScannedAssets = reader.GetInt32(1);
						}
					}
				}
			}

			return serverData;
		}

		public ScanServerData GetScanServerLastScannedDateAndType(ScanServerData serverData, IDB database, IDbContext context)
		{
			using (var connection = database.NewDbConnection(database.ConnectionString))
			{
				using (var cmd = database.NewDbCommand(
					IAsServerRepositoryQueries.GetScanServerLastScannedDateAndTypeQuery, connection,
					DB.Instance.NewDBParameter(ParameterNames.ParamScanServerName, serverData.ScanServerName)))
				{
					connection.Open();
					using (var reader = cmd.ExecuteReader())
					{
						Dictionary<string, DateTime?> scanTypeToLastScannedAt = new Dictionary<string, DateTime?>();

						if (reader.HasRows)
						{
							while (reader.Read())
							{
								// Dictionary.Add throws if the query returns the same scan type
								// twice.
								scanTypeToLastScannedAt.Add(
									reader.GetString(0),
									reader.IsDBNull(1) ? null : reader.GetDateTime(1));
							}
						}

						// Max over nullable dates skips nulls and yields null for an empty set.
						// For {A: t1, B: null}, LastScannedAt is t1 and the message below is "A".
						serverData.LastScannedAt = scanTypeToLastScannedAt.Max(get => get.Value);
						// Picks the scan type with the latest date. A null date counts as
						// DateTime.MinValue here, so any dated type wins over one that never
						// ran.
						serverData.LastScannedMessage =
							scanTypeToLastScannedAt.Count == 0
								? null
								: scanTypeToLastScannedAt.Aggregate((max, scanToLastScanned) =>
									scanToLastScanned.Value.GetValueOrDefault() > max.Value.GetValueOrDefault() ? scanToLastScanned : max).Key;
					}
				}
			}

			return serverData;
		}
	}
}
