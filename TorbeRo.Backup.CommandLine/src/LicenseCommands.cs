/*
 * Console commands that report, check, activate and reset the product license, store a trial code,
 * and list disks with their volumes. Every class derives, directly or through another class here,
 * from CommandBase: PrepareRun registers CommandParameter objects into ParameterList() before
 * calling base.PrepareRun, and RunCommand (or Run) then reads each parameter's Passed and Value to
 * choose a branch. Errors go to ConsoleWriter.WriteErrorFile followed by Finish(false). License
 * state comes from the shared LicenseManager<LicenseService>, LicenseData.Instance and
 * EditionProvider, and several paths differ when ProductSettings.Instance.IsMbs is true. Results
 * gathered into a LicenseInfo or ListIbbInfo field are handed to SendOutput.
 */
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Base;
using TorbeRo.Base.CommandLine;
using TorbeRo.Base.SG.MBS;
using TorbeRo.Base.StreamImpl;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Prints the engine version and product name, and in MBS mode, when the product switch is given,
/// also the MBS product type and owner id.
/// </summary>
public class LicenseCommand : CommandBase
{
  #region Command implementation

  /// <summary>
  /// Created only by PrepareRun in MBS mode, so it stays null otherwise; Run checks for null before
  /// reading Passed.
  /// </summary>
  private CommandParameter _product;

  public override CommandParameter GetParameter()
  {
    var res = new CommandParameter(StringTable.ShowLicense(), StringTable.LicenseLine0());
    res.Aliases.Add(StringTable.LoadString485());
    res.Aliases.Add(StringTable.ShowLicenseAlias());
    res.OnlyOne = false;
    return res;
  }

  protected override string GetCommandName() { return StringTable.License(); }

  /// <summary>
  /// Drives the whole flow itself: the header is set, PrepareRun adds the optional product switch,
  /// and only then are the arguments applied, so that switch is in the list when they are matched.
  /// </summary>
  public override void Run(string[] args)
  {
    ParameterList().Header = GetCommandName();
    PrepareRun();
    if (!ApplyArguments(args))
    {
      Finish(false);
      return;
    }
    // When HandleNoArguments reports it handled the call, nothing else is printed.
    if (HandleNoArguments(args, false))
    {
      return;
    }

    WriteLine2(EngineSettings.GetEngineVersion());
    WriteLine2(EngineSettings.ProductName);
    // Both conditions must hold: the switch exists only in MBS mode and the user must have passed
    // it.
    if (_product != null && _product.Passed)
    {
      MBSBuildType productType = EngineSettings.GetMBSProductType();
      WriteLine2(productType.ToString());
      WriteLine2(StringTable.MbsOwner() + EngineSettings.SGOwnerID);
    }
  }
  #endregion

  /// <summary>
  /// Returning false tells the base class this command does not accept a master password.
  /// </summary>
  protected override bool AllowsMasterPassword()
  {
    return false;
  }

  /// <summary>
  /// The product switch is added before base.PrepareRun so the base works with the complete
  /// parameter list.
  /// </summary>
  protected override void PrepareRun()
  {
    if (ProductSettings.Instance.IsMbs)
    {
      _product = new CommandParameter(StringTable.InstalledProducts(), StringTable.InstalledProductsDescr());
      ParameterList().Add(_product);
    }
    base.PrepareRun();
  }
}


/// <summary>
/// Reports the license state. In MBS mode it queries CheckLicense and sends the resulting
/// LicenseInfo through SendOutput; otherwise it prints local state, checked in the order licensed,
/// restore-only, freeware, trial, not licensed.
/// </summary>
public class LicenseOnlineCheckCommand : CommandBase
{
  #region Command implementation

  /// <summary>
  /// Filled only on the MBS path, after a successful check, then sent by Connection.
  /// </summary>
  public LicenseInfo LicenseDetails = new LicenseInfo();

  public override CommandParameter GetParameter()
  {
    return new CommandParameter(StringTable.LicenseOnlineCheck(), StringTable.LicenseOnlineCheckDescr() + Environment.NewLine);
  }

  protected override string GetCommandName()
  {
    return StringTable.LicenseOnlineCheckHeader() + Environment.NewLine;
  }

  /// <summary>
  /// Returns true so the command can run with no arguments; the status report needs none.
  /// </summary>
  protected override bool AllowsNoArguments()
  {
    return true;
  }

  protected override void RunCommand()
  {
    GetDefaultAccount();
  }
  #endregion

