using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Xml.Serialization;
using Microsoft.Win32;
using LS;
using LS.CF;
using LS.DAL;
using LS.Enums;
using LS.Exceptions;
using LS.WS.Exclude;

namespace LS.Controllers
{
    public class LicenseController
    {
        /// <summary>
        /// Only set by the constructor that takes a repository; after the parameterless constructor
        /// it stays null, so CreateLicenseWithDbData, and IsLicenseFilledIn when the cache misses,
        /// need an instance built with a repository.
        /// </summary>
        readonly ConfigRepository _configRepository;
        const string AutoGenHashRegPath = @"SOFTWARE\ralvorix";
        const string AutoGenHashRegKey = @"versionv60";
        public LicenseController()
        {}

        public LicenseController(ConfigRepository configRepository)
        {
            _configRepository = configRepository;
        }

        /// <summary>
        /// TryGetValue sets the out value to null on a miss, so an unknown id returns null, not the
        /// empty string it was first set to. Lookup by id ignores case because of the comparer
        /// GetAllAgentLicenses uses.
        /// </summary>
        public string GetAgentLicenseKeyById(string licenseId)
        {
            string licenseKey = string.Empty;
            GetAllAgentLicenses().TryGetValue(licenseId, out licenseKey);
            return licenseKey;
        }
        /// <summary>
        /// Returns every stored license whose key equals the trimmed input, ignoring case. Because
        /// it reads through GetAllAgentLicenses, calling it also deletes rows whose key repeats an
        /// earlier row's key.
        /// </summary>
        internal Dictionary<string, string> GetAgentLicenseByKey(string key)
        {
            Dictionary<string, string> agentLicenses = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> agentLicense in GetAllAgentLicenses())
            {
                if ( string.Equals(agentLicense.Value, key.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    agentLicenses.Add(agentLicense.Key, agentLicense.Value);      
                }
            }
            return agentLicenses;
        }

        /// <summary>
        /// Like GetAgentLicenseByKey, except that the row whose license id equals id is left out,
        /// so a key can be saved again on its own row without counting as a duplicate of itself.
        /// </summary>
        internal Dictionary<string, string> GetDuplicateAgentKey(string key, int id)
        {
            Dictionary<string, string> agentLicenses = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> agentLicense in GetAllAgentLicenses())
            {
                if (agentLicense.Key != id.ToString() && string.Equals(agentLicense.Value, key.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    agentLicenses.Add(agentLicense.Key, agentLicense.Value);
                }
            }
            return agentLicenses;
        }

        /// <summary>
        /// Reads every agent license row into a map from trimmed license id to trimmed key, keeping
        /// only the first row for each key. Later rows with a repeated key are deleted from the
        /// table, while later rows with a repeated id are skipped but left in place. For example,
        /// rows (1,"A"), (2,"A") and (3,"B") return {1:"A", 3:"B"} and delete row 2.
        /// </summary>
        internal Dictionary<string, string> GetAllAgentLicenses()
        {
            // Ids are compared without regard to case, but ContainsValue uses the default
            // comparer, so keys that differ only in case are both kept here.
            var licenses = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            List<string> duplicateLicenseIds = new List<string>();

            foreach (DataRow agentLicense in DB.ExecuteDataset("SELECT [key], [licenseId] FROM htblagentlicenses").Rows)
            {
                var licenseId = agentLicense["licenseid"].ToString().Trim();
                var licenseKey = agentLicense["key"].ToString().Trim();

                // if there is a duplicate license key (in an older version of ralvorix, you weren't able to handle duplicate keys, so we delete it if there are any)
                if (licenses.ContainsValue(licenseKey))
                {
                    duplicateLicenseIds.Add(licenseId);
                }
                else if (!licenses.ContainsKey(licenseId)) // skip duplicate license ids too
                {
                    licenses.Add(licenseId, licenseKey);
                }
            }
            // Deletes run only after the read loop has finished, one statement per repeated id.
            foreach (string duplicateLicenseId in duplicateLicenseIds)
            {
                DB.ExecuteNonQuery("DELETE FROM htblagentlicenses WHERE [licenseid]=@p1", DB.NewDBParameter("@p1", duplicateLicenseId));
            }
            return licenses;
        }


