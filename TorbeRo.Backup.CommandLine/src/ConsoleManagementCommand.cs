/*
 * Manages console-related engine settings from the command line: whether the console is allowed,
 * the master password, whether the command line uses it, and license activation. It also accepts
 * or resets detected configuration changes. PrepareRun registers the parameters and checks the
 * configuration signature once, storing the result in hasPendingChanges. That flag decides which
 * parameters are visible, which combinations CheckMasterPassword accepts and which branches
 * RunCommand takes. RunCommand applies each requested change in a fixed order, saves
 * EngineSettings after each one and gathers messages in Output, which is sent only when every step
 * succeeds.
 */
using System;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Client.Options;
using TorbeRo.Base.Exceptions;

public class ConsoleManagementCommand : CommandBase
{
    private CommandParameter allowConsole;
    private CommandParameter currentPassword;
    private CommandParameter masterPassword;
    private CommandParameter passwordConsole;
    private CommandParameter serialNumberParam;
    private CommandParameter masterPasswordForCli;
    private CommandParameter acceptChanges;
    private CommandParameter resetChanges;
    /// <summary>
    /// True when the configuration signature is missing or fails validation. It is computed only in
    /// PrepareRun, so PrepareRun must run before CheckMasterPassword and RunCommand read it.
    /// </summary>
    protected bool hasPendingChanges;

    /// <summary>
    /// Holds one success message per applied change. ReturnResult sends it only at the end of
    /// RunCommand, so a step that fails and returns early sends no output.
    /// </summary>
    public ConsoleManagementOutputObject Output = new ConsoleManagementOutputObject();

    /// <summary>
    /// Describes the command itself, with one example; IsVisible is set to false for this entry.
    /// </summary>
    public override CommandParameter GetParameter()
    {
        CommandParameter parameterSet = new CommandParameter(Resources.ConsolmanagementCommandName, Resources.ConsolManagement);
        parameterSet.Examples.Add(Resources.strConsoleManagementExample);
        parameterSet.IsVisible = false;
        return parameterSet;
    }

    /// <summary>
    /// Returns false for the common master-password option; this command checks the existing master
    /// password itself through the currentPassword parameter in ConsoleReadPassword.
    /// </summary>
    protected override bool AllowsMasterPassword()
    {
        return false;
    }

    protected override string GetCommandName()
    {
        return Resources.strConsolManagementCommandHelp;
    }