  /// <summary>
  /// In MBS mode the check must be able to run on a machine without a license, so RequiresLicense
  /// is cleared; the force switch and common parameters are added only in that mode.
  /// </summary>
  protected override void PrepareRun()
  {
    if (ProductSettings.Instance.IsMbs)
    {
      var forceCheck = new CommandParameter(StringTable.Text127(), StringTable.LicenseForceDescr());
      ParameterList().Add(forceCheck);
      InitializeCommonParameters();
      ParameterList().RequiresLicense = false;
    }
    base.PrepareRun();
  }

  /// <summary>
  /// Declared with new, so it hides the base method only when called through this type; it is
  /// called from RunCommand here and from LicenseResetCommand.RunCommand.
  /// </summary>
  protected new void GetDefaultAccount()
  {
    if (ProductSettings.Instance.IsMbs)
    {
      // Any exception from the license check, the user lookup or Connection is logged with the
      // full exception, written to the error file with just its message, and ends the command with
      // Finish(false).
      try
      {
        CheckLicenseResponse response = EditionProvider.CheckLicense(ConsoleMode2.ProductEdition.ManagedBackup);
        WriteLine2(StringTable.UserLabel() + CredentialStore.Instance.GetUserName(null));
        WriteLine2(StringTable.LicenseIdLabel() + response.LicenseId.ToString());
        LicenseDetails.Id = response.LicenseId;
        LicenseDetails.User = CredentialStore.Instance.GetUserName(null);
        Connection();
      }
      catch (Exception ex)
      {
        AppLog.LogErrorFormat(StringTable.CheckLicenseFailed(), ex);
        ConsoleWriter.WriteErrorFile(string.Format(StringTable.CheckLicenseFailed(), ex.Message));
        Finish(false);
        return;
      }
      return;
    }
    // Order matters: an installed license wins over restore-only, freeware and trial states, and
    // the first matching state prints and returns.
    if (LicenseManager<LicenseService>.GotLicense)
    {
      WriteRaw(string.Format(Resources.strLicensedTo, LicenseData.Instance.UserEmail));
      WriteNewLine();
      WriteRaw(string.Format(Resources.strLicenseKey, LicenseData.Instance.ActivateKey));
      WriteNewLine();
      // A license without an expiration date prints only the email and key lines.
      if (LicenseManager<LicenseService>.ExpirationDate.HasValue)
      {
        WriteLineFormat(Resources.strLicenseExpiresOn, LicenseManager<LicenseService>.ExpirationDate.Value.ToLongDateString());
        WriteLine2(Resources.strLicenseNotForResell);
      }
      return;
    }
    if (EditionProvider.IsRestoreOnly)
    {
      WriteLine2(Resources.strRestoreOnlyMode);
      return;
    }
    if (LicenseManager<LicenseService>.IsFreeware)
    {
      WriteLine2(Resources.strFreewareMode);
      return;
    }
    TrialStatus status = LicenseManager<LicenseService>.Service.TrialStatus;
    // Active and Expired trials both print the expiry date, reading ExpirationDate.Value, so these
    // two statuses rely on a date being present.
    if (status == TrialStatus.Active || status == TrialStatus.Expired)
    {
      WriteLineFormat(Resources.strTrialVersionExpiresOn, LicenseManager<LicenseService>.ExpirationDate.Value.ToLongDateString());
      return;
    }
    // Reached only when no license, restore-only, freeware or trial state applied.
    WriteLine2(Resources.strNotLicensed);
  }

  /// <summary>
  /// Sends LicenseDetails as this command's structured output; called only after a successful MBS
  /// check.
  /// </summary>
  public new void Connection()
  {
    SendOutput<LicenseInfo>(LicenseDetails);
  }
}

/// <summary>
/// Resets the installed license; it reuses PrepareRun and GetDefaultAccount from
/// LicenseOnlineCheckCommand.
/// </summary>
public class LicenseResetCommand : LicenseOnlineCheckCommand
{
  #region Command implementation

  public override CommandParameter GetParameter()
  {
    return new CommandParameter(StringTable.LicenseReset(), StringTable.LicenseResetDescr());
  }
  protected override string GetCommandName()
  {
    return StringTable.ResetLicense() + Environment.NewLine;
  }

  protected override bool AllowsNoArguments()
  {
    return true;
  }

  protected override void PrepareRun()
  {
    // Cleared before the base call; LicenseOnlineCheckCommand.PrepareRun then adds its MBS
    // parameters and calls CommandBase.PrepareRun.
    ParameterList().RequiresLicense = false;
    base.PrepareRun();
  }

