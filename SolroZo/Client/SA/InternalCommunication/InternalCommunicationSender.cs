using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.SA.InternalCommunication
{
    /// <summary>
    /// Talks to the scanning server directly ({server}/daltelor): the asset is named by its id, so no
    /// agent key is needed (that is the relay's).
    /// </summary>
    public class InternalCommunicationSender : ICommunicationSender
    {
        private readonly string _url;

        public Guid AgentKey => Guid.Empty;

        public Guid AssetId { get; set; }

        public OperatingSystemFamily OperatingSystem { get; set; }

        public InternalCommunicationSender(string url, Guid assetId, OperatingSystemFamily operatingSystem)
        {
            _url = url;
            AssetId = assetId;
            OperatingSystem = operatingSystem;
        }

        public AssetStatus GetAssetStatus()
        {
            var reply = Comm.Send(_url, RequestAction.AssetStatus, AssetParameters());
            if (reply == null || !reply.Parameters.TryGetValue(RequestParam.Status.ToString(), out var status))
                throw EchoClientException.AssetNotFound();
            return (AssetStatus)Enum.Parse(typeof(AssetStatus), status.Data);
        }

        public string GetConfigFile()
        {
            var config = FileOf(Comm.Send(_url, RequestAction.Config, AssetParameters()), RequestFile.Config);
            return config == null ? null : Encoding.UTF8.GetString(config);
        }

        public bool CreateAndSendScan(byte[] content)
        {
            try
            {
                Comm.Send(_url, RequestAction.ScanData, AssetParameters(), new Dictionary<RequestFile, byte[]> { [RequestFile.Scan] = content });
                return true;
            }
            catch (Exception e)
            {
                Log.Error("Sending the scan to " + _url + " failed", e);
                return false;
            }
        }

        public MemoryStream UpdateClient(string dalteLorVersion)
        {
            var parameters = AssetParameters();
            parameters[RequestParam.ClientVersion] = dalteLorVersion;
            var installer = FileOf(Comm.Send(_url, RequestAction.Update, parameters), RequestFile.Installer);
            return installer == null ? null : new MemoryStream(installer);
        }

        private Dictionary<RequestParam, string> AssetParameters() => new Dictionary<RequestParam, string>
        {
            [RequestParam.AssetId] = AssetId.ToString(),
            [RequestParam.OperatingSystem] = OperatingSystem.ToString()
        };

        private static byte[] FileOf(PrineMex.Utilities.HttpMultipartParser.MultipartFormDataParser reply, RequestFile file)
        {
            var part = reply?.Files.FirstOrDefault(f => f.Name == file.ToString());
            return part == null ? null : ((MemoryStream)part.Data).ToArray();
        }
    }
}