        #region AddLicense
        /// <summary>
        /// Validate if the given license is a valid license
        /// If so, add it to the database and update the cached license
        /// </summary>
        /// <param name="license">License</param>
        public void AddLicense(License license)
        {
            // The context is captured before the try, and the JSON result is always written to
            // this response, whether the steps succeed or fail.
            HttpContext context = HttpContext.Current;
            JsReturnObject res = new JsReturnObject();

            try
            {
                // The status checks run before anything is saved, so a rejected key leaves the
                // stored license and the remote activation untouched.
                if (license.Status == LicenseStatus.InvalidKey)
                {
                    throw new CustomException("This is an invalid Key.\nTo continue, contact <a href='mailto:sales@vendor.example'>sales@vendor.example</a>.", "");
                }

                if (license.Status == LicenseStatus.Banned)
                {
                    throw new CustomException("This is a blocked Key.\nTo continue, contact <a href='mailto:sales@vendor.example'>sales@vendor.example</a>.", "");
                }

                if (license.Status == LicenseStatus.ExpiredKey)
                {
                    throw new CustomException("This is an expired Key.\nTo continue, contact <a href='mailto:sales@vendor.example'>sales@vendor.example</a>.", "");
                }

                // The order is: save the key, then report the activation remotely (ActivateLicense
                // logs its own failures and does not throw), then turn on relay verification if
                // the relay is enabled.
                CF.LicenseSaveKey.AddKey(license);
                ActivateLicense(license);
                DalteLorController agentController = new DalteLorController(new DalteLorRepository());
                if (agentController.GetDalteLorRelayConfig().Enabled)
                {
                    agentController.SetRelayVerification(true);
                }
                LoggingController.InsertLogItem(LogAction.Added, "Added new license key. (Your Ralvorix license).", User.Current());
            }
            catch (Exception e)
            {
                // Only the exact CustomException type is exempt from file logging; any other
                // exception, derived types included, is written to the error log.
                if (e.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e);
                }
                res.Error = true;
                res.Emsg = e.Message;
            }
            context.Response.Write(res.GetJson());
        }
        #endregion

        #region AddAgentLicense
        /// <summary>
        /// Validate if the given license is a valid agent license
        /// If so, add it to the database
        /// </summary>
        /// <param name="licenseKey">License key (string)</param>
        public void AddAgentLicense(string licenseKey)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject res = new JsReturnObject();

            // The cached License is read outside the try and is used both to test the key and,
            // after the insert, to reload agent data into the cache.
            License license = (License)CacheController.GetFromCache(CacheItem.License);

