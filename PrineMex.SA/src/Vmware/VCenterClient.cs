/*
 * Wraps two scanning clients, one for vCenter and one for ESXi hosts, and turns their results into
 * domain objects or exceptions. The constructor reads app settings once: it switches HTTP policies
 * on both clients and may set a shared HTTP timeout in seconds. Each scan call also reads two
 * settings, one for hostname use and one for minimal property fetching. Both scan methods follow
 * the same path. They parse the IP, await the client, map a successful non-null value, and
 * otherwise throw VCenterScanException, with the joined failure reasons when there are any or a
 * pointer to the log when there are none.
 */
using PrineMex.Domain.vCenter;
using PrineMex.ISA.Vmware;
using PrineMex.Logging;
using PrineMex.SA.Mapper;
using Ralvorix.VCenterScanning.Domain;
using System.Configuration;
using System.Net;

namespace PrineMex.SA.Vmware;

[CLSCompliant(false)]
public class VCenterClient : IVCenterClient
{
    private readonly VCenterScanning.IEsxiClient _esxiClient;
    private readonly VCenterScanning.IVCenterClient _vCenterClient;
    private readonly EsxiMapper _esxiMapper;
    private readonly VCenterMapper _vCenterMapper;
    /// <summary>
    /// Failure messages are checked for this text as a substring; a matching reason is replaced
    /// with a fixed message plus a hint.
    /// </summary>
    private readonly string _missingIndexTableError = "Value cannot be null. (Parameter 'cIfIndexTable')";

    private readonly int _httpClientTimeoutValue;
    private readonly bool _isCustomTimeoutSet;

    public VCenterClient(VCenterScanning.IEsxiClient esxiClient, VCenterScanning.IVCenterClient vCenterClient)
    {
        _esxiClient = esxiClient;
        _vCenterClient = vCenterClient;

        _esxiMapper = new EsxiMapper();
        _vCenterMapper = new VCenterMapper();

        // Policies stay on unless the setting is exactly "true", so a missing setting also leaves
        // them on.
        var useHttpPolicies = ConfigurationManager.AppSettings["esxi-vcenter-no-http-policies"] != "true";
        _esxiClient.UseHttpPolicies(useHttpPolicies);
        _vCenterClient.UseHttpPolicies(useHttpPolicies);

        // Only a value int.TryParse accepts sets a timeout, and missing or non-numeric values
        // leave the clients' own timeouts in place; for example "90" gives
        // TimeSpan.FromSeconds(90) on both clients.
        if (int.TryParse(ConfigurationManager.AppSettings["esxi-vcenter-httpclient-timeout"], out var timeout))
        {
            _isCustomTimeoutSet = true;
            _httpClientTimeoutValue = timeout;

            _esxiClient.SetHttpClientTimeout(TimeSpan.FromSeconds(timeout));
            _vCenterClient.SetHttpClientTimeout(TimeSpan.FromSeconds(timeout));
        }
    }