  protected override void RunCommand()
  {
    // Only an installed license can be reset; otherwise the command stops with an invalid-license
    // error.
    if (!LicenseManager<LicenseService>.GotLicense)
    {
      ConsoleWriter.WriteErrorFile(StringTable.InvalidLicense());
      Finish(false);
      return;
    }
    // Without a mode set, the current license status is printed before the reset.
    if (!IsModeSet())
    {
      GetDefaultAccount();
    }
    WriteLine2(Resources.strResettingLicense);
    // The proxy settings are applied right before the reset call, as every online license call in
    // this file does.
    EngineSettings.Instance.Proxer.ApplyProxy();
    var code = LicenseManager<LicenseService>.Reset();

    // OK and NoLicense both count as success; any other result prints the support address to the
    // console and to the error file and fails the command.
    if (code == ResetResult.OK || code == ResetResult.NoLicense)
    {
      WriteLine2(Resources.strLicenseSuccesfullyResetted);
    }
    else
    {
      WriteLineFormat(StringTable.UnableToResetLicense(), EngineSettings.SupportEmail);
      ConsoleWriter.WriteErrorFile(StringTable.UnableToResetLicense(), EngineSettings.SupportEmail);
      Finish(false);
    }
  }
  #endregion
}

/// <summary>
/// Activates a license by email and key, or requests or activates a trial, online or through an
/// offline request and response, chosen by which switches are passed. Its ApplyArguments and
/// HandleEmptyArgs hide the base versions and perform a reset and a status report.
/// </summary>
public class LicenseCheckCommand : CommandBase
{
  #region Command implementation

  private IList<string> _ownershipIds;
  /// <summary>
  /// Built on first read from LicenseService.Instance.AllowedProducts and cached in _ownershipIds;
  /// later reads return the same list even if AllowedProducts changes.
  /// </summary>
  private IList<string> AllowedOwenershipIds
  {
    get
    {
      if (_ownershipIds == null)
      {
        _ownershipIds = LicenseService.Instance.AllowedProducts.Select(it => it.ProductName).ToList();
      }
      return _ownershipIds;
    }
  }

  private CommandParameter _email;
  private CommandParameter _key;
  private CommandParameter _trial;
  private CommandParameter _trialCode;
  private CommandParameter _activateTrial;
  private CommandParameter _product;
  private CommandParameter _offlineRequest;
  private CommandParameter _offlineResponse;

  public LicenseInfo LicenseDetails = new LicenseInfo();

  public override CommandParameter GetParameter()
  {
    return new CommandParameter(StringTable.LicenseCheck(), StringTable.LicenseCheckDescr());
  }

  protected override string GetCommandName()
  {
    return StringTable.CheckLicense();
  }

  protected override void PrepareRun()
  {
    _email = new CommandParameter(StringTable.Text310(), StringTable.EmailDescr());
    _email.Aliases.Add(StringTable.Text175());
    ParameterList().Add(_email);

    _key = new CommandParameter(StringTable.ActivationKey(), StringTable.ActivationKeyDescr());
    _key.Aliases.Add(StringTable.ActivationKeyAlias());
    ParameterList().Add(_key);

    _trial = new CommandParameter(StringTable.Trial(), StringTable.TrialDescr());
    _trial.Aliases.Add(StringTable.TrialAlias());
    ParameterList().Add(_trial);

    _trialCode = new CommandParameter(StringTable.TrialCode(), StringTable.TrialCodeDescr());
    ParameterList().Add(_trialCode);

    _activateTrial = new CommandParameter(StringTable.LoadString408(), StringTable.ActivateTrialDescr());
    _activateTrial.Aliases.Add(StringTable.ActivateTrialAlias());
    ParameterList().Add(_activateTrial);

    // The third argument shows the allowed product names joined by the Text307 separator.
    _product = new CommandParameter(StringTable.Product(), StringTable.ProductDescr(),
      string.Join(StringTable.Text307(), AllowedOwenershipIds));
    ParameterList().Add(_product);

    _offlineRequest = new CommandParameter(StringTable.OfflineRequestName(),
      string.Format(StringTable.OfflineRequestDescr(), EngineSettings.SupportEmail), true);
    _offlineRequest.Aliases.Add(StringTable.OfflineRequestAlias());
    ParameterList().Add(_offlineRequest);

    _offlineResponse = new CommandParameter(StringTable.LoadString418(), StringTable.OfflineResponseDescr());
    _offlineResponse.Aliases.Add(StringTable.OfflineResponseAlias());
    ParameterList().Add(_offlineResponse);
    base.PrepareRun();
  }

