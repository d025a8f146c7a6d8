using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.RemotingSharedLib.Business.UserContent;
using GarraLia.ServiceCommon.DTO;

namespace GarraLia.ServiceCommon.Protocols
{
    /// <summary>
    /// What the agent asks of the control station over HTTP.
    /// </summary>
    public interface IHttpProtocolProvider
    {
        string ComputerId { get; }
        bool HasNextControlStationAction();
        ControlStationAction GetNextControlStationAction();
        void UpdateControlStationAction(long actionId, JobStatus status);
        UserInfo GetUserInfo();
        Stream GetAccountConfiguration();
        string GetAccountConfigurationVersion();
        IEnumerable<SaveSetElement> GetSaveSets(bool includeInactive);
        void ActivateSaveSet(long saveSetId, string saveSetName);
    }

    /// <summary>
    /// JSON over HTTP to the control station at serverUrl, under /computers/{computerId}/: the next
    /// queued action (204 when there is none), action status, user info, the account configuration
    /// and its version, and the computer's backup sets.
    /// </summary>
    public class HttpProtocolProvider : IHttpProtocolProvider
    {
        private readonly string _baseUrl;
        private ControlStationAction _nextAction;

        public HttpProtocolProvider(string serverUrl, string computerId)
        {
            ComputerId = computerId;
            _baseUrl = serverUrl.TrimEnd('/') + "/computers/" + Uri.EscapeDataString(computerId) + "/";
        }

        public string ComputerId { get; }

        /// <summary>
        /// Fetches the next action, which GetNextControlStationAction then hands out.
        /// </summary>
        public bool HasNextControlStationAction()
        {
            string json = Send("GET", "actions/next", null);
            _nextAction = string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ControlStationAction>(json);
            return _nextAction != null;
        }

        public ControlStationAction GetNextControlStationAction()
        {
            ControlStationAction action = _nextAction;
            _nextAction = null;
            return action;
        }

        public void UpdateControlStationAction(long actionId, JobStatus status)
        {
            Send("PUT", "actions/" + actionId, JsonConvert.SerializeObject(new { Status = status.ToString() }));
        }

        public UserInfo GetUserInfo()
        {
            return JsonConvert.DeserializeObject<UserInfo>(Send("GET", "userinfo", null));
        }

        public Stream GetAccountConfiguration()
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(Send("GET", "configuration", null)));
        }

        public string GetAccountConfigurationVersion()
        {
            return Send("GET", "configuration/version", null);
        }

        public IEnumerable<SaveSetElement> GetSaveSets(bool includeInactive)
        {
            return JsonConvert.DeserializeObject<List<SaveSetElement>>(Send("GET", "savesets?includeInactive=" + includeInactive.ToString().ToLowerInvariant(), null));
        }

        public void ActivateSaveSet(long saveSetId, string saveSetName)
        {
            Send("POST", "savesets/" + saveSetId + "/activate", JsonConvert.SerializeObject(new { Name = saveSetName }));
        }

        // The response body; a failure status throws WebException.
        private string Send(string method, string path, string body)
        {
            var request = (HttpWebRequest) WebRequest.Create(_baseUrl + path);
            request.Method = method;
            request.Accept = "application/json";
            if (body != null)
            {
                request.ContentType = "application/json";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            using (var response = (HttpWebResponse) request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
