/*
 * Restore-plan commands register their options with InitializeRestoreParameters, reject bad
 * combinations with ValidateRestoreParameters, and copy the values onto the RestorePlan with
 * ApplyRestoreParameters. Create and edit modes read the same flags differently. In create mode, a
 * flag's presence sets a fixed value. In edit mode, the flag must pass I() and its k() value is
 * used.
 */
using TorbeRo.Backup.Engine.Plan;
using App.Strings;

public abstract class RestoreCommand : RestorePageBase
{
    protected CommandParameter DestinationParameter2;
    protected CommandParameter FileSelectionParameter;
    protected CommandParameter SourcePathParameter;
    protected CommandParameter SourceNameParameter;
    protected CommandParameter RestoreDeletedParameter;
    protected CommandParameter SkipExistingParameter;
    protected CommandParameter OnlyNewFilesParameter;
    protected CommandParameter NtfsPermissionsParameter;
    protected CommandParameter LimitParameter;
    protected CommandParameter VersionParameter;

    /// <summary>
    /// The cast throws if plan is not a RestorePlan.
    /// </summary>
    protected RestorePlan CurrentPlan
    {
        get { return (RestorePlan) plan; }
    }

    /// <summary>
    /// Validation and apply read these parameters without null checks, so this must run first.
    /// CreateActionFields(ActionType.Restore) registers its own fields between the file selection
    /// and version parameters.
    /// </summary>
    public void InitializeRestoreParameters()
    {
        DestinationParameter2 = new CommandParameter(StringTable.LoadString615(), StringTable.LoadString616(), StringTable.LoadString617());
        DestinationParameter2.a().Add(StringTable.LoadString618());
        ParameterList.A(DestinationParameter2);
        FileSelectionParameter = new CommandParameter(StringTable.LoadString408(), StringTable.LookupString977());
        FileSelectionParameter.a().Add(StringTable.LookupString978());
        FileSelectionParameter.a().Add(StringTable.Text305());
        FileSelectionParameter.a().Add(StringTable.LookupString979());
        ParameterList.A(FileSelectionParameter);
        CreateActionFields(ActionType.Restore);
        VersionParameter = new CommandParameter(StringTable.LookupString980(), StringTable.LookupString981());
        VersionParameter.a().Add(StringTable.LookupString982());
        ParameterList.A(VersionParameter);
        RestoreDeletedParameter = new CommandParameter(StringTable.LookupString983(), StringTable.LookupString984(), StringTable.LoadString395());
        RestoreDeletedParameter.a().Add(StringTable.LookupString985());
        ParameterList.A(RestoreDeletedParameter);
        SkipExistingParameter = new CommandParameter(StringTable.LoadString622(), StringTable.LoadString623(), true);
        SkipExistingParameter.a().Add(StringTable.LoadString624());
        ParameterList.A(SkipExistingParameter);
        OnlyNewFilesParameter = new CommandParameter(StringTable.LookupString986(), StringTable.LookupString987(), true, StringTable.LookupString988());
        OnlyNewFilesParameter.a().Add(StringTable.LookupString989());
        ParameterList.A(OnlyNewFilesParameter);
        NtfsPermissionsParameter = new CommandParameter(StringTable.LoadString398(), StringTable.LookupString990());
        ParameterList.A(NtfsPermissionsParameter);
        LimitParameter = new CommandParameter(StringTable.LoadString625(), StringTable.LookupString991());
        ParameterList.A(LimitParameter);
    }

    protected bool ValidateRestoreParameters()
    {
        // The four edit-mode checks work alike: a given flag whose I() fails is rejected with its
        // own message.
        if (IsEditMode() && SkipExistingParameter.g() && !SkipExistingParameter.I())
        {
            ConsoleWriter.B(StringTable.LookupString992());
            return false;
        }

        if (IsEditMode() && RestoreDeletedParameter.g() && !RestoreDeletedParameter.I())
        {
            ConsoleWriter.B(StringTable.LookupString993());
            return false;
        }

        if (IsEditMode() && OnlyNewFilesParameter.g() && !OnlyNewFilesParameter.I())
        {
            ConsoleWriter.B(StringTable.LookupString994());
            return false;
        }

        if (IsEditMode() && LimitParameter.g() && !LimitParameter.I())
        {
            ConsoleWriter.B(StringTable.LookupString995());
            return false;
        }

        // Without the NTFS flag, validation ends here with true.
        if (!NtfsPermissionsParameter.g())
        {
            return true;
        }

        if (ProductSettings.A().IsBackupNtfsPermissionsSupported)
        {
            if (IsEditMode() && !NtfsPermissionsParameter.I())
            {
                ConsoleWriter.B(StringTable.LookupString996());
                return false;
            }
        }
        else
        {
            // On a product without NTFS permission support, the flag is reset with c(false) and
            // rejected in either mode.
            NtfsPermissionsParameter.c(false);
            ConsoleWriter.B(StringTable.LookupString997());
            return false;
        }

        return true;
    }