  /// <summary>
  /// Checks run in a fixed order: trial parameters, email lookup, then the trial branch, then the
  /// key branch; with neither trial nor key switches the command fails with InsufficientParameters.
  /// </summary>
  protected override void RunCommand()
  {
    // A trial request needs an email or a trial code; for example passing only the trial switch
    // stops here.
    if ((_trial.Passed || _activateTrial.Passed) && (!_email.Passed && !_trialCode.Passed))
    {
      ConsoleWriter.WriteErrorFile(StringTable.MissingTrialParameters());
      Finish(false);
      return;
    }
    // A given email must match an existing license before either the trial or the key branch runs.
    if (_email.Passed && !LicenseManager<LicenseService>.LicenseExists(_email.Value))
    {
      ConsoleWriter.WriteErrorFile(StringTable.LicenseWithThisEmailNotFound());
      Finish(false);
      return;
    }
    if (_trial.Passed || _activateTrial.Passed)
    {
      if (LicenseManager<LicenseService>.GotLicense)
      {
        ConsoleWriter.WriteErrorFile(StringTable.AlreadyLicensed());
        Finish(false);
        return;
      }
      ProductIdentity searchLicense = null;
      if (_trial.Passed)
      {
        // With exactly one allowed product and no product switch, that product is picked by
        // case-insensitive name; for example an allowed list of "x" matches a product named "X".
        if (AllowedOwenershipIds.Count == 1 && !_product.Passed)
        {
          searchLicense = LicenseManager<LicenseService>.Service.Products.FirstOrDefault(
            it => string.Compare(it.ProductName, AllowedOwenershipIds[0], StringComparison.OrdinalIgnoreCase) == 0);
        }
        else
        {
          if (!_product.Passed)
          {
            ConsoleWriter.WriteErrorFile(StringTable.MissingProductParameter());
            Finish(false);
            return;
          }
          // The input is lower-cased and compared with the list's default equality, so a name
          // passes only if the list holds it in lower case.
          if (!AllowedOwenershipIds.Contains(_product.Value.ToLowerInvariant()))
          {
            ConsoleWriter.WriteErrorFile(StringTable.WrongProductParameter(), _product.Value);
            Finish(false);
            return;
          }
          // The final lookup ignores case under the invariant culture.
          searchLicense = LicenseManager<LicenseService>.Service.Products.FirstOrDefault(
            it => string.Equals(it.ProductName, _product.Value, StringComparison.InvariantCultureIgnoreCase));
        }
      }
      else
      {
        // Trial activation builds its product from the service Brief, so the product switch is not
        // consulted on that path.
        searchLicense = new ProductInfo();
        searchLicense.Init(LicenseManager<LicenseService>.Service.Brief);
      }
      // No product matched the name, either from the single-product default or from the product
      // switch.
      if (searchLicense == null)
      {
        ConsoleWriter.WriteErrorFile(StringTable.WrongProductParameter(), _product.Value);
        Finish(false);
        return;
      }
      // An absent trial code becomes an empty string for both the offline and the online paths.
      var trialCode = _trialCode.Passed ? _trialCode.Value : string.Empty;

      // An offline request takes precedence over an offline response and over online calls: it
      // only prints the request text to send to support and returns without activating anything.
      if (_offlineRequest.Passed)
      {
        WriteLine2(Resources.strOfflineRequest);
        var lc = LicenseService.Instance;
        // Unlike the key branch's request, this one carries the product id and the trial fields.
        var req = new OfflineRequest {
          UserEmail = _email.Value,
          ProductId = searchLicense.Id,
          ActivationKey = _key.Value,
          IsTrialActivation = _activateTrial.Passed,
          TrialCode = trialCode
        };
        var request = lc.RequestOffline(req);
        WriteLineFormat(Resources.strPleaseSendTheFollowingTo, EngineSettings.SupportEmail);
        WriteLine2(request);
        return;
      }
      // An offline response must have a non-empty value; it is then activated with the email, key
      // and response text.
      if (_offlineResponse.Passed)
      {
        WriteLine2(Resources.strOfflineActivation);
        if (String.IsNullOrEmpty(_offlineResponse.Value))
        {
          ConsoleWriter.WriteErrorFile(StringTable.MissingParameterValue(), _offlineResponse.Name);
          Finish(false);
          return;
        }
        string response;
        if (((ICredentialProvider)LicenseService.Instance).Activate(_email.Value, _key.Value, _offlineResponse.Value, out response))
        {
          WriteLine2(Resources.strTtrialLicenseHasBeenActivated);
          return;
        }
        // When the provider returns no message, a generic one naming the support address is
        // written instead.
        if (String.IsNullOrEmpty(response))
        {
          response = string.Format(StringTable.UnableToActivateLicense(), EngineSettings.SupportEmail);
          ConsoleWriter.WriteErrorFile(response);
          Finish(false);
          return;
        }
        ConsoleWriter.WriteErrorFile(response);
        Finish(false);
        return;
      }
      // The status line depends on which of the two trial switches was passed.
      WriteLine2(_trial.Passed ? Resources.strRequestingTrial : StringTable.ActivatingTrial());
      EngineSettings.Instance.Proxer.ApplyProxy();
      // Trial activation reports through trialRequest.Message on both success and failure.
      if (_activateTrial.Passed)
      {
        var trialRequest = new TrialRequest
        {
          Email = _email.Value,
          TrialCode = trialCode,
          Brief = LicenseManager<LicenseService>.Service.Brief,
          IsTrial = true,
          IsActivation = true
        };
        if (LicenseManager<LicenseService>.Service.ActivateTrial(trialRequest))
        {
          WriteLine2(trialRequest.Message);
          return;
        }
        ConsoleWriter.WriteErrorFile(trialRequest.Message);
        Finish(false);
        return;
      }
      {
        string message;
        DateTime? date;
        // RequestTrial succeeding is not enough: the trial status must be Active afterwards,
        // otherwise the command fails with the support address.
        if (LicenseManager<LicenseService>.Service.RequestTrial(_email.Value, searchLicense.Id, string.Empty, true, out message, out date, trialCode))
        {
          if (LicenseManager<LicenseService>.Service.TrialStatus == TrialStatus.Active)
          {
            WriteLine2(Resources.strTtrialLicenseHasBeenActivated);
            return;
          }
          ConsoleWriter.WriteErrorFile(StringTable.FailedToActivateTrial(), EngineSettings.SupportEmail);
          Finish(false);
          return;
        }
        ConsoleWriter.WriteErrorFile(message);
        Finish(false);
        return;
      }
    }
    // Key activation requires that no license is installed, that an email is given and that
    // OfflineNeeded() reports true; each failed check stops before any data is stored.
    if (_key.Passed)
    {
      if (LicenseManager<LicenseService>.GotLicense)
      {
        ConsoleWriter.WriteErrorFile(StringTable.AlreadyLicensed());
        Finish(false);
        return;
      }
      if (!_email.Passed)
      {
        ConsoleWriter.WriteErrorFile(StringTable.MissingEmailParameter());
        Finish(false);
        return;
      }
      if (!LicenseManager<LicenseService>.OfflineNeeded())
      {
        ConsoleWriter.WriteErrorFile(StringTable.OfflineModeNotNeeded());
        Finish(false);
        return;
      }
      // The email and key are set on LicenseData.Instance before any of the three paths below, so
      // they stay set even if activation then fails.
      LicenseData.Instance.UserEmail = _email.Value;
      LicenseData.Instance.ActivateKey = _key.Value;
      if(_offlineRequest.Passed)
      {
        WriteLine2(Resources.strOfflineRequest);
        var lc = LicenseService.Instance;
        // This request carries only the email and key, no product or trial fields.
        var req = new OfflineRequest { UserEmail = _email.Value, ActivationKey = _key.Value };
        var request = lc.RequestOffline(req);
        WriteLineFormat(Resources.strPleaseSendTheFollowingTo, EngineSettings.SupportEmail);
        WriteLine2(request);
        return;
      }
      if (_offlineResponse.Passed)
      {
        WriteLine2(Resources.strOfflineActivation);
        if (String.IsNullOrEmpty(_offlineResponse.Value))
        {
          ConsoleWriter.WriteErrorFile(StringTable.MissingParameterValue(), _offlineResponse.Name);
          Finish(false);
          return;
        }
        string response;
        if (((ICredentialProvider)LicenseService.Instance).Activate(_email.Value, _key.Value, _offlineResponse.Value, out response))
        {
          WriteLine2(Resources.strLicenseSuccessfullyActivated);
          return;
        }
        if (String.IsNullOrEmpty(response))
        {
          ConsoleWriter.WriteErrorFile(StringTable.UnableToActivateLicense(), EngineSettings.SupportEmail);
        }
        else
        {
          ConsoleWriter.WriteErrorFile(response);
        }
        Finish(false);
        return;
      }
      WriteLine2(Resources.strActivatingLicense);
      string msg;
      // Register returns its error text in msg, which is written to the error file on failure.
      if (LicenseManager<LicenseService>.Register(_email.Value, _key.Value, out msg))
      {
        WriteLine2(Resources.strLicenseSuccessfullyActivated);
        return;
      }
      ConsoleWriter.WriteErrorFile(msg);
      Finish(false);
      return;
    }
    // Reached when neither a trial switch nor a key was passed.
    ConsoleWriter.WriteErrorFile(StringTable.InsufficientParameters());
    Finish(false);
  }
  #endregion

