/*
 * Holds the working state of a deployment job: the package, database, scan configuration, time
 * service, captured error, logging, WMI connection options and a log text builder. Each field is
 * reached only through a matching Get/Set pair with no checks, so whoever builds a job must set
 * every value it will later read, and unset reference fields stay null.
 */
using System;
using System.Management;
using System.Text;
using PrineMex.BL;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Enums;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

internal sealed class DeploymentJob
{
    #region Private Variables
    private DeploymentPackage deploymentPackage;
    private IDB database;
    private IScanConfig scanConfig;
    private IDateTimeService dateTimeService;
    private Exception? DeploymentException;
    private DeploymentLogging Logging;
    /// <summary>
    /// Starts at 0 and is exposed only as the step index through GetStepIndex and SetStepIndex,
    /// whatever its name suggests.
    /// </summary>
    private int intTimeOut = 0;
    /// <summary>
    /// Read and written as the running flag through GetIsRunning and SetIsRunning, so a new job
    /// reports false until it is set.
    /// </summary>
    private bool Success;
    /// <summary>
    /// Exposed as an arbitrary tag object through GetTag and SetTag; nothing in this class locks on
    /// it.
    /// </summary>
    private object lockObject;
    /// <summary>
    /// Holds the text that GetMessage returns and SetMessage replaces.
    /// </summary>
    private string sInputArgs_3;
    private ConnectionOptions oConn;
    private StringBuilder generalLogBuilder;
    #endregion

    public DeploymentPackage GetPackage() => deploymentPackage;

    public void SetPackage(DeploymentPackage package) => deploymentPackage = package;

    public IDB GetDatabase() => database;

    public void SetDatabase(IDB dbcon) => database = dbcon;

    public IScanConfig GetScanConfig() => scanConfig;

    public void SetScanConfig(IScanConfig localScanConfig) => scanConfig = localScanConfig;

    public IDateTimeService GetDateTimeService() => dateTimeService;

    public void SetDateTimeService(IDateTimeService service) => dateTimeService = service;

    public Exception GetError() => DeploymentException;

    public void SetError(Exception error) => DeploymentException = error;

    public DeploymentLogging GetLogging() => Logging;

    public void SetLogging(DeploymentLogging logging) => Logging = logging;

    public int GetStepIndex() => intTimeOut;

    public void SetStepIndex(int value) => intTimeOut = value;

    public bool GetIsRunning() => Success;

    public void SetIsRunning(bool value) => Success = value;

    public object GetTag() => lockObject;

    public void SetTag(object value) => lockObject = value;

    public string GetMessage() => sInputArgs_3;

    public void SetMessage(string value) => sInputArgs_3 = value;

    public ConnectionOptions GetWmiOptions() => oConn;

    public void SetWmiOptions(ConnectionOptions options) => oConn = options;

    public StringBuilder GetLog() => generalLogBuilder;

    public void SetLog(StringBuilder log) => generalLogBuilder = log;
}
