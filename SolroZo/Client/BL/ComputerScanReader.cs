/*
 * Collects an inventory of the local Windows machine into a WindowsScan: computer name, OS version
 * flags, local IP, service pack, hardware identifiers, MAC address, domain role, uptime, the
 * logged-on user and that user's SID. ScanComputer works in a fixed order. It first reads the
 * version from NetWkstaGetInfo to set the version flags, then runs a series of WMI queries over
 * one shared root\cimv2 scope, each wrapped in its own try block. Later steps read fields that
 * earlier ones set: the serial-number step reads Manufacturer, OScode combines the version, the
 * other-type description and the product type, and the SID lookup needs IsWin2000 plus the user
 * name and domain parsed from GetCurrentUser. The private helpers pass results back only through
 * out parameters, return values or fields of the scan they are given, and keep no state between
 * calls.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.BL.Scanning.Global;
using static Ralvorix.Echo.Client.BL.Scanning.Regconvertor;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Client.IBL;
using Microsoft.Win32;
using Ralvorix.Scanning.Utils;

namespace Ralvorix.Echo.Client.BL
{
    /// <summary>
    /// The class has no fields, so each ScanComputer call builds and returns a fresh WindowsScan.
    /// </summary>
    public class ComputerScanReader : IComputerScanReader
    {
        /// <summary>
        /// Each WMI section catches and logs its own errors, so one failing query leaves its fields
        /// at their defaults and the rest of the scan goes on.
        /// </summary>
        public IComputerScan ScanComputer()
        {
            var scan = new WindowsScan();
            scan.Computername = Environment.MachineName;
            // Both parts must be assigned before the out call, but GetNetbiosInfo overwrites them
            // with "0" before it tries the API.
            string osVersionMaj = "";
            string osVersionMin = "";
            // Returns "0" and "0" on failure, which gives "0.0" and so WindowsVersion.Other.
            GetNetbiosInfo(scan.Computername, out osVersionMaj, out osVersionMin);

            // The major and minor numbers are joined with a dot, e.g. 6 and 1 give "6.1", which
            // GetWindowsVersion maps to Win7.
            WindowsScan.WindowsVersion windowsVersion = GetWindowsVersion(osVersionMaj + "." + osVersionMin);

            scan.IsWin2000 = windowsVersion == WindowsScan.WindowsVersion.Win2000;
            // These comparisons rely on the numeric order of the WindowsVersion enum members, so a
            // later release counts as "or higher" only if its member has a larger value.
            scan.IsVistaOrHigher = windowsVersion >= WindowsScan.WindowsVersion.WinVista;
            scan.IsWin7OrHigher = windowsVersion >= WindowsScan.WindowsVersion.Win7;
            scan.IsWin10OrHigher = windowsVersion >= WindowsScan.WindowsVersion.Win10;
            // This is true only for a 32-bit process running under WOW64 on 64-bit Windows.
            scan.IsWOW64 = Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess;
            scan.LastknownIP = ScanningUtils.GetLocalIPv4Addres();

            var os = Environment.OSVersion;
            // The last character of the service pack text is taken as the number, e.g. "Service
            // Pack 3" gives 3.
            if (string.IsNullOrWhiteSpace(os.ServicePack))
                scan.WindowsServicepack = 0;
            else
                scan.WindowsServicepack = Convert.ToInt32(MyStrings.Right(os.ServicePack, 1));

            // The one-minute connection timeout and this scope are shared by every query below
            // that assigns query.Scope; each of those queries sets its own fifteen-minute timeout.
            var conn = new ConnectionOptions { Timeout = new TimeSpan(0, 1, 0) };
            var scope = new ManagementScope(@"root\cimv2", conn);
            // Holds the product Version from Win32_ComputerSystemProduct until the manufacturer
            // check decides whether it replaces Model.
            string rdpm = "";

            #region Windows version

            // Only the four named properties are fetched; if one is null, its ToString throws, and
            // the catch leaves that field and the ones after it unset.
            using (var query = new ManagementObjectSearcher("select version, CurrentTimeZone, OtherTypeDescription, description from Win32_OperatingSystem"))
            {
                try
                {
                    // ReturnImmediately with Rewindable off streams the results for a single
                    // forward pass, which is all the one foreach below needs.
                    query.Options.ReturnImmediately = true;
                    query.Options.Rewindable = false;
                    query.Options.Timeout = new TimeSpan(0, 15, 0); // 15 minutes
                    query.Scope = scope;

                    // If more than one instance came back, the last one's values would be the ones
                    // kept.
                    foreach (var obj in query.Get())
                    {
                        scan.Windowsversion = obj["version"].ToString();
                        scan.WindowsDescription = obj["description"].ToString();
                        // CurrentTimeZone is the offset from UTC in minutes, so "-300" is kept as
                        // it is and "0" gets no sign.
                        scan.bias = obj["CurrentTimeZone"].ToString();
                        // A positive offset gets a plus sign, e.g. "60" becomes "+60"; negative
                        // values already carry their sign.
                        if (Convert.ToInt32(scan.bias) > 0)
                            scan.bias = "+" + scan.bias;
                        // A cast rather than ToString, so a missing value stores null instead of
                        // throwing; the OScode step handles that null.
                        scan.WindowsOtherTypeDescription = (string)obj["OtherTypeDescription"];
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
            #endregion

            #region Manufacturer, Model
            using (var query = new ManagementObjectSearcher("select Manufacturer, Model from Win32_ComputerSystem"))
            {
                try
                {
                    query.Options.ReturnImmediately = true;
                    query.Options.Rewindable = false;
                    query.Options.Timeout = new TimeSpan(0, 15, 0); // 15 minutes
                    query.Scope = scope;

                    foreach (var obj in query.Get())
                    {
                        // Tabs are removed before trimming, so "\tModel A \t" becomes "Model A".
                        scan.Manufacturer = obj["Manufacturer"].ToString().Replace("\t", "").Trim();
                        // Unlike Manufacturer, Model is capped at 255 characters after cleaning.
                        scan.Model = MyStrings.Left(obj["Model"].ToString().Replace("\t", "").Trim(), 255);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
            #endregion

            #region Serial Number
            using (var query = new ManagementObjectSearcher("select Version, IdentifyingNumber FROM Win32_ComputerSystemProduct"))
            {
                try
                {
                    query.Options.ReturnImmediately = true;
                    query.Options.Rewindable = false;
                    query.Options.Timeout = new TimeSpan(0, 15, 0); // 15 minutes
                    query.Scope = scope;

                    foreach (var obj in query.Get())
                    {
                        // Trim already drops leading and trailing tabs, so Replace only removes
                        // tabs inside the text.
                        rdpm = obj["Version"].ToString().Trim().Replace("\t", "");
                        scan.SerialNumber = obj["IdentifyingNumber"].ToString().Trim();
                    }

                    // This relies on the earlier Manufacturer query having set a value; if that is
                    // null, this throws and is caught below.
                    if (scan.Manufacturer.ToLowerInvariant().Contains("lenovo"))
                    {
                        // For Lenovo machines, the product Version replaces the model.
                        scan.Model = rdpm;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
            #endregion

            #region MAC Address
            // The filter leaves out adapters without IP enabled or without a MAC, and MacAddress
            // stays unset when none qualify.
            using (var query = new ManagementObjectSearcher("SELECT MACaddress FROM Win32_NetworkAdapterConfiguration where IPEnabled=true and MACaddress IS NOT NULL"))
            {
                try
                {
                    query.Options.ReturnImmediately = true;
                    query.Options.Rewindable = false;
                    query.Options.Timeout = new TimeSpan(0, 15, 0); // 15 minutes
                    query.Scope = scope;

                    foreach (var obj in query.Get())
                    {
                        // When there are several enabled adapters, the last one returned wins.
                        scan.MacAddress = obj["MACaddress"].ToString().Trim();
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
            #endregion

            #region Is part of domain / Is Domain Controller

            // A failure here leaves PartOfDomain, IsDomainController and WindowsProducttype as the
            // WindowsScan constructor set them.
            using (var query = new ManagementObjectSearcher("select domainrole from Win32_Computersystem"))
            {
                try
                {
                    query.Options.ReturnImmediately = true;
                    query.Options.Rewindable = false;
                    query.Options.Timeout = new TimeSpan(0, 15, 0); // 15 minutes
                    query.Scope = scope;

                    foreach (var obj in query.Get())
                    {
                        // DomainRole is compared as text; a value outside "0" to "5" keeps
                        // PartOfDomain true and leaves WindowsProducttype unchanged.
                        var role = obj["domainrole"].ToString();

                        // Both flags are reset for each instance before the role narrows them,
                        // e.g. role "1" keeps PartOfDomain true and IsDomainController false.
                        scan.PartOfDomain = true;
                        scan.IsDomainController = false;

                        // Domain roles 0 and 2 mean a standalone machine, and 4 and 5 mean a
                        // domain controller.
                        if (role == "0" || role == "2")
                            scan.PartOfDomain = false;
                        if (role == "4" || role == "5")
                            scan.IsDomainController = true;

                        // Workstation roles map to 1, domain controllers to 2 and servers to 3;
                        // these codes are tested when OScode is built below.
                        switch (role)
                        {
                            case "0":
                                scan.WindowsProducttype = 1;
                                break;
                            case "1":
                                scan.WindowsProducttype = 1;
                                break;
                            case "2":
                                scan.WindowsProducttype = 3;
                                break;
                            // Role "3", a member server, gives type 3, so OScode later gets the
                            // "S" suffix.
                            case "3":
                                scan.WindowsProducttype = 3;
                                break;
                            case "4":
                                scan.WindowsProducttype = 2;
                                break;
                            case "5":
                                scan.WindowsProducttype = 2;
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            // OScode is built only after both the OS query and the domain-role query, because it
            // combines values from each.
            scan.OScode = scan.Windowsversion;
            // An empty string is skipped, and a null appends nothing.
            if (scan.WindowsOtherTypeDescription != "")
                scan.OScode += scan.WindowsOtherTypeDescription;

            // Server and domain-controller types get an "S" suffix, e.g. "6.1.7601S".
            if (scan.WindowsProducttype == 2 || scan.WindowsProducttype == 3)
                scan.OScode += "S";
            #endregion

            // ReleaseId and UBR are read only for version 10.0. The WOW6432Node path is tried
            // first, then the native one.
            if (scan.OScode.StartsWith("10.0"))
            {
                // ReleaseId is read as a string and UBR as a DWORD by separate helpers; the checks
                // below treat "not found" for ReleaseId and an empty value for UBR as missing.
                scan.OSVersion = RegistryConfigManager.GetRegistryValue(RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\WOW6432Node\Microsoft\Windows NT\CurrentVersion", "ReleaseId");
                scan.OSBuildnumber = RegistryConfigManager.GetRegistryValueDWord(RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\WOW6432Node\Microsoft\Windows NT\CurrentVersion", "UBR");
                if (string.IsNullOrWhiteSpace(scan.OSBuildnumber))
                {
                    scan.OSBuildnumber = RegistryConfigManager.GetRegistryValueDWord(RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "UBR");
                    // If UBR is missing from both paths, the build number falls back to "0".
                    if (string.IsNullOrWhiteSpace(scan.OSBuildnumber)) scan.OSBuildnumber = "0";
                }
                // The text is lowercased and trimmed first, so "Not Found " also counts as
                // missing.
                if (scan.OSVersion.ToLowerInvariant().Trim() == "not found")
                {
                    scan.OSVersion = RegistryConfigManager.GetRegistryValue(RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId");
                    // If ReleaseId is missing from both paths, OSVersion ends up null.
                    if (scan.OSVersion.ToLowerInvariant().Trim() == "not found") scan.OSVersion = null;
                }
            }

            // SystemUpTime in this performance class is in seconds, and it is stored as its string
            // form.
            using (var query = new ManagementObjectSearcher("select systemuptime from Win32_PerfFormattedData_PerfOS_System"))
            {
                try
                {
                    query.Options.ReturnImmediately = true;
                    query.Options.Rewindable = false;
                    query.Options.Timeout = new TimeSpan(0, 15, 0); // 15 minutes
                    query.Scope = scope;

                    foreach (var obj in query.Get())
                    {
                        scan.Uptime = obj["systemuptime"].ToString();
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            // The user is read only after the OS queries, because GetUserSid, reached from here,
            // checks IsWin2000 and RefreshCurrentUser uses Computername for local accounts.
            RefreshCurrentUser(scan);

            // The domain comes from a Winapi call rather than from WMI, so it is independent of
            // whether the WMI sections above succeeded.
            scan.Computerdomain = Winapi.GetCurrentNetBiosDomainAPI();
            // Example: domain "CORP" and computer "PC01" give "CORP\PC01\1".
            scan.ComputerUnique = scan.Computerdomain + "\\" + scan.Computername + "\\1";

            return scan;
        }

        #region Private methods
        /// <summary>
        /// Leaves the version at "0"."0" when the call fails; the buffer is freed whenever one was
        /// returned.
        /// </summary>
        private static void GetNetbiosInfo(string serverName, out string versionMaj, out string versionMin)
        {
            // NetWkstaGetInfo allocates the buffer itself and writes its address here; level 100
            // asks for the WKSTA_INFO_100 layout that carries the version numbers.
            IntPtr bufPtr = IntPtr.Zero;
            var wksta = new Winapi.WKSTA_INFO_100();
            versionMaj = "0";
            versionMin = "0";

            try
            {
                var ret = Winapi.NetWkstaGetInfo(serverName, 100, ref bufPtr);
                // Zero is NERR_Success; any other code leaves both parts at "0".
                if (ret == 0)
                {
                    // The unmanaged buffer is copied into the managed struct, so the numbers stay
                    // valid after the finally block frees the buffer.
                    wksta = (Winapi.WKSTA_INFO_100)Marshal.PtrToStructure(bufPtr, typeof(Winapi.WKSTA_INFO_100));
                    versionMaj = wksta.ver_major.ToString();
                    versionMin = wksta.ver_minor.ToString();
                }
            }
            catch
            {}
            finally
            {
                if (bufPtr != IntPtr.Zero)
                    Winapi.NetApiBufferFree(bufPtr);
            }
            bufPtr = IntPtr.Zero;
        }

        /// <summary>
        /// Only the first three characters are used, so "10.0" matches "10.", and any string
        /// shorter than 3 gives Unknown.
        /// </summary>
        private static WindowsScan.WindowsVersion GetWindowsVersion(string versionString)
        {
            WindowsScan.WindowsVersion windowsVersion;

            try
            {
                if (string.IsNullOrWhiteSpace(versionString) || versionString.Length < 3)
                {
                    windowsVersion = WindowsScan.WindowsVersion.Unknown;
                }
                else
                {
                    // E.g. "6.3.9600" gives "6.3" and Win8_1, while "10.0" gives "10." and Win10.
                    var version = MyStrings.Left(versionString, 3);
                    switch (version)
                    {
                        case "4.0":
                            windowsVersion = WindowsScan.WindowsVersion.WinNT;
                            break;
                        case "5.0":
                            windowsVersion = WindowsScan.WindowsVersion.Win2000;
                            break;
                        case "5.1":
                            windowsVersion = WindowsScan.WindowsVersion.WinXP;
                            break;
                        case "5.2":
                            windowsVersion = WindowsScan.WindowsVersion.Win2003;
                            break;
                        case "6.0":
                            windowsVersion = WindowsScan.WindowsVersion.WinVista;
                            break;
                        case "6.1":
                            windowsVersion = WindowsScan.WindowsVersion.Win7;
                            break;
                        case "6.2":
                            windowsVersion = WindowsScan.WindowsVersion.Win8;
                            break;
                        case "6.3":
                            windowsVersion = WindowsScan.WindowsVersion.Win8_1;
                            break;
                        case "10.":
                            windowsVersion = WindowsScan.WindowsVersion.Win10;
                            break;
                        // A major version of 11 maps to OtherFuture, and majors from 12 up, such
                        // as "12.", fall through to Other.
                        case "11.":
                            windowsVersion = WindowsScan.WindowsVersion.OtherFuture;
                            break;
                        default:
                            windowsVersion = WindowsScan.WindowsVersion.Other;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception falls back to Unknown, so ScanComputer always gets a value.
                Log.Error(ex);
                windowsVersion = WindowsScan.WindowsVersion.Unknown;
            }

            return windowsVersion;
        }

        private static void RefreshCurrentUser(WindowsScan scan)
        {
            // GetCurrentUser returns either "" or a string that contains a backslash, adding a
            // ".\" prefix when no domain was present.
            var user = GetCurrentUser();
            try
            {

                var split = user.Split("\\".ToCharArray());
                if (split.Length == 3)
                {
                    scan.Userdomain = split[1];
                    scan.Username = split[2];
                }
                else
                {
                    scan.Userdomain = split[0];
                    scan.Username = split[1];
                }
            }
            catch { }

            // "." marks a local account, so the computer name stands in as the domain.
            if (scan.Userdomain == ".")
                scan.Userdomain = scan.Computername;

            // The SID lookup is only attempted once a user name has been parsed.
            if (!string.IsNullOrEmpty(scan.Username))
                GetUserSid(scan);
        }

        /// <summary>
        /// Finds the HKEY_USERS SID whose account and domain match the logged-on user, skipping
        /// Windows 2000.
        /// </summary>
        private static void GetUserSid(WindowsScan scan)
        {
            if (scan.IsWin2000) return;
            if (string.IsNullOrEmpty(scan.Username)) return;
            if (string.IsNullOrEmpty(scan.Userdomain)) return;
            try
            {
                //Get All SIDs in HKEY_USERS, these are the users logged into the system
                string[] sids = null;

                try
                {
                    // HKEY_USERS lists the SIDs of loaded profiles, including the logged-on users,
                    // together with their "_Classes" companion keys.
                    sids = Registry.Users.GetSubKeyNames();
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }

                if (sids == null) return;
                // Names of ten characters or fewer, such as ".DEFAULT" or "S-1-5-18", are skipped
                // along with keys ending in "_Classes", so only longer SIDs are resolved.
                foreach (var sid in sids)
                {
                    // Strip out _Classes
                    if (sid.Length > 10 && sid.Substring(sid.Length - 8, 8).ToLower() != "_classes")
                    {
                        try
                        {
                            //Get Username from SID
                            var manScope = new ManagementScope(@"root\cimv2");
                            // Each remaining SID is resolved through Win32_SID, and its
                            // AccountName and ReferencedDomainName are compared case-insensitively
                            // with the parsed user and domain.
                            var manPath = new ManagementPath("Win32_SID.SID='" + sid + "'");
                            using (var user = new ManagementObject(manScope, manPath, null))
                            {
                                //Send back Username and SID  
                                if (user["Accountname"] != null && user["Accountname"].ToString().ToLowerInvariant() == scan.Username.ToLower() && user["ReferencedDomainName"].ToString().ToLowerInvariant() == scan.Userdomain.ToLower() )
                                {
                                    scan.LoggedOnUserSID = sid;
                                    // The first matching SID wins and ends the search; if none
                                    // match, LoggedOnUserSID keeps whatever value it had.
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A SID that cannot be resolved is logged, and the loop moves on to
                            // the next one.
                            Log.Error(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Tries the console user first, then the owner of explorer.exe, then interactive logon
        /// sessions (types 2 and 11). A user with no domain gets a ".\" prefix, and "" means no
        /// user was found.
        /// </summary>
        private static string GetCurrentUser()
        {
            var user = "";
            // Win32_ComputerSystem.UserName holds the console user as DOMAIN\name, and it is null
            // when nobody is logged on at the console.
            var query =
                new ManagementObjectSearcher(new ObjectQuery("Select UserName from Win32_ComputerSystem"));
            try
            {
                foreach (ManagementObject queryObj in query.Get())
                {
                    // A VMware placeholder user counts as none, so the fallbacks run.
                    if (queryObj == null || queryObj["UserName"] == null || queryObj["UserName"].ToString().ToLowerInvariant().Contains("__vmware_user__")) break;
                    // Only the first instance is read; the break above also stops on a null or
                    // placeholder name, which leaves user empty.
                    user = queryObj["UserName"].ToString();
                    break;
                }
            }
            catch 
            {
                user = "";
            }
            finally
            {
                query.Dispose();
            }

            // Each fallback runs only when the step before it left user blank.
            if (string.IsNullOrWhiteSpace(user))
            {
                query =
                    new ManagementObjectSearcher(new ObjectQuery("Select handle from win32_process where name ='explorer.exe'"));
                try
                {
                    foreach (ManagementObject queryObj in query.Get())
                    {
                        string[] inStrArray = new string[2];
                        string methodName = "GetOwner";
                        // The string array itself is the argument array, so InvokeMethod writes
                        // the User and Domain out values into inStrArray[0] and [1]. Only [0] is
                        // kept, so a user found here gets a ".\" prefix, and RefreshCurrentUser
                        // then swaps "." for the computer name.
                        object[] args =  inStrArray ;
                        // GetOwner fills the array in place, with the user first. When several
                        // explorer processes exist, the last one wins.
                        queryObj.InvokeMethod(methodName, args);
                        user = inStrArray[0] ?? "";
                    }
                }
                catch 
                {
                    user = "";
                }
                finally
                {
                    query.Dispose();
                }
            }

            if (string.IsNullOrWhiteSpace(user))
            {
                query =
                    new ManagementObjectSearcher(new ObjectQuery("Select LogonID from Win32_LogonSession Where LogonType = 2 or LogonType = 11"));
                try
                {
                    foreach (ManagementObject queryObj in query.Get())
                    {
                        // ASSOCIATORS OF walks Win32_LoggedOnUser from each session to its
                        // account, and that account's Caption has the form DOMAIN\name.
                        using (var searcher =
                            new ManagementObjectSearcher("Associators of {Win32_LogonSession.LogonId=" + queryObj["LogonId"] + "} Where AssocClass=Win32_LoggedOnUser Role=Dependent"))
                        {
                            searcher.Options.ReturnImmediately = true;
                            searcher.Options.Rewindable = false;

                            foreach (var managementBaseObject in searcher.Get())
                            {
                                var queryObj1 = (ManagementObject)managementBaseObject;
                                // Each logon session overwrites the result, so the last one wins.
                                user = queryObj1["caption"].ToString();
                            }
                        }
                    }
                }
                catch 
                {
                    // An exception in any session clears every result found so far, not only that
                    // session's.
                    user = "";
                }
                finally
                {
                    query.Dispose();
                }
            }

            try
            {
                if (string.IsNullOrWhiteSpace(user)) return "";
                return user.Contains("\\") ? user : ".\\" + user;
            }
            catch
            {
                return "";
            }
        }
        #endregion

    }
}