  /// <summary>
  /// Declared with new and returning void, so calls made through CommandBase still reach the base
  /// bool method. It builds a reset parameter list, prints the help text when the destination
  /// parameter is passed, and otherwise resets the license as LicenseResetCommand does.
  /// </summary>
  public new void ApplyArguments(string[] args)
  {
    ParameterList().Header = StringTable.ResetLicense() + Environment.NewLine;
    ParameterList().Add(ModeParameter());
    SetDestinationPath(StringTable.ResetLicenseDestination());
    ParameterList().RequiresLicense = false;
    if (!base.ApplyArguments(args))
    {
      Finish(false);
      return;
    }
    if (DestinationParameter.Passed)
    {
      WriteRaw(ParameterList().HelpText);
      return;
    }
    if (!LicenseManager<LicenseService>.GotLicense)
    {
      ConsoleWriter.WriteErrorFile(StringTable.InvalidLicense());
      Finish(false);
      return;
    }
    if (!IsModeSet())
    {
      // String.Empty.Split() yields a one-element array holding an empty string, so on the non-MBS
      // path the joined message is empty and nothing extra is printed.
      HandleEmptyArgs(String.Empty.Split());
    }
    WriteLine2(Resources.strResettingLicense);
    EngineSettings.Instance.Proxer.ApplyProxy();
    var code = LicenseManager<LicenseService>.Reset();
    if (code == ResetResult.OK || code == ResetResult.NoLicense)
    {
      WriteLine2(Resources.strLicenseSuccesfullyResetted);
      return;
    }
    WriteLineFormat(StringTable.UnableToResetLicense(), EngineSettings.SupportEmail);
    ConsoleWriter.WriteErrorFile(StringTable.UnableToResetLicense(), EngineSettings.SupportEmail);
    Finish(false);
  }

