/*
 * Builds and registers a plan that restores Hyper-V virtual machines from the command line.
 * PrepareRun creates every option object and adds it to the parameter list before base preparation
 * runs. CheckMasterPassword then resolves the connection account and runs the validations, ending
 * with CheckRestoreParams. RunCommand checks that matching archives exist and fills the plan
 * through RunCreatePlanAction, which calls Flush2 for the destination and FillItemsToRestore for
 * the machine list and cluster flags. Only then is the plan added to PlanManager and its ID sent
 * as output. The option properties and the inherited plan field are the state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;

//класс реализует команду, которая создает план для восстановления Hyper-V машины
public class RestoreHyperVCommand : RestorePageBase
{

	#region Override and Aux methods

	/// <summary>
	/// Builds the command's CommandParameter from string-table entries, with two more entries
	/// appended to its Parameters list.
	/// </summary>
	public override CommandParameter GetParameter()
	{
		CommandParameter result = new CommandParameter(StringTable.LoadString576(), StringTable.LoadString577() + Environment.NewLine);
		result.Parameters.Add(StringTable.LoadString578());
		result.Parameters.Add(StringTable.LoadString579());
		return result;
	}

	/// <summary>
	/// Records feature usage, then ends with Finish(false) when no archives exist for this plan
	/// type or when plan creation returns false or throws. An exception is printed as its message
	/// rather than passed on.
	/// </summary>
	protected override void RunCommand()
	{
		Statistics.SendFeatureUsageStat(StatisticsFeature.RunPlanCommand);
		if (!CheckArchivesExists<RestoreVirtualMachinesHyperVPlan>())
		{
			Finish(false);
			return;
		}
		try
		{
			if (!RunCreatePlanAction())
			{
			Finish(false);
			return;
			}
		}
		catch (Exception ex)
		{
			ConsoleWriter.WriteMessages(ex.Message);
			Finish(false);
			return;
		}
		
		// Reached only after RunCreatePlanAction returned true, so a plan whose setup failed is
		// not registered by this method.
		PlanManager.AddPlan(plan);

		string comment = StringTable.LoadString580();
		WriteLine2(comment);

		// Runs after AddPlan, so the reported ID belongs to a plan that is already registered.
		SetPlanId(plan.ID);
	}


	protected CommandParameter ConnectionOption { get; set; }

	protected CommandParameter NewVmNameOption { get; set; }

	protected CommandParameter TargetPathOption { get; set; }

	protected CommandParameter HostOption { get; set; }
	
	protected CommandParameter VmNamesOption { get; set; }
	
	protected CommandParameter NewNamesOption { get; set; }

	protected CommandParameter ImportVmOption { get; set; }

	protected CommandParameter ClusterOption { get; set; }

	protected CommandParameter ClusterNameOption { get; set; }

	/// <summary>
	/// Set in CreateOptions from whether this machine is a cluster node; CheckRestoreParams rejects
	/// both cluster options when it is false.
	/// </summary>
	protected bool clusterSupported;

	protected CommandParameter OriginalLocationOption { get; set; }


	/// <summary>
	/// Its Id is filled and sent by SetPlanId.
	/// </summary>
	public PlanOutputObject OutputObject = new PlanOutputObject();
	#endregion



	#region Constructor

	/// <summary>
	/// Инициализирует новый класс <see cref="RestoreHyperVCommand"/>.
	/// </summary>
	public RestoreHyperVCommand()
		: base()
	{
		// Puts the base page into adding mode, so the command creates a new plan.
		editMode = PlanPageBase.EditMode.Adding;
	}


	#endregion

	#region Public and protected properties

	protected override string GetCommandName
	{
		get
		{
			// pathLabel is placed between two string-table entries in the command name text.
			return StringTable.LoadString627() + Environment.NewLine +
				   Environment.NewLine +
				   StringTable.LoadString628() + pathLabel + StringTable.LoadString629() + Environment.NewLine;
		}
	}

	protected override bool UseLongDateFormat => true;

	/// <summary>
	/// Archives count as supported only when the product setting allows Hyper-V archives and the
	/// base class also reports support.
	/// </summary>
	protected override bool IsArchiveSupported => ProductSettings.GetCurrent().IsArchiveHVSupport && base.IsArchiveSupported;

	#endregion


	#region Base Methods

	/// <summary>
	/// The option objects are created before base.PrepareRun. CheckRestoreParams, Flush2 and
	/// FillItemsToRestore dereference these properties, so calling them before PrepareRun would
	/// throw a NullReferenceException.
	/// </summary>
	protected override void PrepareRun()
	{
		((PlanPageBase)this).GetDefaultAccount();
		base.ParameterList();
		base.Connection();
		InitializeMasterPassword();
		CreateOptions();
		ParameterRegistry registry = new ParameterRegistry();
		// The parameter info for the encryption password is stored in ConnectionNameParameter,
		// marked hidden and added to the parameter list.
		ConnectionNameParameter = registry.GetParameterInfo(ParameterRegistry.ParameterType.EncryptionPassword);
		ConnectionNameParameter.IsHidden = true;
		((CommandBase)this).ParameterList.Add(ConnectionNameParameter);
		base.CreateActionFields(CommandBase.ActionType.Restore);
		// Cleared before CreateNotificationFields is called for the restore action.
		notificationsEnabled = false;
		base.CreateNotificationFields(CommandBase.ActionType.Restore);
		((CommandBase)this).InitializeCommonParameters();
		base.AddScheduleParameters();
		base.PrepareRun();
	}

	/// <summary>
	/// A null connection returns false at once and skips the remaining checks. After that, &amp;=
	/// evaluates every check even when an earlier one failed, so each check can print its own
	/// message.
	/// </summary>
	protected override bool CheckMasterPassword()
	{
		var result = base.CheckMasterPassword();
		((CommandBase)this).Connection = ((PlanResolver)this).FindAccount(ConnectionParameter, IsArchivePlan(), ((CommandBase)this).Connection != null);
		if (((CommandBase)this).Connection == null)
		{
			return false;
		}
		result &= ((PlanPageBase)this).InitializeCommonParameters();
		result &= base.ValidateMbsAccess();
		result &= base.ValidateLogSending();
		result &= CheckRestoreParams();
		return result;
	}

	/// <summary>
	/// When Connection() is true, both the host and the VM names are required, as is either a
	/// target path or original location. The target path must be legal unless it is one of two
	/// reserved values. Cluster options are rejected off a cluster node, and the cluster name needs
	/// the cluster option. A target path and original location cannot be used together. New names
	/// must not clash with existing entries.
	/// </summary>
	private bool CheckRestoreParams()
	{
		if (((PlanPageBase)this).Connection())
		{
			if (!HostOption.IsPresent || !VmNamesOption.IsPresent)
			{
				ConsoleWriter.WriteMessages(StringTable.LoadString581());
				return false;
			}
			if (!TargetPathOption.IsPresent && !OriginalLocationOption.IsPresent)
			{
				ConsoleWriter.WriteMessages(StringTable.LoadString582());
				return false;
			}
		}

		// Both reserved values skip the path check; Flush2 treats either one as a restore to the
		// original location.
		if (TargetPathOption.IsPresent && !TargetPathOption.IsValueOneOf(new string[] { StringTable.LoadString583(), StringTable.LoadString584() }) && !PathValidator2.IsPathLegal(TargetPathOption.ParameterValue))
		{
			ConsoleWriter.WriteMessages(StringTable.LoadString585());
			return false;
		}

		if (!clusterSupported && ClusterOption.IsPresent)
		{
			ConsoleWriter.WriteMessages(Resources.str_HV_cluster_parameter_cannot_be_applied, ClusterOption.Name);
			return false;
		}

		if (!clusterSupported && ClusterNameOption.IsPresent)
		{
			ConsoleWriter.WriteMessages(Resources.str_HV_cluster_parameter_cannot_be_applied, ClusterNameOption.Name);
			return false;
		}

		if (!ClusterOption.IsPresent && ClusterNameOption.IsPresent)
		{
			ConsoleWriter.WriteMessages(StringTable.LoadString479());
			return false;
		}

		if (ClusterOption.IsPresent)
		{
			// The shared volume check runs only with a target path on a cluster node; elsewhere
			// the cluster option passes without it.
			ClusterCredentials credentials = new ClusterCredentials(null, null, null);
			if (TargetPathOption.IsPresent && credentials.IsClusterNode(null))
			{
				string[] volumes = credentials.GetSharedVolumes(null);
				bool found = false;
				foreach (string volume in volumes)
				{
					// Each path is compared as a prefix of a shared volume, ignoring case. Without
					// a target path this check is skipped, as there is no path to compare.
					if (TargetPathOption.ParameterValue.StartsWith(volume, StringComparison.CurrentCultureIgnoreCase))
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					// The message lists every shared volume so the user can see which prefixes are
					// allowed.
					ConsoleWriter.WriteMessages(StringTable.LoadString586(), TargetPathOption.ParameterValue, string.Join(StringTable.Text307(), volumes));
					return false;
				}
			}
		}

		if (TargetPathOption.IsPresent && OriginalLocationOption.IsPresent)
		{
			ConsoleWriter.WriteMessages(StringTable.LoadString587());
			return false;
		}

		if (NewNamesOption.IsPresent)
		{
			// The collision check runs unless the new-VM-name flag is present and true. Entries
			// are listed in cluster scope when the cluster option is present and compared
			// ordinally, so case counts. For example, new names "a" and "B" against an existing
			// entry "B" throw with "B" listed. The catch turns this, or any enumeration error,
			// into a printed message and false.
			if (!NewVmNameOption.IsPresent || !NewVmNameOption.BoolValue)
			{
				try
				{
					List<string> existing = EntryEnumeration.EnumerateEntries(null, ClusterOption.IsPresent)
						.Where(entry => NewNamesOption.ParameterValues.Contains(entry.Name, StringComparer.Ordinal))
						.Select(entry => entry.Name)
						.ToList();
					if (existing.Any())
					{
						throw new Exception(string.Format(StringTable.LoadString588(), string.Join(StringTable.LoadString589(), existing), NewVmNameOption.Name));
					}
				}
				catch (Exception e)
				{
					ConsoleWriter.WriteMessages(e.Message);
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Валидация параметров.
	/// </summary>
	private bool RunCreatePlanAction()
	{
		bool result = true;
		// The connection ID is set first. The chain uses non-short-circuit &, so every step runs
		// even after one fails, and FillItemsToRestore runs whatever the result.
		plan.ConnectionID = ((CommandBase)this).Connection.ID;

		result &= base.InitializeCommonParameters() & Flush2() & base.ModeParameter() & base.IsModeSet() & ApplySchedule() & ((PlanPageBase)this).ValidateMbsAccess();
		FillItemsToRestore();
		return result;
	}


	/// <summary>
	/// Typed view of the inherited plan field; the cast throws InvalidCastException if the plan is
	/// another type.
	/// </summary>
	protected RestoreVirtualMachinesHyperVPlan GetOutputLength => (RestoreVirtualMachinesHyperVPlan)plan;

	/// <summary>
	/// A reserved target value marks a restore to the original location. Any other value becomes
	/// the destination. When IsPathLegal fails, PathChecker is called so that any exception it
	/// throws is printed as the reason and returns false. With no options present it returns true
	/// and changes nothing.
	/// </summary>
	public bool Flush2()
	{
		if (TargetPathOption.IsPresent)
		{
			if (TargetPathOption.IsValueOneOf(new string[] { StringTable.LoadString583(), StringTable.LoadString584() }))
			{
				GetOutputLength.RestoreToOriginalLocation = true;
				WriteLine2(StringTable.LoadString590());
			}
			else
			{
				if (!PathValidator2.IsPathLegal(TargetPathOption.ParameterValue))
				{
					try
					{
						PathValidator2.PathChecker(TargetPathOption.ParameterValue);
					}
					catch (Exception e)
					{
						ConsoleWriter.WriteMessages(StringTable.LoadString591(), TargetPathOption.ParameterValue, e.Message);
						return false;
					}
				}

				GetOutputLength.RestoreToOriginalLocation = false;
				((RestoreAzureVmPlan)GetOutputLength).Destination = TargetPathOption.ParameterValue;
				WriteLineFormat(StringTable.LoadString592(), TargetPathOption.ParameterValue);
			}

		}
		// UseNewVmName is copied from the option's BoolValue and echoed to the console.
		if (NewVmNameOption.IsPresent)
		{
			((RestoreAzureVmPlan)GetOutputLength).UseNewVmName = NewVmNameOption.BoolValue;
			WriteLineFormat(StringTable.LoadString593(), ((RestoreAzureVmPlan)GetOutputLength).UseNewVmName);
		}
		return true;
	}


	/// <summary>
	/// Machines are added only when a host is given, and the host name is lowercased first. Cluster
	/// and original location flags are applied after that in any case.
	/// </summary>
	private void FillItemsToRestore()
	{
		if (HostOption.IsPresent)
		{
			base.GetAmazonFeatures();
			String machineName = HostOption.ParameterValue.ToLowerInvariant();
			BaseConnection connection = ((CommandBase)this).Connection;
			if (connection != null)
			{
				// The clone keeps the redirected backup path from changing the command's shared
				// Connection.
				if (NeedsBackupPathRedirect() && connection.BackupPath != BackupPathParameter.ParameterValue)
				{
					connection = ((CommandBase)this).Connection.Clone();
					connection.BackupPath = BackupPathParameter.ParameterValue;
				}
				WriteLineFormat(StringTable.LoadString594(), machineName);
				int i = 0;
				if (((BasePlan)base.GetDefaultAccount()).IsArchive)
				{
					//получаем все архивы VM
					using (ArchiveBrowser browser = new ArchiveBrowser(BrowserEnvironmentFactory.Create(SuperBrowserEnvironment.ContentTypes.VMware,
						SuperBrowserEnvironment.ContentKinds.SnapshotStore, true, false, false, false, true, false, false, false, false, true, false, false, false, false, false)))
					{
						// A restore point is created lazily when none was chosen, and its Name
						// becomes part of the browse path.
						if (restorePointField == null)
						{
							restorePointField = BackupBrowserSource.CreateHistory();
						}
						// The browse path joins the connection ID, backup path, installed ini
						// name, restore point name and host name with backslashes.
						IEnumerable<ArchiveItem> machinesAndDates = browser.Browse(
							string.Join(@"\", connection.ID, connection.BackupPath, BackupBrowserSource.InstalledIniName(),
								((HistoryInfo)restorePointField).Name, machineName), Cancellation.None()).Cast<ArchiveItem>();
						// Each requested machine name is matched by key against the archive
						// entries for the host; names with no matching entry keep a null machine,
						// and those, like matches whose Child is null, are only reported. The counter i
						// advances for every requested name, so new names stay aligned by position.
						var toRestore = VmNamesOption.ParameterValues.GroupJoin(machinesAndDates, s => s, item => ((IKeyedItem<ArchiveHostItem>)item).Key, (s, items) => new {s, items})
							.SelectMany(g => g.items.DefaultIfEmpty(), (g, i1) => new {MachineName = g.s, Machine = i1 == null ? null : ((INodeChildren<ArchiveMachineItem, ArchiveHostItem>)i1).Child});
						foreach (var restoredVm in toRestore)
						{
							if (restoredVm.Machine != null)
							{
								WriteLineFormat(StringTable.LoadString595(), restoredVm.MachineName);
								RestoredVirtualMachine toAdd = new RestoredVirtualMachine();
								toAdd.HostName = restoredVm.Machine.Host;
								toAdd.VMName = restoredVm.Machine.Name;
								toAdd.NewVMName = GetVmName(restoredVm.Machine.Name, i);
								((RestoreAzureVmPlan)GetOutputLength).VirtualMachinesToRestore.Add(toAdd);
							}
							else
							{
								ConsoleWriter.WriteVerboseMessages(
									string.Concat
									(StringTable.LoadString596(), restoredVm.MachineName,
									StringTable.LoadString597(), machineName,
									StringTable.LoadString598()));
							}
							i++;
						}
					}
				}
				else
				{
					// Hosts are matched by exact name against the lowercased host name.
					// SingleOrDefault throws if two hosts share that name.
					var host = ((BrowseResult)BrowserFactory.Create(connection, !connection.IsRestoreOnly, false)).Hosts.SingleOrDefault(h => ((HistoryInfo)h).Name == machineName);
					if (host == null)
					{
						ConsoleWriter.WriteVerboseMessages(StringTable.LoadString599() + machineName);
					}
					else
					{
						// Unlike the archive branch, a name with no match still gets an entry
						// under its lowercased name. For example, "VM1" and "X" with only vm1
						// found give two entries: vm1's FullName and "x", taking new names at
						// positions 0 and 1.
						foreach (string vmName in VmNamesOption.ParameterValues)
						{
							string vmMachineName = vmName.ToLowerInvariant();
							WriteLineFormat(StringTable.LoadString595(), vmMachineName);
							MachineInfo2 founded = host.Machines.SingleOrDefault(machine => ((HistoryInfo)machine).Name == vmMachineName);
							if (founded == null)
							{
								ConsoleWriter.WriteVerboseMessages(
									string.Concat
									(StringTable.LoadString596(), vmMachineName,
									StringTable.LoadString597(), machineName,
									StringTable.LoadString598()));
							}
							else
							{
								vmMachineName = founded.FullName;
							}
							RestoredVirtualMachine toAdd = new RestoredVirtualMachine(machineName, vmMachineName);
							toAdd.NewVMName = GetVmName(vmMachineName, i);
							((RestoreAzureVmPlan)GetOutputLength).VirtualMachinesToRestore.Add(toAdd);

							i++;
						}
					}
				}
			}
			// ImportVm is changed only when the option carries a value, so the plan's default
			// stays otherwise.
			if (ImportVmOption.IsPresent && ImportVmOption.HasValue)
			{
				GetOutputLength.ImportVm = ImportVmOption.BoolValue;
			}
			
		}
		// Either cluster option sets RestoreToCluster; the node name and the new clustered VM name
		// are stored separately.
		if (ClusterOption.IsPresent)
		{
			GetOutputLength.RestoreToCluster = true;
			((RestoreAzureVmPlan)GetOutputLength).ClusterNodeName = ClusterOption.ParameterValue;
		}
		if (ClusterNameOption.IsPresent)
		{
			GetOutputLength.RestoreToCluster = true;
			((RestoreAzureVmPlan)GetOutputLength).ClusterNewVMName = ClusterNameOption.ParameterValue;
		}
		// Sets original location even without a target path; CheckRestoreParams rejects it
		// alongside a target path.
		if (OriginalLocationOption.IsPresent)
		{
			GetOutputLength.RestoreToOriginalLocation = true;
		}
	}

	/// <summary>
	/// New names are matched by position. With new names ["a","b"], index 1 returns "b" and index 2
	/// returns defaultName.
	/// </summary>
	private string GetVmName(string defaultName, int i)
	{
		if (NewNamesOption.IsPresent && NewNamesOption.ParameterValues.Count > i)
		{
			return NewNamesOption.ParameterValues[i];
		}
		else
		{
			return defaultName;
		}
	}

	/// <summary>
	/// Registers the host, VM name, new name, import, original location and both cluster options.
	/// The cluster options are disabled when this machine is not a cluster node, and the cluster
	/// name option is also hidden.
	/// </summary>
	private void CreateOptions()
	{
		HostOption = new CommandParameter(StringTable.LoadString600(), StringTable.LoadString601());
		HostOption.Parameters.Add(StringTable.LoadString602());
		((CommandBase)this).ParameterList.Add(HostOption);

		VmNamesOption = new CommandParameter(StringTable.LoadString603(), StringTable.LoadString604());
		VmNamesOption.Parameters.Add(StringTable.LoadString605());
		((CommandBase)this).ParameterList.Add(VmNamesOption);

		NewNamesOption = new CommandParameter(StringTable.LoadString606(), StringTable.LoadString607());
		NewNamesOption.Parameters.Add(StringTable.LoadString608());
		((CommandBase)this).ParameterList.Add(NewNamesOption);

		ImportVmOption = new CommandParameter(StringTable.LoadString609(), StringTable.LoadString610(), StringTable.LoadString395());
		ImportVmOption.Parameters.Add(StringTable.LoadString611());
		((CommandBase)this).ParameterList.Add(ImportVmOption);

		OriginalLocationOption = new CommandParameter(StringTable.LoadString612(), StringTable.LoadString613());
		OriginalLocationOption.Parameters.Add(StringTable.LoadString614());
		((CommandBase)this).ParameterList.Add(OriginalLocationOption);

		ClusterCredentials credentials = new ClusterCredentials(null, null, null);
		clusterSupported = credentials.IsClusterNode(null);
		ClusterOption = new CommandParameter(StringTable.Text177(), StringTable.LoadString494());
		ClusterOption.IsDisabled = !clusterSupported;
		((CommandBase)this).ParameterList.Add(ClusterOption);

		ClusterNameOption = new CommandParameter(StringTable.Text254(), StringTable.LoadString495());
		ClusterNameOption.IsHidden = true;
		ClusterNameOption.IsDisabled = !clusterSupported;
		((CommandBase)this).ParameterList.Add(ClusterNameOption);
	}

	/// <summary>
	/// Creates and registers the target path option, with three usage lines and an example, along
	/// with the new-VM-name and connection options.
	/// </summary>
	public void InitializeMasterPassword()
	{
		TargetPathOption = new CommandParameter(StringTable.LoadString615(), StringTable.LoadString616(), StringTable.LoadString617());
		TargetPathOption.Parameters.Add(StringTable.LoadString618());
		TargetPathOption.Parameters.Add(StringTable.LoadString619());
		TargetPathOption.Parameters.Add(StringTable.LoadString620());
		TargetPathOption.Example = StringTable.LoadString621();
		((CommandBase)this).ParameterList.Add(TargetPathOption);

		NewVmNameOption = new CommandParameter(StringTable.LoadString622(), StringTable.LoadString623(), StringTable.Text109());
		NewVmNameOption.Parameters.Add(StringTable.LoadString624());
		((CommandBase)this).ParameterList.Add(NewVmNameOption);

		ConnectionOption = new CommandParameter(StringTable.LoadString625(), StringTable.LoadString626());
		((CommandBase)this).ParameterList.Add(ConnectionOption);
	}
	#endregion

	/// <summary>
	/// Stores the ID on OutputObject and sends it through SendOutput.
	/// </summary>
	public void SetPlanId(Guid result)
    {
        OutputObject.Id = result;
        SendOutput<PlanOutputObject>(OutputObject);
    }

   
}
