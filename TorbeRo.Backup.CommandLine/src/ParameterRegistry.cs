/*
 * Maps each ParameterType to a CommandParameter description so callers can fetch a parameter's
 * info by kind, as CommandBase.ValidateConnection does for Account. All nine enum members get an
 * entry. GetParameterInfo therefore finds every defined member; an undefined cast value makes the
 * dictionary throw KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using App.Strings;

public class ParameterRegistry
{
    /// <summary>
    /// Filled in the constructor only after every entry is added.
    /// </summary>
    private readonly Dictionary<ParameterType, CommandParameter> m_dicTypeToDescription;

    [Obfuscation]
    public enum ParameterType
    {
        EncryptionAlgorithm,
        EncryptionPassword,
        CompressFiles,
        UseServerSideEncryption,
        Account,
        UseStandardIA,
        DisableSchedule,
        DisableEncryption,
        UseOneZoneIA,
    }

    public CommandParameter GetParameterInfo(ParameterType i_type)
    {
        return m_dicTypeToDescription[i_type];
    }

    public ParameterRegistry()
    {
        var dictionary = new Dictionary<ParameterType, CommandParameter>
        {
            {
                ParameterType.CompressFiles,
                new CommandParameter(StringTable.Text337(), StringTable.LookupString918(), StringTable.LoadString395())
            },
            {
                ParameterType.EncryptionAlgorithm,
                new CommandParameter(StringTable.LookupString919(), StringTable.LookupString920(), StringTable.LookupString921())
            },
            {
                ParameterType.EncryptionPassword,
                new CommandParameter(StringTable.LookupString922(), StringTable.LookupString923())
            }
        };
        // The server-side encryption, Standard-IA and One Zone-IA entries all take Text109 as
        // their third argument. Only this entry also gets a B() call.
        var serverSideEncryption = new CommandParameter(StringTable.LookupString924(), StringTable.LookupString925(), StringTable.Text109());
        serverSideEncryption.B(StringTable.LoadString739());
        dictionary.Add(ParameterType.UseServerSideEncryption, serverSideEncryption);
        var account = new CommandParameter(StringTable.Text232(), StringTable.LookupString926());
        account.a().Add(StringTable.LookupString927());
        account.A(true);
        // Formatted with a new Guid, so each registry instance gets a different string.
        account.a(string.Format(StringTable.LookupString928(), Guid.NewGuid()));
        dictionary.Add(ParameterType.Account, account);
        dictionary.Add(ParameterType.UseStandardIA, new CommandParameter(StringTable.LookupString929(), StringTable.LookupString930(), StringTable.Text109()));
        // DisableSchedule and DisableEncryption use the overload that takes true as its third
        // argument.
        dictionary.Add(ParameterType.DisableSchedule, new CommandParameter(StringTable.LookupString931(), StringTable.LookupString932(), true));
        dictionary.Add(ParameterType.DisableEncryption, new CommandParameter(StringTable.LookupString933(), StringTable.LookupString934(), true));
        dictionary.Add(ParameterType.UseOneZoneIA, new CommandParameter(StringTable.LookupString935(), StringTable.LookupString936(), StringTable.Text109()));

        m_dicTypeToDescription = dictionary;
    }
}
