/*
 * Builds the per-session web user: it works out who is making the request (the Windows identity, a
 * supplied domain, user name and password, or the built-in admin account), loads that person's
 * user, agent and preference rows, and computes their permission set. Each full constructor first
 * gathers identity data. It then runs calendar settings, SetUserData, SetSessionObjects and the
 * cache refresh, in that order. SetUserData calls GetPageID and RefreshRoles before anything reads
 * permissions. GetPageID creates the tsyswebusers row and a default set of dashboard tabs on a
 * first visit. The date-format properties derive .NET and client-side patterns from one cached
 * per-user format, and the Check*Redirect methods send users without the needed permission to
 * noaccess.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Security.Principal;
using System.Linq;
using LS.Enums;
using System.Data;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.DirectoryServices;
using System.Collections;
using System.Collections.Specialized;
using System.Management;
using System.Data.Odbc;
using System.ComponentModel;
using LS.Models;
using LS.Controllers;
using System.Net.Mail;

namespace LS
{
    /// <summary>
    /// Holds one user's identity, permissions and display preferences. Most members are public
    /// fields that callers read and write directly, so only the property setters write back to the
    /// database.
    /// </summary>
    public class WebUser
    {
        /// <summary>
        /// Permission set rebuilt from scratch by RefreshRoles. It is exposed through WebRoles and
        /// queried by IsInRole; because it is a HashSet, adding the same permission from several
        /// roles leaves a single entry.
        /// </summary>
        private readonly HashSet<Permission> _roles = new HashSet<Permission>();

        public ArrayList Groups;

        public string Displayname = "";
        public int PageID = 1;
        /// <summary>
        /// Group names for the current user, cleared and refilled on every RefreshRoles call. They
        /// are matched case-insensitively against web role members and the website access list.
        /// </summary>
        private readonly ArrayList _windowsGroups = new ArrayList();

        /// <summary>
        /// Cached date format. An empty string means it has not been loaded yet, and the DateFormat
        /// getter then reads it from tsyswebusers. GetPageID may fill it first for a new user,
        /// which makes the getter skip the database read.
        /// </summary>
        string _dateFormat = "";
        public string languageCulture = "";
        public bool sortAscending;
        public bool IsAnonymous;
        public bool IsAuthenticated;
        public string UserDomain;
        public string UserName;
        public string IP;
        public Dictionary<string, string> Computer;
        public string UserAgent = "";
        public string Browser = "";
        public bool CustomAuth = false;
        /// <summary>
        /// Password from the login-page constructor, kept so that RefreshRoles can pass it to
        /// CheckNTUser.GetGroups when the request itself is not Windows-authenticated.
        /// </summary>
        string pass;
        public int UserID = 0;
        /// <summary>UserID under the name the newer pages read it by.</summary>
        public int UserId => UserID;
        /// <summary>
        /// Zero unless htblagents holds a row for UserID that is active. An inactive agent row
        /// leaves it at 0, and IsAgent therefore returns false.
        /// </summary>
        public int AgentID = 0;
        /// <summary>
        /// Copied from tsysconfig.assetstate by SetUserData, with the asset count appended when the
        /// stored value is exactly 32 characters long.
        /// </summary>
        string _assetState = "";
        public LS.Models.CalendarSettings CalendarSettings;
        /// <summary>
        /// Set from the negated htblagents.active flag. It stays false when the user has no agent
        /// row.
        /// </summary>
        public bool Inactive = false;
        public LS.WS.Exclude.JsHelpdeskCache Cache;
        public List<string> MappedWindowsGroups;
        public Dictionary<int, DataRow> Tabs = new Dictionary<int, DataRow>();
        public object TabsLock = new object();
        /// <summary>
        /// The default of 1 only survives when no user row is read. int.TryParse writes 0 to this
        /// field whenever the firstdayofweek value does not parse, including a DBNull that ToString
        /// turns into an empty string.
        /// </summary>
        public int Firstdayofweek = 1;
        public object Lock_viewedtickets = new object();
        public OrderedDictionary Viewedtickets = new OrderedDictionary();
        public Dictionary<string, object> SessionObjects;
        public string TicketsSort = "10";
        public AqbIdStore AqbIdStore = new AqbIdStore();
        public int CalendarView = 1;
        public bool NoMailAsUser = false;

        /// <summary>
        /// Builds the user from the current HTTP request. A Windows-authenticated caller is looked
        /// up by domain and name; an unauthenticated caller is mapped onto the built-in admin row
        /// stored under domain ".." and user "Unauthenticated".
        /// </summary>
        public WebUser()
        {
            // Default language first. It is overwritten only when a matching htblusers row is
            // found, so the anonymous path keeps it.
            Lang = (LS.Enums.Language)TranslationController.GetDefaultLanguage().Id;
            UserAgent = HttpContext.Current.Request.UserAgent;
            Browser = General.GetIEBrowserMode();

            if (HttpContext.Current.User.Identity.IsAuthenticated) //Windows login
            {
                IsAnonymous = false;
                IsAuthenticated = true;
                string[] temp = HttpContext.Current.User.Identity.Name.Split('\\');
                UserDomain = temp[0];
                UserName = temp[1];

                DataTable Users = DB.ExecuteDataset("SELECT * FROM htblusers WHERE htblusers.username = @p1 AND htblusers.userdomain = @p2",

                    DB.NewDBParameter("@p1", UserName),
                    DB.NewDBParameter("@p2", UserDomain));

                // The user counts as found only when a row exists and its first column is not
                // empty. Otherwise UserID stays 0, and the later calendar, page and role setup run
                // for user id 0.
                if (Users.Rows.Count > 0 && Users.Rows[0][0].ToString() != "") // Found
                {
                    Displayname = Users.Rows[0]["name"].ToString().Trim();
                    Lang = (LS.Enums.Language) Users.Rows[0]["language"];

                    if (Displayname == "") Displayname = UserDomain + @"\" + UserName;

                    UserID = (int)Users.Rows[0]["userid"];
                    int.TryParse(Users.Rows[0]["firstdayofweek"].ToString(), out Firstdayofweek);
                    NoMailAsUser = Utils.FixDbNull<bool>(Users.Rows[0]["NoMailAsUser"]);
                    // Only the first agent row is used. AgentID is taken only from an active row,
                    // so deactivated agents stay non-agents.
                    DataTable Agents = DB.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid=@p1", DB.NewDBParameter("@p1", UserID));
                    if (Agents.Rows.Count > 0)
                    {
                        Inactive = !Utils.FixDbNull<bool>(Agents.Rows[0]["active"]);
                        if (!Inactive)
                        {
                            AgentID = (int)Agents.Rows[0]["agentid"];
                        }
                    }

                    //now get calendar view from htbluser
                    CalendarView = int.Parse(Users.Rows[0]["calendarview"].ToString());

                    // A successful login is recorded only for users found in htblusers; the
                    // not-found branch logs nothing.
                    LoggingController.InsertLogin(true, HttpContext.Current.Request.UserHostAddress, UserDomain + @"\" + UserName);
                }
                else //Not found!
                {
                    Users = DB.ExecuteDataset("SELECT Displayname from tblADusers WHERE Username=@p1 and Userdomain=@p2",
                        DB.NewDBParameter("@p1", UserName), DB.NewDBParameter("@p2", UserDomain));

                    if (Users.Rows.Count > 0 && Users.Rows[0][0].ToString() != "")
                    {
                        Displayname = Users.Rows[0][0].ToString().Trim();
                    }
                    else Displayname = UserDomain + @"\" + UserName;
                }
            }
            else //Anonymous login on builtin admin account
            {
                IsAnonymous = true;
                IsAuthenticated = false;
                UserDomain = "..";
                UserName = "Unauthenticated";
                Displayname = "Built-in admin";

                // Unlike the authenticated branch, this one indexes Rows[0] without checking the
                // count. The built-in admin row must therefore exist, or this throws.
                DataTable Users = DB.ExecuteDataset("SELECT * FROM htblusers WHERE htblusers.username = @p1 AND htblusers.userdomain = @p2",
                    DB.NewDBParameter("@p1", UserName),
                    DB.NewDBParameter("@p2", UserDomain));
                UserID = (int)Users.Rows[0]["userid"];                
                int.TryParse(Users.Rows[0]["firstdayofweek"].ToString(), out Firstdayofweek);
                NoMailAsUser = Utils.FixDbNull<bool>(Users.Rows[0]["NoMailAsUser"]);

                //now get calendar view from htbluser
                CalendarView = int.Parse(Users.Rows[0]["calendarview"].ToString());

                DataTable Agents = DB.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid=@p1", DB.NewDBParameter("@p1", UserID));
                if (Agents.Rows.Count > 0)
                {
                    Inactive = !Utils.FixDbNull<bool>(Agents.Rows[0]["active"]);
                    if (!Inactive)
                    {
                        AgentID = (int)Agents.Rows[0]["agentid"];
                    }
                }
            }
            
            // These steps come after UserID, UserDomain and UserName are settled because each one
            // reads them. The cache is built last and is handed this object once roles and session
            // objects are in place.
            CalendarSettings = CalendarController.GetUserCalendarSettings(UserID);
            SetUserData();
            SetSessionObjects();
            Cache = new LS.WS.Exclude.JsHelpdeskCache(this).RefreshCache(HttpContext.Current.Session.SessionID, true);
        }

        /// <summary>
        /// Manual creation of a logonobject (for loginpage)
        /// </summary>
        public WebUser(string userdomain, string username, string pass)
        {
            // Login-page counterpart of the request-based constructor. It takes the credentials as
            // arguments instead of reading them from the request identity and sets CustomAuth on
            // both branches.
            Lang = (LS.Enums.Language)TranslationController.GetDefaultLanguage().Id;

            UserAgent = HttpContext.Current.Request.UserAgent;

            Browser = General.GetIEBrowserMode();

            // The built-in admin branch is taken only when all three arguments are "admin" and the
            // first tsysconfig row's adminlogin value parses as true. bool.Parse throws if that
            // value is DBNull or not a boolean text.
            if (userdomain == "admin" && username == "admin" && pass == "admin" && bool.Parse(DB.ExecuteScalar("SELECT TOP 1 adminlogin FROM TsysConfig").ToString()))
            {
                IsAnonymous = true;
                IsAuthenticated = false;
                CustomAuth = true;
                UserDomain = "..";
                UserName = "Unauthenticated";
                Displayname = "Built-in admin";
                DataTable Users = DB.ExecuteDataset("SELECT * FROM htblusers WHERE htblusers.username = @p1 AND htblusers.userdomain = @p2",
                    DB.NewDBParameter("@p1", UserName),
                    DB.NewDBParameter("@p2", UserDomain));

                // If the built-in admin row is missing, UserID stays 0 and setup continues with
                // that id instead of failing.
                if (Users.Rows.Count > 0)
                {
                    UserID = (int)Users.Rows[0]["userid"];
                    Lang = (LS.Enums.Language)Users.Rows[0]["language"];
                    int.TryParse(Users.Rows[0]["firstdayofweek"].ToString(), out Firstdayofweek);
                    NoMailAsUser = Utils.FixDbNull<bool>(Users.Rows[0]["NoMailAsUser"]);
                    DataTable Agents = DB.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid=@p1", DB.NewDBParameter("@p1", UserID));
                    if (Agents.Rows.Count > 0)
                    {
                        Inactive = !Utils.FixDbNull<bool>(Agents.Rows[0]["active"]);
                        if (!Inactive)
                        {
                            AgentID = (int)Agents.Rows[0]["agentid"];
                        }
                    }

                    //now get calendar view from htbluser
                    CalendarView = int.Parse(Users.Rows[0]["calendarview"].ToString());
                }
            }
            else
            {
                IsAnonymous = false;
                IsAuthenticated = true;
                CustomAuth = true;
                UserDomain = userdomain;
                UserName = username;
                // Stored for RefreshRoles, which resolves groups through CheckNTUser.GetGroups
                // because HttpContext carries no Windows identity on this path.
                this.pass = pass;
                DataTable Users = DB.ExecuteDataset("SELECT * FROM htblusers WHERE htblusers.username = @p1 AND htblusers.userdomain = @p2",
                    DB.NewDBParameter("@p1", UserName),
                    DB.NewDBParameter("@p2", UserDomain));

                if (Users.Rows.Count > 0 && Users.Rows[0][0].ToString() != "") //Found
                {
                    Displayname = Users.Rows[0]["name"].ToString().Trim();
                    Lang = (LS.Enums.Language)Users.Rows[0]["language"];

                    if (Displayname == "") Displayname = UserDomain + @"\" + UserName;

                    UserID = (int)Users.Rows[0]["userid"];
                    int.TryParse(Users.Rows[0]["firstdayofweek"].ToString(), out Firstdayofweek);
                    NoMailAsUser = Utils.FixDbNull<bool>(Users.Rows[0]["NoMailAsUser"]);
                    //now get calendar view from htbluser
                    CalendarView = int.Parse(Users.Rows[0]["calendarview"].ToString());

                    DataTable Agents = DB.ExecuteDataset("SELECT agentid, active FROM htblagents WHERE userid=@p1", DB.NewDBParameter("@p1", UserID));
                    if (Agents.Rows.Count > 0)
                    {
                        Inactive = !Utils.FixDbNull<bool>(Agents.Rows[0]["active"]);
                        if (!Inactive)
                        {
                            AgentID = (int)Agents.Rows[0]["agentid"];
                        }
                    }
                }
                else //Not found!
                {
                    Users = DB.ExecuteDataset("SELECT Displayname from tblADusers WHERE Username=@p1 and Userdomain=@p2",
                        DB.NewDBParameter("@p1", UserName), DB.NewDBParameter("@p2", UserDomain));

                    if (Users.Rows.Count > 0 && Users.Rows[0][0].ToString() != "")
                    {
                        Displayname = Users.Rows[0][0].ToString().Trim();
                    }
                    else Displayname = UserDomain + @"\" + UserName;
                }
            }
            CalendarSettings = CalendarController.GetUserCalendarSettings(UserID);
            SetUserData();
            SetSessionObjects();
            Cache = new LS.WS.Exclude.JsHelpdeskCache(this).RefreshCache(HttpContext.Current.Session.SessionID, true);
        }

        /// <summary>
        /// Lightweight constructor that only sets a display name. It makes no database or
        /// HttpContext calls, so roles are empty, UserID and AgentID are 0 and Lang has its enum
        /// default.
        /// </summary>
        public WebUser(string displayName) 
        { 
            Displayname = displayName;
        }

        public Enums.Language Lang { get; set; }
        public string AssetState { get { return this._assetState; } }
        public ArrayList WindowsGroups { get { return this._windowsGroups; } }
        public HashSet<Permission> WebRoles { get { return this._roles; } }
        public string WindowsName { get { return UserDomain + @"\" + UserName; } }

        public bool IsBrowserDeprecated
        {
            get
            {
                // Substring test on the mode text from General.GetIEBrowserMode: true only for
                // Internet Explorer 8, 9 or 10.
                return Browser.Contains("Internet Explorer 8") || Browser.Contains("Internet Explorer 9") || Browser.Contains("Internet Explorer 10");
            }
        }

        /// <summary>
        /// Per-user .NET date format, loaded once and cached in _dateFormat. The getter always
        /// returns the separators in quotes, so they are formatted literally and not replaced by
        /// the culture's date separator.
        /// </summary>
        public string DateFormat
        {
            get
            {
                if (_dateFormat == "")
                {
                    DataTable dt;
                    try
                    { 
                        // A missing tsyswebusers row makes Rows[0] throw, and the catch below then
                        // falls back to dd/MM/yyyy.
                        dt = DB.ExecuteDataset("select dateformat from tsyswebusers where username=@username", DB.NewDBParameter("@username", this.WindowsName));
                        _dateFormat = dt.Rows[0]["dateformat"].ToString();

                        string d = dt.Rows[0]["dateformat"].ToString();
                        // Only three stored formats are accepted, and anything else, including an
                        // empty value, becomes MM/dd/yyyy. For example, a stored "d.M.yy" yields
                        // MM/dd/yyyy.
                        if (d == "dd/MM/yyyy" || d == "MM/dd/yyyy" || d == "yyyy-MM-dd")
                        {
                            _dateFormat = dt.Rows[0]["dateformat"].ToString();
                        }
                        else
                        {
                            _dateFormat = "MM/dd/yyyy";
                        }
                        
                        if(this._dateFormat == "")
                        {
                            this._dateFormat = "dd/MM/yyyy";
                        }
                    }
                    catch
                    {
                        _dateFormat = "dd/MM/yyyy";
                    }
                    dt = null;
                }
                // Quoting step: "dd/MM/yyyy" becomes "dd'/'MM'/'yyyy" and "yyyy-MM-dd" becomes
                // "yyyy'-'MM'-'dd".
                return _dateFormat.Replace("/", "'/'").Replace("-","'-'");
            }
            // Caches and saves the value as given, without the three-format check the getter
            // applies. A later get returns whatever was set, with its separators quoted.
            set 
            {
                _dateFormat = value;
                DB.ExecuteNonQuery("update tsyswebusers set dateformat=@dateformat where username=@username", DB.NewDBParameter("@dateformat", value), DB.NewDBParameter("@username", this.WindowsName));
            }
        }

        public string JDateFormat
        {
            get
            {
                // Traced from the quoted form: "dd'/'MM'/'yyyy" becomes "dd/mm/yy", and
                // "yyyy'-'MM'-'dd" becomes "yy-mm-dd".
                return DateFormat.Replace("MM","mm").Replace("yyyy","yy").Replace("'/'", "/").Replace("'-'", "-");
            }
        }

        public string DateTimeFormat
        {
            get
            {
                // For the dd/MM/yyyy user this gives "dd'/'MM'/'yyyy HH:mm:ss", which still
                // carries the quoted separators.
                return DateFormat + " HH:mm:ss";
            }
        }

        public string ShortDateTimeFormat
        {
            get
            {
                return DateFormat + " HH:mm";
            }
        }

        public string ShortTimeFormat
        {
            get
            {
                return "HH:mm";
            }
        }
        public string TimeFormat
        {
            get
            {
                return "HH:mm";
            }
        }

        /// <summary>
        /// Builds a client-side pattern from the same user format. It picks the date and time parts
        /// for the requested kind, optionally shortens day and month, upper-cases the year and
        /// strips the quotes. twoDigitYear is accepted but not read.
        /// </summary>
        public string GetJMoment(Enums.DateTimeFormats format, bool twoDigitDay = false, bool twoDigitMonth = true, bool twoDigitYear = false)
        {
            string jDateformat = "";
            switch (format)
            {
                case Enums.DateTimeFormats.Date:
                    jDateformat = DateFormat;
                    break;

                case Enums.DateTimeFormats.ShortDateTime:
                    jDateformat = DateFormat + " HH:mm";
                    break;

                case Enums.DateTimeFormats.DateTime:
                    jDateformat = DateFormat + " HH:mm:ss";
                    break;

                case Enums.DateTimeFormats.LongDateTime:
                    jDateformat = DateFormat + " HH:mm:ss.fff";
                    break;

                case Enums.DateTimeFormats.ShortTime:
                    jDateformat = "HH:mm";
                    break;

                case Enums.DateTimeFormats.Time:
                    jDateformat = "HH:mm:ss";
                    break;

                case Enums.DateTimeFormats.LongTime:
                    jDateformat = "HH:mm:ss.fff";
                    break;

                default:
                    jDateformat = DateFormat;
                    break;
            }
            
            // With the default twoDigitDay=false, a Date request for dd/MM/yyyy traces as
            // "dd'/'MM'/'yyyy" to "D'/'MM'/'yyyy", and then to "D/MM/YYYY" after the year and
            // quote replacements below.
            if (!twoDigitDay)
            {
                jDateformat = jDateformat.Replace("dd", "D");
            }

            // Month shortening is off by default, so "MM" is kept unless the caller passes false.
            // Time parts such as "mm" are lower-case and never touched.
            if (!twoDigitMonth)
            {
                jDateformat = jDateformat.Replace("MM", "M");
            }

            jDateformat = jDateformat.Replace("yyyy", "YYYY").Replace("'/'", "/").Replace("'-'", "-");

            return jDateformat;
        }

        /// <summary>
        /// Loads per-user page data, permissions and client info. GetPageID runs first so that the
        /// tsyswebusers row exists before the sortascending query at the end reads Rows[0];
        /// RefreshRoles runs before the IsInRole check below.
        /// </summary>
        public void SetUserData()
        {
            GetPageID();

            this.RefreshRoles();
            this.IP = HttpContext.Current.Request.UserHostAddress;

            // The mere presence of a NoProbe app setting, with any value, skips the NetBIOS probe.
            // Computer then holds empty Computername and Domain entries, so readers always find
            // both keys.
            if (System.Configuration.ConfigurationManager.AppSettings["NoProbe"] == null)
            {
                this.Computer = General.NetbiosProbe(this.IP, 3000);
            }
            else
            {
                this.Computer = new Dictionary<string, string>();
                this.Computer["Computername"] = "";
                this.Computer["Domain"] = "";
            }

            DataTable dt = DB.ExecuteDataset("select assetstate from tsysconfig");
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["assetstate"] != DBNull.Value)
                {                
                    _assetState = (string)dt.Rows[0]["assetstate"] ?? "";
                    // For a 32-character state the asset count is appended as text. For example, a
                    // 32-character value and 15 counted assets give a 34-character string ending
                    // in "15". A failed count leaves the state unchanged.
                    if (_assetState.Length == 32)
                    {
                        int assets = 0;
                        try
                        {
                            assets = (int)DB.ExecuteScalar("select count(*) as total from tblassets where assettype <> 208");
                            this._assetState += assets;
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {                
                    _assetState = "";
                }
            }
            // Users without asset-management access get a helpdesk tab ensured on their page.
            // Users with it only get one through GetPageID when their default tabs are first
            // created.
            if (!IsInRole(Permission.AccessAssetManagement))
            {
                WebUser.SetHelpdeskTab(PageID);

            }
            dt = DB.ExecuteDataset("SELECT sortascending FROM tsysWebUsers WHERE username = @p1", DB.NewDBParameter("@p1", WindowsName));
            // Direct cast: a DBNull in sortascending throws InvalidCastException here and aborts
            // the constructor.
            sortAscending = (bool) dt.Rows[0]["sortascending"];
        }

        /// <summary>
        /// Resolves this user's dashboard page id, creating the tsyswebusers row on a first visit.
        /// It also seeds the default tabs whenever the page has no non-helpdesk tab.
        /// </summary>
        private void GetPageID()
        {
            int id;
            DataTable dt = DB.ExecuteDataset("SELECT * FROM tsyswebusers WHERE username=@username", DB.NewDBParameter("@username", WindowsName));
            if (dt.Rows.Count > 0)
            {
                PageID = Convert.ToInt32(dt.Rows[0]["pageid"]);
            }
            else 
            {
                // The date format for a new row is chosen from the first letter of the short date
                // pattern of the browser's first Accept-Language culture. For example, en-US
                // "M/d/yyyy" gives MM/dd/yyyy, a "d" pattern gives dd/MM/yyyy and a "y" pattern
                // gives yyyy-MM-dd.
                _dateFormat = "dd/MM/yyyy";
                try
                {
             	    System.Globalization.CultureInfo ci =  System.Globalization.CultureInfo.CreateSpecificCulture(HttpContext.Current.Request.UserLanguages[0]);
                    if (Strings.Left(ci.DateTimeFormat.ShortDatePattern, 1) == "M")
                        _dateFormat = "MM/dd/yyyy";
                    else if (Strings.Left(ci.DateTimeFormat.ShortDatePattern, 1) == "d")
                        _dateFormat = "dd/MM/yyyy";
                    else if (Strings.Left(ci.DateTimeFormat.ShortDatePattern, 1) == "y")
                        _dateFormat = "yyyy-MM-dd";
                }
                catch
                {
                    // Also covers a request with no language header, where UserLanguages[0]
                    // throws, and a culture name that CreateSpecificCulture rejects.
                    _dateFormat = "dd/MM/yyyy";
                }
                
                DB.ExecuteInsert("INSERT tsyswebusers (username,Dateformat) values (@username,@dateformat)", out id, 
                    DB.NewDBParameter("@username", WindowsName),
                    DB.NewDBParameter("@dateformat", _dateFormat));
                // The id returned by ExecuteInsert becomes the page id. Because _dateFormat is now
                // set, DateFormat will not read the row back during this session.
                PageID = id;
            }
            // Check if there is at least 1 tab, insert new if not
            if (DB.ExecuteDataset("SELECT TemplateID FROM tsysWebTabs WHERE PageID = @p1 AND (Helpdesk <> 1 OR Helpdesk IS NULL)", DB.NewDBParameter("@p1", PageID)).Rows.Count == 0)
            {
                // Seeds the six default tabs in sort order 1 to 6. Each tab id from ExecuteInsert
                // is reused as @tabid for the control rows that follow, which place controls by
                // control id, row and column, with optional XML state.
                DB.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('Main page',@PageID,6, 1, 0)", out id, DB.NewDBParameter("@PageID", PageID));

                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,14,1,3,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,2,2,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,11,4,3,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,10,5,3,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,26,6,3,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,12,2,1,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,18,4,1,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,13,3,1,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,5,1,'<state><chartreport>web50repchartAssettype</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,3,2,'<state><chartreport>web50repChartAssetSum</chartreport><charttype>Column</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>false</showlegend><legendposition>e</legendposition></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,9,5,1,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,34,2,3,NULL)", DB.NewDBParameter("@tabID", id));
                DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,33,1,1,NULL)", DB.NewDBParameter("@tabID", id));
                DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,45,3,3,NULL)", DB.NewDBParameter("@tabID", id));
                DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,31,1,2,NULL)", DB.NewDBParameter("@tabID", id));

                /// Servers
                DB.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder, GlobalTabs) VALUES ('Servers',@PageID,6,2,0)", out id, DB.NewDBParameter("@PageID", PageID));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>4</SelectPage></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,15,1,3,'<state><domain></domain><domainrole>2</domainrole><days>7</days></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,25,1,1,'<state><days>7</days><title>Server errors</title><top>50</top><height>350</height><filters><filt><filter>1</filter><operator>1</operator><selector>3</selector></filt><filt><filter>2</filter><operator>1</operator><selector>9</selector></filt><filt><filter>3</filter><operator>1</operator><selector>9</selector></filt></filters></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,25,2,1,'<state><days>7</days><title>Domain controller errors</title><top>50</top><height>350</height><filters><filt><filter>1</filter><operator>1</operator><selector>3</selector></filt><filt><filter>4</filter><operator>1</operator><selector>9</selector></filt><filt><filter>5</filter><operator>1</operator><selector>9</selector></filt></filters></state>')", DB.NewDBParameter("@tabid", id));                
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,2,2,'<state><report>web40repallservers</report><reporttitle>Server: All servers</reporttitle><height>350</height></state>')", DB.NewDBParameter("@tabid", id));

                /// Software
                DB.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('Software',@PageID,6,3,0)", out id, DB.NewDBParameter("@PageID", PageID));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,2,2,'<state><SelectPage>2</SelectPage></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,4,1,2,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,19,1,3,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,24,2,3,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,17,1,1,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,3,2,'<state><report>web40repsoftchangeslast24h</report><reporttitle>Software: Changes in the last 24 hours</reporttitle><height>350</height></state>')", DB.NewDBParameter("@tabid", id));

                /// Hardware
                DB.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('Hardware',@PageID,3,4,0)", out id, DB.NewDBParameter("@PageID", PageID));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,2,2,'<state>  <SelectPage>3</SelectPage></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,6,4,2,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,5,1,2,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repbiosage</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repchartcompmanufacturer</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,16,3,1,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,3,2,'<state><SelectPage>7</SelectPage></state>')", DB.NewDBParameter("@tabid", id));

                /// Active Directory
                DB.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('Active Directory',@PageID,2,5,0)", out id, DB.NewDBParameter("@PageID", PageID));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,7,1,1,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,8,2,1,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,2,2,2,'')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>6</SelectPage></state>')", DB.NewDBParameter("@tabid", id));

                /// General
                DB.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,GlobalTabs) VALUES ('General',@PageID,6,6,0)", out id, DB.NewDBParameter("@PageID", PageID));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,15,2,3,'<state><domain></domain>  <domainrole>3</domainrole>  <days>7</days></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,1,1,2,'<state><SelectPage>5</SelectPage></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,22,1,3,'<state><bookmarks><b><title>Google</title><link>http://www.google.com</link></b><b><title>Ralvorix</title><link>http://www.ralvorix.example/</link></b></bookmarks></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,2,1,'<state><chartreport>web50repchartwinlang</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,21,1,1,'<state><chartreport>web50repchartwinOS</chartreport><charttype>Pie</charttype><txtheight>auto</txtheight><txtshowtop>100</txtshowtop><showdata>false</showdata><showlegend>true</showlegend><legendposition>e</legendposition></state>')", DB.NewDBParameter("@tabid", id));
                DB.ExecuteNonQuery("INSERT INTO tsyswebTabControls (TabID,ControlID,RowID,ColumnID,state) values (@tabid,20,2,2,'<state><report>web50repallscanningerrors</report><reporttitle>Error: All scanning errors</reporttitle><height>350</height></state>')", DB.NewDBParameter("@tabid", id));

                // Set the helpdesk tab..
                WebUser.SetHelpdeskTab(PageID);
            }
        }

        /// <summary>
        /// Rebuilds the group list and the permission set from scratch. The sources are the
        /// built-in admin rule, web role membership through groups or the account name, and the
        /// htblusers.Roleid fallback. WebsiteAccess is then added on its own rule.
        /// </summary>
        public void RefreshRoles()
        {
            var permissions = new List<Permission>();

            //Windows groups
            _windowsGroups.Clear(); // reset!
            _roles.Clear(); // reset
            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                // The signed-in Windows account: under Windows authentication the request's user is the logon user's
                // identity (Request.LogonUserIdentity, which Mono's System.Web does not implement).
                WindowsIdentity logonUserIdentity = HttpContext.Current.User.Identity as WindowsIdentity;
                if (logonUserIdentity != null)
                {
                    if (logonUserIdentity.Groups != null)
                    {
                        // Each group SID is translated to a readable DOMAIN\Group name. If
                        // translation fails, the raw SID string is stored; if even that fails, the
                        // group is skipped and the loop continues.
                        foreach (IdentityReference group in logonUserIdentity.Groups)
                        {
                            try
                            {
                                _windowsGroups.Add(group.Translate(typeof(NTAccount)).ToString());
                            }
                            catch
                            {
                                try
                                {
                                    _windowsGroups.Add(group.Value);
                                }
                                catch
                                { }
                            }
                        }
                    }
                }
            }
            else //custom authenticated
            {
                // Requests that are not Windows-authenticated get their groups from CheckNTUser
                // using the stored domain, user and password.
                foreach (object o in CheckNTUser.GetGroups(UserName, pass, UserDomain))
                {
                    _windowsGroups.Add(o.ToString());
                }
            }

            // Get mapped windows groups..
            MappedWindowsGroups = new List<string>();

            //Get permissions from Webroles

            //If this is builtin admin: give all permissions
            if (UserDomain == ".." && UserName.ToLower() == "unauthenticated")
            {
                // The built-in admin account receives every value defined in the Permission enum.
                permissions = Enum.GetValues(typeof(Permission)).Cast<Permission>().ToList();
            }
            else
            {
                Dictionary<int, WebRole> roles = WebroleController.GetCachedWebRoles();
                List<string> tolowergroups = _windowsGroups.Cast<string>().ToList().ConvertAll(d => d.ToLower());
                Dictionary<int, WebRole> groups = roles.Where(x => x.Value.Members.Any(l => tolowergroups.Contains(l.ToLower()) || l.ToLower() == (UserDomain + "\\" + UserName).ToLowerInvariant().Trim())).ToDictionary(i => i.Key, i => i.Value);

                // Check now for case where usergroup exists yet not found in domain (maybe a Linux user)
                if (groups.Count == 0)
                {
                    // The Roleid fallback is used only when no role matched by membership. Its
                    // permissions go through the shared loop below, and a Roleid that no cached
                    // role has leaves the permissions empty.
                    DataTable dt = DB.ExecuteDataset("SELECT Roleid FROM htblusers WHERE userdomain = @domain AND username = @username AND Roleid IS NOT NULL",
                        DB.NewDBParameter("@domain", UserDomain), DB.NewDBParameter("@username", UserName));
                    if (dt.Rows.Count > 0)
                    {
                        var role = WebroleController.GetCachedWebRole((int) dt.Rows[0]["Roleid"]);
                        if (role != null)
                        {
                            permissions = role.Permissions;
                        }
                    }
                }
                else
                {
                    // Get list of mapped windows groups..
                    MappedWindowsGroups = _windowsGroups.Cast<string>().ToList().ToList().Where(x => roles.Any(y => y.Value.Members.Any(l => x.ToLower() == l.ToLower()))).ToList();
                    // MappedWindowsGroups keeps only those of the user's groups that appear as a
                    // member of any role. The user's own account name is added when it is listed
                    // directly in some role.
                    if (roles.Any(x => x.Value.Members.Any(y => y.ToLower() == (UserDomain + "\\" + UserName).ToLowerInvariant().Trim())))
                    {
                        MappedWindowsGroups.Add(UserDomain + "\\" + UserName);
                    }
                    
                    // Merges the permissions of every matched role. Overlapping permissions are
                    // added once because of the Contains check and the HashSet.
                    foreach (var group in groups)
                    {
                        foreach (Permission p in group.Value.Permissions)
                        {
                            if (!this._roles.Contains(p))
                            {
                                this._roles.Add(p);
                            }
                        }
                    }
                }

            }
            foreach (var permission in permissions)
            {
                if (!this._roles.Contains(permission))
                {
                    this._roles.Add(permission);
                }
            }

            // Websiteaccess
            {
                // Reads the first tsysConfig row without a count check, so an empty table throws
                // here. The built-in admin always gets WebsiteAccess.
                var web = DB.ExecuteDataset("SELECT TOP 1 WebsiteAccess FROM tsysConfig");
                string webmembers = web.Rows[0]["WebsiteAccess"].ToString();
                if (this.CheckUserWebsiteAccess(webmembers) || (UserDomain == ".." && UserName.ToLower() == "unauthenticated"))
                {
                    this._roles.Add(Permission.WebsiteAccess);
                }
            }
        }

        private bool CheckUserWebsiteAccess(string members)
        {
            // empty list returns true by default
            if (string.IsNullOrEmpty(members.Trim())) return true;

            // we parse the list of members
            foreach (string m in members.Split(Convert.ToChar(",")))
            {
                // check user's windows group membership
                foreach (var group in this._windowsGroups)
                {
                    if (group.ToString().ToLowerInvariant().Trim() == m.ToLowerInvariant().Trim()) return true;
                }

                // check username match
                if ((UserDomain + "\\" + UserName).ToLowerInvariant().Trim() == m.ToLowerInvariant().Trim()) return true;
            }
           
            return false;

        }

        /// <summary>
        /// Reads only the set built by RefreshRoles, so permissions are as current as the last
        /// refresh.
        /// </summary>
        public bool IsInRole(Permission rolename)
        {
            return this._roles.Contains(rolename);
        }

        /// <summary>
        /// Sends the user to noaccess.aspx with nowebsiteaccess=true when WebsiteAccess is missing.
        /// Response.Redirect with its default arguments also ends the current response.
        /// </summary>
        public void CheckUserWebsiteAccess()
        {
            if (!this.IsInRole(Permission.WebsiteAccess))
            {
                    HttpContext.Current.Response.Redirect((General.PathPrefix() + "noaccess.aspx?failed=1&nowebsiteaccess=true"));
            }
        }

        /// <summary>
        /// Website access is checked before the specific permission, so a user without site access
        /// is redirected for that reason first.
        /// </summary>
        public void CheckRoleRedirect(Permission rolename)
        {
            CheckUserWebsiteAccess();
            if (!IsInRole(rolename))
            {
                    // The query string carries the permission's Description attribute text, or its
                    // enum name when the permission has no description.
                    HttpContext.Current.Response.Redirect((General.PathPrefix() + "noaccess.aspx?failed=1&permission=" + GetPermissionDescription(rolename)));
            }
        }

        /// <summary>
        /// Same pattern for agents: site access first, then IsAgent, with the fixed permission text
        /// Agent.
        /// </summary>
        public void CheckAgentRedirect()
        {
            this.CheckUserWebsiteAccess();
            if (!IsAgent())
            {
                    HttpContext.Current.Response.Redirect((General.PathPrefix() + "noaccess.aspx?failed=1&permission=Agent"));
            }
        }

        /// <summary>
        /// Passes if the user holds any one of the listed permissions. Descriptions of all of them
        /// are collected for the redirect text. Unlike the other checks, this one does not test
        /// website access first.
        /// </summary>
        public void CheckOrRolesRedirect(params Permission[] webroles)
        {
            bool role = false;
            List<string> items = new List<string>();
            foreach (Permission wr in webroles)
            {
                if (IsInRole(wr))
                {
                    role = true;
                }
                items.Add(GetPermissionDescription(wr));
            }
            if (!role)
            {
                    HttpContext.Current.Response.Redirect((General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + string.Join(", ", items)), true);
            }
        }

        /// <summary>
        /// The culture is computed lazily and every language maps to en-US, because the switch has
        /// only a default branch. The setter ignores its value and only clears the cache, so the
        /// next read recomputes it.
        /// </summary>
        public string LanguageCulture
        {
            get
            {
                if (this.languageCulture == "")
                {
                    switch (this.Lang)
                    {
                        default:
                            this.languageCulture = "en-US";
                            break;
                    }
                }
                return languageCulture;
            }
            set
            {
                this.languageCulture = "";
            }
        }

        /// <summary>
        /// The setter saves to tsyswebusers. Writing the public sortAscending field directly
        /// changes only the in-memory value.
        /// </summary>
        public bool SortAscending
        {
            get
            {
                return sortAscending;
            }
            set
            {
                sortAscending = value;
                DB.ExecuteNonQuery("update tsyswebusers set sortascending=@sortascending where username=@username", DB.NewDBParameter("@sortascending", value), DB.NewDBParameter("@username", this.WindowsName));
            }
        }

        /// <summary>
        /// Reads the DescriptionAttribute on the enum member by reflection and falls back to the
        /// member name when it has none.
        /// </summary>
        public static string GetPermissionDescription(Permission value)
        {
            DescriptionAttribute[] attributes =
               (DescriptionAttribute[])value.GetType().GetField(value.ToString())
               .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        public bool IsAgent()
        {
            // True only when an active agent row supplied AgentID during construction.
            return this.AgentID != 0;
        }

        /// <summary>
        /// Replaces any previous dictionary with fresh entries: five keys with empty strings and
        /// "newticket" set to -5.
        /// </summary>
        private void SetSessionObjects()
        {
            this.SessionObjects = new Dictionary<string, object>();
            this.SessionObjects.Add("firstrun", "");
            this.SessionObjects.Add("brows", "");
            this.SessionObjects.Add("updatecheck", "");
            this.SessionObjects.Add("assetcount", "");
            this.SessionObjects.Add("maxassets", "");
            this.SessionObjects.Add("newticket", -5);

        }

        /// <summary>
        /// Check if a helpdesk tab exists for the given pageID, create if not.
        /// </summary>
        /// <param name="pid"></param>
        public static void SetHelpdeskTab(int pid, int userid = -1)
        {
            // Get right page..
            string pageid = pid.ToString();
            if (userid != -1)
            {
                var dbU = DB.ExecuteDataset("SELECT TOP 1 PageID from tsysWebUsers INNER JOIN htblusers ON htblusers.userdomain + '\\' + htblusers.username = tsysWebUsers.Username WHERE htblusers.userid = @userid", DB.NewDBParameter("@userid", userid));
                if (dbU.Rows.Count == 0)
                {
                    pageid = "";
                }
                else
                {
                    pageid = dbU.Rows[0][0].ToString();
                }
            }
            if (pageid != "")
            {
                // Creates the helpdesk tab only when the page has none with Helpdesk=1, so
                // repeated calls add no duplicates. Sort order 1000 places it after the default
                // tabs, which use 1 to 6.
                if (DB.ExecuteDataset("SELECT TabID FROM tsysWebTabs WHERE Helpdesk = 1 AND PageID = @pageID", DB.NewDBParameter("@pageID", pageid)).Rows.Count == 0)
                {
                    int id;
                    DB.ExecuteInsert("INSERT INTO tsysWebTabs (TabName,PageID,TemplateID,Sortorder,Helpdesk) VALUES ('Helpdesk',@PageID,6, 1000, 1)", out id, DB.NewDBParameter("@PageID", pageid));
                    DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,36,2,3,NULL)", DB.NewDBParameter("@tabID", id));
                    DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,34,1,3,NULL)", DB.NewDBParameter("@tabID", id));
                    DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,33,2,1,NULL)", DB.NewDBParameter("@tabID", id));
                    DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,32,1,1,NULL)", DB.NewDBParameter("@tabID", id));
                    DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,21,2,2,'<bc.State>    <chartreport>web50repchartHDTicketTypesSummary</chartreport>    <charttype>Pie</charttype>    <txtheight>auto</txtheight>    <txtshowtop>100</txtshowtop>    <showdata>true</showdata>    <showlegend>true</showlegend>    <legendposition>ne</legendposition>  </bc.State>')", DB.NewDBParameter("@tabID", id));
                    DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,31,1,2,NULL)", DB.NewDBParameter("@tabID", id));
                    // The state XML embeds the first report id from htblreports as its report
                    // value, so that table needs at least one row for this insert to be built.
                    DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,37,3,3,@state)", DB.NewDBParameter("@tabID", id),
                        DB.NewDBParameter("@state", "<state><report>" + DB.ExecuteScalar("SELECT TOP 1 reportid FROM htblreports").ToString() + "</report><reporttitle>My teammates</reporttitle><height>200</height><top>100</top></state>"));
                    DB.ExecuteNonQuery("INSERT INTO tsysWebTabControls (TabID,ControlID,RowID,ColumnID,state) VALUES (@tabID,39,3,1,'<state><report>1</report><reporttitle>State by Agent</reporttitle><excludestates>1</excludestates></state>')", DB.NewDBParameter("@tabID", id));
                }
            }
        }

    }
}