            try
            {
                // The result pairs a LicenseStatus (Key) with a value (Value) that is stored in
                // the session after a successful insert.
                var licenseResult = license.TestAgentLicense(licenseKey);
                if (licenseResult.Key == LicenseStatus.InvalidKey)
                {
                    throw new CustomException("Invalid key.", "");
                }

                if (licenseResult.Key == LicenseStatus.Banned)
                {
                    throw new CustomException("Blocked key.", "");
                }

                if (licenseResult.Key == LicenseStatus.ExpiredKey)
                {
                    throw new CustomException("Expired key.", "");
                }

                // The duplicate check runs only after the key passes its status test, and it
                // ignores case and surrounding spaces.
                var duplicateAgentKeys = GetAgentLicenseByKey(licenseKey);
                if (duplicateAgentKeys.Count > 0)
                {
                    throw new CustomException("This key is already in use.", "");
                }

                int id;
                // ExecuteInsert returns the new row's id through its out parameter; that id is
                // sent back to the client as the added row.
                DB.ExecuteInsert("INSERT INTO htblagentlicenses ([key]) VALUES(@p1)", out id, DB.NewDBParameter("@p1", licenseKey));

                var newRow = new[] { id.ToString() };
                context.Session["gogo"] = licenseResult.Value;

                LoggingController.InsertLogItem(LogAction.Added, "Added new license key. (Agent license).", User.Current());
                // The cached License is refreshed from the database and stored again, so its agent
                // data includes the new key.
                license.FillLicenseWithDbData(); // update cache
                CacheController.SetCacheItem(CacheItem.License, license);
                res.AddedRows.Add(newRow);
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e);
                }
                res.Error = true;
                res.Emsg = e.Message;
            }
            


            page.Response.Write(res.GetJson());
        }
        #endregion
        #region DeleteAgentKey
        internal void DeleteAgentKey()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject res = new JsReturnObject();

            License license = (License)CacheController.GetFromCache(CacheItem.License);

            try
            {
                // A missing or non-numeric id makes int.Parse throw; that exception is not a
                // CustomException, so it is logged to file and sent back as the error message.
                int newagentID = int.Parse(context.Request["id"]);

                DB.ExecuteNonQuery("DELETE FROM htblagentlicenses WHERE licenseid=@p1", DB.NewDBParameter("@p1", newagentID));
                license.FillLicenseWithDbData(); // update cache
                CacheController.SetCacheItem(CacheItem.License, license);
                res.AddedRows.Add(new[] { "ok" });
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e);
                }
                res.Error = true;
                res.Emsg = e.Message;
            }
            page.Response.Write(res.GetJson());

        }
        #endregion

        #region EditAgentLicense
        internal void EditAgentLicense()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject res = new JsReturnObject();
            License license = (License)CacheController.GetFromCache(CacheItem.License);
            String licensekey;
            int newagentID;
            try
            {
                newagentID = int.Parse(context.Request["id"]);
                licensekey = context.Request["licensekey"];

                // Unlike AddAgentLicense, the duplicate check runs before the status test, and it
                // leaves out the row being edited.
                var duplicateAgentKeys = GetDuplicateAgentKey(licensekey, newagentID);
                if (duplicateAgentKeys.Count > 0)
                {
                    throw new CustomException("This key is already in use.", "");
                }

                var licenseResult = license.TestAgentLicense(licensekey);
                if (licenseResult.Key == LicenseStatus.InvalidKey)
                {
                    // These status failures are thrown as plain Exception rather than
                    // CustomException, so they are logged to file as well as sent back to the
                    // user.
                    throw new Exception("Invalid key.");
                }

                if (licenseResult.Key == LicenseStatus.Banned)
                {
                    throw new Exception("Blocked key.");
                }

                if (licenseResult.Key == LicenseStatus.ExpiredKey)
                {
                    throw new Exception("Expired key.");
                }

                DB.ExecuteNonQuery("UPDATE htblagentlicenses SET [key]=@p1 WHERE licenseid=@p2", 
                    DB.NewDBParameter("@p1", licensekey),
                    DB.NewDBParameter("@p2", newagentID));

                string[] newRow = { newagentID.ToString() };
                license.FillLicenseWithDbData(); // update cache
                CacheController.SetCacheItem(CacheItem.License, license);
                LoggingController.InsertLogItem(LogAction.Added, "Edited agent license key.", User.Current());

                // The session value is replaced only after the update and the cache refresh have
                // both succeeded.
                context.Session["gogo"] = licenseResult.Value;

                res.AddedRows.Add(newRow);
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e);
                }
                res.Error = true;
                res.Emsg = e.Message;
            }
            page.Response.Write(res.GetJson());
        }
        #endregion

        /// <summary>
        /// A licensed entry in the cache answers at once. Otherwise the license is rebuilt from the
        /// database, and a debug line is logged when the database holds a license the cache lacked;
        /// the cache itself is not updated here, and the result comes from the database copy.
        /// </summary>
        public bool IsLicenseFilledIn()
        {
            Object obj = CacheController.GetFromCache(CacheItem.License);
            if (obj != null && ((License)obj).Edition != LicenseType.Unlicensed)
            {
                return true;
            }
            License license = CreateLicenseWithDbData();
            if (license.Edition != LicenseType.Unlicensed)
                ErrorLogging.Debug($"License incorrectly loaded in cache. License info - {(obj == null ? "No license cached" : "License Type: " + ((License)obj).Edition + " Autogen: " + ((License)obj).AutoGenerated )  }");
            return license.Edition != LicenseType.Unlicensed;
        }
        
        /// <summary>
        /// Counts as filled in when the registry value exists and holds something other than
        /// whitespace.
        /// </summary>
        public bool IsAutoGenRegFilledIn()
        {
            return !string.IsNullOrWhiteSpace(RegistryController.Read32BitStringFromRegistry(RegistryHive.LocalMachine, AutoGenHashRegPath, AutoGenHashRegKey));
        }

        public void SetAutoGenRegistry(License license)
        {
            RegistryController.Write32BitStringToRegistry(RegistryHive.LocalMachine, AutoGenHashRegPath, AutoGenHashRegKey, license.Hash);
        }

        /// <summary>
        /// Builds the same messages as AddLicense but returns them instead of throwing; with a
        /// single status, at most one branch sets Error and Emsg.
        /// </summary>
        public JsReturnObject IsValidLicense(License license)
        {
            JsReturnObject res = new JsReturnObject();
            res.Error = false;

            if (license.Status == LicenseStatus.InvalidKey)
            {
                res.Error = true;
                res.Emsg = "This is an invalid Key.\nTo continue, contact <a href='mailto:sales@vendor.example'>sales@vendor.example</a>.";
            }

            if (license.Status == LicenseStatus.ExpiredKey)
            {
                res.Error = true;
                res.Emsg = "This is an expired Key.\nTo continue, contact <a href='mailto:sales@vendor.example'>sales@vendor.example</a>.";
            }

            if (license.Status == LicenseStatus.Banned)
            {
                res.Error = true;
                res.Emsg = "This is a blocked Key.\nTo continue, contact <a href='mailto:sales@vendor.example'>sales@vendor.example</a>.";
            }

            return res;
        }

        // API gateway
        const string AZURE_API_BASE_URL = @"https://api.vendor.example/instances/";
        const string AZURE_API_KEY = @"YOUR_SUBSCRIPTION_KEY";

        /// <summary>
        /// Asks the remote API for a base URL and appends the order email, the numeric edition and
        /// the expiry date formatted as dd/MM/yyyy, each value URL-encoded except the edition. It
        /// returns null when the call or parsing fails, or when the base URL is empty or
        /// whitespace.
        /// </summary>
        public string GetActivationUrl(License license)
        {
            string endpointUrl = $@"{AZURE_API_BASE_URL}activationurl?Subscription-Key={AZURE_API_KEY}";
            try
            {
                string response = Utils.HttpGet(endpointUrl);
                var responseObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.GetActivationUrlResponseDto>(response);
                if (!string.IsNullOrWhiteSpace(responseObject.baseURL))
                {
                    return responseObject.baseURL + "?email=" +  HttpUtility.UrlEncode(license.Orderedby) + "&type=" + (int)license.Edition + "&expiration=" + HttpUtility.UrlEncode(license.Validto.ToString("dd/MM/yyyy"));
                    
                }
            }
            catch (Exception e)
            {
                ErrorLogging.LogToFile(e, @"Ralvorix API call unsuccessful : activationurl");
                
            }
            return null;
        }

        /// <summary>
        /// Posts the license key and the install id read from the installer's uninstall registry
        /// entry to the activate endpoint. Failures are logged and swallowed, so callers such as
        /// AddLicense continue either way.
        /// </summary>
        public void ActivateLicense(License license)
        {
            //API call
            string endpointUrl = $@"{AZURE_API_BASE_URL}activate?Subscription-Key={AZURE_API_KEY}";
            var installId = RegistryController.Read32BitStringFromRegistry(RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Ralvorix_is1", "Inno Setup CodeFile: AssetState");
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(new Models.SubmitLicenseRequestDto() { key = license.Key, installid = installId});
            try
            {
                Utils.HttpPost(endpointUrl, json);
                
            }
            catch (Exception e)
            {
                ErrorLogging.LogToFile(e, @"Ralvorix API call unsuccessful : activate");
            }
        }

        /// <summary>
        /// Uses string.Equals, so the registry value must match the hash exactly, case included.
        /// </summary>
        public bool IsAutoGenRegMatching(string licenseHash)
        {
            string autogenRegValue = RegistryController.Read32BitStringFromRegistry(RegistryHive.LocalMachine,
                AutoGenHashRegPath, AutoGenHashRegKey);
            return autogenRegValue.Equals(licenseHash);
        }

        /// <summary>
        /// Reads AgentsTrialMode from the config table, casts it to int and treats only the value 1
        /// as trial mode.
        /// </summary>
        public bool IsTrialPeriod()
        {
            return (int)DB.ExecuteScalar("SELECT AgentsTrialMode FROM tsysconfig") == 1;
        }

        #region Dependencies
        public License CreateLicenseWithKey(string key)
        {
            return new License(key);
        }

        /// <summary>
        /// Builds a License from the trimmed stored key and then loads its remaining data from the
        /// database, so the key must be set before FillLicenseWithDbData runs.
        /// </summary>
        public License CreateLicenseWithDbData()
        {   
            License license =  new License(_configRepository.GetLicenseKey().Trim());
            license.FillLicenseWithDbData();
            return license;
        }
        #endregion

    }
}
