using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using LS.Exceptions;
using LS.WS.Exclude;

namespace LS
{
    /// <summary>Helpers shared by the console's pages and actions.</summary>
    public static partial class General
    {
        /// <summary>
        /// File extensions (with dot, lower case) allowed as uploads and attachments, from the
        /// appSettings key "AllowedExtensions" (comma separated); none when it is not set.
        /// </summary>
        public static readonly List<string> AllowedExtensions = (System.Configuration.ConfigurationManager.AppSettings["AllowedExtensions"] ?? "")
            .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim().ToLowerInvariant())
            .Select(x => x.StartsWith(".") ? x : "." + x)
            .ToList();

        /// <summary>Virtual root of the site with a trailing slash ("/" or "/app/").</summary>
        public static string PathPrefix()
        {
            return VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath ?? "/");
        }

        /// <summary>Schedule of a target made without one: no week day and no recurrence, so it is scanned only when asked to.</summary>
        public static LS.Models.ScanSchedule CreateDefaultScanSchedule()
        {
            var midnight = new DateTime(1900, 1, 1);
            return new LS.Models.ScanSchedule
            {
                Day1Time = midnight, Day2Time = midnight, Day3Time = midnight, Day4Time = midnight,
                Day5Time = midnight, Day6Time = midnight, Day7Time = midnight
            };
        }

        /// <summary>
        /// The console's version (cache item WebVersion, which the application start fills), as
        /// the pages append it to script and style addresses. Every caller asks with online false.
        /// </summary>
        public static string GetWebversion(bool online = false)
        {
            return (string)Controllers.CacheController.GetFromCache(Enums.CacheItem.WebVersion) ?? "";
        }

        public static string PathCombine(string path, params string[] paths)
        {
            return Path.Combine(new[] { path }.Concat(paths).ToArray());
        }

        /// <summary>Turns a failed action into an error answer that gives the client its old value back.</summary>
        public static void CatchException(ref JsReturnObject result, Exception ex, string originalValue = null)
        {
            if (ex.GetType() != typeof(CustomException))
                ErrorLogging.LogToFile(ex, "");
            result.Error = true;
            result.Emsg = ex.Message;
            if (originalValue != null)
                result.AddedRows.Add(new[] { originalValue });
        }

        /// <summary>A date typed by the user (in the user's date format, else any known form), or DBNull when it is none.</summary>
        public static object GetSaveDate(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return DBNull.Value;
            string format = HttpContext.Current?.Session?["Webuser"] != null ? User.Current().DateFormat : null;
            if (!string.IsNullOrEmpty(format) && DateTime.TryParseExact(value.Trim(), new[] { format, format + " HH:mm", format + " HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime exact))
                return exact;
            if (DateTime.TryParse(value, out DateTime parsed))
                return parsed;
            return DBNull.Value;
        }

        /// <summary>As GetSaveDate(value), the time of day dropped unless includeTime (date versus date-and-time fields).</summary>
        public static object GetSaveDate(string value, bool includeTime)
        {
            object date = GetSaveDate(value);
            return !includeTime && date is DateTime moment ? moment.Date : date;
        }

        /// <summary>
        /// The pages' setChksm(): the character codes of the text written one after the other,
        /// read as a number, divided by 15, separators dropped, cut to 10 characters.
        /// </summary>
        public static bool ValidChecksum(string checksum, string text)
        {
            if (string.IsNullOrEmpty(checksum) || text == null)
                return false;
            var codes = new StringBuilder();
            foreach (char c in text)
                codes.Append((int)c);
            if (codes.Length == 0 || !double.TryParse(codes.ToString(), NumberStyles.None, CultureInfo.InvariantCulture, out double number))
                return false;
            string quotient = (number / 15).ToString("R", CultureInfo.InvariantCulture).Replace("E", "e");
            if (quotient.Contains("e") && !quotient.Contains("e-"))
                quotient = quotient.Replace("e", "e+");
            quotient = quotient.Replace(".", "").Replace(",", "");
            return checksum == (quotient.Length > 10 ? quotient.Substring(0, 10) : quotient);
        }

        /// <summary>"Internet Explorer N" for the mode Internet Explorer renders in, else the browser's name and version.</summary>
        public static string GetIEBrowserMode()
        {
            HttpRequest request = HttpContext.Current.Request;
            string agent = request.UserAgent ?? "";
            Match msie = Regex.Match(agent, @"MSIE (\d+)");
            if (msie.Success)
                return "Internet Explorer " + msie.Groups[1].Value;
            Match trident = Regex.Match(agent, @"Trident/(\d+)");
            if (trident.Success)
                return "Internet Explorer " + (int.Parse(trident.Groups[1].Value) + 4);
            return request.Browser.Browser + " " + request.Browser.Version;
        }

        /// <summary>
        /// The installed versions that the update check (main.master.js) compares with the online
        /// ones: this console's and each scanning server's service (tsysASServers), as Servername
        /// and Version pairs.
        /// </summary>
        public static void GetCurrentVersion(out string webversion, out List<Dictionary<string, string>> serviceversions)
        {
            webversion = GetWebversion();
            serviceversions = DB.ExecuteDataset("SELECT Servername, Version FROM tsysASServers", true).Rows.Cast<DataRow>()
                .Select(x => new Dictionary<string, string> { { "Servername", Convert.ToString(x["Servername"]) }, { "Version", Convert.ToString(x["Version"]) } })
                .ToList();
        }

        /// <summary>
        /// Height in px of the top menu (.grtop): the two bars main.master writes, the 38px logo and
        /// search bar and the 33px menu bar. The new layout's TopBar takes the same height; the
        /// style sheets and masters place everything below it from this value.
        /// </summary>
        public static int GetMenuHeight()
        {
            return 38 + 33;
        }

        /// <summary>
        /// Width in px of the new layout's left menu, from which navigation.css.aspx sizes the panel
        /// and its links. The masters clear it with width + 10, the 210px content margin of the
        /// classic scanning menu it takes the place of.
        /// </summary>
        public static int GetNavigationLeftWidth()
        {
            return 210 - 10;
        }

        /// <summary>
        /// The icon of a file by its extension ("images/filetypes/<extension>.png", blank images for the extensions
        /// the helpdesk's attachments commonly have), else the plain file icon.
        /// </summary>
        public static string GetIcon(string filename)
        {
            string extension = Path.GetExtension(filename ?? "").TrimStart('.').ToLowerInvariant();
            return Array.IndexOf(FileTypeIcons, extension) >= 0 ? "filetypes/" + extension + ".png" : "file.png";
        }

        private static readonly string[] FileTypeIcons = { "doc", "docx", "xls", "xlsx", "ppt", "pptx", "pdf", "txt", "zip", "jpg", "jpeg", "png", "gif", "bmp", "msg", "eml", "htm", "html", "xml", "csv", "log" };

        /// <summary>
        /// The icon of a Windows event type as tblNtlog stores it (the event log's own numbers: 1 error, 2 warning,
        /// 3 information, 4 audit success, 5 audit failure).
        /// </summary>
        public static string getEventIcon(object eventType)
        {
            switch (Convert.ToString(eventType))
            {
                case "1": return "everror.png";
                case "2": return "evwarning.png";
                case "4": return "evsuccess.png";
                case "5": return "evfailure.png";
                default: return "evinformation.png";
            }
        }

        /// <summary>The hidden field with the session's anti-forgery token that a console form carries.</summary>
        public static string GetCsrfHtml()
        {
            var token = HttpContext.Current.Session["CsrfToken"] as string;
            if (token == null) HttpContext.Current.Session["CsrfToken"] = token = Guid.NewGuid().ToString("N");
            return "<input type=\"hidden\" name=\"csrftoken\" value=\"" + token + "\" />";
        }

        public static void CheckWebsiteAccess()
        {
            User.Current().CheckUserWebsiteAccess();
        }

        /// <summary>Rows of a CSV file (comma separated, quotes doubled inside quoted cells); maxRows -1 reads all.</summary>
        public static List<string[]> ParseCSV(Stream stream, int maxRows = -1)
        {
            var rows = new List<string[]>();
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 1024, true))
            {
                var cells = new List<string>();
                var cell = new StringBuilder();
                bool quoted = false, any = false;
                int c;
                while ((maxRows < 0 || rows.Count < maxRows) && (c = reader.Read()) != -1)
                {
                    char ch = (char)c;
                    any = true;
                    if (quoted)
                    {
                        if (ch == '"' && reader.Peek() == '"') { cell.Append('"'); reader.Read(); }
                        else if (ch == '"') quoted = false;
                        else cell.Append(ch);
                    }
                    else if (ch == '"') quoted = true;
                    else if (ch == ',') { cells.Add(cell.ToString()); cell.Clear(); }
                    else if (ch == '\r' || ch == '\n')
                    {
                        if (ch == '\r' && reader.Peek() == '\n') reader.Read();
                        cells.Add(cell.ToString()); cell.Clear();
                        rows.Add(cells.ToArray()); cells.Clear();
                        any = false;
                    }
                    else cell.Append(ch);
                }
                if (any && (maxRows < 0 || rows.Count < maxRows))
                {
                    cells.Add(cell.ToString());
                    rows.Add(cells.ToArray());
                }
            }
            return rows;
        }

        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;
            try
            {
                return new System.Net.Mail.MailAddress(email).Address == email.Trim();
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>File extension (without dot) for a MIME media type of a stored attachment.</summary>
        public static string GetDefaultExtension(string mediaType)
        {
            string type = (mediaType ?? "").Split(';')[0].Trim().ToLowerInvariant();
            switch (type)
            {
                case "image/jpeg":
                case "image/pjpeg": return "jpg";
                case "image/svg+xml": return "svg";
                case "image/x-icon":
                case "image/vnd.microsoft.icon": return "ico";
                case "text/plain": return "txt";
                case "text/html": return "html";
                case "application/msword": return "doc";
                case "application/vnd.ms-excel": return "xls";
                case "application/vnd.openxmlformats-officedocument.wordprocessingml.document": return "docx";
                case "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet": return "xlsx";
                case "application/x-zip-compressed": return "zip";
                case "message/rfc822": return "eml";
            }
            int slash = type.IndexOf('/');
            return slash >= 0 && slash < type.Length - 1 ? type.Substring(slash + 1) : "dat";
        }

        /// <summary>Class of a link in an asset page's sub-menu: "selected" for the sub-page shown now.</summary>
        public static string getSubclass(string subdet)
        {
            return string.Equals(HttpContext.Current.Request["subdet"], subdet, StringComparison.OrdinalIgnoreCase) ? "selected" : "";
        }

        public static string GetImageContentType(Image image)
        {
            Guid format = image.RawFormat.Guid;
            ImageCodecInfo codec = ImageCodecInfo.GetImageDecoders().FirstOrDefault(x => x.FormatID == format);
            return codec != null ? codec.MimeType : "application/octet-stream";
        }

        /// <summary>The menu text of a database value (a domain name): empty for null or DBNull.</summary>
        public static string MakeTextok(object value)
        {
            return value == null || value is DBNull ? string.Empty : value.ToString();
        }

        /// <summary>The last moment of the given day.</summary>
        public static DateTime EndOfDay(DateTime date)
        {
            return date.Date.AddDays(1).AddTicks(-1);
        }

        /// <summary>Refuses texts that carry markup or path characters.</summary>
        public static void CheckForSpecialSigns(string text)
        {
            if (!string.IsNullOrEmpty(text) && text.IndexOfAny(new[] { '<', '>', '"', '\\', '/', ':', '*', '?', '|' }) >= 0)
                throw new CustomException("The text contains characters that are not allowed: < > \" \\ / : * ? |", "");
        }

        /// <summary>The asset's name out of an asset-unique text ("name" or "domain\name").</summary>
        public static string GetAssetID(string assetUnique)
        {
            string value = assetUnique ?? "";
            int slash = value.LastIndexOf('\\');
            return slash >= 0 ? value.Substring(slash + 1) : value;
        }

        /// <summary>How long ago a moment was, against "now" as the database tells it.</summary>
        public static string TimeAgo(DateTime date, DateTime now)
        {
            TimeSpan span = now - date;
            if (span.TotalMinutes < 1)
                return Tr.Do("just now", Tr.TranslationEncoding.Html);
            if (span.TotalHours < 1)
                return (int)span.TotalMinutes + " " + Tr.Do("minutes ago", Tr.TranslationEncoding.Html);
            if (span.TotalDays < 1)
                return (int)span.TotalHours + " " + Tr.Do("hours ago", Tr.TranslationEncoding.Html);
            return (int)span.TotalDays + " " + Tr.Do("days ago", Tr.TranslationEncoding.Html);
        }

        /// <summary>Whether the name is a saved report (tsysreports) rather than a database object.</summary>
        public static bool IsReport(string name)
        {
            return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1) FROM tsysreports WHERE Reportquery = @p1", DB.NewDBParameter("@p1", name))) > 0;
        }

        /// <summary>
        /// Whether the report lists the assets of an asset group (its @assetgroupid): the static
        /// group's web50getassetgroups or the dynamic group's dynamicGroup.
        /// </summary>
        public static bool IsGroup(string name)
        {
            return string.Equals(name, "web50getassetgroups", StringComparison.InvariantCultureIgnoreCase)
                || string.Equals(name, "dynamicGroup", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>"DC=a,DC=b" for the DNS domain "a.b".</summary>
        public static string ConvertDNSToADSI(string dnsName)
        {
            return string.Join(",", (dnsName ?? "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Select(x => "DC=" + x));
        }

        /// <summary>Whether the console's SQL Server login holds the dbcreator server role.</summary>
        public static void CheckRalvorixuserHasDbCreatorRole(ref bool hasRole)
        {
            hasRole = DB.IsSqlServer && Convert.ToInt32(DB.ExecuteScalar("SELECT IS_SRVROLEMEMBER('dbcreator')")) == 1;
        }

        /// <summary>
        /// Whether the scanning service of the server is down: it has not polled the database
        /// (tsysASServers.Servicelastpolled) in the last 90 seconds, the rule the helpdesk uses to
        /// show a scan server as online.
        /// </summary>
        public static bool ServiceDown(string servername)
        {
            if (string.IsNullOrEmpty(servername))
                return true;
            object online = DB.ExecuteScalar("SELECT CASE WHEN Servicelastpolled >= DATEADD(s, -90, GETDATE()) THEN 1 ELSE 0 END FROM tsysASServers WHERE Servername = @p1",
                DB.NewDBParameter("@p1", servername));
            return online == null || online == DBNull.Value || Convert.ToInt32(online) != 1;
        }

        /// <summary>The share the action tools are run from (tsysconfig.Actionpath), ending in a backslash.</summary>
        public static string GetActionPath()
        {
            DataTable table = DB.ExecuteDataset("SELECT TOP 1 Actionpath FROM TsysConfig", true);
            string path = table.Rows.Count > 0 ? table.Rows[0]["Actionpath"].ToString() : "";
            return path.EndsWith("\\") ? path : path + "\\";
        }

        /// <summary>Whether the warranty scanners (Dell and HP) cover the manufacturer, so the asset's warranty can be refreshed.</summary>
        public static bool ValidManufacturer(string manufacturer)
        {
            string name = (manufacturer ?? "").Trim().ToLowerInvariant();
            return name.StartsWith("dell") || name.StartsWith("hp") || name.StartsWith("hewlett");
        }

        /// <summary>
        /// An asset action (tsysactions.Action) with its {placeholders} filled from the asset:
        /// {assetname}, {domain}, {username}, {userdomain}, {serialnumber}, {ipaddress}, {fqdn},
        /// {scanserver}, {mac}, {dnsname}, {assettype}, {actionpath} and {assetid}; for a
        /// hyperlink the values are URL-encoded.
        /// </summary>
        public static string Getaction(string action, string assetname, string domain, string username, string userdomain, string serialnumber, string ipaddress,
            string fqdn, string scanserver, string mac, string dnsname, string assettype, string actionpath, string assetid, bool hyperlink)
        {
            return FillPlaceholders(action, hyperlink, new Dictionary<string, string>
            {
                { "assetname", assetname }, { "domain", domain }, { "username", username }, { "userdomain", userdomain }, { "serialnumber", serialnumber },
                { "ipaddress", ipaddress }, { "fqdn", fqdn }, { "scanserver", scanserver }, { "mac", mac }, { "dnsname", dnsname },
                { "assettype", assettype }, { "actionpath", actionpath }, { "assetid", assetid }
            });
        }

        /// <summary>A user action (tsysuseractions.Action) with {username}, {userdomain}, {displayname}, {telephone}, {fax}, {mobile}, {email}, {ou}, {dn} and {actionpath} filled.</summary>
        public static string Getuseraction(string action, string username, string userdomain, string displayname, string telephone, string fax, string mobile,
            string email, string ou, string dn, string actionpath)
        {
            return FillPlaceholders(action, false, new Dictionary<string, string>
            {
                { "username", username }, { "userdomain", userdomain }, { "displayname", displayname }, { "telephone", telephone }, { "fax", fax },
                { "mobile", mobile }, { "email", email }, { "ou", ou }, { "dn", dn }, { "actionpath", actionpath }
            });
        }

        private static string FillPlaceholders(string action, bool urlEncode, Dictionary<string, string> values)
        {
            return Regex.Replace(action ?? "", @"\{(\w+)\}", match =>
            {
                if (!values.TryGetValue(match.Groups[1].Value.ToLowerInvariant(), out string value))
                    return match.Value;
                // The action path is a location, not a value inside a link.
                return urlEncode && match.Groups[1].Value.ToLowerInvariant() != "actionpath" ? HttpUtility.UrlEncode(value ?? "") : value ?? "";
            });
        }

        /// <summary>
        /// Address of the picture of a helpdesk user (type 1, by user id) or of a domain user (by
        /// domain and name), as thumbnail.aspx serves it in the given size; half for the half-size
        /// variant.
        /// </summary>
        public static string GetThumbnail(int type, int size, int id, string userdomain, string username, string upn, bool half)
        {
            string query = "size=" + size;
            if (type == 1 && id > 0)
                query += "&uid=" + id;
            else
                query += "&domain=" + HttpUtility.UrlEncode(userdomain ?? "") + "&user=" + HttpUtility.UrlEncode(username ?? "");
            if (half)
                query += "&half=1";
            return PathPrefix() + "thumbnail.aspx?" + query;
        }

        public static bool IsValidGuid(string value)
        {
            return Guid.TryParse(value, out _);
        }

        /// <summary>An IPv4 address as its 32-bit number (DBNull when the text is none).</summary>
        public static object IPtoIPnumeric(string ip)
        {
            if (!IPAddress.TryParse((ip ?? "").Trim(), out IPAddress address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                return DBNull.Value;
            byte[] b = address.GetAddressBytes();
            return ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
        }

        /// <summary>
        /// Asks the machine at the address for its NetBIOS names (node status query, RFC 1002, UDP
        /// port 137) and gives its "Computername" (unique name, suffix 0x00) and "Domain" (group
        /// name, suffix 0x00); both empty when it does not answer within the timeout (ms).
        /// </summary>
        public static Dictionary<string, string> NetbiosProbe(string ip, int timeout)
        {
            var result = new Dictionary<string, string> { { "Computername", "" }, { "Domain", "" } };
            try
            {
                var request = new byte[50];
                request[0] = 0x4C; request[1] = 0x53;          // transaction id
                request[5] = 1;                                // one question
                request[12] = 0x20;                            // encoded name length
                request[13] = 'A' + ('*' >> 4);
                request[14] = 'A' + ('*' & 0x0F);
                for (int i = 15; i < 45; i++)
                    request[i] = (byte)'A';                    // 15 zero bytes of padding, encoded
                request[47] = 0x21;                            // type NBSTAT
                request[49] = 0x01;                            // class IN
                using (var udp = new System.Net.Sockets.UdpClient())
                {
                    udp.Client.ReceiveTimeout = timeout;
                    var endpoint = new IPEndPoint(IPAddress.Parse(ip), 137);
                    udp.Send(request, request.Length, endpoint);
                    byte[] answer = udp.Receive(ref endpoint);
                    int count = answer.Length > 56 ? answer[56] : 0;
                    for (int i = 0, offset = 57; i < count && offset + 18 <= answer.Length; i++, offset += 18)
                    {
                        string name = Encoding.ASCII.GetString(answer, offset, 15).TrimEnd(' ', '\0');
                        bool group = (answer[offset + 16] & 0x80) != 0;
                        if (answer[offset + 15] != 0x00)
                            continue;
                        if (!group && result["Computername"] == "")
                            result["Computername"] = name;
                        else if (group && result["Domain"] == "")
                            result["Domain"] = name;
                    }
                }
            }
            catch (Exception ex) when (ex is System.Net.Sockets.SocketException || ex is FormatException || ex is ArgumentException)
            {
            }
            return result;
        }

        /// <summary>
        /// Latest .NET Framework on this host, from the release number under the NDP\v4\Full key
        /// (the values Microsoft documents); null where there is none.
        /// </summary>
        public static string GetLatestDotNetVersion()
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                if (key?.GetValue("Release") is int release)
                {
                    var versions = new[] { (533320, "4.8.1"), (528040, "4.8"), (461808, "4.7.2"), (461308, "4.7.1"), (460798, "4.7"),
                        (394802, "4.6.2"), (394254, "4.6.1"), (393295, "4.6"), (379893, "4.5.2"), (378675, "4.5.1"), (378389, "4.5") };
                    foreach (var (number, name) in versions)
                        if (release >= number)
                            return name;
                }
            }
            return null;
        }

        /// <summary>The name of the machine the console runs on.</summary>
        public static string GetHostname()
        {
            return Dns.GetHostName();
        }

        /// <summary>A size in bytes (number text, invariant culture) as B, KB, MB, GB or TB in steps of 1024; with decimals: up to two.</summary>
        public static string ConvertSizeToHumanReadableFormat(string bytes, bool decimals)
        {
            if (!double.TryParse(bytes, NumberStyles.Float, CultureInfo.InvariantCulture, out double size))
                return bytes;
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            int unit = 0;
            while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return size.ToString(decimals ? "0.##" : "0", CultureInfo.CurrentCulture) + " " + units[unit];
        }

        /// <summary>An amount of memory in bytes, as ConvertSizeToHumanReadableFormat writes it.</summary>
        public static string FormatMemory(string bytes, bool decimals)
        {
            return ConvertSizeToHumanReadableFormat(bytes, decimals);
        }
    }
}