    public bool ApplyRestoreParameters()
    {
        if (DestinationParameter2.g())
        {
            // When a() matches the two strings, only a message is written and the plan's location
            // is left as it was.
            if (DestinationParameter2.a(StringTable.LoadString583(), StringTable.LoadString584()))
            {
                WriteLine2(StringTable.LoadString590());
            }
            else
            {
                // A path that fails B() is passed to PathValidator2.A. Any exception there is
                // printed with the path and its message and returns false before the plan is
                // touched.
                if (!PathValidator2.B(DestinationParameter2.F()))
                {
                    try
                    {
                        PathValidator2.A(DestinationParameter2.F());
                    }
                    catch (System.Exception ex)
                    {
                        ConsoleWriter.A(StringTable.LoadString591(), DestinationParameter2.F(), ex.Message);
                        return false;
                    }
                }

                CurrentPlan.RestoreToOriginalLocation = false;
                CurrentPlan.Destination = DestinationParameter2.F();
                WriteLineFormat(StringTable.LoadString592(), DestinationParameter2.F());
            }
        }

        // Presence in create mode sets false. Edit mode stores the negation of k(), so the printed
        // value equals k().
        if (SkipExistingParameter.g() && IsCreateMode())
        {
            CurrentPlan.SkipExistingFiles = false;
            WriteLine2(StringTable.LookupString998());
        }

        if (SkipExistingParameter.g() && IsEditMode())
        {
            CurrentPlan.SkipExistingFiles = !SkipExistingParameter.k();
            WriteLineFormat(StringTable.LoadString593(), !CurrentPlan.SkipExistingFiles);
        }

        if (RestoreDeletedParameter.g())
        {
            // Uses k() when d(false) holds; otherwise the presence of the flag alone sets true.
            if (RestoreDeletedParameter.d(false))
            {
                CurrentPlan.RestoreDeletedFiles = RestoreDeletedParameter.k();
            }
            else
            {
                CurrentPlan.RestoreDeletedFiles = true;
            }

            WriteLineFormat(StringTable.LookupString999(), CurrentPlan.RestoreDeletedFiles);
        }

        if (OnlyNewFilesParameter.g())
        {
            // Checked after SkipExistingFiles is applied above. An only-new value of true combined
            // with skip-existing resets SkipExistingFiles and fails. Settings applied earlier stay
            // on the plan, and the NTFS and limit steps are skipped.
            if (OnlyNewFilesParameter.k() && CurrentPlan.SkipExistingFiles)
            {
                CurrentPlan.SkipExistingFiles = false;
                ConsoleWriter.B(StringTable.LookupString1000());
                return false;
            }

            if (IsCreateMode())
            {
                CurrentPlan.OnlyNewFiles = true;
                WriteLine2(StringTable.LookupString1001());
            }
            else
            {
                CurrentPlan.OnlyNewFiles = OnlyNewFilesParameter.k();
                WriteLineFormat(StringTable.LookupString1002(), CurrentPlan.OnlyNewFiles);
            }
        }

        // Presence in create mode sets true. Edit mode copies k().
        if (NtfsPermissionsParameter.g() && IsCreateMode())
        {
            CurrentPlan.RestoreNTFSPermissions = true;
            WriteLine2(StringTable.LookupString1003());
        }

        if (NtfsPermissionsParameter.g() && IsEditMode())
        {
            CurrentPlan.RestoreNTFSPermissions = NtfsPermissionsParameter.k();
            WriteLineFormat(StringTable.LookupString1004(), CurrentPlan.RestoreNTFSPermissions);
        }

        // Presence in create mode sets false, unlike the NTFS flag. Edit mode copies k().
        if (IsCreateMode() && LimitParameter.g())
        {
            CurrentPlan.LimitRestore = false;
            WriteLine2(StringTable.LookupString1005());
        }

        if (IsEditMode() && LimitParameter.g())
        {
            CurrentPlan.LimitRestore = LimitParameter.k();
            WriteLineFormat(StringTable.LookupString1006(), CurrentPlan.LimitRestore);
        }

        return true;
    }
}
