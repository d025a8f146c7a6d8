/*
 * Base class for command-line commands. Run builds the parameter list, parses the arguments,
 * handles the no-argument and destination cases by writing the d() text, checks the master
 * password, and then calls the subclass's RunCommand. Subclasses add their own parameters to
 * ParameterList and steer the flow through the virtual hooks (PrepareRun, OnPreRun,
 * AllowsMasterPassword, AllowsNoArguments). While OutputSettings.cKa is true, results go out as a
 * serialized object on standard output through FlushOutput or SendOutput, and WriteRaw and
 * WriteTable print nothing. InitializeConnection sets Connection, StorageSession and FileSearcher
 * in that order, and the file lookup helpers depend on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Base;
using TorbeRo.Backup.CommandLine;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Base.CommandLine;
using TorbeRo.Base.StreamImpl;
using App.Strings;

public abstract class CommandBase : PlanResolver
{
    [Obfuscation]
    public enum ActionType
    {
        Backup,
        Restore
    }

    [Obfuscation]
    public enum AmazonFeatures
    {
        Uncalculated,
        True,
        False
    }

    /// <summary>
    /// Built once per instance. PrepareRun adds it to the list, and IsModeSet reads it.
    /// </summary>
    private readonly CommandParameter modeParameter = new CommandParameter(StringTable.LookupString974(), StringTable.LookupString975(), StringTable.LookupString976());
    private CodeError errorCode;

    protected CommandParameter DestinationParameter;
    protected CommandParameter CompressParameter;
    protected CommandParameter EncryptParameter;
    protected CommandParameter PasswordParameter;
    protected CommandParameter MasterPasswordParameter;

    /// <summary>
    /// Set by InitializeMasterPassword. It is true when no master password is stored, when the
    /// command does not allow one, or when CLI use of it is turned off.
    /// </summary>
    protected bool MasterPasswordUnavailable;
    protected CommandParameter ConnectionParameter;
    protected CommandParameter ConnectionNameParameter;
    protected CommandParameter BackupPathParameter;
    protected CommandParameter SourceParameter;
    protected CommandParameter TargetParameter;

    protected RestoreSession StorageSession;
    protected FileSearcher FileSearcher;
    private BaseConnection connection;
    private ICommandHandler parameterList;
    /// <summary>
    /// Cache for GetAmazonFeatures. Its default value is Uncalculated, the first enum member, which
    /// means it has not been computed yet.
    /// </summary>
    private AmazonFeatures amazonFeatures;

    public abstract CommandParameter GetParameter();

    public CodeError ErrorCode
    {
        get { return errorCode; }
        protected set { errorCode = value; }
    }

    protected BaseConnection Connection
    {
        get { return connection; }
        set { connection = value; }
    }

    protected internal ICommandHandler ParameterList
    {
        // Created on first access. Run touches this property before anything reads the backing
        // field directly.
        get { return parameterList ?? (parameterList = new ICommandHandler()); }
    }

    /// <summary>
    /// Calls ParameterList.A(true) first. Then it adds the compress, encrypt and password
    /// parameters in that order, and each gets D(false) before it is added.
    /// </summary>
    protected void InitializeCommonParameters()
    {
        ParameterList.A(true);
        CompressParameter = new CommandParameter(StringTable.Text23(), StringTable.LookupString945());
        CompressParameter.D(false);
        ParameterList.A(CompressParameter);
        EncryptParameter = new CommandParameter(StringTable.Text24(), StringTable.LookupString946());
        EncryptParameter.D(false);
        ParameterList.A(EncryptParameter);
        PasswordParameter = new CommandParameter(StringTable.LookupString947(), StringTable.LookupString948());
        PasswordParameter.D(false);
        ParameterList.A(PasswordParameter);
    }

    public bool IsAdministrator()
    {
        return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
    }

    /// <summary>
    /// ApplyArguments hands the arguments to the list and logs the command's A() text together with
    /// ParameterList.b(). A nonzero E() count is printed and returns false, which makes Run call
    /// Finish and stop.
    /// </summary>
    protected bool ApplyArguments(string[] args)
    {
        ParameterList.A(args);
        AppLog.LogNoticeFormat(StringTable.LookupString949(), new object[] { GetParameter().A(), ParameterList.b() });
        if (ParameterList.E() > 0)
        {
            // Reads the backing field. The ParameterList call above has already created it.
            ConsoleWriter.A(string.Format(StringTable.LookupString950(), parameterList.E()));
            return false;
        }

        return true;
    }

    protected CommandParameter ModeParameter
    {
        get { return modeParameter; }
    }

    protected bool IsModeSet
    {
        get
        {
            // Both parts must hold: the mode parameter passes g(), and its value F() matches the
            // table string regardless of case. Write2 and WriteLine2 pass this flag to
            // ConsoleOutput.
            return modeParameter.g() && modeParameter.F().Equals(StringTable.LookupString951(), StringComparison.InvariantCultureIgnoreCase);
        }
    }

    protected bool ValidateMbsAccess()
    {
        // The feature state is refreshed with A(false) before aA() is read. The check fails only
        // for the Mbs product.
        AccountFeatures.A(false);
        if (ProductSettings.A().IsMbs && !AccountFeatures.aA())
        {
            ConsoleWriter.B(StringTable.LookupString952());
            return false;
        }

        return true;
    }

    protected bool ValidateLogSending()
    {
        // Uses A(true) here, unlike ValidateMbsAccess, before reading ah().
        AccountFeatures.A(true);
        if (!AccountFeatures.ah())
        {
            ConsoleWriter.B(Resources.strSendLogsRestricted);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Computed on the first call only. The scan stops at the first Amazon S3 account and stores
    /// True; no match, including an empty account list, stores False. Later calls return the cached
    /// value even if the accounts change.
    /// </summary>
    public AmazonFeatures GetAmazonFeatures()
    {
        if (amazonFeatures == AmazonFeatures.Uncalculated)
        {
            foreach (BaseConnection baseConnection in EngineSettings.Instance.Accounts)
            {
                if (baseConnection.GetSettings().CloudType == CloudType.AmazonS3)
                {
                    amazonFeatures = AmazonFeatures.True;
                    return amazonFeatures;
                }
            }

            amazonFeatures = AmazonFeatures.False;
        }

        return amazonFeatures;
    }

    public void WriteFormat(string format, params object[] args)
    {
        Write2(string.Format(format, args));
    }

    public void Write2(string text)
    {
        ConsoleOutput.a(IsModeSet, text);
    }

    public void WriteLineFormat(string format, params object[] args)
    {
        WriteLine2(string.Format(format, args));
    }

    public void WriteLine2(string text)
    {
        ConsoleOutput.A(IsModeSet, text);
    }

    public void WriteNewLine()
    {
        // Uses the single-argument ConsoleOutput.A overload, so the mode flag is not applied.
        ConsoleOutput.A(StringTable.Text200());
    }

    public void WriteRaw(string text)
    {
        // While structured output is on, plain text is kept off standard output, which FlushOutput
        // and SendOutput write to.
        if (!OutputSettings.cKa)
        {
            ConsoleOutput.a(text);
        }
    }

    public int GetOutputCount()
    {
        return ConsoleOutput.A();
    }

    public int GetOutputLength()
    {
        return ConsoleOutput.a();
    }

    public void SetPosition(int left, int top)
    {
        ConsoleOutput.A(left, top);
    }

    public void Flush2()
    {
        ConsoleOutput.B();
    }

    public string GetResultText()
    {
        // Any recorded error yields the Text98 failure string; otherwise Text99 is returned.
        // SendOutput uses this for Result.
        if (OutputSettings.cKA.Errors.Count != 0)
        {
            return StringTable.Text98();
        }

        return StringTable.Text99();
    }

    /// <summary>
    /// Does nothing unless cKa is set. The success text here is LookupString953, not the Text99
    /// that GetResultText returns. cKA is serialized in the cKB format into cKb, written to stdout
    /// as content type followed by content, and then cleared.
    /// </summary>
    public static void FlushOutput(bool failed = false)
    {
        if (OutputSettings.cKa)
        {
            OutputSettings.cKA.Result = failed ? StringTable.Text98() : StringTable.LookupString953();
            OutputSettings.cKb = OutputSerializer<ErrorOutputObject>.GetString(OutputSettings.cKA, OutputSettings.cKB);
            CommandOutput.ToOutputContentType(OutputSettings.cKB, OutputType.StdOut);
            CommandOutput.ToOutput(OutputSettings.cKb, OutputSettings.cKB, OutputType.StdOut);
            OutputSettings.cKA.Clear();
        }
    }

    /// <summary>
    /// A command that finishes without setting a specific code ends with Unknown, not NoError. A
    /// code already set is kept.
    /// </summary>
    public void Finish(bool failed = false)
    {
        FlushOutput(failed);
        if (ErrorCode == CodeError.NoError)
        {
            ErrorCode = CodeError.Unknown;
        }
    }

    /// <summary>
    /// Registers, in order, the mode parameter, the master password parameter (only when allowed),
    /// and the destination parameter. Overrides that skip base lose these.
    /// </summary>
    protected virtual void PrepareRun()
    {
        ParameterList.A(ModeParameter);
        if (AllowsMasterPassword)
        {
            InitializeMasterPassword();
        }

        SetDestinationPath(StringTable.Text0());
    }

    public static CommandParameter CreatePathParameter(string description)
    {
        var desc = new CommandParameter(StringTable.Text27(), description);
        // Adds four table strings to the new parameter's a() collection.
        desc.a().Add(StringTable.LookupString954());
        desc.a().Add(StringTable.LookupString955());
        desc.a().Add(StringTable.LookupString956());
        desc.a().Add(StringTable.LookupString957());
        return desc;
    }

    /// <summary>
    /// Each call replaces DestinationParameter and registers the new instance again.
    /// </summary>
    public void SetDestinationPath(string description)
    {
        DestinationParameter = CreatePathParameter(description);
        ParameterList.A(DestinationParameter);
    }

    protected virtual bool CheckMasterPassword()
    {
        return ValidateMasterPasswordState();
    }

    protected virtual void OnPreRun()
    {
    }

    protected virtual bool AllowsMasterPassword
    {
        get { return true; }
    }

    protected virtual bool AllowsNoArguments
    {
        get { return false; }
    }

    /// <summary>
    /// For each of the three parameters, the a() then A() pair runs only when C() already contains
    /// it. Parameters that were never registered stay out of the list.
    /// </summary>
    protected void ClearPathParameters()
    {
        if (ParameterList.C().Contains(ModeParameter))
        {
            ParameterList.a(ModeParameter);
            ParameterList.A(ModeParameter);
        }

        if (ParameterList.C().Contains(MasterPasswordParameter))
        {
            ParameterList.a(MasterPasswordParameter);
            ParameterList.A(MasterPasswordParameter);
        }

        if (ParameterList.C().Contains(DestinationParameter))
        {
            ParameterList.a(DestinationParameter);
            ParameterList.A(DestinationParameter);
        }
    }

    /// <summary>
    /// Finish runs only when argument parsing or the password check fails. When HandleEmptyArgs
    /// writes the d() text, Run returns without Finish or RunCommand, so ErrorCode is left
    /// unchanged. ParameterList.B gets the command name before any parameter is registered.
    /// </summary>
    public virtual void Run(string[] args)
    {
        ParameterList.B(GetCommandName());
        PrepareRun();
        OnPreRun();
        if (!ApplyArguments(args))
        {
            Finish();
        }
        else if (!HandleEmptyArgs(args))
        {
            if (!CheckMasterPassword())
            {
                Finish();
            }
            else
            {
                RunCommand();
            }
        }
    }

    protected virtual string GetCommandName()
    {
        return StringTable.LookupString958();
    }

    protected virtual void RunCommand()
    {
    }

    public void InitializeMasterPassword()
    {
        // Must be computed before the D() call below, which uses it. For example, a stored
        // password, a command that allows it and the CLI flag on give false, so D(true).
        MasterPasswordUnavailable = string.IsNullOrEmpty(EngineSettings.Instance.MasterPassword) || !AllowsMasterPassword ||
                                    !EngineSettings.Instance.UseMasterPasswordForCLI;

        MasterPasswordParameter = new CommandParameter(StringTable.LookupString959(), StringTable.LookupString960());
        MasterPasswordParameter.a(StringTable.LookupString961());
        MasterPasswordParameter.B(true);
        MasterPasswordParameter.D(!MasterPasswordUnavailable);
        ParameterList.A(MasterPasswordParameter);
    }

    /// <summary>
    /// Returns true when no parameter exists. When the parameter passes g() but the password is
    /// unavailable, a warning is printed and the command still proceeds; if the password is
    /// available, a value that fails IsMasterPasswordValid returns false. When the parameter does
    /// not pass g() but the password is available, an error is printed and false is returned. When
    /// neither holds, the result is true.
    /// </summary>
    public bool ValidateMasterPasswordState()
    {
        if (MasterPasswordParameter != null)
        {
            if (MasterPasswordParameter.g())
            {
                if (MasterPasswordUnavailable)
                {
                    // The first message covers a command that allows a master password when none
                    // is stored. The second covers CLI use being off or the command disallowing
                    // it.
                    if (string.IsNullOrEmpty(EngineSettings.Instance.MasterPassword) && AllowsMasterPassword)
                    {
                        ConsoleWriter.B(StringTable.LookupString962());
                    }
                    else
                    {
                        ConsoleWriter.B(StringTable.LookupString963());
                    }

                    return true;
                }

                if (!EngineSettings.Instance.IsMasterPasswordValid(MasterPasswordParameter.F()))
                {
                    ConsoleWriter.A(StringTable.LookupString964());
                    return false;
                }
            }
            else if (!MasterPasswordUnavailable)
            {
                ConsoleWriter.A(StringTable.LookupString965());
                return false;
            }
        }

        return true;
    }

    protected bool HandleEmptyArgs(string[] args)
    {
        return HandleNoArguments(args, true);
    }

    protected bool HandleNoArguments(string[] args, bool checkEmpty)
    {
        // With checkEmpty true, an empty args array on a command that does not allow it triggers
        // the d() text. A destination parameter passing g() triggers it whatever the value of
        // checkEmpty. For example, args of length 0 with AllowsNoArguments false writes the text
        // and returns true.
        if (((!AllowsNoArguments && args.Length == 0) & checkEmpty) || (DestinationParameter != null && DestinationParameter.g()))
        {
            WriteRaw(parameterList.d());
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes name/value rows with values aligned one filler column past the longest name. For
    /// names "a" and "abc" with filler '.', "a" gets 3 fillers and "abc" gets 1.
    /// </summary>
    public void WriteTable(string prefix, char filler, string[] names, params string[] p_values)
    {
        if (OutputSettings.cKa)
        {
            // The early return matters because WriteNewLine does not check cKa.
            return;
        }

        if (p_values.Length != names.Length)
        {
            throw new InvalidOperationException(StringTable.LookupString966());
        }

        // Max throws on an empty names array; the length check above does not stop that case.
        var maxLength = names.Max(name => name.Length);
        for (var i = 0; i < names.Length; i++)
        {
            var name = names[i];
            var value = p_values[i];
            WriteRaw(prefix);
            WriteRaw(name);
            var paddingLength = (maxLength - name.Length) + 1;
            var padding = new string(filler, paddingLength);
            WriteRaw(padding);
            WriteRaw(value);
            WriteNewLine();
        }

        WriteNewLine();
    }

    protected IEnumerable<BackupItem> FindItems(string path, ArchiveBrowser browser, out BackupItem item, ICancelable cancelable)
    {
        return browser.A(path, out item, cancelable);
    }

    /// <summary>
    /// Returns false when no account is found. The session is built once, but FileSearcher is
    /// recreated on every call.
    /// </summary>
    protected bool InitializeConnection()
    {
        if (Connection == null)
        {
            Connection = base.FindAccount(ConnectionParameter, true, Connection != null);
        }

        if (Connection == null)
        {
            return false;
        }

        if (StorageSession == null)
        {
            // Must run after Connection is set, because the redirect check reads
            // Connection.BackupPath. The change is made on the Clone() result, which then replaces
            // Connection before the share is connected.
            if (NeedsBackupPathRedirect())
            {
                var baseConnection = Connection.Clone();
                baseConnection.IsRestoreOnly = true;
                baseConnection.BackupPath = BackupPathParameter.F();
                Connection = baseConnection;
                EngineSettings.Instance.FindShareAndConnect(ConnectionMapper.B(baseConnection));
            }

            StorageSession = new RestoreSession(Connection, false);
            if (Connection.IsRestoreOnly)
            {
                ConsoleWriter.B(StringTable.LookupString967());
            }
        }

        FileSearcher = new FileSearcher(StorageSession, false);
        return true;
    }

    protected bool NeedsBackupPathRedirect()
    {
        // The match is ordinal and case-sensitive. For example, a BackupPath ending "pc1" with
        // parameter "pc1" gives false, while "pc2" redirects for Mbs or restore-only connections
        // and throws otherwise.
        if (BackupPathParameter != null && BackupPathParameter.g() && !Connection.BackupPath.EndsWith(BackupPathParameter.F(), StringComparison.Ordinal))
        {
            if (ProductSettings.A().IsMbs || Connection.IsRestoreOnly)
            {
                return true;
            }

            throw new Exception(string.Format(StringTable.LookupString968(), BackupPathParameter.A()));
        }

        return false;
    }

    /// <summary>
    /// Returns null with a message until InitializeConnection has run.
    /// </summary>
    protected FileSearcher GetFileFinder()
    {
        if (FileSearcher == null)
        {
            ConsoleWriter.A(StringTable.LookupString969());
            return null;
        }

        return FileSearcher;
    }

    protected BunchInfo FindFile(string name)
    {
        if (GetFileFinder() == null)
        {
            return null;
        }

        BunchInfo bunch;
        Guid guid;
        // A name that parses as a Guid is looked up by id; any other name is looked up by name.
        if (Guid.TryParse(name, out guid))
        {
            bunch = FileSearcher.A(guid);
        }
        else
        {
            bunch = FileSearcher.A(name);
        }

        if (bunch != null)
        {
            return bunch;
        }

        ConsoleWriter.A(StringTable.LookupString970(), name);
        return null;
    }

    protected ArchiveInfo GetFileVersion(string name, string date)
    {
        // When the file is not found, both FindFile and GetFileVersionByDate print their own
        // messages.
        return GetFileVersionByDate(FindFile(name), date);
    }

    protected ArchiveInfo GetFileVersionByDate(BunchInfo bunch, string date)
    {
        if (GetFileFinder() == null)
        {
            return null;
        }

        if (bunch == null)
        {
            ConsoleWriter.A(StringTable.LookupString971());
            return null;
        }

        // Any exception from parsing the date or from bunch.A is reported with the date text and
        // turns into null.
        try
        {
            var time = DateParser.C(date);
            return bunch.A(time);
        }
        catch (Exception)
        {
            ConsoleWriter.A(StringTable.LookupString972(), date);
            return null;
        }
    }

    /// <summary>
    /// T must be the runtime type of output, or the cast below throws. Result, Errors and Warnings
    /// are copied from cKA, and output itself is cleared afterward.
    /// </summary>
    protected void SendOutput<T>(OutputObjectBase output)
    {
        if (!OutputSettings.cKa)
        {
            return;
        }

        output.Result = GetResultText();
        output.Errors = OutputSettings.cKA.Errors;
        output.Warnings = OutputSettings.cKA.Warnings;
        OutputSettings.cKb = OutputSerializer<T>.GetString((T) (object) output, OutputSettings.cKB);
        CommandOutput.ToOutputContentType(OutputSettings.cKB, OutputType.StdOut);
        CommandOutput.ToOutput(OutputSettings.cKb, OutputSettings.cKB, OutputType.StdOut);
        output.Clear();
    }

    protected bool CheckIsRunning()
    {
        // When B() holds, this prints, calls Finish and returns true, so callers must stop.
        if (ConnectionTester.B())
        {
            ConsoleWriter.A(StringTable.LookupString973());
            Finish();
            return true;
        }

        return false;
    }

    /// <summary>
    /// With no connection and no parameter, the error names the Account entry from a new
    /// ParameterRegistry. A given parameter replaces any existing Connection; an unknown account
    /// fails. Without the parameter, the existing Connection is kept.
    /// </summary>
    protected bool ValidateConnection()
    {
        if (Connection == null && !ConnectionParameter.g())
        {
            var registry = new ParameterRegistry();
            ConsoleWriter.A(Resources.strParameterIsNotSet, registry.GetParameterInfo(ParameterRegistry.ParameterType.Account).A());
            return false;
        }

        if (ConnectionParameter.g())
        {
            var baseConnection = base.FindAccount(ConnectionParameter, false, false);
            if (baseConnection == null)
            {
                ConsoleWriter.A(Resources.strSelectedConnectionIsNotValid);
                return false;
            }

            Connection = baseConnection;
        }

        return true;
    }
}
