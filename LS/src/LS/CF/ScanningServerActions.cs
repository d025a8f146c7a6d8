/*
 * Handles scanning-server configuration requests from a web page. Each method reads form or query
 * values from the current HttpContext, runs parameterized SQL through DB, and then calls
 * UpdateController.Update with the item kinds it touched. Workgroup, domain, OU, site and
 * domain-exclusion rows are keyed by scanning server name plus a name or a combined key, and edits
 * either delete and reinsert those rows or update them in place. Results go back as a
 * JsReturnObject, which is either returned to the caller or written as JSON to the current Page's
 * response, with AddedRows carrying HTML-encoded cells for the client table. LoadSchedule and
 * SaveToDB read and write weekly schedule rows for several target kinds, while BatchScanning and
 * InsertIntoScanQueue parse a pasted list of targets.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS.CF;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Enums;
using System.Linq;
using LS.WS.Exclude;
using LS.Exceptions;
using System.Web.UI;
namespace LS.CF {
	public static partial class ScanningServerActions {
		/// <summary>
		/// Removes one workgroup scan target for a server. The workgroup name arrives in
		/// UniqueInfo, whereas the edit form sends it as UniqueInformation. Both domains and
		/// workgroups are refreshed afterwards.
		/// </summary>
		private static void DelWorkgroup(HttpContext context) {
			HttpContext context2 = context;
			string text = context2.Request["UniqueInfo"];
			string servername = HttpUtility.UrlDecode(context2.Request["Servername"]);
			DB.ExecuteNonQuery("DELETE FROM tsysASWorkgroups WHERE Servername=@Servername AND Workgroup=@Workgroup", DB.NewDBParameter("@Servername", servername), DB.NewDBParameter("@Workgroup", text));
			UpdateController.Update(UpdateItem.AsDomains, UpdateItem.AsWorkgroups);
		}

		/// <summary>
		/// Renames or updates a workgroup target. UniqueInformation holds the name before the edit
		/// and, together with the server name, locates the row, while workgroup holds the new name;
		/// editing "LAB" to "LAB2" rewrites the row where Workgroup is 'LAB'. The returned row has
		/// five cells: display name, description, key, edit link and enabled flag.
		/// </summary>
		private static JsReturnObject EditWorkgroup() {
			HttpContext current = HttpContext.Current;
			JsReturnObject jsReturnObject = new JsReturnObject();
			try {
				string arg = current.Request["workgroup"];
				string servername = HttpUtility.UrlDecode(current.Request["Servername"]);
				string text = current.Request["UniqueInformation"];
				string text2 = current.Request["Description"];
				// Descriptions longer than 1000 characters are rejected before any database write;
				// null or blank descriptions pass.
				if (!string.IsNullOrWhiteSpace(text2) && text2.Length > 1000) {
					throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
				}
				// A checked HTML checkbox posts "on" and an unchecked one posts nothing, so any
				// other value, null included, stores 0.
				int value = ((current.Request["enabled"] == "on") ? 1 : 0);
				DB.ExecuteNonQuery("UPDATE tsysASWorkgroups SET Servername=@Servername, Workgroup=@Workgroup, Description=@Description, enabled=@enabled WHERE Servername=@Servername AND Workgroup=@orWorkgroup", DB.NewDBParameter("@Servername", servername), DB.NewDBParameter("@Workgroup", arg), DB.NewDBParameter("@orWorkgroup", text), DB.NewDBParameter("@Description", text2), DB.NewDBParameter("@enabled", value));
				UpdateController.Update(UpdateItem.AsDomains, UpdateItem.AsWorkgroups);
				// Cells are HTML-encoded because the client inserts them into the table as markup;
				// the query values inside the link are URL-encoded separately.
				jsReturnObject.AddedRows.Add(new string[5] {
					HttpUtility.HtmlEncode(arg),
					HttpUtility.HtmlEncode(text2),
					HttpUtility.HtmlEncode(arg),
					"<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=2&UniqueInfo=" + HttpUtility.UrlEncode(arg) + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + General.PathPrefix() + "images/edit.png'/></a>",
					value.ToString()
				});
			} catch (SqlException ex) {
				jsReturnObject.Error = true;
				// SQL Server numbers 2601 and 2627 are unique-index and primary-key violations, so
				// renaming onto an existing workgroup gets a readable message instead of the raw
				// error.
				if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627) {
					jsReturnObject.Emsg = "This workgroup already exists! \n Please enter a unique workgroup.";
				} else {
					jsReturnObject.Emsg = $"{ex.ErrorCode}: {ex.Message}";
				}
			} catch (SqlCeException ex2) {
				jsReturnObject.Error = true;
				// The SQL Server Compact branch mirrors the check above, using its own native
				// error for a duplicate unique-index value.
				if (ex2.Errors[0].NativeError == 25016) {
					jsReturnObject.Emsg = "This workgroup already exists! \n Please enter a unique workgroup.";
				} else {
					jsReturnObject.Emsg = $"{ex2.ErrorCode}: {ex2.Message}";
				}
			} catch (Exception e) {
				// Other failures go to General.CatchException together with the original workgroup
				// name.
				General.CatchException(ref jsReturnObject, e, current.Request["UniqueInformation"]);
			}
			return jsReturnObject;
		}

		/// <summary>
		/// Saves an Active Directory domain target for a server by clearing and rewriting its OU
		/// filter, its site filter and its domain row. UniqueInformation holds the old key as
		/// "dns(NETBIOS)", which selects the rows to delete, while DomDNS and Netbiosdomain hold
		/// the new values to insert.
		/// </summary>
		private static JsReturnObject EditActiveScanning() {
			HttpContext current = HttpContext.Current;
			string text = "";
			string text2 = "";
			string text3 = "";
			string empty = "";
			string empty2 = "";
			JsReturnObject jsReturnObject = new JsReturnObject();
			// Names the stage in progress (OU Filter, Site Filter or DNS name), so a duplicate-key
			// error reports which part clashed.
			string text4 = "OU Filter";
			try {
				text2 = HttpUtility.UrlDecode(current.Request["Servername"]);
				text3 = current.Request["DomDNS"];
				text = current.Request["Netbiosdomain"];
				string text5 = current.Request["Description"];
				if (!string.IsNullOrWhiteSpace(text5) && text5.Length > 1000) {
					throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
				}
				int value = ((current.Request["enabled"] == "on") ? 1 : 0);
				// OUs and sites each arrive as a single string with entries separated by '$'.
				string[] array = current.Request["ous"].Split('$');
				List<string> list = new List<string>();
				// Builds the lowercase distinguished-name suffix from the DNS name, with a leading
				// comma: "Corp.Example.com" gives ",dc=corp,dc=example,dc=com".
				string[] array2 = text3.Split('.');
				string text6 = "";
				string[] array3 = array2;
				foreach (string value2 in array3) {
					text6 += ",";
					text6 = text6 + "dc=" + value2;
				}
				text6 = text6.Trim().ToLower();
				string[] array4 = array;
				// Entries that reduce to nothing once the suffix and commas are removed are
				// dropped, so a bare domain or an empty piece between '$' separators adds no OU
				// row. A kept entry gets the suffix appended when its normalized form does not
				// already contain it.
				foreach (string s in array4) {
					if (s.ToLower().Replace(text6, "").Replace(",", "")
						.Trim() != "") {
						empty = Utils.SplitTrimAndJoin(s, new List<string> { ",", "dc=", "ou=", "cn=" });
						if (!empty.ToLower().Contains(text6)) {
							empty += text6;
						}
						list.Add(empty);
					}
				}
				// The old DNS name is the text before '(' and the old NetBIOS name is the text
				// between the parentheses. A key without '(' makes the index lookup throw, which
				// lands in the generic catch.
				empty2 = current.Request["UniqueInformation"].Split('(')[0];
				string text7 = current.Request["UniqueInformation"].Split('(')[1].Split(')')[0];
				// Old OU rows are matched on the first two DNS labels only: an old name
				// "corp.example.com" deletes every OU for this server that contains
				// "dc=corp,dc=example". An old DNS name with no dot throws here.
				DB.ExecuteNonQuery("DELETE FROM tsysASOU WHERE OU like @OU AND Servername=@Servername", DB.NewDBParameter("@OU", "%dc=" + empty2.Split('.')[0] + ",dc=" + empty2.Split('.')[1] + "%"), DB.NewDBParameter("@Servername", text2));
				foreach (string item in list) {
					DB.ExecuteNonQuery("INSERT INTO tsysASOU(OU, Servername) VALUES(@OU,@Servername)", DB.NewDBParameter("@OU", item), DB.NewDBParameter("@Servername", text2));
				}
				text4 = "Site Filter";
				// Sites are removed under the old NetBIOS name but reinserted under the new one,
				// so a NetBIOS rename carries the site filter with it.
				DB.ExecuteNonQuery("DELETE FROM tsysASSites WHERE NetbiosName=@NetbiosName AND Servername=@Servername", DB.NewDBParameter("@NetbiosName", text7), DB.NewDBParameter("@Servername", text2));
				string[] array5 = current.Request["sites"].Split('$');
				foreach (string text8 in array5) {
					if (!(text8 == "")) {
						DB.ExecuteNonQuery("INSERT INTO tsysASSites(Servername, Sitename, NetbiosName) VALUES(@Servername,@Sitename,@NetbiosName)", DB.NewDBParameter("@Servername", text2), DB.NewDBParameter("@Sitename", text8), DB.NewDBParameter("@NetbiosName", text));
					}
				}
				text4 = "DNS name";
				DB.ExecuteNonQuery("DELETE FROM tsysASDomains WHERE Domainname=@Domainname AND Servername=@Servername", DB.NewDBParameter("@Domainname", empty2), DB.NewDBParameter("@Servername", text2));
				// The domain row is reinserted only when chksm validates against the new DNS name
				// joined with the new NetBIOS name. Otherwise no domain row and no AddedRows entry
				// come back.
				if (General.ValidChecksum(current.Request["chksm"], text3 + text)) {
					DB.ExecuteNonQuery("INSERT INTO tsysASDomains(Servername, Domainname, Netbiosname, Description, Enabled) VALUES(@Servername,@Domainname,@Netbiosname,@Description,@Enabled)", DB.NewDBParameter("@Servername", text2), DB.NewDBParameter("@Domainname", text3), DB.NewDBParameter("@Netbiosname", text), DB.NewDBParameter("@Description", text5), DB.NewDBParameter("@Enabled", value));
					UpdateController.Update(UpdateItem.AsDomains, UpdateItem.DomainUserScanning);
					// The third cell, "dns|||netbios", is the key format that DeleteDomain splits
					// on "|||".
					jsReturnObject.AddedRows.Add(new string[5] {
						HttpUtility.HtmlEncode(text3 + "(" + text.ToUpper() + ")"),
						HttpUtility.HtmlEncode(text5),
						HttpUtility.HtmlEncode(text3 + "|||" + text),
						"<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=1&UniqueInfo=" + HttpUtility.UrlEncode(text3) + "|||" + HttpUtility.UrlEncode(text) + "&amp;Servername=" + HttpUtility.UrlEncode(text2) + "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='../../images/edit.png'/></a>",
						value.ToString()
					});
				}
				// Signalled whether or not the checksum passed, because the OU and site rows have
				// already been rewritten by this point.
				UpdateController.Update(UpdateItem.AsOU, UpdateItem.ASSites, UpdateItem.AsDomains);
			} catch (SqlException ex) {
				jsReturnObject.Error = true;
				if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627) {
					jsReturnObject.Emsg = "This " + text4 + " already exists! \n Please enter a unique DNS name.";
				} else {
					jsReturnObject.Emsg = $"{ex.ErrorCode}: {ex.Message}";
				}
			} catch (SqlCeException ex2) {
				jsReturnObject.Error = true;
				if (ex2.Errors[0].NativeError == 25016) {
					jsReturnObject.Emsg = "This " + text4 + " already exists! \n Please enter a unique DNS name.";
				} else {
					jsReturnObject.Emsg = $"{ex2.ErrorCode}: {ex2.Message}";
				}
			} catch (Exception e) {
				General.CatchException(ref jsReturnObject, e, current.Request["originalvalue"]);
			}
			return jsReturnObject;
		}

		/// <summary>
		/// Adds a domain to the exclusion list of one scanning server or, when isGlobal is "true",
		/// of every server in tsysASServers, then writes the JsReturnObject as JSON. When chksm
		/// does not validate against the domain, nothing is written to the database and the result
		/// is empty.
		/// </summary>
		private static void AddDomainExclude() {
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;
			bool flag = false;
			string domain;
			string servername;
			JsReturnObject jsReturnObject3;
			jsReturnObject3 = new JsReturnObject();
			try {
				servername = HttpUtility.UrlDecode(current.Request["Servername"]);
				domain = current.Request["domainToExclude"];
				bool flag2 = current.Request["isGlobal"] == "true";
				string text3 = "";
				if (General.ValidChecksum(current.Request["chksm"], domain)) {
					// Records whether the requesting server already excludes this domain; this
					// later decides whether a new table row is returned.
					flag = DB.ExecuteScalar("SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName", DB.NewDBParameter("@ServerName", servername), DB.NewDBParameter("@DomainName", domain)) != null;
					if (flag2) {
						DataTable dataTable = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers");
						int num = 0;
						// Global mode inserts only on servers that lack the domain and counts
						// those that already have it. With three servers and one already excluding
						// it, two rows are added, num is 1 and no message is set, so the call
						// succeeds.
						foreach (DataRow row in dataTable.Rows) {
							if (DB.ExecuteScalar("SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName", DB.NewDBParameter("@ServerName", row["ServerName"].ToString()), DB.NewDBParameter("@DomainName", domain)) == null) {
								DB.ExecuteNonQuery("INSERT INTO tsysDomainExclude(ServerName, DomainName) VALUES(@ServerName, @DomainName)", DB.NewDBParameter("@ServerName", row["ServerName"]), DB.NewDBParameter("@DomainName", domain));
							} else {
								num++;
							}
						}
						if (num > 0) {
							// An error message is set only when the single server already has the
							// domain, or when every one of several servers already has it.
							if (dataTable.Rows.Count == 1) {
								text3 = "This domain is already excluded.";
							} else if (dataTable.Rows.Count > 1 && dataTable.Rows.Count == num) {
								text3 = "This domain is already exluded in all scanservers.";
							}
						}
					} else if (!flag) {
						DB.ExecuteNonQuery("INSERT INTO tsysDomainExclude(ServerName, DomainName) VALUES(@ServerName, @DomainName)", DB.NewDBParameter("@ServerName", servername), DB.NewDBParameter("@DomainName", domain));
					} else {
						text3 = "This domain is already excluded.";
					}
					// On success a row is returned only if the requesting server did not already
					// have the domain, so a global add that was already present locally adds no
					// duplicate row to the client table.
					if (string.IsNullOrEmpty(text3)) {
						UpdateController.Update(UpdateItem.DomainExclusions);
						if (!flag) {
							string[] array2 = new string[1] {
								HttpUtility.HtmlEncode(domain)
							};
							jsReturnObject3.AddedRows.Add(array2);
						}
					} else {
						jsReturnObject3.Error = true;
						jsReturnObject3.Emsg = text3;
					}
				}
			} catch (Exception e) {
				General.CatchException(ref jsReturnObject3, e, current.Request["originalvalue"]);
			}
			// The response is written even after an exception and carries whatever CatchException
			// set.
			page.Response.Write(jsReturnObject3.GetJson());
		}

		/// <summary>
		/// Removes one domain exclusion for one server; exclusions of the same domain on other
		/// servers stay.
		/// </summary>
		internal static void DelExcludedDomain() {
			HttpContext current = HttpContext.Current;
			string servername = HttpUtility.UrlDecode(current.Request["Servername"]);
			string domain = current.Request["Domain"];
			DB.ExecuteNonQuery("DELETE FROM tsysDomainExclude WHERE DomainName = @DomainName and ServerName = @ServerName", DB.NewDBParameter("@DomainName", domain), DB.NewDBParameter("@ServerName", servername));
			UpdateController.Update(UpdateItem.DomainExclusions);
		}

		/// <summary>
		/// Renames an exclusion on one server: originalvalue locates the row and value replaces it.
		/// The new value is returned HTML-encoded for the table cell.
		/// </summary>
		internal static void EditExcludedDomain() {
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;
			JsReturnObject jsReturnObject = new JsReturnObject();
			try {
				string text = HttpUtility.UrlDecode(current.Request["Servername"]);
				string value = current.Request["value"];
				string value2 = current.Request["originalvalue"];
				DB.ExecuteNonQuery("UPDATE tsysDomainExclude SET DomainName = @newDomainName WHERE DomainName = @domainName and ServerName = @ServerName", DB.NewDBParameter("@newDomainName", value), DB.NewDBParameter("@domainName", value2), DB.NewDBParameter("@ServerName", text));
				UpdateController.Update(UpdateItem.DomainExclusions);
				jsReturnObject.AddedRows.Add(new string[1] {
					HttpUtility.HtmlEncode(value)
				});
			} catch (Exception e) {
				General.CatchException(ref jsReturnObject, e, current.Request["originalvalue"]);
			}
			page.Response.Write(jsReturnObject.GetJson());
		}

		/// <summary>
		/// Deletes a domain target together with its sites and OU filters. UniqueInfo carries
		/// "dns|||netbios", the key built by EditActiveScanning's links, and each half is
		/// URL-decoded separately.
		/// </summary>
		private static void DeleteDomain(HttpContext context) {
			HttpContext context2 = context;
			string[] array = context2.Request["UniqueInfo"].Split(new string[1] {
				"|||"
			}, StringSplitOptions.None);
			string text = HttpUtility.UrlDecode(array[0]);
			string text2 = HttpUtility.UrlDecode(array[1]);
			string servername = HttpUtility.UrlDecode(context2.Request["servername"]);
			// Here the suffix has no leading comma: "corp.example.com" gives
			// "dc=corp,dc=example,dc=com", which the surrounding % wildcards match anywhere in an
			// OU.
			string[] array2 = text.Split('.');
			string text3 = "";
			string[] array3 = array2;
			foreach (string value in array3) {
				if (text3 != "") {
					text3 += ",";
				}
				text3 = text3 + "dc=" + value;
			}
			// Sites and OUs are deleted before the domain row itself, and all three deletions are
			// scoped to the server name.
			DB.ExecuteNonQuery("DELETE FROM tsysASSites WHERE NetbiosName=@NetbiosName AND Servername=@Servername", DB.NewDBParameter("@NetbiosName", text2), DB.NewDBParameter("@Servername", servername));
			DB.ExecuteNonQuery("DELETE FROM tsysASOU WHERE OU like @OU AND Servername=@Servername", DB.NewDBParameter("@OU", "%" + text3 + "%"), DB.NewDBParameter("@Servername", servername));
			DB.ExecuteNonQuery("DELETE FROM tsysASDomains WHERE Domainname=@Domainname AND Servername=@Servername", DB.NewDBParameter("@Domainname", text), DB.NewDBParameter("@Servername", servername));
			UpdateController.Update(UpdateItem.ASSites, UpdateItem.AsOU, UpdateItem.AsDomains);
		}

		/// <summary>
		/// Fills LoadInformation with the schedule row for the target kind named in type, only on
		/// first load and not on postback. Each branch reads its own id parameter: AssetGroupScanID
		/// is passed as a string, while the others are parsed as int, which throws on missing or
		/// non-numeric input. When no row matches, Rows[0] throws; an unrecognized type leaves
		/// LoadInformation as it was.
		/// </summary>
		public static void LoadSchedule(object sender, EventArgs e, ref DataRow LoadInformation) {
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;
			if (!page.IsPostBack) {
				string text = current.Request["type"];
				if (text == "IPrange") {
					int iprangeId = int.Parse(current.Request["IprangeID"]);
					LoadInformation = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID = @iprangeId", DB.NewDBParameter("@iprangeId", iprangeId)).Rows[0];
				} else if (text == "Adsischedule") {
					int scheduleId = int.Parse(current.Request["ScheduleID"]);
					LoadInformation = DB.ExecuteDataset("SELECT * FROM tsysAdsischedule WHERE ScheduleID = @scheduleId", DB.NewDBParameter("@scheduleId", scheduleId)).Rows[0];
				} else if (text == "userschedule") {
					int scheduleId2 = int.Parse(current.Request["ScheduleID"]);
					LoadInformation = DB.ExecuteDataset("SELECT * FROM tsysUserSchedule WHERE ScheduleID = @scheduleId", DB.NewDBParameter("@scheduleId", scheduleId2)).Rows[0];
				} else if (text == "AssetGroup") {
					string assetGroupScanId = current.Request["AssetGroupScanID"];
					LoadInformation = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID = @assetGroupScanId", DB.NewDBParameter("@assetGroupScanId", assetGroupScanId)).Rows[0];
				} else if (text == "EventlogScan") {
					int scheduleId3 = int.Parse(current.Request["ScheduleID"]);
					LoadInformation = DB.ExecuteDataset("SELECT * FROM tsysLogSchedule WHERE ScheduleID = @scheduleId", DB.NewDBParameter("@scheduleId", scheduleId3)).Rows[0];
				} else if (text == "awsregion") {
					int scanningRegionId = int.Parse(current.Request["scanningregionid"]);
					LoadInformation = DB.ExecuteDataset("SELECT tsysScanSchedule.* FROM tsysScanSchedule INNER JOIN tsysAWSScanningRegion ON tsysAWSScanningRegion.ScheduleId = tsysScanSchedule.ScheduleId \n                                                    WHERE ScanningRegionId = @scanningregionid", DB.NewDBParameter("@scanningregionid", scanningRegionId)).Rows[0];
				} else if (text == "office365") {
					int scanningTargetId = int.Parse(current.Request["scanningtargetid"]);
					LoadInformation = DB.ExecuteDataset("SELECT tsysScanSchedule.* FROM tsysScanSchedule INNER JOIN tsysO365ScanningTarget ON tsysO365ScanningTarget.ScheduleId = tsysScanSchedule.ScheduleId\n                                                    WHERE ScanningTargetId = @scanningtargetid", DB.NewDBParameter("@scanningtargetid", scanningTargetId)).Rows[0];
				} else if (text == "azure") {
					// Azure and Intune schedules come from their config controllers rather than
					// from a query here.
					int targetId = int.Parse(current.Request["targetId"]);
					LoadInformation = AzureConfigController.GetScheduleForAzureScanningTarget(targetId);
				} else if (text == "intune") {
					int targetId2 = int.Parse(current.Request["targetId"]);
					LoadInformation = IntuneConfigController.GetScheduleForScanningTarget(targetId2);
				}
			}
		}

		/// <summary>
		/// Writes weekly schedule settings from the posted form to the table chosen by ttype and
		/// signals the matching update item. An unrecognized ttype writes nothing.
		/// </summary>
		private static void SaveToDB() {
			HttpContext current = HttpContext.Current;
			string text = HttpUtility.UrlDecode(current.Request["servername"]);
			// Day1 through Day7 map to Monday through Sunday, each 1 when its checkbox posted
			// "on". The txtXxx values are the per-day times, stored without parsing.
			int value = ((current.Request["chMon"] == "on") ? 1 : 0);
			int value2 = ((current.Request["chTue"] == "on") ? 1 : 0);
			int value3 = ((current.Request["chWed"] == "on") ? 1 : 0);
			int value4 = ((current.Request["chThu"] == "on") ? 1 : 0);
			int value5 = ((current.Request["chFri"] == "on") ? 1 : 0);
			int value6 = ((current.Request["chSat"] == "on") ? 1 : 0);
			int value7 = ((current.Request["chSun"] == "on") ? 1 : 0);
			int value8 = (((current.Request["chRecurring"] ?? "") == "on") ? 1 : 0);
			string value9 = current.Request["txtMon"];
			string value10 = current.Request["txtTue"];
			string value11 = current.Request["txtWed"];
			string value12 = current.Request["txtThu"];
			string value13 = current.Request["txtFri"];
			string value14 = current.Request["txtSat"];
			string value15 = current.Request["txtSun"];
			// The recurring wait time is read from the field named txtRecurringg, stored in
			// Waittime, and defaults to an empty string.
			string value16 = current.Request["txtRecurringg"] ?? "";
			// Minutes is 1 only when minhour equals "Minutes"; any other or missing value stores
			// 0.
			int value17 = ((((current.Request["minhour"] ?? "") == "Minutes") ? 1 : 0) == 1) ? 1 : 0;
			if (current.Request["ttype"] == "IPrange") {
				string ipstart = current.Request["ipstart"];
				string ipend = current.Request["ipend"];
				// IP ranges are located by server name plus start and end address rather than by
				// an id.
				DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7,\n                             Day1time=@day1time,Day2time=@day2time,Day3time=@day3time,Day4time=@day4time,Day5time=@day5time,Day6time=@day6time,Day7time=@day7time, Minutes=@minutes, \n                             Recurring=@recurring, Waittime=@waittime WHERE Servername = @servername AND Ipstart = @ipstart AND Ipend = @ipend", DB.NewDBParameter("@servername", text), DB.NewDBParameter("@ipstart", ipstart), DB.NewDBParameter("@ipend", ipend), DB.NewDBParameter("@day1", value), DB.NewDBParameter("@day2", value2), DB.NewDBParameter("@day3", value3), DB.NewDBParameter("@day4", value4), DB.NewDBParameter("@day5", value5), DB.NewDBParameter("@day6", value6), DB.NewDBParameter("@day7", value7), DB.NewDBParameter("@day1time", value9), DB.NewDBParameter("@day2time", value10), DB.NewDBParameter("@day3time", value11), DB.NewDBParameter("@day4time", value12), DB.NewDBParameter("@day5time", value13), DB.NewDBParameter("@day6time", value14), DB.NewDBParameter("@day7time", value15), DB.NewDBParameter("@minutes", value17), DB.NewDBParameter("@recurring", value8), DB.NewDBParameter("@waittime", value16));
				UpdateController.Update(UpdateItem.IpScanRanges);
			} else if (current.Request["ttype"] == "Adsischedule") {
				int scheduleId = int.Parse(current.Request["ScheduleID"]);
				// The Adsischedule and user schedule branches store only days and times; the
				// minute, recurring and wait-time values are not written for them.
				DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7,\n                                   Day1time=@day1time,Day2time=@day2time,Day3time=@day3time,Day4time=@day4time,Day5time=@day5time,Day6time=@day6time,Day7time=@day7time\n                                   WHERE ScheduleID = @scheduleId", DB.NewDBParameter("@scheduleId", scheduleId), DB.NewDBParameter("@day1", value), DB.NewDBParameter("@day2", value2), DB.NewDBParameter("@day3", value3), DB.NewDBParameter("@day4", value4), DB.NewDBParameter("@day5", value5), DB.NewDBParameter("@day6", value6), DB.NewDBParameter("@day7", value7), DB.NewDBParameter("@day1time", value9), DB.NewDBParameter("@day2time", value10), DB.NewDBParameter("@day3time", value11), DB.NewDBParameter("@day4time", value12), DB.NewDBParameter("@day5time", value13), DB.NewDBParameter("@day6time", value14), DB.NewDBParameter("@day7time", value15));
				UpdateController.Update(UpdateItem.ScheduledComputerScanning);
			} else if (current.Request["ttype"] == "userschedule") {
				int scheduleId2 = int.Parse(current.Request["ScheduleID"]);
				DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7,\n                                   Day1time=@day1time,Day2time=@day2time,Day3time=@day3time,Day4time=@day4time,Day5time=@day5time,Day6time=@day6time,Day7time=@day7time\n                                   WHERE ScheduleID = @scheduleId", DB.NewDBParameter("@scheduleId", scheduleId2), DB.NewDBParameter("@day1", value), DB.NewDBParameter("@day2", value2), DB.NewDBParameter("@day3", value3), DB.NewDBParameter("@day4", value4), DB.NewDBParameter("@day5", value5), DB.NewDBParameter("@day6", value6), DB.NewDBParameter("@day7", value7), DB.NewDBParameter("@day1time", value9), DB.NewDBParameter("@day2time", value10), DB.NewDBParameter("@day3time", value11), DB.NewDBParameter("@day4time", value12), DB.NewDBParameter("@day5time", value13), DB.NewDBParameter("@day6time", value14), DB.NewDBParameter("@day7time", value15));
				UpdateController.Update(UpdateItem.DomainUserScanning);
			} else if (current.Request["ttype"] == "AssetGroup") {
				string assetGroupScanId = current.Request["AssetGroupScanID"];
				DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7,\n                             Day1time=@day1time,Day2time=@day2time,Day3time=@day3time,Day4time=@day4time,Day5time=@day5time,Day6time=@day6time,Day7time=@day7time, Minutes=@minutes, \n                             Recurring=@recurring, Waittime=@waittime WHERE AssetGroupScanID=@assetGroupScanId", DB.NewDBParameter("@assetGroupScanId", assetGroupScanId), DB.NewDBParameter("@day1", value), DB.NewDBParameter("@day2", value2), DB.NewDBParameter("@day3", value3), DB.NewDBParameter("@day4", value4), DB.NewDBParameter("@day5", value5), DB.NewDBParameter("@day6", value6), DB.NewDBParameter("@day7", value7), DB.NewDBParameter("@day1time", value9), DB.NewDBParameter("@day2time", value10), DB.NewDBParameter("@day3time", value11), DB.NewDBParameter("@day4time", value12), DB.NewDBParameter("@day5time", value13), DB.NewDBParameter("@day6time", value14), DB.NewDBParameter("@day7time", value15), DB.NewDBParameter("@minutes", value17), DB.NewDBParameter("@recurring", value8), DB.NewDBParameter("@waittime", value16));
				UpdateController.Update(UpdateItem.AssetGroupScan);
			}
		}

		private static void BatchScanning() {
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;
			List<string> list = (from value in Regex.Replace(current.Request["scanningtext"], "[^\\S\\r\\n]+", "").Split(new string[4] {
					"\r\n",
					"\n",
					",",
					";"
				}, StringSplitOptions.None)
				select value).Distinct().ToList();
			string servername = current.Request["scanningserver"];
			string text = string.Empty;
			JsReturnObject jsReturnObject = new JsReturnObject();
			List<string> list2 = new List<string>();
			foreach (string item in list) {
				if (!string.IsNullOrWhiteSpace(item)) {
					try {
						// A '-' marks a start-end range and a '/' marks a subnet with a prefix
						// length. Both checks run independently, and each estimate comes back as
						// comma-separated time, colour and label.
						string[] array = item.Split('-');
						string[] array2 = item.Split('/');
						if (array.Length > 1) {
							string[] array3 = GetScanTime(array[0], array[1], 4, servername).Split(',');
							// Only estimates whose second field is "#FF0000" are reported, one
							// line per target, joined with <br />.
							if (array3[1] == "#FF0000") {
								text = text + array3[2] + ": The estimated time frame to scan this ip range is: " + array3[0] + "<br />";
							}
						}
						if (array2.Length > 1) {
							string[] array4 = GetSubnetTime(array2[0], int.Parse(array2[1]), servername).Split(',');
							if (array4[1] == "#FF0000") {
								text = text + array4[2] + ": The estimated time frame to scan this ip range is: " + array4[0] + "<br />";
							}
						}
					} catch (Exception ex) {
						// A bad entry, such as a non-numeric prefix after '/', is recorded with
						// its message, and the loop continues with the next entry.
						list2.Add(item + ": " + ex.Message);
					}
				}
				// Runs once per split entry, blank entries included, so each entry writes its own
				// log item.
				LoggingController.InsertLogItem(LogAction.Changed, "Batch scanned targets. (Batch scanning)", User.Current());
			}
			// Any entry failure replaces the estimate warnings with the failure list and marks the
			// result as an error; otherwise Emsg carries the warnings, which may be empty.
			if (list2.Count > 0) {
				text = string.Join("<br />", list2);
				jsReturnObject.Error = true;
			}
			jsReturnObject.Emsg = text;
			page.Response.Write(jsReturnObject.GetJson());
		}

		/// <summary>
		/// Queues each pasted target for the chosen scanning server. Unlike BatchScanning, this
		/// method does not strip whitespace, so entries keep inner spaces; blank pieces are
		/// skipped.
		/// </summary>
		private static void InsertIntoScanQueue() {
			Page page = (Page)HttpContext.Current.Handler;
			HttpContext current = HttpContext.Current;
			List<string> list = (from value in current.Request["scanningtext"].Split(new string[4] {
					"\r\n",
					"\n",
					",",
					";"
				}, StringSplitOptions.None)
				select value).Distinct().ToList();
			string servername = current.Request["scanningserver"];
			// ping must parse as an integer: 1 selects queue type 3 and any other number selects
			// type 4.
			int num = int.Parse(current.Request["ping"]);
			JsReturnObject jsReturnObject = new JsReturnObject();
			List<string> list2 = new List<string>();
			string empty = string.Empty;
			foreach (string item in list) {
				if (!string.IsNullOrWhiteSpace(item)) {
					try {
						// Each insert runs on its own, so a failing target is reported while
						// earlier and later targets stay queued.
						DB.ExecuteDataset("INSERT INTO tsysscanqueue (Servername, Type, Scantarget) VALUES (@servername, @ping, @target)", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@target", item), DB.NewDBParameter("@ping", (num == 1) ? 3 : 4));
					} catch (Exception ex) {
						list2.Add(item + ": " + ex.Message);
					}
				}
			}
			// Emsg is empty on full success; otherwise it lists each failed target with its
			// message, separated by <br />.
			if (list2.Count > 0) {
				empty = string.Join("<br />", list2);
				jsReturnObject.Error = true;
			}
			jsReturnObject.Emsg = empty;
			page.Response.Write(jsReturnObject.GetJson());
		}
	}
}