    public async Task<VCenter> ScanVCenter(string username, string password, string ipAddress, List<Ipv4AndMask>? ipv4AndMasksOfScanServerInterfaces = null)
    {
        // Empty unless a custom timeout was configured, so the debug line shows the timeout only
        // when it differs from the client default.
        var wait = _isCustomTimeoutSet ? $"- Http timeout set to {_httpClientTimeoutValue}" : "";    
        Logger.LogSection(
            LogSection.CapReadSa,
            LogLevel.Debug,
            $"Asset read scan on {ipAddress} with username {username} {wait}"
        );

        // IPAddress.Parse throws FormatException on a malformed address before any request is
        // sent; the hostname flag sits before the default argument here but after it in the ESXi
        // call.
        var vCenterResult = await _vCenterClient.Scan(IPAddress.Parse(ipAddress), username, password, ipv4AndMasksOfScanServerInterfaces, ShouldUseHostname(), default, ShouldFetchMinimalProperties()).ConfigureAwait(false);
        if (vCenterResult is not null && vCenterResult.IsSuccess && vCenterResult.Value is not null)
        {
            return _vCenterMapper.VCenterToVCenter(vCenterResult.Value);
        }

        // A failed result that carries reasons has each reason message passed through the vCenter
        // hint helper, and the messages are joined with ", ".
        if (vCenterResult is not null && !vCenterResult.IsSuccess && vCenterResult.Reasons is not null)
        {
            throw new VCenterScanException("Error while scanning VCenter:" + string.Join(", ", vCenterResult.Reasons.Select(AddDetailsBasedOnErrorText)));
        }

        // Reached on a null result, a success with a null value, or a failure without reasons; the
        // logged flag is blank when the result itself is null.
        Logger.LogSection(LogSection.CapReadSa, LogLevel.Info, $"scanresult for ip {ipAddress}: {vCenterResult?.IsSuccess}");
        throw new VCenterScanException($"Unable to scan VCenter {ipAddress}, please scroll up to get more details in the logfile");
    }

    public async Task<Esxi> ScanEsxi(string username, string password, string ipAddress, List<Ipv4AndMask>? ipv4AndMasksOfScanServerInterfaces = null)
    {
        var wait = _isCustomTimeoutSet ? $"- Http timeout set to {_httpClientTimeoutValue}" : "";        
        Logger.LogSection(
            LogSection.EsxiVcenter,
            LogLevel.Debug,
            $"Asset read scan on {ipAddress} with username {username} {wait}"
        );

        var esxiResult = await _esxiClient.Scan(IPAddress.Parse(ipAddress), username, password, ipv4AndMasksOfScanServerInterfaces, default, ShouldUseHostname(), ShouldFetchMinimalProperties()).ConfigureAwait(false);

        if (esxiResult is not null && esxiResult.IsSuccess && esxiResult.Value is not null)
        {
            return _esxiMapper.EsxiToEsxi(esxiResult.Value);
        }

        if (esxiResult is not null && !esxiResult.IsSuccess && esxiResult.Reasons is not null)
        {
            throw new VCenterScanException("Error while scanning Esxi:" + string.Join(", ", esxiResult.Reasons.Select(AddDetailsBasedOnErrorTextESXi)));
        }

        Logger.LogSection(LogSection.EsxiVcenter, LogLevel.Info, $"scanresult for ip {ipAddress}: {esxiResult?.IsSuccess}");
        throw new VCenterScanException($"Unable to scan Esxi {ipAddress}, please scroll up to get more details in the logfile");
    }

    private static bool ShouldUseHostname()
    {
        return ConfigurationManager.AppSettings["Esxi/VCenter"] == "true";
    }

    /// <summary>
    /// Virtual so a subclass can supply the flag without reading app settings.
    /// </summary>
    protected virtual bool ShouldFetchMinimalProperties()
    {
        return ConfigurationManager.AppSettings["vCenter-resolveMinimalProperties"] == "true";
    }

    private string AddDetailsBasedOnErrorText(FluentResults.IReason reason)
    {
        return AddDetailsBasedOnErrorText(reason.Message, " Are required privileges meet? (https://www.vendor.example/resource/esxi-vmware/)");
    }

    private string AddDetailsBasedOnErrorTextESXi(FluentResults.IReason reason)
    {
        return AddDetailsBasedOnErrorText(reason.Message, " or check scan server log?");
    }

    /// <summary>
    /// Returns the message unchanged unless it contains the null index table text, in which case it
    /// returns that fixed text, a period and the hint, and drops anything else in the original
    /// message.
    /// </summary>
    private string AddDetailsBasedOnErrorText(string message, string additionalMessage)
    {
        if (message.Contains(_missingIndexTableError))
        {
            return "Value cannot be null. (Parameter 'cIfIndexTable')." + additionalMessage;
        }
        return message;
    }

}
