using CommonLogic.Components;
using CommonLogic.Const;
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic.CompilerServices;
using VimApi_55;

/// <summary>
/// Wraps one web-service session; Connect must run before any getter that reads the service
/// content.
/// </summary>
public sealed class VimSession
{
    public enum StatusEnum
    {
        CONNECTED = 0,
        NOT_CONNECTED = 1
    }

    #region Member variables
    private ManagedObjectReference _sic; //ServiceInstance Moref
    private VimService _service; //Service Group
    private ServiceContent _sic_ref; //ServiceInstance content

    // feilds required to login
    public String ServiceUrl = String.Empty;
    public String UserName = String.Empty;
    public String Password = String.Empty;

    private String userAgent;

    // status of the connection
    private StatusEnum _status;

    #endregion

    public VimSession()
    {
        userAgent = Resource.SpecialTag_VMWareConnectionUserAgent;

        _status = StatusEnum.NOT_CONNECTED;

        // This replaces the process-wide certificate callback, so every HTTPS call in the process
        // goes through CertificateValidator once a session is constructed.
        ServicePointManager.ServerCertificateValidationCallback = delegate(
            object incomingRequest, X509Certificate certificate,
            X509Chain chain, SslPolicyErrors errors){return Conversions.ToBoolean(CertificateValidator.Validate(incomingRequest, certificate, chain, errors));};
        _sic = new ManagedObjectReference();
        // The ServiceInstance reference uses the same resource string for type and value.
        _sic.type = Resource.ManagedObjectReference_ServiceInstance;
        _sic.Value = Resource.ManagedObjectReference_ServiceInstance;
    }

    public StatusEnum GetState() { return _status; }
    public ManagedObjectReference GetServiceInstanceRef() { return _sic; }
    public ServiceContent GetServiceContent() { return _sic_ref; }
    public VimService GetService() { return _service; }
    /// <summary>
    /// Throws before Connect or after Disconnect, because the service content is null then.
    /// </summary>
    public ManagedObjectReference GetPropertyCollector() { return _sic_ref.propertyCollector; }
    public ManagedObjectReference GetRootFolder() { return _sic_ref.rootFolder; }

    public void Connect()
    {
        //this function will create the the VimWebservice object
        _service = new VimService();

        // creating webproxy
        _service.Proxy = new WebProxy();

        // setting the url
        _service.Url = ServiceUrl;

        // setting the timeout to 10 mins
        _service.Timeout = 600000;

        // creationg cookie container
        _service.CookieContainer = new CookieContainer();

        // setting the user agent
        _service.UserAgent = userAgent;

        // retrieve the ServiceContent object
        _sic_ref = _service.RetrieveServiceContent(_sic);

        // perform login if we have a session manager moref
        if (_sic_ref.sessionManager != null)
        {
            // Login is skipped when the host returns no session manager, yet the status is still
            // marked connected.
            _service.Login(_sic_ref.sessionManager, UserName, Password, null);
        }

        // setting the status to connected
        _status = StatusEnum.CONNECTED;
    }

    /// <summary>
    /// Calling this twice, or before Connect, throws because the service is already null.
    /// </summary>
    public void Disconnect()
    {
        // perform logout
        _service.Logout(_sic_ref.sessionManager);
        _service.Dispose();
        _service = null;
        _sic_ref = null;

        _status = StatusEnum.NOT_CONNECTED;
    }
}
