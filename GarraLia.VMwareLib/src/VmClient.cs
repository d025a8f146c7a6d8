/*
 * Wraps a vSphere web-services session for listing virtual machines and hosts, taking snapshots,
 * reading changed-block ranges, recreating disks and moving datastore files over HTTP. Login must
 * run first: it opens the session held in _client and keeps the connection parameters that the
 * HTTP file methods and disk-access preparation reuse for host, ports and credentials. Entities
 * are looked up afresh on each call by name, UUID or managed-object reference, and no views are
 * kept in fields. CreateSnapshot returns the snapshot and per-disk change IDs that
 * QueryChangedDiskAreas takes, and RemoveSnapshot drops that snapshot again.
 * GetVirtualMachineConfigAsJsonFormat writes the disk layout that RebuildDisks later reads back to
 * recreate empty disks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using NLog;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.RemotingSharedLib.Business.Exceptions;
using GarraLia.RemotingSharedLib.Service;
using GarraLia.ServiceCommon.SystemIO;
using GarraLia.ServiceCommon.VMWare;
using GarraLia.VDDK;
using Unity;
using VMware.Vim;

namespace GarraLia.VMwareLib
{
    internal partial class VmClient : IDisposable
    {
        /// <summary>
        /// Holds the host, ports and credentials given to Login; read by the HTTP file methods,
        /// PrepareForAccess, EndAccess and CreateVmMachineObject.
        /// </summary>
        private ConnectionParams _connectionParams;
        /// <summary>
        /// The open session; null before Login and after Dispose, and every lookup goes through it.
        /// </summary>
        private VimClientImpl _client;

        [Dependency]
        public ILogger Log { get; set; }

        public void Login(ConnectionParams connectionParams)
        {
            _connectionParams = connectionParams;
            // The filtered catch must stay first: a login refused for bad credentials becomes
            // UnauthorizedAccessException, network failures keep their WebExceptionStatus inside
            // VMWareException, and every other failure becomes a plain VMWareException.
            try
            {
                _client = new VimClientImpl { ServiceTimeout = 10000 };
                _client.Connect(_connectionParams.Host, CommunicationProtocol.HTTPS, (ushort) connectionParams.Port);
                _client.Login(_connectionParams.UserName, _connectionParams.Password);
            }
            catch (Exception ex) when ((ex as VimException)?.MethodFault is InvalidLogin)
            {
                throw new UnauthorizedAccessException(ex.Message);
            }
            catch (WebException ex)
            {
                throw new VMWareException(ex.Message, ex.Status);
            }
            catch (Exception ex)
            {
                throw new VMWareException(ex.Message);
            }
        }

        /// <summary>
        /// Disconnects and clears the session; a second call finds _client null and does nothing.
        /// </summary>
        public void Dispose()
        {
            _client?.Disconnect();
            _client = null;
        }

        /// <summary>
        /// Throws VMWareException when no VM has this exact name. Serializes with Json.NET a
        /// VirtualMachineConfiguration, the same type RebuildDisks takes, holding the datacenter,
        /// resource pool, host and datastore references plus one entry per virtual disk.
        /// </summary>
        public string GetVirtualMachineConfigAsJsonFormat(IVmMachine vm)
        {
            var machine = GetObjectByName<VirtualMachine>(vm.Name, true);
            var dataCenter = GetDatacenter();
            // The datastore is matched by its full bracketed name at the start of a
            // "[datastore] folder/file.vmx" config path, and no match leaves DatastoreMoRef null.
            var datastore = dataCenter.Datastore.Select(d => (Datastore) _client.GetView(d, null)).ToArray().FirstOrDefault(s => machine.Config.Files.VmPathName.StartsWith("[" + s.Name + "]", StringComparison.OrdinalIgnoreCase));
            var config = new VirtualMachineConfiguration
            {
                DatacenterMoRef = dataCenter.MoRef.ToString(),
                ResourcePoolMoRef = machine.ResourcePool.ToString(),
                DatastoreMoRef = datastore?.MoRef.ToString(),
                MachineName = machine.Name,
                MachineUuid = machine.Config.InstanceUuid,
                ConfigFilename = machine.Config.Files.VmPathName,
                HostMoRef = machine.Runtime.Host.ToString()
            };
            // Each disk keeps its controller key, unit number and device key so RebuildDisks can
            // find the same controller and slot; a disk backing outside the five types
            // ExtractConfigFromBacking handles throws.
            foreach (var disk in machine.Config.Hardware.Device.OfType<VirtualDisk>())
            {
                var diskConfig = new DiskConfiguration
                {
                    CapacityInKB = disk.CapacityInKB,
                    ControllerKey = disk.ControllerKey,
                    Key = disk.Key,
                    UnitNumber = disk.UnitNumber
                };
                ExtractConfigFromBacking(disk.Backing, diskConfig);
                config.Disks.Add(diskConfig);
            }
            return JsonConvert.SerializeObject(config);
        }

        /// <summary>
        /// Loads every virtual machine the session can see and builds one IVmMachine each, with its
        /// disks and backup files; a null result from the server gives an empty array.
        /// </summary>
        public IVmMachine[] GetVmMachines()
        {
            var vms = new List<IVmMachine>();
            var viewBases = _client.FindEntityViews(typeof(VirtualMachine), null, null, null);
            if (viewBases != null)
            {
                vms.AddRange(viewBases.Select(tmp => CreateVmMachineObject(tmp as VirtualMachine)));
            }
            return vms.ToArray();
        }

        /// <summary>
        /// The argument is matched against both the instance UUID and the VM name, ignoring case;
        /// no match returns null.
        /// </summary>
        public IVmMachine GetVmMachine(string uuid)
        {
            return CreateVmMachineObject(GetVirtualMachine(uuid));
        }

        /// <summary>
        /// Returns only the managed-object value and name of each host.
        /// </summary>
        public IVmObject[] GetVmHosts()
        {
            return _client.FindEntityViews(typeof(HostSystem), null, null, null)
                .Cast<HostSystem>()
                .Select(host => new VmObject { MoRefValue = host.MoRef.Value, Name = host.Name })
                .Cast<IVmObject>()
                .ToArray();
        }

        /// <summary>
        /// No VM with this name leaves snapshot null and changeIds empty. Otherwise the snapshot is
        /// taken without memory and with quiescing, and changeIds maps each disk's ID to the change
        /// ID it has in that snapshot.
        /// </summary>
        public void CreateSnapshot(IVmMachine machine, out IVmObject snapshot, out ListDictionary changeIds)
        {
            snapshot = null;
            changeIds = new ListDictionary();
            int nLevel = 0;
            var vm = GetObjectByName<VirtualMachine>(machine.Name, false);
            if (vm != null)
            {
                // The number comes from the ooSnapshot_N names already in the tree; with no
                // snapshots it is 1, so the first snapshot is ooSnapshot_1.
                GetNextSnapshotLevel(vm.Snapshot?.RootSnapshotList, ref nLevel);
                string snapname = "ooSnapshot_" + nLevel;
                var now = DateTime.Now;
                var moRef = vm.CreateSnapshot(snapname, "Powered by raltezo_" + now.ToShortDateString() + "_" + now.ToShortTimeString(), false, true);
                vm.UpdateViewData();
                // Only the Config property of the new snapshot is fetched, which is enough to read
                // each disk's backing and change ID.
                var vmSnapShot = (VirtualMachineSnapshot) _client.GetView(moRef, new[] {"Config"});
                foreach (var device in vmSnapShot.Config.Hardware.Device)
                {
                    var disk = device as VirtualDisk;
                    if (disk != null)
                    {
                        // The disk object ID is preferred; the backing's Uuid and ChangeId are
                        // read dynamically because the backing types declare them separately.
                        // ListDictionary.Add throws if two disks give the same ID.
                        dynamic id = disk.DiskObjectId ?? ((dynamic) disk.Backing).Uuid;
                        if (!string.IsNullOrEmpty(id))
                        {
                            var changeId = ((dynamic) disk.Backing).ChangeId;
                            changeIds.Add(id, changeId);
                        }
                        else 
                        {
                            Log.Warn("Unable to use CBT for disk= " + disk.DeviceInfo.Label + " / vm= " + vm.Name + " : the disk Id is null");
                        }
                    }
                }
                // MoRefTyp and MoRefValue are what RemoveSnapshot and QueryChangedDiskAreas use to
                // rebuild the reference.
                snapshot = new VmObject { Name = snapname, MoRefValue = moRef.Value, MoRefTyp = moRef.Type };
            }
        }

        /// <summary>
        /// Rebuilds the reference from the stored type and value, then removes the snapshot
        /// together with its children and consolidates.
        /// </summary>
        public void RemoveSnapshot(IVmObject snapshot)
        {
            var vmSnap = new VirtualMachineSnapshot(_client, new ManagedObjectReference { Type = snapshot.MoRefTyp, Value = snapshot.MoRefValue });
            vmSnap.RemoveSnapshot(true, true);
        }

        /// <summary>
        /// Throws VMWareException when no VM has this name.
        /// </summary>
        public void UseChangeBlockTracking(IVmMachine machine, bool bEnable)
        {
            var vm = GetObjectByName<VirtualMachine>(machine.Name, true);
            if (vm != null)
            {
                // Reconfiguration only happens when the known state differs from bEnable; if the
                // value is unknown, IsChangeBlockTrackingEnabled is left untouched.
                if (vm.Config.ChangeTrackingEnabled != null)
                {
                    if (vm.Config.ChangeTrackingEnabled.Value != bEnable)
                    {
                        var configSpec = new VirtualMachineConfigSpec {ChangeTrackingEnabled = bEnable}; 
                        vm.ReconfigVM(configSpec);
                    }
                    // The flag on machine is set whether or not a reconfiguration was needed.
                    machine.IsChangeBlockTrackingEnabled = bEnable;
                }
            }
        }

        /// <summary>
        /// With tracking off or no change ID, the whole disk is returned as one range from 0 to
        /// nCapacityInBytes. Otherwise the server is queried page by page: each reply covers a
        /// window from its StartOffset, and the next query starts where that window ends, until the
        /// offset reaches the capacity.
        /// </summary>
        public DiskChangeInfo[] QueryChangedDiskAreas(IVmMachine machine, IVmObject snapshot, int nDiskDeviceKey, 
                                                      long nCapacityInBytes, string szChangeId)
        {
            var ranges = new List<DiskChangeInfo>();
            if (!machine.IsChangeBlockTrackingEnabled || szChangeId == null)
            {
                ranges.Add(new DiskChangeInfo { Offset = 0, Length = nCapacityInBytes});
            }
            else
            {
                long nCurrentStart = 0;
                var vm = GetObjectByName<VirtualMachine>(machine.Name, false);
                var vmSnapShot = (VirtualMachineSnapshot)_client.GetView(new ManagedObjectReference { Type = snapshot.MoRefTyp, Value = snapshot.MoRefValue }, new[] { "Config" });
                if (szChangeId == null)
                {
                    szChangeId = "*";
                }
                do
                {
                    if (vm != null)
                    {
                        // Asks for the areas of the disk with device key nDiskDeviceKey that
                        // changed between szChangeId and the snapshot, from nCurrentStart on.
                        var info = vm.QueryChangedDiskAreas(vmSnapShot.MoRef, nDiskDeviceKey, nCurrentStart, szChangeId);
                        if (info.ChangedArea != null)
                        {
                            foreach (var range in info.ChangedArea)
                            {
                                long nLength = range.Length;
                                long nStart = range.Start;
                                ranges.Add(new DiskChangeInfo { Offset = nStart, Length = nLength });
                            }
                        }
                        // Example: a reply with StartOffset 0 and Length 1073741824 makes the next
                        // query start at 1073741824; with a capacity of 2147483648 one more query
                        // follows.
                        nCurrentStart = info.StartOffset + info.Length;
                    }
                } while (nCurrentStart < nCapacityInBytes);
            }
            return ranges.ToArray();
        }

        /// <summary>
        /// Does nothing when no VM has this name. Any state other than poweredOff, including
        /// suspended, leads to a power-off.
        /// </summary>
        public void PowerOff(IVmMachine machine)
        {
            var vm = GetObjectByName<VirtualMachine>(machine.Name, false);
            if (vm != null)
            {
                if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff)
                {
                    vm.PowerOffVM();
                }
            }
        }

        /// <summary>
        /// Only a poweredOff VM is started, on the host it currently runs on; suspended or running
        /// VMs are left as they are.
        /// </summary>
        public void PowerOn(IVmMachine machine)
        {
            var vm = GetObjectByName<VirtualMachine>(machine.Name, false);
            if (vm != null)
            {
                if (vm.Runtime.PowerState == VirtualMachinePowerState.poweredOff)
                {
                    vm.PowerOnVM(vm.Runtime.Host);
                }
            }
        }

        /// <summary>
        /// Replaces the disks listed in config with new empty ones of the same size, key and
        /// controller slot. All snapshots are removed first, each old disk file found at the target
        /// path is deleted, and all changes go to the server in one ReconfigVM call; disks are
        /// consolidated afterwards when snapshots had existed.
        /// </summary>
        public void RebuildDisks(VirtualMachineConfiguration config)
        {
            var virtMachine = GetVirtualMachine(config.MachineUuid);
            var dataCenter = GetObjectByMoRef<Datacenter>(config.DatacenterMoRef);
            var virtDiskManager = new VirtualDiskManager(_client, _client.ServiceContent.VirtualDiskManager);
            var changes = new List<VirtualDeviceConfigSpec>();
            string[] dsPath;
            string dsFolder;
            string dsName;
            // Only the folder parts of the VM's config path are used; each disk is placed in that
            // folder on the datastore recorded for the disk.
            VMWarePath.TryParse(config.ConfigFilename, out dsPath, out dsFolder, out dsName);
            var bHasSnapshot = virtMachine.Snapshot != null;
            // Remove snapshots ...
            if (bHasSnapshot)
            {
                virtMachine.RemoveAllSnapshots(true);
            }
            foreach (var disk in config.Disks)
            {
                // Controller and disk must both still exist with the recorded keys, or
                // VMWareException is thrown before ReconfigVM runs; snapshots already removed and
                // files already deleted for earlier disks stay so.
                var ctrlDevice = virtMachine.Config.Hardware.Device.FirstOrDefault(s => s.Key == disk.ControllerKey);
                var devDisk = virtMachine.Config.Hardware.Device.OfType<VirtualDisk>().FirstOrDefault(d => d.Key == disk.Key);
                if (ctrlDevice == null)
                {
                    throw new VMWareException($"SCSI controller with controller key '{disk.ControllerKey}' not found");
                }
                if (devDisk == null)
                {
                    throw new VMWareException($"Disk with key '{disk.Key}' not found");
                }
                // The datastore is matched by reference, parsed from the string
                // GetVirtualMachineConfigAsJsonFormat stored.
                var dataStore = dataCenter.Datastore.Select(d => (Datastore)_client.GetView(d, null)).FirstOrDefault(d => Equals(d.MoRef, new ManagedObjectReference(disk.DatastoreMoRef)));
                var dsDiskPath = VMWarePath.CreatePath(dataStore.Name, dsPath, disk.FileName);
                // Exists parses a datastore path, the form CreatePath returns, unlike the virtual
                // paths ReadVMFile and WriteVMFile take.
                if (Exists(dsDiskPath))
                {
                    virtDiskManager.DeleteVirtualDisk(dsDiskPath, dataCenter.MoRef);
                }
                // An edit of the existing device key with a create file operation makes the server
                // create a new disk file at this path with this capacity.
                changes.Add(new VirtualDeviceConfigSpec
                {
                    Operation = VirtualDeviceConfigSpecOperation.edit,
                    FileOperation = VirtualDeviceConfigSpecFileOperation.create,
                    Device = new VirtualDisk
                    {
                        ControllerKey = ctrlDevice.Key,
                        UnitNumber = disk.UnitNumber,
                        CapacityInKB = disk.CapacityInKB,
                        Key = disk.Key,
                        Backing = CreateBackingInfo(dataStore, dsDiskPath, disk)
                    }
                });
            }
            virtMachine.ReconfigVM(new VirtualMachineConfigSpec {DeviceChange = changes.ToArray()});
            // Refreshes the local view after the reconfiguration.
            virtMachine.Reload();
            virtMachine.UpdateViewData();
            if (bHasSnapshot)
            {
                virtMachine.ConsolidateVMDisks();
            }
        }

        /// <summary>
        ///     Get a list of virtual files in a virtual machine
        /// </summary>
        /// <param name="machine">The virtual machine</param>
        /// <returns>List of virtual files</returns>
        private IEnumerable<string> GetVMFilesList(VirtualMachine machine)
        {
            // Iterated lazily, so files are filtered only as the caller enumerates. Each kept file
            // name is turned into a virtual folder and name and rejoined with Path.Combine.
            var files = machine.LayoutEx.File;
            foreach (var file in files)
            {
                BackupFileAttribute backupAttribute;
                if (IsFileToBackup(file, out backupAttribute))
                {
                    string fileName;
                    string path = VMWarePath.CreateVirtualPath(file.Name, out fileName);
                    yield return Path.Combine(path, fileName);
                }
            }
        }

        /// <summary>
        ///     Try to parse the vm file info to check if it is a file to be backuped.
        /// </summary>
        /// <param name="file">The file info.</param>
        /// <param name="backupAttribute">Output parameter : the kind of file</param>
        /// <returns>true if it is a file to be backuped. False if it is not.</returns>
        private bool IsFileToBackup(VirtualMachineFileLayoutExFileInfo file, out BackupFileAttribute backupAttribute)
        {
            // The type string is parsed case-insensitively into FileType; an unknown type, or a
            // disk file belonging to a snapshot, returns false with Unknown, while config and
            // nvram files are always kept.
            backupAttribute = BackupFileAttribute.Unknown;
            FileType fileType;
            if (Enum.TryParse(file.Type, true, out fileType))
            {
                switch (fileType)
                {
                    case FileType.DiskDescriptor:
                        if (!IsSnapshotFile(file.Name, fileType))
                        {
                            backupAttribute = BackupFileAttribute.Descriptor;
                            return true;
                        }
                        break;
                    case FileType.DiskExtent:
                        if (!IsSnapshotFile(file.Name, fileType))
                        {
                            backupAttribute = BackupFileAttribute.Content;
                            return true;
                        }
                        break;
                    case FileType.Config:
                        backupAttribute = BackupFileAttribute.Configuration;
                        return true;
                    case FileType.nvRam:
                        backupAttribute = BackupFileAttribute.Bios;
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the virtual path to a datastore path to find the file in the VM's layout, and
        /// back to a virtual folder and name for the result; the size comes from GetFileSize and
        /// the date from the datastore browser.
        /// </summary>
        public IFileInfo GetFileInfoFromMachine(IVmMachine vm, string virtualFilePath)
        {
            string fileName;
            string[] path;
            VMWarePath.TryParseVirtual(virtualFilePath, out path, out fileName, out string datastoreName);
            var vmWareFilePath = VMWarePath.CreatePath(datastoreName, path, fileName);
            var vmFilePath = VMWarePath.CreateVirtualPath(vmWareFilePath, out fileName);
            var vmed = GetObjectByName<VirtualMachine>(vm.Name, false);
            var file = vmed.LayoutEx.File.FirstOrDefault(f => string.Compare(f.Name, vmWareFilePath, StringComparison.InvariantCultureIgnoreCase) == 0);
            BackupFileAttribute bAtt;
            // Only the attribute is used: Unknown when the file is not one to back up.
            IsFileToBackup(file, out bAtt);
            return new VMWareFileInfo(vmFilePath, fileName, GetFileSize(vm, virtualFilePath), GetFileModificationDate(vmWareFilePath), bAtt);
        }

        /// <summary>
        /// For disk extents the size from the datastore browser is preferred; other files, or an
        /// extent the browser cannot find, use the size recorded in the VM's file layout.
        /// </summary>
        public long GetFileSize(IVmMachine vm, string virtualFile)
        {
            string filename;
            string[] path;
            VMWarePath.TryParseVirtual(virtualFile, out path, out filename, out string datastoreName);
            var machFile = VMWarePath.CreatePath(datastoreName, path, filename);
            var vmed = GetObjectByName<VirtualMachine>(vm.Name, false);
            var file = vmed.LayoutEx.File.FirstOrDefault(f => string.Compare(f.Name, machFile, StringComparison.InvariantCultureIgnoreCase) == 0);
            FileType fileType;
            Enum.TryParse(file.Type, true, out fileType);
            if (fileType == FileType.DiskExtent)
            {
                var fileSize = GetFileInfo(machFile)?.FileSize;
                if (fileSize != null)
                {
                    return fileSize.Value;
                }
            }
            return file?.Size ?? 0;
        }

        /// <summary>
        /// Check datastore of the given virtual file paths are accesible
        /// </summary>
        /// <param name="virtualFiles">List of virtual files</param>
        /// <param name="inaccessibleDatastores">List of datastore names that are not accessible</param>
        /// <returns>true if accessible, false otherwise</returns>
        private bool CheckDatasoreAccess(string[] virtualFiles, out string[] inaccessibleDatastores)
        {
            // A HashSet keeps each failing datastore name once. Example: two files on a datastore
            // that is not accessible and one on a datastore missing from the datacenter give two
            // names and false; no files gives true and an empty array.
            var accessibility = new HashSet<string>();
            var datastores = GetDatacenter().Datastore.Select(d => (Datastore) _client.GetView(d, null)).ToArray();
            foreach (var path in virtualFiles)
            {
                string fileName;
                string[] fullPath;
                string datastoreName;
                VMWarePath.TryParseVirtual(path, out fullPath, out fileName, out datastoreName);
                var ds = datastores.FirstOrDefault(s => string.Compare(s.Name, datastoreName, StringComparison.OrdinalIgnoreCase) == 0);
                if (ds == null || !ds.Summary.Accessible)
                {
                    accessibility.Add(datastoreName);
                }
            }
            inaccessibleDatastores = accessibility.ToArray();
            return accessibility.Count == 0;
        }

        /// <summary>
        /// When the browser gives no file or no date, the current UTC time from TimeService is
        /// returned.
        /// </summary>
        private DateTime GetFileModificationDate(string vmWareFilePath)
        {
            DateTime fileModificationDate = TimeService.UtcNow;
            DateTime? modDate = GetFileInfo(vmWareFilePath)?.Modification;
            if (modDate != null)
            {
                fileModificationDate = modDate.Value;
            }
            return fileModificationDate;
        }

        /// <summary>
        /// Opens an HTTP GET with the session credentials on the URL built from host, folder, file,
        /// datastore and datacenter name; the caller owns and disposes the returned stream. A path
        /// that does not parse returns null, and HTTP failures throw WebException.
        /// </summary>
        public Stream ReadVMFile(string virtualFullname)
        {
            var datacenter = GetDatacenter();
            string[] path;
            string dsFile;
            string dsName;
            if (VMWarePath.TryParseVirtual(virtualFullname, out path, out dsFile, out dsName))
            {
                var request = (HttpWebRequest) WebRequest.Create(VMWarePath.CreateHttpAccess(_connectionParams.Host, path, dsFile, dsName, datacenter.Name));
                request.Method = "GET"; //download
                request.Credentials = new NetworkCredential { UserName = _connectionParams.UserName, Password = _connectionParams.Password };
                var fileStream = request.GetResponse().GetResponseStream();
                return fileStream;
            }
            return null;
        }

        public bool Exists(string path)
        {
            var dataCenter = GetDatacenter();
            string[] dsPath;
            string dsFile;
            string dsName;
            // Unlike ReadVMFile and WriteVMFile this parses with TryParse, not TryParseVirtual; a
            // path that does not parse returns false.
            if (VMWarePath.TryParse(path, out dsPath, out dsFile, out dsName))
            {
                try
                {
                    // A GET that succeeds means the file exists; any WebException, such as a 404
                    // or an auth error, is read as absent. The response is disposed at once.
                    var request = (HttpWebRequest) WebRequest.Create(VMWarePath.CreateHttpAccess(_connectionParams.Host, dsPath, dsFile, dsName, dataCenter.Name));
                    request.Method = "GET"; //download
                    request.Credentials = new NetworkCredential {UserName = _connectionParams.UserName, Password = _connectionParams.Password};
                    request.GetResponse().Dispose();
                    return true;
                }
                catch (WebException)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Copies stream from its current position into an HTTP PUT; waiting for the response makes
        /// server errors surface as WebException. A path that does not parse is ignored.
        /// </summary>
        public void WriteVMFile(Stream stream, string virtualFullname)
        {
            var datacenter = GetDatacenter();
            string[] path;
            string dsFile;
            string dsName;
            if (VMWarePath.TryParseVirtual(virtualFullname, out path, out dsFile, out dsName))
            {
                var request = (HttpWebRequest)WebRequest.Create(VMWarePath.CreateHttpAccess(_connectionParams.Host, path, dsFile, dsName, datacenter.Name));
                request.Method = "PUT";
                request.Credentials = new NetworkCredential { UserName = _connectionParams.UserName, Password = _connectionParams.Password };
                using (var dest = request.GetRequestStream())
                {
                    stream.CopyTo(dest);
                }
                request.GetResponse().Dispose();
            }
        }

        /// <summary>
        /// The name filter is a regular expression, so the name is escaped and anchored: "web.1"
        /// becomes ^web\.1$ and no longer matches "webX1" or "web.10".
        /// </summary>
        public T GetObjectByName<T>(string name, bool throwException = false) where T : class
        {
            var filter = new NameValueCollection {{"name", string.Concat("^", Regex.Escape(name), "$")}};
            // SingleOrDefault throws when more than one entity has this exact name; no entity
            // gives null, which throwException turns into an exception.
            var view = _client.FindEntityViews(typeof(T), null, filter, null)?.SingleOrDefault() as T;
            if (throwException && view == null)
            {
                throw new VMWareException(typeof(T).Name + $" with name '{name}' was not found");
            }
            return view;
        }

        /// <summary>
        /// Parses the string form, as GetVirtualMachineConfigAsJsonFormat writes it, into a
        /// reference.
        /// </summary>
        public T GetObjectByMoRef<T>(string moRef, bool throwException = false) where T : class
        {
            return GetObjectByMoRef<T>(new ManagedObjectReference(moRef), throwException);
        }

        /// <summary>
        /// Fetches every entity of type T and compares references on the client side.
        /// </summary>
        public T GetObjectByMoRef<T>(ManagedObjectReference moRef, bool throwException = false) where T : class
        {
            var view = _client.FindEntityViews(typeof(T), null, null, null).FirstOrDefault(o => o.MoRef.Equals(moRef)) as T;
            if (throwException && view == null)
            {
                throw new VMWareException(typeof(T).Name + $" with identifier '{moRef.Value}' was not found");
            }
            return view;
        }

        /// <summary>
        /// Retrive virtual disk based on file name.
        /// </summary>
        /// <param name="machine">The virtual machine instance.</param>
        /// <param name="vmdkFileName">The name of the vmdk file (descriptor or extent)</param>
        /// <returns>The virtual disk instance (or null if not found)</returns>
        public IVmWareDisk GetVmDiskFromFile(IVmMachine machine, string vmdkFileName)
        {
            // The file is found in the layout by its full datastore name, ignoring case, and the
            // disk whose backing chain holds that file's key gives the device key. With no match
            // dskKey stays -1, and the result is null unless a disk has key -1.
            var vm = GetVirtualMachine(machine.Uuid);
            var file = vm.LayoutEx.File.FirstOrDefault(f => string.Compare(f.Name, vmdkFileName, StringComparison.OrdinalIgnoreCase) == 0);
            int dskKey = -1;
            foreach (var disk in vm.LayoutEx.Disk)
            {
                if (disk.Chain.Any(chain => chain.FileKey.Any(key => key == file?.Key)))
                {
                    dskKey = disk.Key;
                    break;
                }
            }
            return machine.Disks.FirstOrDefault(d => d.Key == dskKey);
        }

        /// <summary>
        /// Throws VMWareException when no VM has this name. Only VMs on vCenter-managed hosts get
        /// the VDDK prepare call, addressed by the VM's managed-object reference with the value
        /// Thumbprint gives for the host and port; for standalone hosts nothing happens.
        /// </summary>
        public void PrepareForAccess(IVmMachine machine)
        {
            var vm = GetObjectByName<VirtualMachine>(machine.Name, true);
            if (IsVCenter(vm))
            {
                var thumbprint = new Thumbprint().Get(_connectionParams.Host, _connectionParams.Port);
                VixDiskLibWrapper.PrepareForAccess(_connectionParams.Host, _connectionParams.UserName, _connectionParams.Password, "moRef=" + machine.MoRefValue, thumbprint, _connectionParams.Port, _connectionParams.NfcPort);
            }
        }

        /// <summary>
        /// Same lookup and vCenter check as PrepareForAccess, making the matching VDDK end call.
        /// </summary>
        public void EndAccess(IVmMachine machine)
        {
            var vm = GetObjectByName<VirtualMachine>(machine.Name, true);
            if (IsVCenter(vm))
            {
                var thumbprint = new Thumbprint().Get(_connectionParams.Host, _connectionParams.Port);
                VixDiskLibWrapper.EndAccess(_connectionParams.Host, _connectionParams.UserName, _connectionParams.Password, "moRef=" + machine.MoRefValue, thumbprint, _connectionParams.Port, _connectionParams.NfcPort);
            }
        }

        /// <summary>
        /// Create the VmMachine object that will be returned to the client.
        /// </summary>
        private IVmMachine CreateVmMachineObject(VirtualMachine vm)
        {
            // A null VM, as from a failed lookup, gives null. Disks without a file backing are
            // skipped.
            if (vm == null)
            {
                return null;
            }
            var machine = new VmMachine(vm);
            if (vm.Config != null)
            {
                foreach (var disk in vm.Config.Hardware.Device.OfType<VirtualDisk>())
                {
                    var diskBacking = disk.Backing as VirtualDeviceFileBackingInfo;
                    if (diskBacking != null)
                    {
                        // Without a byte count the capacity is KB times 1024: 1048576 KB gives
                        // 1073741824 bytes.
                        var capacity = disk.CapacityInBytes ?? (disk.CapacityInKB * 1024);
                        dynamic id = disk.DiskObjectId ?? ((dynamic) diskBacking).Uuid;
                        // A disk with no ID is still added, and a warning says it cannot use
                        // changed-block tracking.
                        machine.AddDisk(id, diskBacking.FileName, disk.Key, capacity, DateTime.UtcNow, _connectionParams);
                        if (id == null)
                        {
                            Log.Warn("Unable to use CBT for disk= " + disk.DeviceInfo.Label + " / vm= " + vm.Name + " : the disk Id is null");
                        }
                    }
                }
            }
            foreach (var file in GetVMFilesList(vm))
            {
                machine.AddFile(file);
            }
            return machine;
        }

        /// <summary>
        /// Loads every VM and returns the first whose instance UUID or name equals the argument,
        /// ignoring case; null if none.
        /// </summary>
        private VirtualMachine GetVirtualMachine(string uuid)
        {
            return _client.FindEntityViews(typeof(VirtualMachine), null, null, null)
                .FirstOrDefault(v => string.Compare(((VirtualMachine)v).Config.InstanceUuid, uuid, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(((VirtualMachine) v).Name, uuid, StringComparison.OrdinalIgnoreCase) == 0) as VirtualMachine;
        }

        /// <summary>
        /// Walks the snapshot tree depth-first, raising nLevel to the highest ooSnapshot_N number
        /// seen and adding one wherever a list is null: no snapshots, or a node without children.
        /// Example: a chain ooSnapshot_1 then ooSnapshot_2 gives 1, 2, then 3 at the leaf. A name
        /// that does not parse sets nLevel to 0 in the call that hit it, and outer levels go on
        /// from there.
        /// </summary>
        private static void GetNextSnapshotLevel(VirtualMachineSnapshotTree[] trees, ref int nLevel)
        {
            try
            {
                if (trees == null)
                {
                    nLevel++;
                    return;
                }
                foreach (var t in trees)
                {
                    int nCurrentLevel = int.Parse(t.Name.Substring("ooSnapshot_".Length, t.Name.Length - "ooSnapshot_".Length));
                    if (nCurrentLevel > nLevel)
                    {
                        nLevel = nCurrentLevel;
                    }
                    GetNextSnapshotLevel(t.ChildSnapshotList, ref nLevel);
                }
            }
            catch (Exception)
            {
                nLevel = 0;
            }
        }

        /// <summary>
        /// Only the first datacenter the server returns is used.
        /// </summary>
        private Datacenter GetDatacenter()
        {
            return _client.FindEntityViews(typeof (Datacenter), null, null, null).FirstOrDefault() as Datacenter;
        }

        /// <summary>
        /// A host reports a management server address only when a vCenter manages it; the host is
        /// found through the VM's runtime host reference.
        /// </summary>
        private bool IsVCenter(VirtualMachine vm)
        {
            var host = GetObjectByMoRef<HostSystem>(vm.Runtime.Host);
            return host.Summary.ManagementServerIp != null;
        }

        /// <summary>
        /// Builds the backing for one of the five supported disk types with the stored disk mode,
        /// the new file name and the datastore; any other BackingType throws
        /// ArgumentOutOfRangeException. It mirrors ExtractConfigFromBacking, which records the
        /// type.
        /// </summary>
        private VirtualDeviceBackingInfo CreateBackingInfo(Datastore datastore, string filename, DiskConfiguration diskConfig)
        {
            switch (diskConfig.BackingType)
            {
                case DiskBackingInfoType.FlatVer1:
                    return new VirtualDiskFlatVer1BackingInfo
                    {
                        DiskMode = diskConfig.DiskMode,
                        FileName = filename,
                        Datastore = datastore.MoRef
                    };
                case DiskBackingInfoType.FlatVer2:
                    return new VirtualDiskFlatVer2BackingInfo
                           {
                               DiskMode = diskConfig.DiskMode,
                               FileName = filename,
                               Datastore = datastore.MoRef
                           };
                case DiskBackingInfoType.RawDiskMappingVer1:
                    return new VirtualDiskRawDiskMappingVer1BackingInfo
                           {
                               DiskMode = diskConfig.DiskMode,
                               FileName = filename,
                               Datastore = datastore.MoRef
                           };
                case DiskBackingInfoType.SparseVer1:
                    return new VirtualDiskSparseVer1BackingInfo
                           {
                               DiskMode = diskConfig.DiskMode,
                               FileName = filename,
                               Datastore = datastore.MoRef
                           };
                case DiskBackingInfoType.SparseVer2:
                    return new VirtualDiskSparseVer2BackingInfo
                           {
                               DiskMode = diskConfig.DiskMode,
                               FileName = filename,
                               Datastore = datastore.MoRef
                           };
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Datastore and disk mode come from the current backing, but the file name from the root
        /// of its Parent chain, reduced to a bare name. Example: a backing "[ds1]
        /// vm/vm-000001.vmdk" whose parent is "[ds1] vm/vm.vmdk" records "vm.vmdk".
        /// </summary>
        private void ExtractConfigFromBacking(VirtualDeviceBackingInfo backing, DiskConfiguration diskConfig)
        {
            dynamic root = backing;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            if (backing is VirtualDiskFlatVer1BackingInfo)
            {
                var flathVer1 = (VirtualDiskFlatVer1BackingInfo) backing;
                diskConfig.DatastoreMoRef = flathVer1.Datastore.ToString();
                diskConfig.DiskMode = flathVer1.DiskMode;
                diskConfig.FileName = NormalizeFilename(((VirtualDiskFlatVer1BackingInfo) root).FileName);
                diskConfig.BackingType = DiskBackingInfoType.FlatVer1;
            }
            else if (backing is VirtualDiskFlatVer2BackingInfo)
            {
                var flatVer2 = (VirtualDiskFlatVer2BackingInfo) backing;
                diskConfig.DatastoreMoRef = flatVer2.Datastore.ToString();
                diskConfig.DiskMode = flatVer2.DiskMode;
                diskConfig.FileName = NormalizeFilename(((VirtualDiskFlatVer2BackingInfo) root).FileName);
                diskConfig.BackingType = DiskBackingInfoType.FlatVer2;
            }
            else if (backing is VirtualDiskRawDiskMappingVer1BackingInfo)
            {
                var raw = (VirtualDiskRawDiskMappingVer1BackingInfo) backing;
                diskConfig.DatastoreMoRef = raw.Datastore.ToString();
                diskConfig.DiskMode = raw.DiskMode;
                diskConfig.FileName = NormalizeFilename(((VirtualDiskRawDiskMappingVer1BackingInfo) root).FileName);
                diskConfig.BackingType = DiskBackingInfoType.RawDiskMappingVer1;
            }
            else if (backing is VirtualDiskSparseVer1BackingInfo)
            {
                var sparseVer1 = (VirtualDiskSparseVer1BackingInfo) backing;
                diskConfig.DatastoreMoRef = sparseVer1.Datastore.ToString();
                diskConfig.DiskMode = sparseVer1.DiskMode;
                diskConfig.FileName = NormalizeFilename(((VirtualDiskSparseVer1BackingInfo) root).FileName);
                diskConfig.BackingType = DiskBackingInfoType.SparseVer1;
            }
            else if (backing is VirtualDiskSparseVer2BackingInfo)
            {
                var sparseVer2 = (VirtualDiskSparseVer2BackingInfo) backing;
                diskConfig.DatastoreMoRef = sparseVer2.Datastore.ToString();
                diskConfig.DiskMode = sparseVer2.DiskMode;
                diskConfig.FileName = NormalizeFilename(((VirtualDiskSparseVer2BackingInfo) root).FileName);
                diskConfig.BackingType = DiskBackingInfoType.SparseVer2;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(backing), backing, null);
            }
        }

        /// <summary>
        /// Path.GetFileName drops the bracketed datastore and folders: "[ds1] vm/vm.vmdk" gives
        /// "vm.vmdk".
        /// </summary>
        private string NormalizeFilename(string relativePath)
        {
            return Path.GetFileName(relativePath);
        }

        /// <summary>
        /// Snapshot descriptors end in a dash, six digits and .vmdk, as in vm-000001.vmdk, and
        /// snapshot extents in -delta.vmdk; base names such as vm.vmdk and vm-flat.vmdk match
        /// neither.
        /// </summary>
        private bool IsSnapshotFile(string vmFilePath, FileType fileType)
        {
            switch (fileType)
            {
                case FileType.DiskDescriptor:
                    var descriptor = new Regex(@"-[0-9]{6}.vmdk$");
                    return descriptor.IsMatch(vmFilePath);
                case FileType.DiskExtent:
                    var deltaDisk = new Regex("-delta.vmdk$");
                    return deltaDisk.IsMatch(vmFilePath);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Searches, through the browser of the datastore whose bracketed name starts the path, for
        /// entries named like the file under its folder, and returns the first file of the first
        /// result with size, type and modification date; no match or any error from the search
        /// gives null.
        /// </summary>
        private VMware.Vim.FileInfo GetFileInfo(string file)
        {
            var dataCenter = GetDatacenter();
            var datastoreList = dataCenter.Datastore.Select(d => (Datastore) _client.GetView(d, null)).ToArray();
            // Same bracketed name match as the config export; if no datastore matches,
            // localds is null and the browser lookup throws.
            var localds = datastoreList.FirstOrDefault(s => file.StartsWith("[" + s.Name + "]", StringComparison.OrdinalIgnoreCase));

            var searchSub = (HostDatastoreBrowser)_client.GetView(localds.Browser, null);

            var queryflag = new FileQueryFlags
            {
                FileSize = true,
                FileType = true,
                Modification = true
            };
            string[] path;
            string dsFile, dsFolder;
            // CreatePath with a null file name below yields the folder to search.
            VMWarePath.TryParse(file, out path, out dsFile, out dsFolder);
            var searchspec = new HostDatastoreBrowserSearchSpec
            {
                Details = queryflag,
                MatchPattern = new[] { dsFile },
                SortFoldersFirst = true
            };

            try
            {
                var r = searchSub.SearchDatastoreSubFolders(VMWarePath.CreatePath(dsFolder, path, null), searchspec);
                if (r != null && r.Length != 0 && r[0].File != null && r[0].File.Length != 0)
                {
                    return r[0].File[0];
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