    protected override void PrepareRun()
    {
        // allowConsole takes a value that must parse as a boolean; CheckMasterPassword rejects any
        // other value before RunCommand reads BooleanValue.
        allowConsole = new CommandParameter(Resources.parameterAllowConsoleName, Resources.parameterAllowConsoleDescription, StringTable.Text133());
        allowConsole.Examples.Add(StringTable.Text232());
        allowConsole.IsVisible = false;
        ParameterList().Add(allowConsole);

        // currentPassword supplies the existing master password whenever a step must verify it. It
        // is optional here, but ConsoleReadPassword fails if a step needs it and it is absent.
        currentPassword = new CommandParameter(Resources.ParameterName_SqlPassword, Resources.ParameterDescription_SqlPassword);
        currentPassword.Examples.AddRange(new string[] { StringTable.LookupString959(), Resources.strCurrentPasswordExample1, Resources.strCurrentPasswordExample2, StringTable.LoadString622(), Resources.strCurrentPasswordExample3 });
        currentPassword.IsRequired = false;
        currentPassword.IsSecret = true;
        ParameterList().Add(currentPassword);

        // masterPassword is the new password and passwordConsole its confirmation.
        // CheckMasterPassword requires both or neither, and RunCommand requires their values to be
        // equal.
        masterPassword = new CommandParameter(Resources.parameterMasterPasswordName, Resources.strEncryOptionsDescription);
        masterPassword.Examples.Add(StringTable.Text311());
        masterPassword.IsRequired = false;
        masterPassword.IsSecret = true;
        ParameterList().Add(masterPassword);

        passwordConsole = new CommandParameter(Resources.strConsoleEncryptionPasswordParameterName, Resources.strConsoleEncryptionPasswordParameterDescription);
        passwordConsole.Examples.Add(StringTable.Text337());
        passwordConsole.IsRequired = false;
        passwordConsole.IsSecret = true;
        ParameterList().Add(passwordConsole);

        masterPasswordForCli = new CommandParameter(Resources.parameterMasterPasswordForCliName, Resources.parameterMasterPasswordForCliDescription, StringTable.Text133());
        ParameterList().Add(masterPasswordForCli);

        serialNumberParam = new CommandParameter(Resources.parameterSerialNumberName, Resources.parameterSerialNumberDescription);
        serialNumberParam.HelpString = Resources.strSerialNumberHelp;
        serialNumberParam.Examples.AddRange(new string[] { Resources.strSerialNumberExample1, Resources.strSerialNumberExample2, Resources.strSerialNumberExample3, Resources.strSerialNumberExample4 });
        serialNumberParam.IsRequired = false;
        ParameterList().Add(serialNumberParam);

        // acceptChanges and resetChanges are both created with true as the third argument and are
        // only tested with IsSet.
        acceptChanges = new CommandParameter(Resources.strAcceptChangesParameterName, Resources.strAcceptChangesParameterDescription, true);
        acceptChanges.AdvancedDescription = Resources.strAcceptChangesAdvancedDescription;
        acceptChanges.Examples.Add(StringTable.Text314());
        acceptChanges.IsRequired = false;
        ParameterList().Add(acceptChanges);

        resetChanges = new CommandParameter(Resources.strResetChangesParameterName, Resources.strResetChangesParameterDescription, true);
        resetChanges.AdvancedDescription = Resources.strResetChangesAdvancedDescription;
        resetChanges.Examples.Add(Resources.strResetChangesExample);
        resetChanges.IsRequired = false;
        ParameterList().Add(resetChanges);

        // Example: the signature is present but invalid, so hasPendingChanges is true.
        // acceptChanges and resetChanges become visible, and the four settings parameters are
        // hidden. With a valid signature the visibility is the reverse.
        hasPendingChanges = !ConfigurationIntegrity.IsSignaturePresent() || !ConfigurationIntegrity.IsSignatureValid();
        acceptChanges.IsVisible = hasPendingChanges;
        resetChanges.IsVisible = hasPendingChanges;
        masterPassword.IsVisible = !hasPendingChanges;
        passwordConsole.IsVisible = !hasPendingChanges;
        masterPasswordForCli.IsVisible = !hasPendingChanges;
        serialNumberParam.IsVisible = !hasPendingChanges;

        InitializeCommonParameters();
        base.PrepareRun();
    }

