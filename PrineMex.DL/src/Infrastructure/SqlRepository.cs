/*
 * Reads and writes rows in the scan-server, configuration, ticket, package-deployment and
 * directory-object tables by sending fixed SQL text with named parameters through an IDB or
 * IDatabase. Every member is a thin wrapper around one or two statements, and most members take
 * both the database object and an open IDbConnection so that callers decide which connection and
 * lifetime the statements use. Nearly all members are virtual, and GetCurrentDateSql is spliced
 * into many statements as the SQL expression for the current time. Several inserts guard against
 * duplicates inside the SQL with NOT EXISTS, so calling them again during repeated setup leaves a
 * single row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;
using System.Security.Principal;
using System.Runtime.Versioning;

namespace PrineMex.DL.Infrastructure
{
	/// <summary>
	/// Marked Windows-only because UpdateAsServer and InsertAsServer read
	/// WindowsIdentity.GetCurrent(). The class keeps no state of its own: every call works only on
	/// the database and connection it is given.
	/// </summary>
	[SupportedOSPlatform("windows")]
	public class SqlRepository : ISqlRepository
	{
		/// <summary>
		/// Any statement built with this property picks up an override in a subclass, but
		/// statements that write CURRENT_TIMESTAMP literally inside their SQL text keep it
		/// unchanged.
		/// </summary>
		public virtual string GetCurrentDateSql => "CURRENT_TIMESTAMP";

		/// <summary>
		/// Builds a SQL expression for the current time shifted by a number of days. For example, 0
		/// gives "CURRENT_TIMESTAMP" and 3 gives "CURRENT_TIMESTAMP+3". For -2 the result is
		/// "CURRENT_TIMESTAMP-2", because the negative number's own minus sign supplies the
		/// operator.
		/// </summary>
		public virtual string GetCurrentDateCondition(int numberOfDaysOffset)
		{
			if (numberOfDaysOffset == 0)
			{
				return GetCurrentDateSql;
			}
			// By this point zero has already been handled, so this branch is taken only for
			// positive offsets, which need an explicit plus sign.
			if (numberOfDaysOffset >= 0)
			{
				return $"{GetCurrentDateSql}+{numberOfDaysOffset}";
			}
			return $"{GetCurrentDateSql}{numberOfDaysOffset}";
		}

		public virtual int GetAssetIdForAssetUnique(IDB db, string assetUnique)
		{
			// The result of the lookup is handed to Utils.FixDbNullInt, so an asset with no
			// matching row is mapped by that helper rather than reaching callers as DBNull.
			return Utils.FixDbNullInt(db.ExecuteScalar("SELECT assetid FROM tblassets WHERE assetunique = @assetUnique", db.NewDBParameter("@assetUnique", assetUnique)));
		}

		public virtual DataTable GetTsysConfigData(IDB db, IDbConnection connection)
		{
			return db.ExecuteDataset(connection, "SELECT lastserversupdate, lastscan, lastupdateservice, lastupdatebackup, nextupdateservice, nextupdatebackup, lastcompressservice, lastcompressbackup, nextcompressservice, nextcompressbackup FROM tsys_config");
		}

		public virtual InstallationMode GetInstallationMode(IDB db, IDbConnection connection)
		{
			// The scalar is converted to text and parsed before it is cast to the enum. If the
			// column holds a value that is not a whole number, int.Parse throws instead of
			// returning a mode.
			return (InstallationMode)int.Parse(db.ExecuteScalar(connection, "SELECT installationmode FROM tsys_config").ToString());
		}

		public virtual void UpdateInstallationMode(IDB db, IDbConnection connection, InstallationMode installationMode)
		{
			// There is no WHERE clause, so every row in tsys_config receives the new mode.
			db.ExecuteNonQuery(connection, "Update tsys_config SET installationmode = @mode", db.NewDBParameter("@mode", (int)installationMode));
		}

		public virtual int GetCloudConfigurationCount(IDB db, IDbConnection connection)
		{
			return int.Parse(db.ExecuteScalar(connection, "SELECT COUNT(*) FROM tsys_cloudconfiguration").ToString());
		}

		public virtual DataTable GetTsysUpdateData(IDB db, IDbConnection connection)
		{
			return db.ExecuteDataset(connection, "SELECT updateserviceid, updateservicems, updatebackupid, updatebackupms, compressserviceid, compressservicems, compressbackupid, compressbackupms, deploymentsparallel, sccmsched1, sccmsched2, sccmsched3, sccmsched4 FROM tsys_update");
		}

		public virtual object GetFirstTsysWarranty(IDB db, IDbConnection connection)
		{
			// Returns the raw scalar, which is the id of whichever row the database returns first.
			// It is not converted, so callers must handle null and DBNull themselves.
			return db.ExecuteScalar(connection, "SELECT id FROM tsys_warranty");
		}

		public virtual DataTable GetTsysAsServers(IDB db, IDbConnection connection)
		{
			return db.ExecuteDataset(connection, "SELECT * FROM tsys_as_servers");
		}

		public virtual DataTable GetTsysAsServer(IDB db, IDbConnection connection, string server)
		{
			// The server name is lowercased before it is compared, so a match is found only when
			// the stored names are lowercase too.
			return db.ExecuteDataset(connection, "SELECT * FROM tsys_as_servers WHERE server = @server", db.NewDBParameter("@server", server.ToLowerInvariant()));
		}

		public virtual DataTable GetMailServer(IDB db, IDbConnection connection)
		{
			return db.ExecuteDataset(connection, "SELECT * FROM tsys_as_mailserver");
		}

		public virtual int GetNumberOfServers(IDB db, IDbConnection connection)
		{
			return Utils.FixDbNullInt(db.ExecuteScalar(connection, "SELECT count(id) FROM tsys_as_servers"));
		}

		public virtual object GetFirstSeen(IDB db, IDbConnection connection)
		{
			return db.ExecuteScalar(connection, "SELECT firstseen FROM tblassets LIMIT 1");
		}

		public virtual object GetFirstTicketDate(IDB db, IDbConnection connection)
		{
			// Sorting by datecreated before LIMIT 1 makes this the earliest ticket creation date.
			return db.ExecuteScalar(connection, "SELECT datecreated FROM tsys_tickets ORDER BY datecreated LIMIT 1");
		}

		public virtual DataTable GetTicket(IDB db, int ticketId)
		{
			return db.ExecuteDataset("SELECT datecreated, authorid, assignedto, clientid, priority, categoryid, statusid, isnoteaboveasset, attachments, tags, lastauthorid, lastnotedate, assetid, suggestionid, suggestiontypecode FROM tsys_tickets WHERE id = @ticketId", db.NewDBParameter("@ticketId", ticketId));
		}

		public virtual int GetHistIdForTicket(IDB db, IDbConnection connection, int ticketId)
		{
			// The history row is located by matching its datecreated against the ticket's own
			// datecreated, not by the ticket id.
			return Utils.FixDbNullInt(db.ExecuteScalar(connection, "SELECT id FROM tsys_tickets_hist WHERE datecreated = (SELECT datecreated FROM tsys_tickets WHERE id = @ticketId)", db.NewDBParameter("@ticketId", ticketId)));
		}

		public virtual DataTable GetDataForTicket(IDB db, int ticketId)
		{
			return db.ExecuteDataset("SELECT id, authorid, datecreated, datemodified, title, description, clientid, priority, categoryid, statusid, isnoteaboveasset, attachments, tags, otherassignees, lastauthorid, lastnotedate, assetid, suggestionid, suggestiontypecode, created_by_service FROM tsys_tickets_hist WHERE id = @ticketId", db.NewDBParameter("@ticketId", ticketId));
		}

		public virtual DataTable GetHistoryForTicket(IDB db, int ticketId)
		{
			// The inner query renames every history column with a "hist" suffix. The LEFT JOIN
			// adds the asset name and still keeps history rows whose asset is missing. Rows are
			// sorted by modification time, and ties are broken by history id so that the order is
			// stable.
			return db.ExecuteDataset("SELECT tickethist.*, asset.assetname, tickethist.hostid as assetidhist FROM (SELECT hist.id as tickethistid, hist.statusid as statushist, hist.authorid as authorhist, hist.datecreated as datecreatedhist, hist.datemodified as datemodifiedhist, hist.title as titlehist, hist.description as deschist, hist.clientid as clienthist, hist.priority as priorityhist, hist.categoryid as categoryhist, hist.isnoteaboveasset as isnoteaboveassethist, hist.attachments as attachmentshist, hist.tags as tagshist, hist.otherassignees as otherassigneeshist, hist.lastauthorid as lastauthorhist, hist.lastnotedate as lastnotedatehist, hist.assetid as assetidhist, hist.suggestionid as suggestionidhist, hist.suggestiontypecode as suggestiontypecodehist, hist.created_by_service as created_by_service_hist FROM tsys_tickets_hist hist WHERE hist.id = @ticketId) as tickethist LEFT JOIN tsys_assets_ess as asset ON tickethist.assetidhist = asset.assetid ORDER BY tickethist.datemodifiedhist ASC, tickethist.tickethistid ASC", db.NewDBParameter("@ticketId", ticketId));
		}

		public virtual int GetNoteIdForTicket(IDB db, int ticketId)
		{
			// Sorting by datecreated ascending with LIMIT 1 picks the ticket's first note.
			return Utils.FixDbNullInt(db.ExecuteScalar("SELECT id FROM tsys_tickets_notes WHERE ticketid = @ticketId ORDER BY datecreated ASC LIMIT 1", DB.Instance.NewDBParameter("@ticketId", ticketId)));
		}

		public virtual int GetAgentId(IDB db, string query, IDbDataParameter[] dbParamsLoad)
		{
			// The query text is placed directly into the subselect, and dbParamsLoad must supply
			// every parameter that it refers to.
			return Utils.FixDbNullInt(DB.Instance.ExecuteScalar($"SELECT userid FROM tsys_deploy_auth WHERE userid=(SELECT userid FROM ad_users WHERE {query})", dbParamsLoad));
		}

		public virtual DataTable GetPackageScheduleIds(IDB db, IDbConnection connection, string server)
		{
			// Returns schedules whose switch equals 0, whose schedulestate is 1 and whose servers
			// list contains this server as a substring, and which are due under their type. Type 0
			// and type 1 are governed by ignoreschedulebefore, and type 1 also depends on lastrun.
			// Type 2 recurs hourly, on a date, on a weekday or monthly; it uses lastrun windows of
			// 23 hours or one month and requires the time of day to have passed scheduletime. Type
			// 3 is due once scheduletime has passed. Type 4 is due for any pattern other than
			// 'date', and for 'date' once the recurrencevalue date is reached.
			return db.ExecuteDataset(connection, "SELECT schedule.* FROM tsys_packages_schedule AS schedule INNER JOIN tsys_packages_task AS task ON task.id = schedule.task_id WHERE switch = @switch AND schedulestate = 1 AND servers like '%' + @server + '%' and ( (scheduletype = 0 AND (ignoreschedulebefore = null or ignoreschedulebefore <= CURRENT_TIMESTAMP) ) OR (scheduletype = 1 AND lastrun < CURRENT_TIMESTAMP - create_time() AND (ignoreschedulebefore = null OR ignoreschedulebefore <= CURRENT_TIMESTAMP) ) OR (scheduletype = 2 AND ( (recurrencepattern = 'hourly' AND lastrun < DATEADD(hour, -cast(recurrencevalue as int), CURRENT_TIMESTAMP) ) OR (recurrencepattern = 'date' AND CAST(CURRENT_TIMESTAMP AS DATE) = CAST(recurrencevalue AS DATE) AND lastrun < DATEADD(hour, -23, CURRENT_TIMESTAMP) ) OR (recurrencepattern = 'day' AND DATEPART(dw, CURRENT_TIMESTAMP) = recurrencevalue AND lastrun < DATEADD(hour, -23, CURRENT_TIMESTAMP) ) OR (recurrencepattern = 'month' AND convert(int, CURRENT_TIMESTAMP)) = cast(recurrencevalue as int) AND lastrun < DATEADD(month, -1, CURRENT_TIMESTAMP) ) AND (cast(CURRENT_TIMESTAMP as time) >= cast(scheduletime as time)) AND (ignoreschedulebefore = null or ignoreschedulebefore <= CURRENT_TIMESTAMP) ) OR (scheduletype = 3 AND (scheduletime <= CURRENT_TIMESTAMP AND (ignoreschedulebefore = null OR ignoreschedulebefore <= CURRENT_TIMESTAMP))) OR (scheduletype = 4 AND ( recurrencepattern <> 'date' OR (recurrencepattern = 'date' AND recurrencevalue <= CURRENT_TIMESTAMP) )))", db.NewDBParameter("@switch", 0), db.NewDBParameter("@server", server));
		}

		public virtual DataTable GetPackageExecutionIds(IDB db, IDbConnection connection, string server)
		{
			// Selects executions with event 0 and task_state 4 for this server that have either no
			// log row or a log row whose locked value equals 0, oldest create_time first. The LEFT
			// JOIN is what lets an execution that has no log row at all still qualify.
			return db.ExecuteDataset(connection, " SELECT exec.id, exec.task_id, execlog.locked FROM tsys_packages_task_exec as exec LEFT JOIN  tsys_packages_task_exec_log AS execlog ON exec.id = execlog.task_exec_id WHERE event = 0 AND (task_state = 4 AND server like '%' + @server + '%' ) AND (execlog.locked is null or execlog.locked = @switch) ORDER BY create_time", db.NewDBParameter("@switch", 0), db.NewDBParameter("@server", server));
		}

		public virtual DataTable GetAdObjectRelations(IDB db, IDbConnection connection, int id)
		{
			return db.ExecuteDataset(connection, "SELECT * FROM ad_objectrelations WHERE objectid = @id", new IDbDataParameter[1]
			{
				DB.Instance.NewDBParameter("@id", id)
			});
		}

		public virtual DataTable GetAdObject(IDB db, IDbConnection connection, int id)
		{
			return db.ExecuteDataset(connection, "SELECT * FROM ad_objects WHERE objectid = @id", new IDbDataParameter[1]
			{
				db.NewDBParameter("@id", id)
			});
		}

		public virtual int GetAdObjectId(IDB db, IDbConnection connection, string sAMAccountName, string domain)
		{
			// Both values are lowercased before the comparison, so this matches only rows stored
			// in lowercase.
			return Utils.FixDbNullInt(db.ExecuteScalar(connection, "SELECT objectid FROM ad_objects WHERE username = @username AND domain = @domain", db.NewDBParameter("@username", sAMAccountName.ToLowerInvariant()), db.NewDBParameter("@domain", domain.ToLowerInvariant())));
		}

		public virtual int GetEmailAddressCount(IDB db, IDbConnection connection, string email)
		{
			// lower(email) is compared with the parameter exactly as it is passed, so a mixed-case
			// argument never matches any row, and callers must lowercase it first.
			return Utils.FixDbNullInt(db.ExecuteScalar(connection, "SELECT COUNT(email) FROM tsys_users WHERE lower(email) = @email", new IDbDataParameter[1]
			{
				DB.Instance.NewDBParameter("@email", email)
			}));
		}

		public virtual void SetAsMailServer(IDB db, IDbConnection connection, string server)
		{
			// The server is stored lowercased, which matches the lower(server) comparisons that
			// RenameServer performs on tsys_as_mailserver.
			db.ExecuteNonQuery(connection, "INSERT INTO tsys_as_mailserver (server) VALUES (@server)", db.NewDBParameter("@server", server.ToLowerInvariant()));
		}

		public virtual void InsertInitialNetworkInterface(IDB db, IDbConnection connection, SystemInitialNetworkInterface sini, bool enabledForAssetRadar)
		{
			// The NOT EXISTS guard skips the insert when a row with the same interface id, IP
			// range, subnet, MAC address and scan server is already present, so repeated
			// registration adds nothing. Name, description, machine and the radar flag are left
			// out of that check.
			db.ExecuteNonQuery("INSERT INTO tsys_as_network_interfaces (network_id, network_name, network_description, ipstart, ipend, subnet, machine, rule_enabled, macaddress, enabled_for_asset_radar, server) (SELECT @networkId, @networkName, @networkDescription, @ipStart, @ipEnd, @subnet, @machine, @rule_enabled, @macAddress, @enabledForAssetRadar, @scanServer WHERE NOT EXISTS(SELECT 1 FROM tsys_as_network_interfaces WHERE network_id = @networkId AND ipstart = @ipStart AND ipend = @ipEnd AND subnet = @subnet AND macaddress = @macAddress AND server = @scanServer))", db.NewDBParameter("@networkName", sini.Name), db.NewDBParameter("@networkDescription", sini.Description), db.NewDBParameter("@ipStart", sini.IpStart), db.NewDBParameter("@ipEnd", sini.IpEnd), db.NewDBParameter("@subnet", sini.IpSubnet), db.NewDBParameter("@machine", sini.IpMachine), db.NewDBParameter("@networkId", sini.SystemInterfaceId), db.NewDBParameter("@macAddress", sini.MacAddress), db.NewDBParameter("@enabledForAssetRadar", enabledForAssetRadar), db.NewDBParameter("@scanServer", sini.ScanServer));
		}

		public virtual void UpdateAsServer(IDB db, IDbConnection connection, string server, bool isDomain, string currentUser, string currentDomain, string currentDnsDomain, string startIp, string endIp, string serviceVersion)
		{
			// Both last_services_update and last_ip_scan are set to the current time, and
			// scanprogress is reset to 0. The WHERE clause uses the same @server value that is
			// written, so the row's name does not change.
			db.ExecuteNonQuery(connection, $"UPDATE tsys_as_servers SET server = @server, isdomain = @isDomain, username = @userName, userdomain = @userDomain, dnsdomain = @dnsDomain, startip = @startIp, endip = @endIp, serviceversion = @serviceVersion, scanprogress = @scanProgress, totalprocessed = @totalProcessed, last_services_update = {GetCurrentDateSql}, last_ip_scan = {GetCurrentDateSql}, is64bit = @is64bit WHERE server = @server", db.NewDBParameter("@server", server), db.NewDBParameter("@isDomain", isDomain), db.NewDBParameter("@userName", currentUser), db.NewDBParameter("@userDomain", currentDomain), db.NewDBParameter("@dnsDomain", currentDnsDomain), db.NewDBParameter("@startIp", startIp), db.NewDBParameter("@endIp", endIp), db.NewDBParameter("@serviceVersion", serviceVersion), db.NewDBParameter("@scanProgress", 0), db.NewDBParameter("@totalProcessed", WindowsIdentity.GetCurrent().Name), db.NewDBParameter("@is64bit", Environment.Is64BitOperatingSystem));
		}

		public virtual void InsertAsServer(IDB db, IDbConnection connection, string server, string serviceVersion, int concurrentThreads, int ipScanThreads, int maxDeploymentThreads, bool isMailServer, bool isDomain, string currentUser, string currentDomain, string currentDnsDomain, string startIp, string endIp, AssetRadarMode assetRadarMode, bool enableAssetRecognition)
		{
			// Deleting any existing row for the server before the insert means registering a
			// server again replaces its row instead of adding a second one. Both statements are
			// sent in one call.
			db.ExecuteNonQuery(connection, "DELETE FROM tsys_as_servers WHERE server = @server; INSERT INTO tsys_as_servers (server, serviceversion, totalprocessed, scanprogress, username, isdomain, startip, endip, username_domain, domain_dns, mailserver, ipscanthreads, concurrentthreads, maxdeploymentthreads, is64bit, assetradarmode, enable_asset_recognition, last_services_update, last_ip_scan) VALUES " + $"(@server, @serviceVersion, @totalProcessed, 0, @userName, @isDomain, @startIp, @endIp, @userDomain, @dnsDomain, @mailServer, @ipScanThreads, @concurrentThreads, @maxDeploymentThreads, @is64bit, @assetRadarMode, @enableAssetRecognition, {GetCurrentDateSql}, {GetCurrentDateSql})", db.NewDBParameter("@server", server), db.NewDBParameter("@serviceVersion", serviceVersion), db.NewDBParameter("@totalProcessed", WindowsIdentity.GetCurrent().Name), db.NewDBParameter("@isDomain", isDomain), db.NewDBParameter("@userName", currentUser), db.NewDBParameter("@userDomain", currentDomain), db.NewDBParameter("@dnsDomain", currentDnsDomain), db.NewDBParameter("@startIp", startIp), db.NewDBParameter("@endIp", endIp), db.NewDBParameter("@concurrentThreads", concurrentThreads), db.NewDBParameter("@ipScanThreads", ipScanThreads), db.NewDBParameter("@maxDeploymentThreads", maxDeploymentThreads), db.NewDBParameter("@mailServer", isMailServer), db.NewDBParameter("@is64bit", Environment.Is64BitOperatingSystem), db.NewDBParameter("@assetRadarMode", (int)assetRadarMode), db.NewDBParameter("@enableAssetRecognition", enableAssetRecognition));
		}

		public virtual void InsertDefaultIpLocation(IDB db, IDbConnection connection, string startIp, string endIp, string location)
		{
			// Each address is converted with IpTools.IPtoIPnumeric, and a null result becomes
			// DBNull.Value. The duplicate check compares only those numeric bounds, so an existing
			// range with different text or a different location still blocks the insert.
			db.ExecuteNonQuery(connection, "INSERT INTO tsys_iplocation (ipstart, ipend, location, startib, endib) (SELECT @startIp, @endIp, @location, @startIPNum, @endIPNum WHERE NOT EXISTS(SELECT 1 FROM tsys_iplocation WHERE startib=@startIPNum AND endib=@endIPNum))", db.NewDBParameter("@startIPNum", (object)IpTools.IPtoIPnumeric(startIp) ?? DBNull.Value), db.NewDBParameter("@endIPNum", (object)IpTools.IPtoIPnumeric(endIp) ?? DBNull.Value), db.NewDBParameter("@location", location), db.NewDBParameter("@startIP", startIp), db.NewDBParameter("@endIP", endIp));
		}

		public virtual void InsertDefaultMailConfig(IDB db, IDbConnection connection, string server)
		{
			// Seeds a mail configuration for the server only when the server has none. The
			// defaults are port 25, SSL off, empty credentials and a fixed daily-report subject
			// and body. Calling it again leaves any edited values in place.
			db.ExecuteNonQuery(connection, "INSERT INTO tsys_as_config (server, fromname, port, subject, `content`, sslenabled, username, `password`, disclaimer, lastscanmins)  SELECT @server, @fromname, @port, @subject, @content, @sslenabled, @username, @password, @disclaimer, @lastscanmins WHERE NOT EXISTS (SELECT 1 FROM tsys_as_config WHERE server = @server)", db.NewDBParameter("@server", server), db.NewDBParameter("@fromname", string.Empty), db.NewDBParameter("@port", 25), db.NewDBParameter("@subject", "Daily report"), db.NewDBParameter("@content", "Here is your daily report, attached."), db.NewDBParameter("@sslenabled", 0), db.NewDBParameter("@username", string.Empty), db.NewDBParameter("@password", string.Empty), db.NewDBParameter("@disclaimer", 0), db.NewDBParameter("@lastscanmins", 0));
		}

		public virtual void RenameServer(IDB db, IDbConnection connection, string oldName, string newName)
		{
			// Rows in tsys_as_sendto that already carry the new name are removed first. Server
			// names are matched through lower(), so both names must already be lowercase to match.
			db.ExecuteNonQuery(connection, "DELETE FROM tsys_as_sendto WHERE lower(server) = @newName", db.NewDBParameter("@newName", newName), db.NewDBParameter("@oldName", oldName));
			db.ExecuteNonQuery(connection, "UPDATE tsys_as_mailserver SET server = @newName WHERE lower(server) = @oldName", db.NewDBParameter("@newName", newName), db.NewDBParameter("@oldName", oldName));
		}

		public virtual void InsertPackageExecutionForPackageSchedule(IDB db, IDbConnection connection, int packageScheduleId, string server)
		{
			// Creates an execution row with event 1 for the task behind the schedule, copying the
			// task's user and server list and recording the schedule id in thin_schedule_id. The
			// SELECT returns no row when the schedule id is unknown, and in that case nothing is
			// inserted.
			db.ExecuteNonQuery(connection, "INSERT INTO tsys_packages_task_exec (task_id, event, create_time, user_id, username, server, servers, allservers, thin_schedule_id) SELECT schedule.task_id, 1, " + GetCurrentDateSql + ", task.user_id, task.username, @server, task.servers, task.allservers, schedule.id FROM tsys_packages_schedule AS schedule INNER JOIN tsys_packages_task AS task ON task.id = schedule.task_id WHERE schedule.id = @scheduleId", db.NewDBParameter("@scheduleId", packageScheduleId), db.NewDBParameter("@server", server), db.NewDBParameter("@switch", true));
		}

		public virtual void UpdatePackageExecution(IDB db, IDbConnection connection, int executionId, string server)
		{
			// The start_time IS NULL condition means only the first call claims the execution and
			// records its server. Later calls for the same id change nothing.
			db.ExecuteNonQuery(connection, "UPDATE tsys_packages_task_exec SET server = @server, start_time = " + GetCurrentDateSql + " WHERE id = @executionId AND start_time is null", db.NewDBParameter("@executionId", executionId), db.NewDBParameter("@server", server), db.NewDBParameter("@switch", true));
		}

		public virtual void DeleteOldPackageExecutions(IDB db, IDbConnection connection)
		{
			// Removes executions whose task_state is 1, 3 or 5. Executions in any other state are
			// kept.
			db.ExecuteNonQuery(connection, "DELETE FROM tsys_packages_task_exec WHERE task_state = 1 OR task_state = 3 OR task_state = 5");
		}

		public virtual void InsertTsysUpdate(IDB db, IDbConnection connection)
		{
			// Only updateserviceid is supplied, so every other column of the new row takes its
			// table default.
			db.ExecuteNonQuery(connection, "INSERT INTO tsys_update (updateserviceid) VALUES (0)");
		}

		public virtual void UpdateTsysUpdate(IDB db, IDbConnection connection, string columnName, object value)
		{
			db.ExecuteNonQuery(connection, "UPDATE tsys_update SET @columnName = @value", db.NewDBParameter("@columnName", columnName), db.NewDBParameter("@value", value.ToString()));
		}

		public virtual void UpdateDeploymentTsysUpdate(IDB db, IDbConnection connection)
		{
			// There is no WHERE clause, so every tsys_update row is set to allow parallel
			// deployments.
			db.ExecuteNonQuery(connection, "UPDATE tsys_update SET deploymentsparallel = 1");
		}

		public virtual void UpdateTsysConfig(IDB db, IDbConnection connection, string server, int schemaVersion)
		{
			// Builds UNC paths from the server name. For example, server "scan01" gives the path
			// \\scan01\packages and the package share \\scan01\packages$\shared. The schema
			// version is stored in the storage column, and every tsys_config row is updated.
			db.ExecuteNonQuery(connection, "UPDATE tsys_config SET path = @path, storage = @schemaVersion, package_share = @packageShare", db.NewDBParameter("@path", "\\\\" + server + "\\packages"), db.NewDBParameter("@schemaVersion", schemaVersion), db.NewDBParameter("@packageShare", "\\\\" + server + "\\packages$\\shared"));
		}

		public virtual void UpdateServiceOnlyTsysConfig(IDB db, IDbConnection connection, string server, int schemaVersion, string licenseKey)
		{
			// Performs the same update as UpdateTsysConfig and also writes the license key in the
			// same statement.
			db.ExecuteNonQuery(connection, "UPDATE tsys_config SET path = @path, storage = @schemaVersion, package_share = @packageShare, license_key = @licenseKey", db.NewDBParameter("@path", "\\\\" + server + "\\packages"), db.NewDBParameter("@schemaVersion", schemaVersion), db.NewDBParameter("@packageShare", "\\\\" + server + "\\packages$\\shared"), db.NewDBParameter("@licenseKey", licenseKey));
		}

		public virtual void UpdateActionPath(IDB db, IDbConnection connection, string server)
		{
			// The one @path value is written to path, sPath and webpath on every row.
			db.ExecuteNonQuery(connection, "UPDATE tsys_action_path SET path = @path, sPath = @path, webpath = @path", db.NewDBParameter("@path", "\\\\" + server + "\\packages"));
		}

		public virtual void UpdateDefaultPackageShare(IDB db, IDbConnection connection, string server)
		{
			// Fills in the share only where it is empty or null and the row is not marked as
			// default, so a share that was already configured is never overwritten.
			db.ExecuteNonQuery(connection, "UPDATE tsys_config SET package_share = @packageShare WHERE (package_share IS NULL OR package_share = '') AND (isdefault IS NULL OR isdefault = 0)", db.NewDBParameter("@packageShare", "\\\\" + server + "\\packages$\\shared"));
		}

		public virtual void UpdateTsysConfigUpdateDate(IDB db, IDbConnection connection)
		{
			db.ExecuteNonQuery(connection, "UPDATE tsys_config SET lastupdateservice = " + GetCurrentDateSql);
		}

		public virtual void UpdateAsServersUpdateDate(IDB db, IDbConnection connection)
		{
			db.ExecuteNonQuery(connection, "UPDATE tsys_as_servers SET last_services_update = " + GetCurrentDateSql);
		}

		public virtual void ClearQueueForServer(IDB db, IDbConnection connection, string server)
		{
			// The service-communication queue is cleared by exact server name. Package jobs are
			// deleted by substring match, which also removes jobs for any server whose name
			// contains this one.
			db.ExecuteNonQuery(connection, "DELETE FROM tsys_as_service_comm WHERE service = @server", db.NewDBParameter("@server", server));
			db.ExecuteNonQuery(connection, "DELETE FROM tsys_packages_job WHERE server LIKE '%' + @server + '%'", db.NewDBParameter("@server", server));
		}

		public virtual object GetSadduserColumn(IDB db, IDbConnection connection)
		{
			return db.ExecuteScalar(connection, "SELECT lastangenttime FROM tblassets");
		}

		public virtual DataTable GetAdUserByEmail(IDatabase db, string email)
		{
			// When several users share the email, the subselect picks the lowest userid. As with
			// GetEmailAddressCount, the argument must already be lowercase to match lower(email).
			return db.ExecuteDataset("SELECT email FROM tsys_users WHERE userid = ( SELECT MIN(userid) FROM tsys_users WHERE lower(email) = @email)", db.NewDBParameter("@email", email));
		}

		public virtual void AddMissingTSysASServersDisabledADColumns(IDB db, IDbConnection connection)
		{
			// Adds three columns to tsys_as_servers in sequence: manage_ad_disabled after
			// addhistoryonmerge, and each of the other two after the column added before it. Both
			// flag columns default to 'false', and the OU column is nullable text.
			db.ExecuteNonQuery(connection, "ALTER TABLE tsys_as_servers ADD manage_ad_disabled VARCHAR(6) DEFAULT 'false' COMMENT 'manage_ad_disabled' AFTER addhistoryonmerge; ALTER TABLE `tsys_as_servers` ADD `manage_ad_disabled_ou` MEDIUMTEXT NULL COMMENT 'manage_ad_disabled_ou' AFTER `manage_ad_disabled`; ALTER TABLE `tsys_as_servers` ADD `manage_ad_disabled_create` VARCHAR(6)  DEFAULT 'false' COMMENT 'manage_ad_disabled_create' AFTER `manage_ad_disabled_ou`");
		}

		public virtual void InsertMissingDefaultGroups(IDB db, IDbConnection connection)
		{
			// Clears the table and inserts three fixed groups with object ids 1 to 3, so repeated
			// calls always leave exactly these rows. Only Administrators has requiresa set to 1.
			db.ExecuteNonQuery(connection, "DELETE FROM tsys_groups_default; INSERT INTO tsys_groups_default (objectid, groupname, groupdesc, isdefault, requiresa) VALUES (2, 'Administrators', 'Computers in this group have full control over the Windows settings.', 1, 1), (1, 'Normal', 'Computers in this group have ordinary access to the Windows settings.', 1, 0), (3, 'No Access', 'Computers in this group have no elevated credentials to access the Windows settings.', 1, 0);");
		}

		public virtual void InsertMissingTblAssetCustom(IDB db, IDbConnection connection)
		{
			// Adds a tblassetcustom row for each asset that has none. The four plugin date fields
			// are set to the current time and the ten custom text fields are set to null. Assets
			// that already have a row are untouched.
			db.ExecuteNonQuery(connection, "INSERT INTO tblassetcustom(assetid, plugindate1custom, plugindate2custom, plugindate3custom, plugindate4custom, customtext20, customtext21, customtext22, customtext23, customtext24, customtext25, customtext26, customtext27, customtext28, customtext29) ( SELECT tblassets.assetid, CURRENT_TIMESTAMP, CURRENT_TIMESTAMP, CURRENT_TIMESTAMP, CURRENT_TIMESTAMP, null, null, null, null, null, null, null, null, null, null FROM tblassets WHERE tblassets.assetid NOT IN ( SELECT tblassetcustom.assetid FROM tblassetcustom))");
		}

		public virtual void DeleteEmptyOUUsers(IDB db, IDbConnection connection)
		{
			// Deletes directory users with no username only when no asset refers to them through
			// tblassets.userid or tsys_assets_ess.assetuseridlink. Users who are still referenced
			// survive even without a username.
			db.ExecuteNonQuery(connection, "DELETE FROM ad_users WHERE username IS NULL AND userid NOT IN ( SELECT asset.userid FROM tblassets AS asset WHERE asset.userid = ad_users.userid GROUP BY asset.userid) AND userid NOT IN (SELECT assets_ess.assetuseridlink FROM tsys_assets_ess AS assets_ess WHERE assets_ess.assetuseridlink = ad_users.userid GROUP BY assets_ess.assetuseridlink)");
		}

		public virtual void RemoveOldCurrentScans(IDB db, IDbConnection connection, string server)
		{
			db.ExecuteNonQuery(connection, "UPDATE tsys_as_servers SET scanprogress = 0 WHERE server = @server", db.NewDBParameter("@server", server));
		}

		public virtual void WriteServiceStatus(IDB db, string server, long totalProcessed)
		{
			// Records a heartbeat by setting alive to the current time and storing the processed
			// count. IsServerDown reads this alive column.
			db.ExecuteNonQuery("UPDATE tsys_as_servers SET alive = " + GetCurrentDateSql + ", scanprogress = 0, totalprocessed = @totalProcessed WHERE server = @server", db.NewDBParameter("@server", server), db.NewDBParameter("@totalProcessed", totalProcessed));
		}

		public virtual bool IsServerDown(IDB db, string server)
		{
			// ExecuteScalar yields null when there is no row for the server, and DBNull when a row
			// exists but alive is empty.
			object obj = db.ExecuteScalar("SELECT alive FROM tsys_as_servers WHERE server = @server", db.NewDBParameter("@server", server));
			// Both null and DBNull report the server as down. Any stored alive value, however old,
			// reports it as up.
			if (obj != null)
			{
				return DBNull.Value == obj;
			}
			return true;
		}

		public virtual void UpdateAdObjectLastScanned(IDB db, IDbConnection connection, int id)
		{
			db.ExecuteNonQuery(connection, "UPDATE ad_objects SET lastscanned = " + GetCurrentDateSql + " WHERE objectid = @id", DB.Instance.NewDBParameter("@id", id));
		}

		public virtual void UpdateAdUserLastSeen(IDB db, IDbConnection connection, int adUserId)
		{
			db.ExecuteNonQuery(connection, "UPDATE ad_users SET lastseen = " + GetCurrentDateSql + " WHERE userid = @id", db.NewDBParameter("@id", adUserId));
		}

		public virtual void UpdateAdObjectId(IDB db, IDbConnection connection, int id, string userName, string domain)
		{
			db.ExecuteNonQuery(connection, "UPDATE ad_objects SET lastscanned = " + GetCurrentDateSql + ", username = @username, domain = @domain WHERE objectid = @id", db.NewDBParameter("@id", id), db.NewDBParameter("@username", userName), db.NewDBParameter("@domain", domain));
		}

		public virtual void DeleteAdObjectRelation(IDB db, IDbConnection connection, int parentId, int childId)
		{
			// Deletes the child's ad_objects row only when no ad_objectrelations row from that
			// child to this parent is left. If such a relation still exists, the statement removes
			// nothing.
			db.ExecuteNonQuery(connection, "DELETE FROM ad_objects WHERE objectid = @childId AND (SELECT COUNT(relationid) FROM ad_objectrelations WHERE objectid = @childId AND parentobjectid = @parentId) = 0", new IDbDataParameter[2]
			{
				DB.Instance.NewDBParameter("@childId", childId),
				DB.Instance.NewDBParameter("@parentId", parentId)
			});
		}

		public virtual int InsertAdObjectRelation(IDB db, IDbConnection connection, int parentId, int childId)
		{
			// The first statement creates a placeholder ad_objects row, with assetid -1, userid 0
			// and pieces 0, from the child's relation data. It does so only when the relation has
			// a name and domain and no ad_objects row has the child id. The second statement
			// always inserts the relation itself.
			return db.ExecuteNonQuery(connection, "INSERT INTO ad_objects (assetid, userid, username, domain, pieces, firstseen, lastscanned) (SELECT -1,0,childrelations.objectname,childrelations.domain, 0,CURRENT_TIMESTAMP,CURRENT_TIMESTAMP FROM ad_objectrelations AS childrelations WHERE childrelations.objectid = @childId AND childrelations.domain IS NOT NULL AND childrelations.objectname IS NOT NULL AND NOT EXISTS (SELECT objectid FROM ad_objects WHERE ad_objects.objectid = @childId LIMIT 1)); INSERT INTO ad_objectrelations (objectid, parentobjectid, defaultadobject, lastscanned) VALUES (@childId, @parentId, 0, CURRENT_TIMESTAMP)", new IDbDataParameter[2]
			{
				DB.Instance.NewDBParameter("@childId", childId),
				DB.Instance.NewDBParameter("@parentId", parentId)
			});
		}

		public virtual int SetAdObjectManager(IDB db, IDbConnection connection, string subtypeTableName, int adObjectId, int managerAdObjectId)
		{
			// The table name is concatenated into the SQL rather than passed as a parameter, so it
			// is checked against AdSubtypeTable first, and any other name throws ArgumentException
			// before a query is sent.
			if (!AdSubtypeTable.IsValid(subtypeTableName))
			{
				throw new ArgumentException("Invalid table name \"" + subtypeTableName + "\"", "subtypeTableName");
			}
			return db.ExecuteNonQuery(connection, "UPDATE " + subtypeTableName + " SET manager_adobject_id = @managerId WHERE objectid = @id", new IDbDataParameter[2]
			{
				DB.Instance.NewDBParameter("@id", adObjectId),
				DB.Instance.NewDBParameter("@managerId", managerAdObjectId)
			});
		}

		public virtual void SetAdObjectForAdComputer(IDB db, IDbConnection connection, int objectId, int assetId)
		{
			db.ExecuteNonQuery(connection, "INSERT INTO ad_computers (objectid, assetid) VALUES (@objectId, @assetId)", db.NewDBParameter("@objectId", objectId), db.NewDBParameter("@assetId", assetId));
		}

		/// <summary>
		/// Returns the relation ids that were removed for this asset's computer rows other than the
		/// current directory object.
		/// </summary>
		public virtual List<int> RemoveStaleAdComputerRowsForAsset(IDB db, IDbConnection connection, int currentAdObjectId, int assetId)
		{
			List<int> list = new List<int>();
			// The ids are read before anything is deleted because the deletes that follow remove
			// the very rows the ids come from.
			foreach (DataRow row in db.ExecuteDataset(connection, "SELECT relationid FROM ad_objectrelations INNER JOIN ad_computers ON ad_objectrelations.objectid = ad_computers.objectid WHERE ad_objectrelations.objectid <> @currentAdObjectId AND ad_computers.assetid = @assetId", db.NewDBParameter("@assetId", assetId), db.NewDBParameter("@currentAdObjectId", currentAdObjectId)).Rows)
			{
				list.Add(Convert.ToInt32(row["relationid"]));
			}
			// When no stale rows exist, the method returns at once without running the delete.
			if (list.Count == 0)
			{
				return list;
			}
			// The relation rows are deleted before the ad_computers rows because the first DELETE
			// finds its object ids through ad_computers. A negative result empties the list, so
			// the caller receives no ids.
			if (db.ExecuteNonQueryTransactional(connection, "DELETE FROM ad_objectrelations WHERE objectid IN (SELECT objectid FROM ad_computers WHERE ad_computers.assetid = @assetId AND ad_computers.objectid <> @currentAdObjectId); DELETE FROM ad_computers WHERE ad_computers.assetid = @assetId AND ad_computers.objectid <> @currentAdObjectId", db.NewDBParameter("@assetId", assetId), db.NewDBParameter("@currentAdObjectId", currentAdObjectId)) < 0)
			{
				list.Clear();
			}
			return list;
		}

		public virtual void SetEmailForUser(IDB db, IDbConnection connection, string email, int userId)
		{
			db.ExecuteNonQuery(connection, "UPDATE tsys_users SET email = @email WHERE userid = @userId", db.NewDBParameter("@email", email), db.NewDBParameter("@userId", userId));
		}

		/// <summary>
		/// This method and the ones after it are not virtual, so a subclass cannot override them.
		/// </summary>
		public void TruncateDeviceRecognition(IDB db, IDbConnection connection)
		{
			db.ExecuteNonQuery(connection, "TRUNCATE table tsys_device_rec");
		}

		public void TruncateRecognitionQueue(IDB db, IDbConnection connection)
		{
			db.ExecuteNonQuery(connection, "TRUNCATE table tsys_device_rec_queue");
		}

		public void AddDefaultLdapConfiguration(IDB db, IDbConnection connection, string server)
		{
			// ExecuteInsert hands back the new configuration id through the out parameter. That id
			// is needed by the second insert, which links the configuration to the server, so the
			// two calls must stay in this order.
			db.ExecuteInsert(connection, "INSERT INTO tsys_ad_configuration (isdefault, port) VALUES (@isDefault, @port)", out int id, db.NewDBParameter("@isDefault", "true"), db.NewDBParameter("@port", Constants.DefaultLdapPort));
			db.ExecuteNonQuery(connection, "INSERT INTO tsys_ad_configuration_as_server (ad_configurationid, server) VALUES (@ad_configurationId, @server)", db.NewDBParameter("@ad_configurationId", id), db.NewDBParameter("@server", server));
		}

		public void UpdateLdapConfigurationUpdateDate(IDB db, IDbConnection connection)
		{
			// There is no WHERE clause, so every LDAP configuration row gets the same lastscan
			// time.
			db.ExecuteNonQuery(connection, "UPDATE tsys_ad_configuration SET lastscan = " + GetCurrentDateSql);
		}

		public bool IsAdminLoginEnabled(IDB db, IDbConnection connection)
		{
			// Only the row with isdefault = 1 is read, and Utils.FixDbNull converts the result,
			// including a missing or null value, to bool.
			return Utils.FixDbNull<bool>(db.ExecuteScalar(connection, "SELECT AdminLogin from tsys_ad_configuration where isdefault = 1"));
		}
	}
}
