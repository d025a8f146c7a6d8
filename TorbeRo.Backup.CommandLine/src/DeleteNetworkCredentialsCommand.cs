/*
 * Removes saved network-share credentials from EngineSettings.Instance.NetworkShares. PrepareRun
 * registers four optional selectors: all, share path, login, and share-plus-login pairs.
 * CheckMasterPassword rejects the run when none of them is given. RunCommand applies only the
 * first selector present, in that order, so passing several acts on just one. Each value that
 * removes at least one record saves the settings and prints a confirmation; a value that matches
 * nothing prints an error.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Client.Options;
using TorbeRo.Backup.Engine;
using Properties = TorbeRo.Backup.CommandLine.Properties;
using StringTable = App.Strings.ResourceStrings.StringTable;

public class DeleteNetworkCredentialsCommand : CommandBase
{
   CommandParameter _share;
   CommandParameter _login;
   CommandParameter _shareAndLogin;
   CommandParameter _all;

  public override CommandParameter GetParameter()
  {
    return new CommandParameter(StringTable.DeleteNetworkCredentialsKeyword(),
      Properties.Resources.strDeleteNetworkCredentials_GetParameter_Delete_network_credentials + Environment.NewLine);
  }
  
  protected override void PrepareRun()
  {
    _all = new CommandParameter(StringTable.Text232(), 
      Properties.Resources.strDeleteNetworkCredentials_Argument_Delete_all);
    _all.Aliases.Add(StringTable.LoadString480());
    ParameterList().Add(_all);

    _share = new CommandParameter(StringTable.Text125(), 
      Properties.Resources.strDeleteNetworkCredentials_Argument_Delete_name);
    _share.Aliases.Add(StringTable.LoadString573());
    ParameterList().Add(_share);

    _login = new CommandParameter(StringTable.Text242(), 
      Properties.Resources.strDeleteNetworkCredentials_Argument_Delete_login);
    _login.Aliases.Add(StringTable.LoadString574());
    ParameterList().Add(_login);

    _shareAndLogin = new CommandParameter(StringTable.ShareAndLoginKeyword(), 
      Properties.Resources.strDeleteNetworkCredentials_Argument_Delete_nameandlogin);
    _shareAndLogin.Aliases.Add(StringTable.ShareAndLoginAlias());
    ParameterList().Add(_shareAndLogin);

    // No single parameter is required here; CheckMasterPassword enforces that at least one of the
    // four is present.
    ParameterList().IsMandatory = false;

    base.PrepareRun();
  }

  protected override bool CheckMasterPassword()
  {
    if (!base.CheckMasterPassword())
      return false;

    if(!_all.IsPresent && !_share.IsPresent && !_login.IsPresent && !_shareAndLogin.IsPresent)
    {
      ConsoleWriter.WriteError(Properties.Resources.strDeleteNetworkCredentials_Arguments_are_not_specified);
      return false;
    }
    return true;
  }

  protected override string GetCommandName()
  {
    return Properties.Resources.strDeleteNetworkCredentialsCommandHelp;
  }

  protected override void RunCommand()
  {
    try
    {
      // Clearing all records saves once and logs once, with no per-record output.
      if(_all.IsPresent)
      {
        EngineSettings.Instance.NetworkShares.Clear();
        EngineSettings.Save();
        Console.WriteLine(Properties.Resources.strDeleteNetworkCredentials_Credentials_deleted_all);
        AppLog.LogNotice(StringTable.CredentialsDeletedAllNotice());
      }
      else if(_share.IsPresent)
      {
        foreach (string path in _share.GetValues())
        {
          // A value equal to this parameter's keyword or alias, or to either of the two other
          // table strings, is skipped instead of being treated as a share path.
          if (path.Equals(StringTable.Text268()) || path.Equals(StringTable.LoadString589()) || path.Equals(StringTable.Text125()) || path.Equals(StringTable.LoadString573()))
            continue;
          bool share_found = false;
          int count = 0;
          // Iterates over a snapshot while removing from the live list by index, and steps count
          // back after each removal so it stays aligned. Example with records [A, B, A] and path
          // A: index 0 matches and is removed (count returns to 0); B at 0 is kept (count 1); the
          // second A at 1 is removed, leaving [B].
          foreach (NetworkCredentialsSettings shareInfo in new List<NetworkCredentialsSettings>(EngineSettings.Instance.NetworkShares))
          {
            // string.Equals is ordinal and case-sensitive, so a path that differs only in letter
            // case is not found.
            if (shareInfo.Share.Equals(path))
            {
              share_found = true;
              EngineSettings.Instance.NetworkShares.RemoveAt(count);
              count--;
            }
            count++;
          }
          if(share_found)
          {
            EngineSettings.Save();
            Console.WriteLine(Properties.Resources.strfDeleteNetworkCredentials_Credentials_deleted_by_path, path);
            AppLog.LogNotice(string.Format(StringTable.CredentialsDeletedByPathNotice(), path));
          }
          else
          {
            ConsoleWriter.WriteError(Properties.Resources.strfDeleteNetworkCredentials_Credentials_path_not_found, path);
          }
        }
      }
      else if(_login.IsPresent)
      {
        foreach (string login in _login.GetValues())
        {
          // Uses the same skipping and snapshot removal as the share branch but matches on Login,
          // so one login can remove records for several shares.
          if (login.Equals(StringTable.Text268()) || login.Equals(StringTable.LoadString589()) || login.Equals(StringTable.Text242()) || login.Equals(StringTable.LoadString574()))
            continue;
          bool share_found = false;
          int count = 0;
          foreach (NetworkCredentialsSettings shareInfo in new List<NetworkCredentialsSettings>(EngineSettings.Instance.NetworkShares))
          {
            if (shareInfo.Login.Equals(login))
            {
              share_found = true;
              EngineSettings.Instance.NetworkShares.RemoveAt(count);
              count--;
            }
            count++;
          }
          if (share_found)
          {
            EngineSettings.Save();
            Console.WriteLine(Properties.Resources.strfDeleteNetworkCredentials_Credentials_deleted_by_login, login);
            AppLog.LogNotice(string.Format(StringTable.CredentialsDeletedByLoginNotice(), login));
          }
          else
          {
            ConsoleWriter.WriteError(Properties.Resources.strfDeleteNetworkCredentials_Credentials_login_not_found, login);
          }
        }
      }
      else if (_shareAndLogin.IsPresent)
      {
        int count = 0;
        string path = StringTable.Text200();
        string login = StringTable.Text200();
        // Values are read as path/login pairs. count picks the slot and resets to zero on the two
        // separator strings. The first value of a pair only stores the path; the second stores the
        // login and falls through to the search.
        foreach (string parValue in _shareAndLogin.GetValues())
        {
          if (parValue.Equals(StringTable.ShareAndLoginKeyword()) || parValue.Equals(StringTable.ShareAndLoginAlias()))
            continue;
          if (parValue.Equals(StringTable.Text268()) || parValue.Equals(StringTable.LoadString589()))
          {
            count = 0;
            continue;
          }
          count++;
          switch(count)
          {
            case 1:
              path = parValue;
              continue;
            case 2:
              login = parValue;
              break;
          }
          bool share_found = false;
          int pos = 0;
          foreach (NetworkCredentialsSettings shareInfo in new List<NetworkCredentialsSettings>(EngineSettings.Instance.NetworkShares))
          {
            // A record is removed only when both its share and its login match the pair exactly.
            if (shareInfo.Share.Equals(path) && shareInfo.Login.Equals(login))
            {
              share_found = true;
              EngineSettings.Instance.NetworkShares.RemoveAt(pos);
              pos--;
            }
            pos++;
          }
          if (share_found)
          {
            EngineSettings.Save();
            Console.WriteLine(Properties.Resources.strfDeleteNetworkCredentials_Credentials_deleted_by_name_and_login, path, login);
            AppLog.LogNotice(string.Format(StringTable.CredentialsDeletedByPathAndLoginNotice(), path, login));
          }
          else
          {
            ConsoleWriter.WriteError(Properties.Resources.strfDeleteNetworkCredentials_Credentials_pair_path_and_login_not_found, path, login);
          }
        }
      }
    }
    catch (Exception err)
    {
      // An exception stops processing of any remaining values. Settings already saved for earlier
      // values stay saved.
      ConsoleWriter.WriteError(err.Message);
    }
  }
}