  /// <summary>
  /// Declared with new, so it hides the base method only when called through this type. In MBS mode
  /// it rebuilds the online-check parameters, prints the help text when the base reports empty
  /// arguments, and otherwise runs the online check; on other editions it echoes the arguments and
  /// prints the local license state.
  /// </summary>
  public new void HandleEmptyArgs(string[] args)
  {
    if (ProductSettings.Instance.IsMbs)
    {
      ParameterList().Header = StringTable.LicenseOnlineCheckHeader() + Environment.NewLine;
      ParameterList().Add(ModeParameter());
      SetDestinationPath(StringTable.LicenseOnlineDestination());
      var forceCheck = new CommandParameter(StringTable.Text127(), StringTable.LicenseForceDescr());
      ParameterList().Add(forceCheck);
      InitializeCommonParameters();
      ParameterList().RequiresLicense = false;
      if (!base.ApplyArguments(args))
      {
        Finish(false);
        return;
      }
      if (base.HandleEmptyArgs(args))
      {
        WriteRaw(ParameterList().HelpText);
        return;
      }
      try
      {
        // The user name is stored before CheckLicense, so LicenseDetails.User is set even when the
        // check throws.
        string user = CredentialStore.Instance.GetUserName(null);
        LicenseDetails.User = user;
        CheckLicenseResponse response = EditionProvider.CheckLicense(ConsoleMode2.ProductEdition.ManagedBackup);
        WriteLine2(StringTable.UserLabel() + user);
        WriteLine2(StringTable.LicenseIdLabel() + response.LicenseId.ToString());
        LicenseDetails.Id = response.LicenseId;
        LicenseDetails.User = user;
        Connection();
      }
      catch (Exception ex)
      {
        AppLog.LogErrorFormat(StringTable.CheckLicenseFailed(), ex);
        ConsoleWriter.WriteErrorFile(string.Format(StringTable.CheckLicenseFailed(), ex.Message));
        Finish(false);
        return;
      }
      return;
    }
    // For arguments "a" and "b" the message is "a", the Text73 separator, then "b"; an empty array
    // or a lone empty string yields an empty message, which is skipped.
    string message = string.Join(StringTable.Text73(), args);
    if (!string.IsNullOrEmpty(message))
    {
      WriteLine2(message);
      ConsoleWriter.WriteErrorFile(message);
    }
    // Same order of states as LicenseOnlineCheckCommand: license, restore-only, freeware, trial,
    // not licensed.
    if (LicenseManager<LicenseService>.GotLicense)
    {
      WriteLineFormat(Resources.strLicensedTo, LicenseData.Instance.UserEmail);
      WriteLineFormat(Resources.strLicenseKey, LicenseData.Instance.ActivateKey);
      if (LicenseManager<LicenseService>.ExpirationDate.HasValue)
      {
        WriteLineFormat(Resources.strLicenseExpiresOn, LicenseManager<LicenseService>.ExpirationDate.Value.ToLongDateString());
        WriteLine2(Resources.strLicenseNotForResell);
      }
      return;
    }
    if (EditionProvider.IsRestoreOnly)
    {
      WriteLine2(Resources.strRestoreOnlyMode);
      return;
    }
    if (LicenseManager<LicenseService>.IsFreeware)
    {
      WriteLine2(Resources.strFreewareMode);
      return;
    }
    TrialStatus status = LicenseManager<LicenseService>.Service.TrialStatus;
    if (status == TrialStatus.Active || status == TrialStatus.Expired)
    {
      WriteLineFormat(Resources.strTrialVersionExpiresOn, LicenseManager<LicenseService>.ExpirationDate.Value.ToLongDateString());
      return;
    }
    WriteLine2(Resources.strNotLicensed);
  }

