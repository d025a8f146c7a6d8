/*
 * Edits the settings of an MBS account. PrepareRun registers the email, password, key, prefix, SSL
 * and integrate options plus four auth options built by MbsAccountHelper. RunCommand first runs
 * the integrate checks, which may throw, then validates the options and applies them through
 * MbsAccountHelper. When the integrate flag is set, the base master-password check is skipped.
 */
using System;
using System.Security.Principal;
using App.Strings;

public class EditMbsAccountCommand : CommandBase {
    public override CommandParameter GetParameter() {
        return new CommandParameter(StringTable.LookupString1480(), TorbeRo.Backup.CommandLine.Properties.Resources.EditAccount_GetParameter_Edit_account_command);
    }

    /// <summary>
    /// Every option field is created here, and base.PrepareRun is called only after the list is
    /// complete and sorting is turned off.
    /// </summary>
    protected override void PrepareRun() {
        emailParameter = new CommandParameter(StringTable.Text310(), TorbeRo.Backup.CommandLine.Properties.Resources.AddMBSAccount_Run_email_Specify_user_email);
        ParameterList().Add(emailParameter);

        passwordParameter = new CommandParameter(StringTable.Text311(), TorbeRo.Backup.CommandLine.Properties.Resources.AddMBSAccount_Run_password_Specify_password_for_user);
        passwordParameter.SetSecret(true);
        ParameterList().Add(passwordParameter);
        
        keyParameter = new CommandParameter(StringTable.Text312(), StringTable.Text313());
        keyParameter.SetSecret(true);
        // The key is optional, and it is marked secret like the password.
        keyParameter.SetRequired(false);
        ParameterList().Add(keyParameter);
        
        backupPrefixParameter = new CommandParameter(StringTable.Text340(), TorbeRo.Backup.CommandLine.Properties.Resources.strBackupPrefixParameterDescription);
        ParameterList().Add(backupPrefixParameter);

        sslParameter = new CommandParameter(StringTable.Text341(), TorbeRo.Backup.CommandLine.Properties.Resources.strSslParameterDescription);
        ParameterList().Add(sslParameter);

        integrateParameter = new CommandParameter(StringTable.LookupString1532(), StringTable.LookupString1533(), true);
        ParameterList().Add(integrateParameter);

        // BuildAuthOptions adds the auth options to the list and returns them through the four out
        // fields that RunCommand passes on.
        MbsAccountHelper.BuildAuthOptions(ParameterList(), out firstAuthParameter, out secondAuthParameter, out thirdAuthParameter, out fourthAuthParameter);
        ParameterList().SetSorted(false);

        base.PrepareRun();
    }
    
    /// <summary>
    /// When the integrate flag is set, true is returned at once and the base master-password check
    /// never runs.
    /// </summary>
    protected override bool CheckMasterPassword() {
        if (integrateParameter.IsSet())
            return true;
       
        return base.CheckMasterPassword();
    }

    protected override string GetCommandName() {
        return TorbeRo.Backup.CommandLine.Properties.Resources.strEditMBSAccountCommandHelp;
    }
    
    /// <summary>
    /// An exception from HandleIntegrateParameter stops the command before validation or
    /// modification. Note that ValidateAccountOptions and ModifyAccount take the parameters in
    /// different orders.
    /// </summary>
    protected override void RunCommand() {
        HandleIntegrateParameter();

        MbsAccountHelper.ValidateAccountOptions(firstAuthParameter, secondAuthParameter, emailParameter, passwordParameter, keyParameter, fourthAuthParameter);
        MbsAccountHelper.ModifyAccount(emailParameter, firstAuthParameter, passwordParameter, keyParameter, sslParameter, thirdAuthParameter, secondAuthParameter, backupPrefixParameter);
    }

    /// <summary>
    /// Does nothing without the integrate flag. Otherwise it throws when the process runs as the
    /// SYSTEM account, when OwnerIdHasher is not available, or when the machine name equals the
    /// user domain name, compared ignoring case; for example, machine "PC1" with domain "pc1"
    /// throws.
    /// </summary>
    private void HandleIntegrateParameter() {
        if (!integrateParameter.IsSet())
            return;
        
        if (WindowsIdentity.GetCurrent().IsSystem)
            throw new Exception(StringTable.LookupString1534());

        if (!OwnerIdHasher.IsAvailable())
            throw new Exception(string.Format(StringTable.LookupString1535(), Environment.MachineName));

        if (string.Compare(Environment.MachineName, Environment.UserDomainName, StringComparison.OrdinalIgnoreCase) ==
            0)
            throw new Exception(string.Format(StringTable.LookupString1536(), WindowsIdentity.GetCurrent().Name));
    }

    /// <summary>
    /// These option fields are set in PrepareRun; the four auth fields are filled through out
    /// parameters.
    /// </summary>
    private CommandParameter emailParameter;
    private CommandParameter passwordParameter;
    private CommandParameter keyParameter;
    private CommandParameter backupPrefixParameter;
    private CommandParameter sslParameter;
    private CommandParameter firstAuthParameter;
    private CommandParameter secondAuthParameter;
    private CommandParameter integrateParameter;
    private CommandParameter thirdAuthParameter;
    private CommandParameter fourthAuthParameter;
}
