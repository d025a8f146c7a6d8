using System.Runtime.InteropServices;

// The Echo server's data contracts as the agent's service agents and IEchoService/IReferenceDataService/
// IEchoConfigurationService name them; only the members the agent reads are written.
namespace Ralvorix.Echo.Server.Domain.Model
{
    /// <summary>An agent build the server hands out (GetUpdate).</summary>
    [ComVisible(false)]
    public class Client
    {
    }

    /// <summary>The Windows agent build: its installer, compressed (UpdateHelper unzips it).</summary>
    [ComVisible(false)]
    public class WindowsClient : Client
    {
        public byte[] ClientFile { get; set; }
    }

    /// <summary>An asset group's agent configuration (the ArrayOfDalteLorConfigItem XML, UTF-8).</summary>
    [ComVisible(false)]
    public class AssetGroup
    {
        public byte[] Config { get; set; }
    }

    /// <summary>The relay's company, asset, group and scan rows (IEchoConfigurationService, IReferenceDataService).</summary>
    [ComVisible(false)]
    public class Company
    {
    }

    [ComVisible(false)]
    public class AssetInfo
    {
    }

    [ComVisible(false)]
    public class AssetGroupInfo
    {
    }

    [ComVisible(false)]
    public class AssetData
    {
    }
}