  /// <summary>
  /// Sends LicenseDetails; reached only after a successful MBS check.
  /// </summary>
  public new void Connection()
  {
    SendOutput<LicenseInfo>(LicenseDetails);
  }
}

/// <summary>
/// Stores a trial activation code in LicenseData and saves it.
/// </summary>
public class GetTrialTokenCommand : CommandBase
{
  private CommandParameter _trialCode;

  public override CommandParameter GetParameter()
  {
    CommandParameter result = new CommandParameter(StringTable.TrialKeyRetrieve(), StringTable.TrialKeyRetrieveDescr());
    result.OnlyOne = false;
    return result;
  }

  protected override void PrepareRun()
  {
    _trialCode = new CommandParameter(StringTable.TrialCode(), StringTable.TrialCodeRetrieveDescr());
    _trialCode.OnlyOne = false;
    ParameterList().Add(_trialCode);
    base.PrepareRun();
  }

  protected override bool AllowsMasterPassword()
  {
    return false;
  }

  /// <summary>
  /// Save runs even when no code is passed, writing the current data unchanged.
  /// </summary>
  protected override void RunCommand()
  {
    if (_trialCode.Passed)
    {
      LicenseData.Instance.TrialActivationCode = _trialCode.Value;
    }
    LicenseData.Instance.Save();
  }
}

/// <summary>
/// Enumerates disks, filters them by id and their volumes by flags, prints one table per volume,
/// and collects the same data into DiskListOutput, which GetDefaultAccount sends as structured
/// output.
/// </summary>
public class ListDisksCommand : CommandBase
{
  protected CommandParameter RequiredBySystemOnly;
  protected CommandParameter DiskIdFilter;
  private CommandParameter _allVolumes;
  private CommandParameter _supportedOnly;

  /// <summary>
  /// Receives one IbbDisk per printed disk, each holding only the volumes left after filtering.
  /// </summary>
  public ListIbbInfo DiskListOutput = new ListIbbInfo();

  public override CommandParameter GetParameter()
  {
    return new CommandParameter(StringTable.ListDisks(), StringTable.ListDisksDescr());
  }

  protected override string GetCommandName()
  {
    return StringTable.ListDisksTitle();
  }

  protected override void RunCommand()
  {
    // A failure while creating the enumerator writes its message and stops the command before any
    // output.
    DiskEnumerator enumerator = null;
    try
    {
      enumerator = new DiskEnumerator();
    }
    catch (Exception ex)
    {
      ConsoleWriter.WriteErrorFile(ex.Message);
      Finish(false);
      return;
    }
    IEnumerable<DiskInfoCommunication> disks = enumerator.GetDisks(null);
    PrintDisks(disks);
    // The structured output is sent only after all disks were printed and collected.
    GetDefaultAccount();
  }