    /// <summary>
    /// Runs the base check first, then applies these rules in order: accept and reset are
    /// exclusive; both need pending changes; no settings parameter is allowed while changes are
    /// pending; boolean values must parse; new password and confirmation come together.
    /// </summary>
    protected override bool CheckMasterPassword()
    {
        if (!base.CheckMasterPassword())
        {
            return false;
        }

        if (hasPendingChanges && acceptChanges.IsSet && resetChanges.IsSet)
        {
            ConsoleWriter.WriteError(Resources.strAcceptAndResetChangesConflict, acceptChanges.Name, resetChanges.Name);
            return false;
        }

        if (!hasPendingChanges)
        {
            if (acceptChanges.IsSet || resetChanges.IsSet)
            {
                ConsoleWriter.WriteError(Resources.strNoUnacceptedChanges);
                return false;
            }
        }

        // Because | binds tighter than &&, this reads as hasPendingChanges && (any of the five is
        // set). Unlike the other rules it throws, and the exception message carries the
        // description of the detected changes. currentPassword is not in the list, so it can
        // accompany accept or reset.
        if (hasPendingChanges && masterPassword.IsSet | passwordConsole.IsSet | masterPasswordForCli.IsSet | serialNumberParam.IsSet | allowConsole.IsSet)
        {
            throw new SignatureDoesNotMatchException(Resources.strUnauthorizedChangesInConfigurationFilesWereDetected + Environment.NewLine + ConfigurationIntegrity.GetChangesDescription());
        }

        if (allowConsole.IsSet && !allowConsole.IsBoolean)
        {
            ConsoleWriter.WriteError(Resources.strInvalidAllowConsoleValue, allowConsole.Value);
            return false;
        }

        if (masterPasswordForCli.IsSet && !masterPasswordForCli.IsBoolean)
        {
            ConsoleWriter.WriteError(Resources.strInvalidMasterPasswordForCliValue, masterPasswordForCli.Value);
            return false;
        }

        // XOR is true only when exactly one of the two is given, for example a new password
        // without its confirmation. Giving both or neither passes here.
        if (masterPassword.IsSet ^ passwordConsole.IsSet)
        {
            ConsoleWriter.WriteError(Resources.strRequiredConsoleEncryptionPassword);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Steps run in this order: accept/reset, allowConsole, master password, masterPasswordForCli,
    /// serial number. A failing step returns at once, so later steps and the output are skipped,
    /// but settings already saved by earlier steps stay saved.
    /// </summary>
    protected override void RunCommand()
    {
        if (hasPendingChanges)
        {
            if (acceptChanges.IsSet || resetChanges.IsSet)
            {
                // A null prompt makes ConsoleReadPassword report the generic
                // master-password-required message if currentPassword is missing.
                if (!ConsoleReadPassword(null))
                {
                    return;
                }

                if (acceptChanges.IsSet)
                {
                    ConfigurationIntegrity.AcceptChanges();
                    WriteLine2(Resources.strAcceptChangesSuccess);
                    Output.Messages.Add(Resources.strAcceptChangesSuccess);
                }

                if (resetChanges.IsSet)
                {
                    ConfigurationIntegrity.ResetChanges();
                    WriteLine2(Resources.strResetChangesSuccess);
                    Output.Messages.Add(Resources.strResetChangesSuccess);
                }
            }
        }

        if (allowConsole.IsSet)
        {
            bool allowConsoleValue = allowConsole.BooleanValue;
            try
            {
                // If the stored value already equals the requested one, the message just states
                // the current value. If the value changes, the message is replaced by the
                // change-specific text. Settings are saved in both cases.
                string allowConsoleResult = Resources.parameterAllowConsoleName + " is now " + (allowConsoleValue ? Resources.strYes : Resources.strNo);
                if (EngineSettings.Instance.AllowConsole != allowConsoleValue)
                {
                    EngineSettings.Instance.AllowConsole = allowConsoleValue;
                    allowConsoleResult = allowConsoleValue ? Resources.strAllowConsoleTrue : Resources.strAllowConsoleFalse;
                }
                EngineSettings.Save();
                WriteLine2(allowConsoleResult);
                Output.Messages.Add(allowConsoleResult);
            }
            catch (Exception ex)
            {
                AddError(Resources.ErrorDuringUpdatePasswordFile, ex.Message);
                return;
            }
        }

        if (masterPassword.IsSet)
        {
            // CheckMasterPassword's XOR rule already requires the confirmation, so this branch is
            // only reached if that check was bypassed.
            if (!passwordConsole.IsSet)
            {
                AddError(Resources.strOperationFailed, Resources.ClosingProgram);
                WriteLine2(Resources.strConfirmPasswordRequired);
                return;
            }

            if (masterPassword.Value == passwordConsole.Value)
            {
                try
                {
                    // When a master password is already stored, changing it requires the current
                    // one through currentPassword. Setting the first one needs no verification.
                    if (!string.IsNullOrEmpty(EngineSettings.Instance.MasterPassword))
                    {
                        string promptMessage = Resources.strCurrentMasterPasswordRequired;
                        if (!ConsoleReadPassword(promptMessage))
                        {
                            return;
                        }
                    }

                    // The stored value is a new random GUID string encrypted with the new
                    // password, not the password itself. ConsoleReadPassword later accepts a
                    // candidate when decrypting this value with it does not throw.
                    string enc = Settings.Encrypt(Guid.NewGuid().ToString(), masterPassword.Value);
                    EngineSettings.Instance.MasterPassword = enc;
                    EngineSettings.Save();
                    WriteLine2(Resources.strCompletedChangesMasterPassword);
                    Output.Messages.Add(Resources.strCompletedChangesMasterPassword);
                }
                catch (Exception e)
                {
                    AddError(Resources.strErrorDuringChangingMasterPassword, e.Message);
                    return;
                }
            }
            else
            {
                AddError(Resources.strPasswordAndConfirmPasswordDoesNotMatch, Resources.ClosingProgram);
                return;
            }
        }

        if (masterPasswordForCli.IsSet)
        {
            // If masterPassword was also given in this run, the old password was already verified
            // and the new one stored, so no second check is made. With no stored password the
            // setting is refused. Example: a stored password exists and only masterPasswordForCli
            // is given, so currentPassword must verify.
            if (!string.IsNullOrEmpty(EngineSettings.Instance.MasterPassword) && !masterPassword.IsSet)
            {
                string promptMessage = Resources.strYourMasterPassword;
                if (!ConsoleReadPassword(promptMessage))
                {
                    return;
                }
            }
            else if (string.IsNullOrEmpty(EngineSettings.Instance.MasterPassword))
            {
                AddError(Resources.strSecurityOperationsWillNotWorkDueToTheAbsenceMasterPasswordTryAgain, Resources.ClosingProgram);
                return;
            }

            EngineSettings.Instance.UseMasterPasswordForCLI = masterPasswordForCli.BooleanValue;

            // BooleanValue is formatted into the message as True or False.
            string answer = string.Format(Resources.strUseMasterPasswordForCli, masterPasswordForCli.BooleanValue);
            EngineSettings.Save();
            WriteLine2(answer);
            Output.Messages.Add(answer);
        }

        if (serialNumberParam.IsSet)
        {
            try
            {
                // With a stored master password, activation first requires it through
                // currentPassword. The stored master password value is then overwritten and
                // UseMasterPasswordForCLI is turned off before saving.
                if (!string.IsNullOrEmpty(EngineSettings.Instance.MasterPassword))
                {
                    string promptMessage = Resources.strMasterPasswordForActivateLicense;
                    if (!ConsoleReadPassword(promptMessage))
                    {
                        return;
                    }
                }

                EngineSettings.Instance.MasterPassword = Resources.ClosingProgram;
                EngineSettings.Instance.UseMasterPasswordForCLI = false;
                EngineSettings.Save();

                WriteLine2(Resources.strLicenseActivationMesage);
                Output.Messages.Add(Resources.strLicenseActivationMesage);
            }
            catch (Exception ex)
            {
                AddError(Resources.SerialNumber_ActivateLicense_ErrorDuringActivateLicense, ex.Message);
                return;
            }
        }

        // Only reached when every requested step succeeded.
        ReturnResult();
    }

    /// <summary>
    /// Returns false and ends the command through AddError when currentPassword is absent or fails
    /// to decrypt the stored value. promptMessage only selects the error text for the missing case;
    /// null or empty selects the generic one.
    /// </summary>
    private bool ConsoleReadPassword(string promptMessage)
    {
        if (!currentPassword.IsSet)
        {
            AddError(string.IsNullOrEmpty(promptMessage) ? Resources.strMasterPasswordRequired : promptMessage, Resources.ClosingProgram);
            return false;
        }
        if (DecryptWithMasterPasswordCheck(currentPassword.Value, EngineSettings.Instance.MasterPassword) == null)
        {
            AddError(Resources.strErrorIncorrectMasterPasswordPleaseTryAgain, Resources.ClosingProgram);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Calls the decryption with the stored value first and the candidate second, and turns any
    /// exception into null. Callers treat null as an incorrect password.
    /// </summary>
    private string DecryptWithMasterPasswordCheck(string str, string passForDecrypt)
    {
        try
        {
            return SizeFormatter2.DecryptWithMasterPassword(passForDecrypt, str);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Writes a single error line, adding the parameter text only when param is non-empty, then
    /// calls Finish(false). Every caller returns right after this.
    /// </summary>
    private void AddError(string message, string param)
    {
        ConsoleWriter.WriteError(message + Resources.ClosingProgram + (String.IsNullOrEmpty(param) ? Resources.ClosingProgram : Resources.strErrorParameterAddition + param));
        Finish(false);
    }

    public void ReturnResult()
    {
        this.SendOutput<ConsoleManagementOutputObject>(Output);
    }
}
