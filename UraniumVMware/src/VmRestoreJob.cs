/*
 * Restores a backed-up virtual machine from a backup folder through the vSphere API and an ESXi
 * disk connection. ExecuteRestore finds the single config file in the folder and checks the backup
 * format against the server version before it changes anything. It then creates the VM folder,
 * rewrites config and descriptor files, and, when per-disk save files exist, builds an ordered
 * chain of backup sets from sibling folders. Next it registers the VM, recreates each disk empty
 * and writes every disk's data back set by set through ESXiClass. The progress and abort handler
 * reads _mListenProgress, _mHostProgressDone and _mDiskFileToRestore, which ExecuteRestore sets
 * around each disk write.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using CommonLogic.Components;
using CommonLogic.Objects.ClassessUtils;
using CommonLogic.Const;
using System.Threading;
using VimApi_55;
using Virtualization.ESXi;

public sealed partial class VmRestoreJob
{
	/// <summary>
	/// Set to the start time when ExecuteRestore begins; _endTime is set only if the whole restore
	/// completes.
	/// </summary>
	private DateTime _desdeTime;
	private DateTime _endTime;
	/// <summary>
	/// Holds one table string from the start of ExecuteRestore and is replaced only at its
	/// successful end, so a restore that throws leaves the start value.
	/// </summary>
	private string _mBackupResult;
	private string _mBackupLocation;
	private string _mBackupDir;
	/// <summary>
	/// Config of the selected backup folder, loaded in ExecuteRestore; its data drives the
	/// compatibility check, the marked-file handling and the registration path.
	/// </summary>
	private ConfigDataStore _mInitialIncrementalData;
	private string _mDiskFileToRestore;
	/// <summary>
	/// Total changed-area bytes of the disk being written, summed over every set in the chain; it
	/// is passed with each progress event.
	/// </summary>
	private long _mHostProgressDone;
	/// <summary>
	/// True only while RestoreDisk runs, so progress events outside a disk write are not logged.
	/// </summary>
	private bool _mListenProgress;
	/// <summary>
	/// Created after the VM is registered; the event handler uses it to set the abort flag.
	/// </summary>
	private ESXiClass _mEsxiServer;

	/// <summary>
	/// destinationId becomes the name the VM is registered and looked up under; sourcePath is the
	/// folder holding the selected backup.
	/// </summary>
	public VmRestoreJob(string destinationId, string sourcePath)
	{
		this._desdeTime = DateTime.MinValue;
		this._endTime = DateTime.MinValue;
		this._mBackupResult = string.Empty;
		this._mBackupLocation = string.Empty;
		this._mBackupDir = string.Empty;
		this._mInitialIncrementalData = null;
		this._mDiskFileToRestore = string.Empty;
		this._mHostProgressDone = 0L;
		this._mListenProgress = false;
		this._mBackupLocation = destinationId;
		this._mBackupDir = sourcePath;
	}

	/// <summary>
	/// Runs for every ESXiClass event. While RuntimeFlags.IsEnabled is set it raises the server's
	/// abort flag on each event; if RestoreDisk then fails, ExecuteRestore throws
	/// CancelledException instead of a ServiceException.
	/// </summary>
	private void _mEsxiServer_ClassEvent(object sender, ClassEventArgs e)
	{
		if (this._mListenProgress)
		{
			FileLogger.LogProgress(this._mDiskFileToRestore, e.bytesDone, this._mHostProgressDone);
		}
		if (RuntimeFlags.IsEnabled)
		{
			this._mEsxiServer.abort = true;
		}
	}

	public void ThrowUnsupportedVersion(string backup_version)
	{
		// Error code 14, with a message built from the backup's version, a table string and the
		// server's about.version.
		throw new ServiceException(14, backup_version + StringTable.Get(201404368) + Launcher.Session.Vim.GetServiceContent().about.version);
	}

	/// <summary>
	/// The argument, with one table string removed, must parse as an integer format number; each
	/// known format needs a minimum server version. Format 10 on server "5.1" gives tokens 5 and 1,
	/// and 1 &lt; 5 rejects it, while "6.0" passes. Format 4 needs major 3 or more, and any
	/// unlisted number is always rejected.
	/// </summary>
	private void _m_check_restore_compatibility(string diskChangeFileName)
	{
		try
		{
			// Only tokens[0] is read for most formats; tokens[1] is read only for formats 9 and
			// 10.
			string[] tokens = Launcher.Session.Vim.GetServiceContent().about.version.Split('.');
			switch (Convert.ToInt32(diskChangeFileName.Replace(StringTable.Get(201402184), string.Empty)))
			{
			case 4:
				if (Convert.ToInt32(tokens[0]) < 3)
				{
					this.ThrowUnsupportedVersion(diskChangeFileName);
					return;
				}
				break;
			case 7:
				if (Convert.ToInt32(tokens[0]) < 4)
				{
					this.ThrowUnsupportedVersion(diskChangeFileName);
					return;
				}
				break;
			case 8:
				if (Convert.ToInt32(tokens[0]) < 5)
				{
					this.ThrowUnsupportedVersion(diskChangeFileName);
					return;
				}
				break;
			case 9:
				if (Convert.ToInt32(tokens[0]) < 5)
				{
					this.ThrowUnsupportedVersion(diskChangeFileName);
					return;
				}
				if (Convert.ToInt32(tokens[0]) == 5 & Convert.ToInt32(tokens[1]) < 1)
				{
					this.ThrowUnsupportedVersion(diskChangeFileName);
					return;
				}
				break;
			case 10:
				if (Convert.ToInt32(tokens[0]) < 5)
				{
					this.ThrowUnsupportedVersion(diskChangeFileName);
					return;
				}
				if (Convert.ToInt32(tokens[0]) == 5 & Convert.ToInt32(tokens[1]) < 5)
				{
					this.ThrowUnsupportedVersion(diskChangeFileName);
					return;
				}
				break;
			case 11:
				if (Convert.ToInt32(tokens[0]) < 6)
				{
					this.ThrowUnsupportedVersion(diskChangeFileName);
					return;
				}
				break;
			default:
				this.ThrowUnsupportedVersion(diskChangeFileName);
				break;
			}
		}
		catch (Exception exception)
		{
			Exception ex = exception;
			Logger.alert(StringTable.Get(201402205) + ex.Message, ServiceEvent.Default, string.Empty);
			Logger.error(ex, ServiceEvent.Default, string.Empty);
			this.ThrowUnsupportedVersion(diskChangeFileName);
		}
	}

	/// <summary>
	/// Builds one device change for a flat virtual disk from a saved disk configuration and waits
	/// for ReconfigVM_Task to finish. With delete it removes the device by its saved deviceKey and
	/// touches no file. With add it uses the temporary negative key vSphere expects for new devices
	/// and asks the server to create a new disk file. Any other DiskPlacement value leaves the key
	/// and operation unset.
	/// </summary>
	private void _mAddDiskVMToConfiguration(BackupConfiguration diskConfiguration, VirtualMachineSnapshot vm, DiskPlacement deviceType, ManagedObjectReference deviceDataStore, string deviceDatastoreName)
	{
		VimApi_55.VirtualDiskFlatVer2BackingInfo virtualDiskFlatVer2BackingInfo = new VimApi_55.VirtualDiskFlatVer2BackingInfo();
		virtualDiskFlatVer2BackingInfo.datastore = deviceDataStore;
		virtualDiskFlatVer2BackingInfo.diskMode = StringTable.Get(201401991);
		// The disk path is the datastore folder prefix, the saved disk file name and a table
		// suffix.
		virtualDiskFlatVer2BackingInfo.fileName = deviceDatastoreName + diskConfiguration.diskFileName + StringTable.Get(201402727);
		virtualDiskFlatVer2BackingInfo.thinProvisioned = diskConfiguration.thinProvisioned;
		virtualDiskFlatVer2BackingInfo.thinProvisionedSpecified = true;
		VimApi_55.VirtualDisk virtualDisk = new VimApi_55.VirtualDisk();
		if (deviceType == DiskPlacement.add)
		{
			virtualDisk.key = -100;
		}
		if (deviceType == DiskPlacement.delete)
		{
			virtualDisk.key = diskConfiguration.deviceKey;
		}
		virtualDisk.controllerKey = diskConfiguration.controllerKey;
		virtualDisk.controllerKeySpecified = true;
		virtualDisk.backing = virtualDiskFlatVer2BackingInfo;
		virtualDisk.unitNumber = diskConfiguration.unitNumber;
		virtualDisk.unitNumberSpecified = true;
		// Saved capacity is in bytes: 10737418240 / 1024 rounds to 10485760 KB. In the checked
		// context a value too large for long throws.
		virtualDisk.capacityInKB = checked((long)Math.Round(diskConfiguration.capacity / 1024.0));
		VimApi_55.VirtualDeviceConfigSpec virtualDeviceConfigSpec = new VimApi_55.VirtualDeviceConfigSpec();
		if (deviceType == DiskPlacement.add)
		{
			virtualDeviceConfigSpec.operation = VimApi_55.VirtualDeviceConfigSpecOperation.add;
		}
		if (deviceType == DiskPlacement.delete)
		{
			virtualDeviceConfigSpec.operation = VimApi_55.VirtualDeviceConfigSpecOperation.remove;
		}
		virtualDeviceConfigSpec.operationSpecified = true;
		virtualDeviceConfigSpec.device = virtualDisk;
		if (deviceType == DiskPlacement.add)
		{
			virtualDeviceConfigSpec.fileOperation = VimApi_55.VirtualDeviceConfigSpecFileOperation.create;
			virtualDeviceConfigSpec.fileOperationSpecified = true;
		}
		VimApi_55.VirtualMachineConfigSpec virtualMachineConfigSpec = new VimApi_55.VirtualMachineConfigSpec();
		virtualMachineConfigSpec.deviceChange = new VimApi_55.VirtualDeviceConfigSpec[]
		{
			virtualDeviceConfigSpec
		};
		ManagedObjectReference managedObjectReference = Launcher.Session.Vim.GetService().ReconfigVM_Task(vm.GetReference(), virtualMachineConfigSpec);
		Launcher.Session.Util.WaitForTask(managedObjectReference);
	}

	public void ExecuteRestore(VmReferences vmSelected)
	{
		// list holds the chain of backup sets, list2 the names taken from per-disk save files, and
		// list3 their configurations. flag marks that some save file is incremental, and flag2
		// that at least one save file was found.
		List<IncrementalData> list = new List<IncrementalData>();
		List<string> list2 = new List<string>();
		List<BackupConfiguration> list3 = new List<BackupConfiguration>();
		bool flag = false;
		bool flag2 = false;
		this._desdeTime = DateTime.Now;
		this._mBackupResult = StringTable.Get(201407386);
		// Background thread, so it does not keep the process alive once the restore returns.
		new Thread(new ThreadStart(FileSignalWaiter.WaitForSignalFile))
		{
			IsBackground = true
		}.Start();
		string path = InventoryHelper.GetInventoryPath(vmSelected.ParentRef);
		// Integer arithmetic in this block, such as count++, num++ and the byte sum num3, throws
		// on overflow.
		checked
		{
			string[] files;
			try
			{
				// Exactly one file may match the pattern; zero or several raise a plain exception
				// that becomes ServiceException code 8.
				files = Directory.GetFiles(this._mBackupDir, StringTable.Get(201403413));
				if (files.Length != 1)
				{
					throw new Exception();
				}
			}
			catch (Exception ex)
			{
				Logger.error(StringTable.Get(201402006), ServiceEvent.Default, string.Empty);
				throw new ServiceException(8, ex.Message);
			}
			this._mInitialIncrementalData = new ConfigDataStore();
			this._mInitialIncrementalData.LoadXml(files[0]);
			ResourceGroup resourceGroup = this._mInitialIncrementalData.LoadEntries(this._mBackupDir);
			// Runs before any folder is created or file changed, so an incompatible backup leaves
			// the server untouched.
			this._m_check_restore_compatibility(this._mInitialIncrementalData.GetSecondaryName());
			FileLogger.Log(StringTable.Get(201402055));
			try
			{
				// Folder path is built from HostRefValue and Description; any failure becomes code
				// 10.
				Launcher.Session.Vim.GetService().MakeDirectory(Launcher.Session.Vim.GetServiceContent().fileManager, StringTable.Get(201403278) + vmSelected.HostRefValue + StringTable.Get(201402073) + vmSelected.Description, vmSelected.ParentRef, false, false);
			}
			catch (Exception ex2)
			{
				throw new ServiceException(10, ex2.Message);
			}
			FileLogger.Log(StringTable.Get(201402064));
			// For marked backups, files with the chosen suffixes are moved before rewriting; the
			// same flag moves them back and deletes rewritten files further down.
			if (this._mInitialIncrementalData.IsMarked())
			{
				string[] files2 = Directory.GetFiles(this._mBackupDir, StringTable.Get(201402090));
				for (int i = 0; i < files2.Length; i++)
				{
					string text3 = files2[i];
					if (text3.EndsWith(StringTable.Get(201402110)) | text3.EndsWith(StringTable.Get(201401871)) | (text3.EndsWith(StringTable.Get(201401887)) & !(text3.Contains(StringTable.Get(201401903)) | text3.Contains(StringTable.Get(201401890)))))
					{
						VmdkFileMover.Move(text3);
					}
				}
			}
			// Maps the text after the last separator of each entry's path to the entry's
			// Description, skipping empty descriptions and those equal to the group name.
			List<DoubleString> replacements = new List<DoubleString>();
			foreach (FileEntry current in resourceGroup.entries)
			{
				if (Operators.CompareString(current.Description, string.Empty, false) != 0 & Operators.CompareString(current.Description, resourceGroup.name, false) != 0)
				{
					string text4 = current.Path.Substring(current.Path.LastIndexOf(StringTable.Get(201406707)) + 1);
					replacements.Add(new DoubleString(text4, current.Description));
				}
			}
			string[] files3 = Directory.GetFiles(this._mBackupDir);
			for (int j = 0; j < files3.Length; j++)
			{
				string text5 = files3[j];
				string extension = Path.GetExtension(text5);
				if (Operators.CompareString(extension, StringTable.Get(201402477), false) == 0 || Operators.CompareString(extension, StringTable.Get(201401910), false) == 0)
				{
					ConfigFile configFile = new ConfigFile(text5);
					// Replacements are attached only while no save file has been seen earlier in
					// this loop.
					if (!flag2)
					{
						configFile.replacements = replacements;
					}
					configFile.ApplyReplacements(StringTable.Get(201405661));
				}
				else
				{
					if (Operators.CompareString(extension, StringTable.Get(201402727), false) == 0)
					{
						// Descriptor files whose names contain either marker string are left
						// unchanged.
						if (!(text5.Contains(StringTable.Get(201401903)) | text5.Contains(StringTable.Get(201401890))))
						{
							ConfigFile diskDescriptor = new ConfigFile(text5);
							diskDescriptor.ApplyReplacements(StringTable.Get(201401930));
						}
					}
				}
				// Each save file needs a companion named by its own path minus the last 9
				// characters; a missing companion or a read failure ends the restore with code 8.
				if (text5.ToLowerInvariant().EndsWith(StringTable.Get(201403455)))
				{
					if (!File.Exists(text5.Substring(0, text5.Length - 9)))
					{
						Logger.error(StringTable.Get(201401965) + text5.Substring(0, text5.Length - 9), ServiceEvent.Default, string.Empty);
						throw new ServiceException(8, StringTable.Get(201400710) + text5.Substring(0, text5.Length - 9));
					}
					BackupConfiguration diskConfiguration = new BackupConfiguration();
					try
					{
						diskConfiguration.ReadSaveFile(text5);
					}
					catch (Exception ex3)
					{
						Logger.error(StringTable.Get(201400750) + ex3.Message, ServiceEvent.Default, string.Empty);
						throw new ServiceException(8, ex3.Message);
					}
					string text6 = text5.Substring(text5.LastIndexOf(StringTable.Get(201406707)) + 1);
					// The stored name is the text after the last separator minus its last 14
					// characters; it is later used to reread this save file.
					text6 = text6.Substring(0, text6.Length - 14);
					list2.Add(text6);
					list3.Add(diskConfiguration);
					flag2 = true;
					if (diskConfiguration.type == BackupType.Incremental)
					{
						flag = true;
					}
				}
			}
			if (flag2)
			{
				string backupDir;
				if (flag)
				{
					// An incremental backup's earlier sets sit beside it, so sibling folders under
					// the parent are scanned.
					backupDir = Directory.GetParent(this._mBackupDir).FullName;
				}
				else
				{
					backupDir = this._mBackupDir;
				}
				List<Disk> list4 = new List<Disk>();
				foreach (BackupConfiguration current2 in list3)
				{
					list4.Add(new Disk(current2.name, current2.changeId, current2.oldChangeId));
				}
				// The selected backup is added first and always marked valid.
				list.Add(new IncrementalData(this._mInitialIncrementalData.GetSizeValue(), list4, true, this._mBackupDir));
				if (flag)
				{
					string[] directories = Directory.GetDirectories(backupDir);
					if (directories.Length == 0)
					{
						Logger.error(StringTable.Get(201400752) + backupDir, ServiceEvent.Default, string.Empty);
						throw new ServiceException(8, StringTable.Get(201400794));
					}
					string[] array = directories;
					for (int j = 0; j < array.Length; j++)
					{
						string text7 = array[j];
						// When the selected folder itself appears among the siblings, the parent
						// path is used in its place.
						if (Operators.CompareString(text7, this._mBackupDir, false) == 0)
						{
							text7 = backupDir;
						}
						bool flag3 = true;
						ConfigDataStore dataStore;
						try
						{
							// Folders DiskSetLoader cannot load are skipped and never join the
							// chain.
							dataStore = DiskSetLoader.Load(text7, true);
						}
						catch (Exception)
						{
							continue;
						}
						string[] files4 = Directory.GetFiles(text7, StringTable.Get(201400830));
						string text8 = string.Empty;
						string text9 = string.Empty;
						list4 = new List<Disk>();
						string[] array2 = files4;
						for (int i = 0; i < array2.Length; i++)
						{
							string text10 = array2[i];
							BackupConfiguration backupConfiguration = new BackupConfiguration();
							bool flag4 = true;
							// Save files without a companion are skipped; a save file that fails
							// to read marks the whole set invalid and stops this folder's scan.
							if (File.Exists(text10.Substring(0, text10.Length - 9)))
							{
								try
								{
									backupConfiguration.ReadSaveFile(text10);
									text8 = backupConfiguration.changeId;
									text9 = backupConfiguration.oldChangeId;
								}
								catch (Exception)
								{
									flag3 = false;
									break;
								}
							}
							else
							{
								flag4 = false;
							}
							if (flag4)
							{
								list4.Add(new Disk(backupConfiguration.name, text8, text9));
							}
						}
						if (flag3)
						{
							list.Add(new IncrementalData(dataStore.GetSizeValue(), list4, true, text7));
						}
						else
						{
							list.Add(new IncrementalData(dataStore.GetSizeValue(), list4, false, text7));
						}
					}
					// Oldest set first, which is also the order disk data is written.
					list = list.OrderBy((IncrementalData x) => x.backupDate).ToList<IncrementalData>();
					List<string> list5 = new List<string>();
					List<string> list6 = new List<string>();
					// The old change ids of the selected backup's disks are the target the chain
					// is trimmed at.
					foreach (BackupConfiguration current3 in list3)
					{
						list6.Add(current3.oldChangeId);
					}
					List<string> list7 = new List<string>();
					bool flag5 = false;
					int count = 0;
					// Walks sets oldest first until one's old change ids match the target. Any
					// invalid set reached before that logs its disks and ends with code 8. count
					// is the number of sets up to and including the match.
					foreach (IncrementalData incrementalData2 in list)
					{
						if (!incrementalData2.valid)
						{
							string text11 = string.Empty;
							foreach (Disk current4 in incrementalData2.disks)
							{
								text11 = text11 + StringTable.Get(201400585) + current4.changeId + StringTable.Get(201400577) + current4.name + StringTable.Get(201400577) + current4.oldChangeId + StringTable.Get(201400601);
							}
							Logger.error(StringTable.Get(201400592) + incrementalData2.backupDate.ToString() + StringTable.Get(201400634) + incrementalData2.path + StringTable.Get(201400634) + incrementalData2.valid.ToString() + StringTable.Get(201400652) + text11, ServiceEvent.Default, string.Empty);
							throw new ServiceException(8, StringTable.Get(201400646));
						}
						list7 = new List<string>();
						foreach (Disk current6 in incrementalData2.disks)
						{
							list7.Add(current6.oldChangeId);
						}
						list5 = list7;
						count++;
						if (StringHelper.CompareLists(list5, list6))
						{
							flag5 = true;
							break;
						}
					}
					if (!flag5)
					{
						Logger.error(StringTable.Get(201400452), ServiceEvent.Default, string.Empty);
						throw new ServiceException(8, StringTable.Get(201400646));
					}
					// With 5 sets and a match at the third, count is 3 and RemoveRange(3, 2) drops
					// the two later sets.
					if (count != list.Count)
					{
						list.RemoveRange(count, list.Count - count);
					}
				}
			}
			if (this._mInitialIncrementalData.IsMarked())
			{
				// Moves each matching file from a name with one replacement applied to the name
				// without the marker, then deletes files ending in the three suffixes rewritten
				// earlier.
				string[] files5 = Directory.GetFiles(this._mBackupDir, StringTable.Get(201400495));
				for (int j = 0; j < files5.Length; j++)
				{
					string text12 = files5[j];
					VmdkFileMover.Move(text12.Replace(StringTable.Get(201404312), StringTable.Get(201404404)), text12.Replace(StringTable.Get(201404312), string.Empty));
				}
				string[] files6 = Directory.GetFiles(this._mBackupDir);
				for (int j = 0; j < files6.Length; j++)
				{
					string text13 = files6[j];
					if (text13.EndsWith(StringTable.Get(201402477)) | text13.EndsWith(StringTable.Get(201401910)) | text13.EndsWith(StringTable.Get(201402727)))
					{
						File.Delete(text13);
					}
				}
			}
			try
			{
				// The command is the session's CommandPrefix with one substitution, followed by
				// the quoted VM description, inventory path and host value; any failure becomes
				// code 11.
				CommandRunner.Run(Launcher.Session.Vim.CommandPrefix.Replace(StringTable.Get(201404239), StringTable.Get(201404225)) + StringTable.Get(201406448) + ArgumentQuoter.Quote(vmSelected.Description) + StringTable.Get(201404244) + ArgumentQuoter.Quote(path) + StringTable.Get(201404261) + ArgumentQuoter.Quote(vmSelected.HostRefValue));
			}
			catch (Exception ex4)
			{
				throw new ServiceException(11, ex4.Message);
			}
			// The session is logged out while BackupRegistry.Register runs and logged in again
			// before the next API calls.
			Launcher.Session.Vim.Logout();
			FileLogger.Log(StringTable.Get(201400482) + this._mInitialIncrementalData.GetSecondTableName() + StringTable.Get(201406665) + this._mBackupLocation);
			BackupRegistry.Register(resourceGroup, vmSelected.HostRefValue, vmSelected.Description, path, this._mInitialIncrementalData.IsMarked());
			FileLogger.Log(StringTable.Get(201400503));
			Launcher.Session.Vim.Login();
			// A property of DatastoreRef gives a parent object whose property gives the resource
			// pool; a property of ParentRef gives the VM folder.
			ManagedObjectReference hostParent = (ManagedObjectReference)Launcher.Session.Util.GetProperty(vmSelected.DatastoreRef, StringTable.Get(201405646));
			ManagedObjectReference resourcePool = (ManagedObjectReference)Launcher.Session.Util.GetProperty(hostParent, StringTable.Get(201400521));
			ManagedObjectReference vmFolder = (ManagedObjectReference)Launcher.Session.Util.GetProperty(vmSelected.ParentRef, StringTable.Get(201400538));
			FileLogger.Log(StringTable.Get(201400555) + this._mBackupLocation);
			ManagedObjectReference managedObjectReference = null;
			// Registers the config at the new folder path under the name _mBackupLocation, not as
			// a template; a failed task becomes code 15.
			managedObjectReference = Launcher.Session.Vim.GetService().RegisterVM_Task(vmFolder, StringTable.Get(201403278) + vmSelected.HostRefValue + StringTable.Get(201402073) + vmSelected.Description + StringTable.Get(201406448) + this._mInitialIncrementalData.FindMatchingName(), this._mBackupLocation, false, resourcePool, vmSelected.DatastoreRef);
			try
			{
				Launcher.Session.Util.WaitForTask(managedObjectReference);
			}
			catch (Exception ex5)
			{
				throw new ServiceException(15, ex5.Message);
			}
			if (flag2)
			{
				// Disk replacement and data writing happen only when save files were found.
				VirtualMachineSnapshot deviceVM = new VirtualMachineSnapshot(this._mBackupLocation, InventoryHelper.FindByName(this._mBackupLocation));
				BackupConfiguration backupConfiguration = new BackupConfiguration();
				// A disk file name already used gets a numbered prefix and its own folder: a
				// second "disk" becomes the table prefix plus "1" before "disk", and num moves to
				// 2.
				int num = 1;
				List<string> list9 = new List<string>();
				foreach (string current8 in list2)
				{
					// One BackupConfiguration object is reused and overwritten by each read here
					// and in the loops below.
					backupConfiguration.ReadSaveFile(Path.Combine(this._mBackupDir, current8) + StringTable.Get(201403455));
					string prefix = string.Empty;
					if (list9.Contains(backupConfiguration.diskFileName))
					{
						prefix = StringTable.Get(201400572) + num.ToString();
						num++;
						backupConfiguration.diskFileName = prefix + StringTable.Get(201406448) + backupConfiguration.diskFileName;
						try
						{
							Launcher.Session.Vim.GetService().MakeDirectory(Launcher.Session.Vim.GetServiceContent().fileManager, StringTable.Get(201403278) + vmSelected.HostRefValue + StringTable.Get(201402073) + vmSelected.Description + StringTable.Get(201406448) + prefix, vmSelected.ParentRef, false, false);
						}
						catch (Exception ex6)
						{
							throw new ServiceException(10, ex6.Message);
						}
					}
					list9.Add(backupConfiguration.diskFileName);
					// Removes the registered disk by its saved device key, then creates an empty
					// disk of the saved capacity on the same controller and unit.
					this._mAddDiskVMToConfiguration(backupConfiguration, deviceVM, DiskPlacement.delete, vmSelected.HostRef, StringTable.Get(201403278) + vmSelected.HostRefValue + StringTable.Get(201402073) + vmSelected.Description + StringTable.Get(201406448));
					this._mAddDiskVMToConfiguration(backupConfiguration, deviceVM, DiskPlacement.add, vmSelected.HostRef, StringTable.Get(201403278) + vmSelected.HostRefValue + StringTable.Get(201402073) + vmSelected.Description + StringTable.Get(201406448));
				}
				// Reads the first character of apiVersion, so "5.5" gives 5 and a storage refresh
				// follows, with a one-second pause.
				if (Conversion.Val(Launcher.Session.Vim.GetServiceContent().about.apiVersion[0]) >= 4)
				{
					Launcher.Session.Vim.GetService().RefreshStorageInfo(deviceVM.GetReference());
					Thread.Sleep(1000);
				}
				// Change tracking is turned off on the restored VM before its disks are written.
				VirtualMachineConfigSpec spec = new VirtualMachineConfigSpec
				{
					changeTrackingEnabled = false,
					changeTrackingEnabledSpecified = true
				};
				ManagedObjectReference reconfigTask = Launcher.Session.Vim.GetService().ReconfigVM_Task(deviceVM.GetReference(), spec);
				Launcher.Session.Util.WaitForTask(reconfigTask);
				// The vSphere session stays logged out for the rest of the method; the disk writes
				// go through ESXiClass.
				Launcher.Session.Vim.Logout();
				this._mEsxiServer = new ESXiClass(vmSelected.Uuid);
				try
				{
					// A failed connection is closed and reported as code 23.
					this._mEsxiServer.InitializeConnection(deviceVM.VmReference.Value, null, vmSelected.Guid, vmSelected.Annotation, vmSelected.InstanceUuid, false, 1u, 0u, string.Empty);
				}
				catch (Exception ex8)
				{
					this._mEsxiServer.CloseConnection();
					Console.WriteLine(ex8.Message);
					throw new ServiceException(23, ex8.Message);
				}
				// Subscribed only after the connection succeeds, so progress and abort handling
				// cover the disk writes alone.
				this._mEsxiServer.ClassEvent += this._mEsxiServer_ClassEvent;
				// For each disk, all matching save files across the chain are first summed into a
				// progress total, and then the data is written.
				foreach (BackupConfiguration current10 in list3)
				{
					long num3 = 0L;
					foreach (IncrementalData current11 in list)
					{
						string[] files9 = Directory.GetFiles(current11.path, StringTable.Get(201400830));
						for (int j = 0; j < files9.Length; j++)
						{
							string text16 = files9[j];
							backupConfiguration.ReadSaveFile(text16);
							if (Operators.CompareString(current10.diskFileName, backupConfiguration.diskFileName, false) == 0)
							{
								num3 += backupConfiguration.CountChangedAreasBytes();
							}
						}
					}
					this._mHostProgressDone = num3;
					bool flag7 = false;
					IntPtr value4 = IntPtr.Zero;
					this._mEsxiServer.InitializeSectorsCount();
					this._mDiskFileToRestore = StringTable.Get(201403278) + vmSelected.HostRefValue + StringTable.Get(201402073) + vmSelected.Description + StringTable.Get(201406448) + current10.diskFileName + StringTable.Get(201402727);
					// The first matching save file opens the disk with InitDisk and gives the
					// handle value4; later sets add their files with InitNextRestoreFile on the
					// same handle. If no set matches, value4 stays IntPtr.Zero when
					// ConsolidateDisk is called.
					foreach (IncrementalData current12 in list)
					{
						string[] diskChangeMap = Directory.GetFiles(current12.path, StringTable.Get(201400830));
						for (int j = 0; j < diskChangeMap.Length; j++)
						{
							string text17 = diskChangeMap[j];
							backupConfiguration.ReadSaveFile(text17);
							if (Operators.CompareString(current10.diskFileName, backupConfiguration.diskFileName, false) == 0)
							{
								if (!flag7)
								{
									try
									{
										value4 = this._mEsxiServer.InitDisk(StringTable.Get(201403278) + vmSelected.HostRefValue + StringTable.Get(201402073) + vmSelected.Description + StringTable.Get(201406448) + backupConfiguration.diskFileName + StringTable.Get(201402727), text17.Substring(0, text17.Length - 9), Virtualization.ESXi.Operation.Restore, string.Empty);
										flag7 = true;
									}
									catch (Exception ex9)
									{
										this._mEsxiServer.CloseConnection();
										Console.WriteLine(ex9.Message);
										throw ex9;
									}
								}
								else
								{
									this._mEsxiServer.InitNextRestoreFile(text17.Substring(0, text17.Length - 9));
								}
								// Progress is logged only while this RestoreDisk call runs.
								this._mListenProgress = true;
								try
								{
									this._mEsxiServer.RestoreDisk(backupConfiguration, value4);
								}
								catch (Exception ex10)
								{
									this._mEsxiServer.CloseConnection();
									Console.WriteLine(ex10.Message);
									// When the abort flag source is set, the failure is reported
									// as a cancellation rather than code 23.
									if (RuntimeFlags.IsEnabled)
									{
										throw new CancelledException();
									}
									throw new ServiceException(23, ex10.Message);
								}
								this._mListenProgress = false;
							}
						}
					}
					this._mEsxiServer.ConsolidateDisk(value4);
				}
				this._mEsxiServer.CloseConnection();
			}
			// Reached only when every step succeeded; the end time and final result string are set
			// here.
			FileLogger.Log(StringTable.Get(201400561) + this._mBackupLocation);
			this._endTime = DateTime.Now;
			this._mBackupResult = StringTable.Get(201403746);
		}
	}

	/// <summary>
	/// Returns true when every name has both of its files in pathLocation, and false at the first
	/// name missing either one. An empty list returns true, and neither ref argument is reassigned.
	/// </summary>
	public bool AllDiskFilesExist(ref List<string> disksNeeded, ref string pathLocation)
	{
		bool result;
		foreach (string current in disksNeeded)
		{
			if (!(File.Exists(Path.Combine(pathLocation, current) + StringTable.Get(201405365)) & File.Exists(Path.Combine(pathLocation, current) + StringTable.Get(201403455))))
			{
				result = false;
				return result;
			}
		}
		result = true;
		return result;
	}
}