  private void PrintDisks(IEnumerable<DiskInfoCommunication> disks)
  {
    // Column order here must match the row values built for each volume below; changing one
    // requires changing the other.
    string[] headers = new string[]
    {
      StringTable.HeaderMountPoints(), StringTable.HeaderSupported(), StringTable.HeaderRequiredBySystem(),
      StringTable.HeaderDriveType(), StringTable.Text271(), StringTable.HeaderVolumeId(),
      StringTable.HeaderLength(), StringTable.HeaderUsedSpace(), StringTable.HeaderBitLocker()
    };
    // Inserts a blank line between disks but not before the first one.
    bool first = true;
    if (DiskIdFilter.Passed)
    {
      // Guid.Parse throws FormatException for a value that is not a GUID.
      Guid diskId = Guid.Parse(DiskIdFilter.Value);
      disks = disks.Where(it => it.DiskId == diskId);
    }
    foreach (DiskInfoCommunication disk in disks)
    {
      if (!first)
      {
        WriteRaw(Environment.NewLine);
      }
      else
      {
        first = false;
      }
      IEnumerable<VolumeInfoCommunication> volumes = disk.Volumes;
      // Both filters combine: with both switches only volumes that are supported and required by
      // the system remain.
      if (_supportedOnly.Passed)
      {
        volumes = volumes.Where(it => it.Supported);
      }
      if (RequiredBySystemOnly.Passed)
      {
        volumes = volumes.Where(it => it.RequiredBySystem);
      }
      // The filtered volumes are materialized once, so the filters run a single time per disk.
      List<VolumeInfoCommunication> volumeList = volumes.ToList();
      WriteLine2(disk.ToString() + StringTable.DiskIdSeparator() + disk.DiskId.ToString());
      // The disk is recorded even when no volumes survive the filters, so its header line prints
      // with no table.
      DiskListOutput.Disks.Add(new ListIbbInfo.IbbDisk(disk.DiskNumber, disk.DriveType, disk.Capacity, disk.Model, disk.DiskId));
      foreach (VolumeInfoCommunication volume in volumeList)
      {
        WriteTable(StringTable.LoadString650(), ' ', headers, new string[]
        {
          volume.MountPointsInfo, volume.Supported.ToString(), volume.RequiredBySystem.ToString(),
          volume.DriveType, volume.FileSystemType.ToString(), volume.WindowsVolumeIdentity.ToString(),
          volume.LengthString, volume.UsedSpaceString, volume.IsBitLocker.ToString()
        });
        // Volumes are attached to the last disk in the list, which is the one added just above for
        // this iteration.
        DiskListOutput.Disks[DiskListOutput.Disks.Count - 1].Volumes.Add(new ListIbbInfo.Volume(
          volume.MountPoints, volume.Supported, volume.RequiredBySystem, volume.DriveType, volume.FileSystemType,
          volume.WindowsVolumeIdentity, volume.Length, volume.UsedSpace, volume.Label, volume.IsBoot,
          volume.BiosIsActive, volume.IsBitLocker));
      }
    }
  }

  protected override void PrepareRun()
  {
    _allVolumes = new CommandParameter(StringTable.Text232(), StringTable.AllVolumesDescr(), true);
    _allVolumes.Aliases.Add(StringTable.LoadString513());
    ParameterList().Add(_allVolumes);
    _supportedOnly = new CommandParameter(StringTable.Text245(), StringTable.SupportedOnlyDescr(), true);
    _supportedOnly.Aliases.Add(StringTable.SupportedOnlyAlias());
    ParameterList().Add(_supportedOnly);
    DiskIdFilter = new CommandParameter(StringTable.Text305(), StringTable.DiskIdDescr());
    DiskIdFilter.Aliases.Add(StringTable.LoadString639());
    ParameterList().Add(DiskIdFilter);
    RequiredBySystemOnly = new CommandParameter(StringTable.LoadString414(), StringTable.RequiredBySystemDescr(), true);
    RequiredBySystemOnly.Aliases.Add(StringTable.RequiredBySystemAlias());
    ParameterList().Add(RequiredBySystemOnly);
    // Common parameters are added after the command's own and before base.PrepareRun.
    InitializeCommonParameters();
    base.PrepareRun();
  }

  /// <summary>
  /// Used here to check for conflicting switches: only passing all three volume switches together
  /// is rejected; for example supported-only with required-by-system alone is accepted.
  /// </summary>
  protected override bool CheckMasterPassword()
  {
    if (_allVolumes.Passed && _supportedOnly.Passed && RequiredBySystemOnly.Passed)
    {
      ConsoleWriter.WriteErrorFile(StringTable.ConflictingParameters() + _allVolumes.Name +
        string.Format(StringTable.ConflictingParametersFormat(), _supportedOnly.Name, RequiredBySystemOnly.Name));
      return false;
    }
    return true;
  }

  /// <summary>
  /// Hides the base method with new and sends the collected disk list as structured output.
  /// </summary>
  public new void GetDefaultAccount()
  {
    SendOutput<ListIbbInfo>(DiskListOutput);
  }
}
