/*
 * Implements a command-line backup command. PrepareRun registers the source, filter and option
 * parameters. CheckMasterPassword validates them and collects the plan items. RunCommand connects
 * to an account, turns the given options into backup file settings through GetDefaultAccount, and
 * uploads the files the copy job reports. Files reach the upload through OnFileQueued, which fills
 * the pendingFiles queue that RunCommand later drains into a BackupRunner. The parameter fields
 * are only created in PrepareRun, so it must run before the validation and run steps read them.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Base.Encryption;

// ReSharper disable once CheckNamespace
public class PageCache : BackupPlanOptions
{
    protected CommandParameter sourceFolders; // File and folders list
    protected CommandParameter sourceFiles;
    protected CommandParameter excludeFilters; // Exclusion List
    protected CommandParameter includeFilters; // Included extension list
    protected CommandParameter excludeFolders; // excluded folders
    protected CommandParameter includeSystemAndHidden; // excluded system and hidden
    protected CommandParameter alwaysUseVss; // always use VSS
    protected CommandParameter useFastNtfsScan; // fast ntfs scan
    protected CommandParameter shareReadWriteOnError; // Shared ReadWrite mode if error occurred
    protected CommandParameter simpleMode; //  simple archive structure
    protected CommandParameter customPath; //  custom archive path
    protected CommandParameter backupOnlyAfter; // after UTC
    protected CommandParameter backupEmptyFolders; // backup empty folders

    /// <summary>
    /// Recreated at the start of every RunCommand, filled by GetDefaultAccount, then handed to the
    /// connection, the copy context and the copy job.
    /// </summary>
    protected IBackupFileSettings backupSettings;
    /// <summary>
    /// Built in CheckMasterPassword from the source parameters, appended to when already non-null,
    /// and passed to the copy job in RunCommand.
    /// </summary>
    protected PlanItems planItems;

    public override CommandParameter GetParameter()
    {
        // Describes this command's own parameter, with two extra strings added to the list
        // returned by p.a().
        var p = new CommandParameter(StringTable.LookupString1008(), StringTable.VE());
        p.a().Add(StringTable.MF());
        p.a().Add(StringTable.Ve());

        return p;
    }

    protected override string GetCommandName()
    {
        // Help text is built from fixed pieces. The SSE and Standard-IA fragments appear only when
        // the account has Amazon features and the product settings allow them; otherwise Text200
        // takes their place.
        bool isAmazon = GetAmazonFeatures() == AmazonFeatures.True;
        string sseText = isAmazon && ProductSettings.A().AllowSSE ? StringTable.LoadString382() : StringTable.Text200();
        string siaText = isAmazon && ProductSettings.A().AllowStandardIa ? StringTable.LoadString383() : StringTable.Text200();
        return StringTable.VF() + Environment.NewLine + Environment.NewLine + StringTable.Vf() + sseText + siaText + StringTable.VG() + Environment.NewLine;
    }

    protected override void RunCommand()
    {
        Statistics.A(StatisticsFeature.Commandline);
        EngineSettings.Instance.Proxer.ApplyProxy();

        // A fresh settings object per run, so options applied by an earlier run do not carry over.
        this.backupSettings = new BackupFileSettings();
        Connection(FindAccount(this.ConnectionParameter, IsArchivePlan(), false));

        // Without a resolved account connection nothing can be uploaded, so the run ends as
        // failed.
        if (Connection() == null)
        {
            this.Finish(false);
            return;
        }

        try
        {
            // An exception or a false result aborts the run here.
            if (!GetDefaultAccount())
            {
                Finish(false);
                return;
            }
        }
        catch (Exception ex)
        {
            ConsoleWriter.A(ex.Message);

            Finish(false);
            return;
        }

        // Must follow GetDefaultAccount, because IsSimple and the other settings are only final
        // after it has applied the options. The first argument is the negation of IsSimple.
        Connection().SetBackupOptions(!this.backupSettings.IsSimple, this.backupSettings);
        Connection().SetCloudOptions();

        var creds = new RestoreSession(Connection());
        // The context and the job share Guid.Empty as plan id and one CancelToken.
        var planId = Guid.Empty;
        var cts = new CancelToken();
        var sourceUploader = new CopyContext(this.backupSettings, creds, planId, cts);
        var transaction = new CopyJob(this.backupSettings, creds, sourceUploader, planId, false, cts, new Wb(), null, null);

        ((IJobEvents)transaction).A(OnFileQueued);
        ((IJobEvents)transaction).A(this.planItems);

        // pendingFiles is filled only by OnFileQueued, which is passed to the job above. When the
        // queue is empty, only the VH message is printed and no runner is created.
        if (pendingFiles.Count > 0)
        {
            long batchSize = 0;
            // Enumerating does not consume the queue. Only the count and formatted total are
            // printed before the upload.
            foreach (ErrorInfo backupServerFile in pendingFiles) //Calculate filesSize of a batch
            {
                batchSize += backupServerFile.D();
            }

            WriteLineFormat(StringTable.SU(), pendingFiles.Count, SizeFormatter.A(batchSize));
            var syncStatus = new PlanStatus();
            // The using block disposes the runner after the fp() and o() calls that follow the
            // enqueue loop.
            using (var syncSender = new BackupRunner(Guid.Empty, ((IBackupSource)creds).b(), syncStatus, new Wb(), false))
            {
                ((ICopyQueue)syncSender).A(new EventHandler<FileCopiedArgs>(OnFileCopied));
                ((ICopyQueue)syncSender).A(new FileErrorHandler(OnError));

                // Drains the queue completely, so pendingFiles is empty after every run that
                // reaches this point.
                while (this.pendingFiles.Count > 0)
                {
                    ErrorInfo serverFile = pendingFiles.Dequeue();
                    ((ICopyQueue)syncSender).kE(serverFile);
                }

                ((ICopyQueue)syncSender).fp();
                ((ICopyQueue)syncSender).o();
            }

            // The counts and elapsed time come from the PlanStatus object given to the runner,
            // read after the runner has been disposed.
            WriteLineFormat(StringTable.Sv(), syncStatus.UploadedFileCount);
            WriteLineFormat(StringTable.SW(), syncStatus.FailedFileCount);
            WriteLineFormat(StringTable.Vg(), syncStatus.ElapsedTime.ToString());
        }
        else
        {
            WriteLine2(StringTable.VH());
        }
    }

    protected override void PrepareRun()
    {
        // The return value is discarded.
        Connection();

        var df = new ParameterRegistry();
        // The account parameter is registered first, before all other options.
        this.ConnectionParameter = df.GetParameterInfo(ParameterRegistry.ParameterType.Account);
        ParameterList().A(ConnectionParameter);

        // simpleMode and customPath exist only outside IsMbs mode. GetDefaultAccount reads them
        // under the same condition, so they are never touched while null.
        if (!ProductSettings.A().IsMbs)
        {
            simpleMode = new CommandParameter(StringTable.Text245(), StringTable.Vh(), StringTable.Text109());
            ParameterList().A(this.simpleMode);

            customPath = new CommandParameter(StringTable.Text257(), StringTable.VI());
            ParameterList().A(customPath);
        }

        sourceFiles = new CommandParameter(StringTable.LoadString408(), StringTable.Vi());
        ParameterList().A(this.sourceFiles);

        sourceFolders = new CommandParameter(StringTable.Text305(), StringTable.VJ());
        ParameterList().A(this.sourceFolders);

        includeFilters = new CommandParameter(StringTable.LoadString426(), StringTable.Vj());
        // The text passed to a() here and on the other filter parameters is a fixed string from
        // the string table.
        includeFilters.a(StringTable.LoadString428());
        ParameterList().A(this.includeFilters);

        excludeFilters = new CommandParameter(StringTable.LoadString429(), StringTable.VK());
        excludeFilters.a(StringTable.LoadString431());
        ParameterList().A(this.excludeFilters);

        includeSystemAndHidden = new CommandParameter(StringTable.LoadString421(), StringTable.LoadString422(), StringTable.LoadString395());
        ParameterList().A(this.includeSystemAndHidden);

        excludeFolders = new CommandParameter(StringTable.LoadString423(), StringTable.LoadString424());
        excludeFolders.a(StringTable.LoadString425());
        ParameterList().A(this.excludeFolders);

        backupEmptyFolders = new CommandParameter(StringTable.LoadString416(), StringTable.LoadString417(), StringTable.Text109());
        ParameterList().A(this.backupEmptyFolders);

        alwaysUseVss = new CommandParameter(StringTable.LoadString400(), StringTable.LoadString401(), StringTable.Text109());
        ParameterList().A(this.alwaysUseVss);

        useFastNtfsScan = new CommandParameter(StringTable.Vk(), StringTable.VL());
        ParameterList().A(this.useFastNtfsScan);

        shareReadWriteOnError = new CommandParameter(StringTable.LoadString406(), StringTable.Vl(), StringTable.Text109());
        ParameterList().A(this.shareReadWriteOnError);

        backupOnlyAfter = new CommandParameter(StringTable.LoadString418(), StringTable.VM());
        // The example shown for this option uses the current local date and time, joined by
        // Text73.
        backupOnlyAfter.a(string.Format(StringTable.Mg(), DateTime.Now.ToShortDateString() + StringTable.Text73() + DateTime.Now.ToShortTimeString()));
        ParameterList().A(this.backupOnlyAfter);

        ParameterList().a(false);
        // Called after every parameter above has been added to ParameterList().
        base.PrepareRun();
    }

    protected override void OnPreRun()
    {
        // In IsMbs mode the VN token in each usage example is replaced with Text73 before the
        // example is added.
        var usage = StringTable.Vm();
        if (ProductSettings.A().IsMbs)
        {
            usage = usage.Replace(StringTable.VN(), StringTable.Text73());
        }
        ParameterList().c().Add(new AuthOption(usage, StringTable.Vn()));

        usage = StringTable.VO();
        if (ProductSettings.A().IsMbs)
        {
            usage = usage.Replace(StringTable.VN(), StringTable.Text73());
        }
        ParameterList().c().Add(new AuthOption(usage, StringTable.Vo()));
    }

    protected override bool CheckMasterPassword()
    {
        if (!base.CheckMasterPassword())
            return false;

        // Fails when neither source parameter passes g() and no plan items exist yet. Items
        // already present in planItems let the run continue without either parameter.
        if (!sourceFolders.g() && !sourceFiles.g() && this.planItems == null)
        {
            ConsoleWriter.A(StringTable.LoadString441());
            return false;
        }

        // New items are appended to an existing list rather than replacing it.
        var dataNames = GetPlanItems(sourceFolders, sourceFiles);
        if (this.planItems != null)
            this.planItems.AddRange(dataNames);
        else
            this.planItems = dataNames;


        // Giving both include and exclude filters is rejected. GetDefaultAccount therefore only
        // ever applies one filter kind.
        if (includeFilters.g() && excludeFilters.g())
        {
            ConsoleWriter.A(StringTable.VP());
            return false; // double filter definition forbidden
        }

        // Even with valid parameters, the result finally depends on IsAdministrator().
        return IsAdministrator();
    }

    /// <summary>
    /// Copies each option that passes g() into backupSettings and prints the applied value. Within
    /// this method it returns false only when ApplyStorageClassOptions fails. Bad encryption or
    /// date values only print a message and the method goes on. RunCommand catches exceptions from
    /// here and ends the run.
    /// </summary>
    public bool GetDefaultAccount()
    {
        if (includeFilters.g())
        {
            // An empty value, or one equal to LoadString505 after trimming, sets Inclusive with no
            // filters added. Any other value sets ExclusiveWithDollar and adds the values from
            // K().
            if (string.IsNullOrEmpty(includeFilters.F()) || string.CompareOrdinal(includeFilters.F().Trim(), StringTable.LoadString505()) == 0)
            {
                this.backupSettings.BackupFilter.FilterType = FilterTypes.Inclusive;
                WriteLine2(StringTable.Vp());
            }
            else
            {
                this.backupSettings.BackupFilter.FilterType = FilterTypes.ExclusiveWithDollar;

                var filterString = includeFilters.K();
                this.backupSettings.BackupFilter.Filters.AddRange(filterString);
                WriteLineFormat(StringTable.LoadString449(), string.Join(StringTable.Text268(), filterString));
            }
        }
        else if (excludeFilters.g())
        {
            this.backupSettings.BackupFilter.FilterType = FilterTypes.Exclusive;

            var filterString = excludeFilters.K();
            this.backupSettings.BackupFilter.Filters.AddRange(filterString);
            WriteLineFormat(StringTable.LoadString450(), string.Join(StringTable.Text268(), filterString));
        }

        if (excludeFolders.g())
        {
            // The list is cleared first, so the given folders replace any existing entries instead
            // of being added to them.
            this.backupSettings.ExcludeFodlerList.Clear();
            this.backupSettings.ExcludeFodlerList.AddRange(excludeFolders.K());
            WriteLineFormat(StringTable.LoadString451(), string.Join(StringTable.Text268(), excludeFolders.K()));
        }

        if (includeSystemAndHidden.g() && includeSystemAndHidden.d(true))
        {
            // The stored flag is the negation of k(), and the message prints the negation of the
            // stored flag, which is k() again.
            this.backupSettings.BackupFilter.IncludeSystemAndHidden = !includeSystemAndHidden.k();
            WriteLineFormat(StringTable.LoadString454(), !this.backupSettings.BackupFilter.IncludeSystemAndHidden);
        }

        if (CompressFilesOption.g()) //Compression
        {
            this.backupSettings.CompressionFilter.FilterType = FilterTypes.Inclusive;
            this.backupSettings.UseCompression = CompressFilesOption.k();
            WriteLine2(string.Format(StringTable.LookupString823(), backupSettings.UseCompression));
        }

        if (EncryptionAlgorithmOption.g()) //Encryption
        {
            if (EncryptionAlgorithmOption.A(EncryptionAlgorithmValues, true))
            {
                // Takes the first enum value whose name, or the LookupString814 text for DES,
                // starts the option text case-insensitively. The loop stops after that first match
                // even if the key size then fails to parse, so enum order decides between names
                // that share a prefix.
                foreach (EncryptionAlgorithm encAlg in Enum.GetValues(typeof(EncryptionAlgorithm)))
                {
                    var s = encAlg == EncryptionAlgorithm.DES
                        ? StringTable.LookupString814()
                        : encAlg.ToString();
                    if (EncryptionAlgorithmOption.F().IndexOf(s, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        backupSettings.EncryptionAlgorithm = encAlg;
                        int parsedKeySize = 0;
                        // The text after the algorithm name must be a whole integer. For example,
                        // the algorithm name followed by 256 gives a key size of 256.
                        if (int.TryParse(EncryptionAlgorithmOption.F().Substring(s.Length), out parsedKeySize))
                        {
                            // Multiplying before dividing keeps integer precision. For example, 56
                            // becomes 3584 / 56 = 64, and 168 becomes 192; a value of 100 gives
                            // 6400 / 56 = 114.
                            if (encAlg == EncryptionAlgorithm.DES)
                                backupSettings.EncryptionKeySize = parsedKeySize * 64 / 56; //56 -> 64 
                            else
                                backupSettings.EncryptionKeySize = parsedKeySize;
                            WriteLineFormat(StringTable.LookupString815(), backupSettings.EncryptionAlgorithm, backupSettings.EncryptionKeySize);
                            // The encryption password is taken from ConnectionNameParameter.
                            // Without it only a message is printed, and UseEncryption is not set
                            // here.
                            if (ConnectionNameParameter.g())
                            {
                                backupSettings.EncryptionPassword = ConnectionNameParameter.F();
                                backupSettings.UseEncryption = true;
                                WriteLine2(StringTable.LookupString817());
                            }
                            else
                            {
                                ConsoleWriter.A(StringTable.LookupString818());
                            }
                        }
                        else
                        {
                            ConsoleWriter.A(StringTable.LookupString819(), EncryptionAlgorithmOption.F());
                        }
                        break;
                    }
                }
            }
            else
            {
                ConsoleWriter.A(StringTable.LookupString820(), EncryptionAlgorithmOption.F());
            }
        }

        if (shareReadWriteOnError.g()) //Shared R/W mode
        {
            backupSettings.UseShareReadWriteModeOnError = shareReadWriteOnError.k();
            WriteLineFormat(StringTable.VQ(), backupSettings.UseShareReadWriteModeOnError.ToString());
        }

        if (backupEmptyFolders.g()) //Empty folders
        {
            backupSettings.BackupEmptyFolders = backupEmptyFolders.k();
            WriteLineFormat(StringTable.Vq(), backupSettings.BackupEmptyFolders.ToString());
        }

        if (ServerSideEncryptionOption.g()) //SSE
        {
            // Stays false unless AccountFeatures.S() also returns true, whatever the option value.
            backupSettings.UseServerSideEncryption = ServerSideEncryptionOption.k() && AccountFeatures.S();
            WriteLineFormat(StringTable.LookupString822(), backupSettings.UseServerSideEncryption.ToString());
        }

        // The one case in which this method returns false.
        if (!ApplyStorageClassOptions(this.backupSettings))
            return false; //error parsing Storage Class

        //SDK Only parameters
        if (!ProductSettings.A().IsMbs)
        {
            // Applied before customPath, so a custom path can still force IsSimple to true
            // afterwards. In the reverse order, a false simpleMode would undo that.
            if (simpleMode.g()) //Simple archive structure
            {
                backupSettings.IsSimple = simpleMode.k();
                WriteLineFormat(StringTable.LoadString457(), backupSettings.IsSimple.ToString());
            }

            if (customPath.g()) //Custom path
            {
                backupSettings.IsSimple = true; //Custom path requires Simple archive structure
                backupSettings.CustomPath = customPath.F();
                WriteLineFormat(StringTable.LoadString458(), backupSettings.CustomPath);

                // The custom path is still used and IsSimple stays true. Only a warning is
                // printed.
                if (simpleMode.g() && !simpleMode.k()) //Not simple with Custom path => warning
                {
                    ConsoleWriter.A(StringTable.LoadString459());
                }
            }

            // Only prints a message when simple mode and an encryption option are both set; the
            // encryption settings are left as they are.
            if (backupSettings.IsSimple && EncryptionAlgorithmOption.g())
            {
                ConsoleWriter.A(StringTable.LoadString460());
            }
        }

        if (alwaysUseVss.g()) //Always use VSS
        {
            backupSettings.AlwaysUseVSS = alwaysUseVss.k();
            WriteLineFormat(StringTable.LoadString462(), backupSettings.AlwaysUseVSS.ToString());
        }

        if (useFastNtfsScan.g()) //Fast ntfs scan
        {
            backupSettings.UseFastNtfsScan = useFastNtfsScan.k();
            WriteLineFormat(StringTable.VR(), backupSettings.UseFastNtfsScan.ToString());
        }

        if (backupOnlyAfter.g()) //after utc
        {
            DateTime sUtc;
            // The text is parsed with the current culture and, lacking a zone, treated as local
            // time. It is then stored in UTC. A parse failure prints a message and leaves
            // BackupOnlyAfterUTC unchanged.
            if (DateTime.TryParse(backupOnlyAfter.F(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out sUtc))
            {
                backupSettings.BackupOnlyAfterUTC = sUtc.ToUniversalTime();
                WriteLineFormat(StringTable.LoadString463(), sUtc);
            }
            else
            {
                ConsoleWriter.A(StringTable.LoadString464(), backupOnlyAfter.F());
            }
        }

        return true;
    }

    //events
    void OnError(object obj, ErrorEventArgs e)
    {
        // The same error message is written twice, through WriteLineFormat and through
        // ConsoleWriter.A.
        WriteLineFormat(StringTable.LookupString872(), e.A().Message);
        ConsoleWriter.A(StringTable.LookupString872(), e.A().Message);
    }

    void OnFileCopied(object sender, FileCopiedArgs e)
    {
        // Prints one line per copied file, with the value of C() taken from the event's item.
        WriteLineFormat(StringTable.LookupString873(), ((ErrorInfo)e.A()).C());
    }

    void OnFileQueued(object obj, EventArgs<ErrorInfo> e)
    {
        // Only queues the item. The upload happens later in RunCommand, after the job has been set
        // up.
        this.pendingFiles.Enqueue(e.Params);
    }

    /// <summary>
    /// Filled by OnFileQueued and emptied by the dequeue loop in RunCommand.
    /// </summary>
    readonly Queue<ErrorInfo> pendingFiles = new Queue<ErrorInfo>();
}
