// Stand-in for VMware.Vim: the inventory of the local "host" (see Views.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VMware.Vim
{
    internal class Inventory
    {
        private readonly Dictionary<ManagedObjectReference, ViewBase> _objects = new Dictionary<ManagedObjectReference, ViewBase>();
        private readonly VimClientImpl _client;
        private readonly HostSystem _host;
        private readonly Datacenter _datacenter;
        private int _next;

        public Inventory(string hostName, string root)
        {
            _client = new VimClientImpl { Inventory = this };
            _host = Add(new HostSystem(_client, Ref("HostSystem", "host")) { Name = hostName });
            var folder = Add(new Folder(_client, Ref("Folder", "group-v")) { Name = "vm" });
            _datacenter = Add(new Datacenter(_client, Ref("Datacenter", "datacenter")) { Name = "ha-datacenter", VmFolder = folder.MoRef });
            var datastores = new List<ManagedObjectReference>();
            foreach (string dir in Directory.GetDirectories(root).OrderBy(d => d))
            {
                var ds = Add(new Datastore(_client, Ref("Datastore", "datastore"), dir) { Name = Path.GetFileName(dir) });
                ds.Browser = Add(new HostDatastoreBrowser(_client, Ref("HostDatastoreBrowser", "datastoreBrowser"))).MoRef;
                datastores.Add(ds.MoRef);
            }
            _datacenter.Datastore = datastores.ToArray();
            VirtualDiskManager = Add(new VirtualDiskManager(_client, Ref("VirtualDiskManager", "virtualDiskManager"))).MoRef;
            FileManager = Add(new FileManager(_client, Ref("FileManager", "fileManager"))).MoRef;
            foreach (var ds in datastores.Select(Find).Cast<Datastore>().ToList())
                foreach (string vmx in Directory.GetFiles(ds.Folder, "*.vmx", SearchOption.AllDirectories).OrderBy(f => f))
                    Register(vmx, "[" + ds.Name + "] " + vmx.Substring(ds.Folder.Length + 1).Replace(Path.DirectorySeparatorChar, '/'), null);
        }

        public ManagedObjectReference VirtualDiskManager { get; }
        public ManagedObjectReference FileManager { get; }

        private ManagedObjectReference Ref(string type, string prefix)
        {
            return new ManagedObjectReference { Type = type, Value = prefix + "-" + ++_next };
        }

        private T Add<T>(T view) where T : ViewBase
        {
            _objects[view.MoRef] = view;
            return view;
        }

        public IEnumerable<EntityViewBase> Entities()
        {
            lock (_objects) return _objects.Values.OfType<EntityViewBase>().ToList();
        }

        public ViewBase Find(ManagedObjectReference moRef)
        {
            lock (_objects) return _objects.TryGetValue(moRef, out var view) ? view : null;
        }

        public void Forget(ManagedObjectReference moRef)
        {
            lock (_objects) _objects.Remove(moRef);
        }

        public VirtualMachine Register(string vmxFile, string vmxPath, string name)
        {
            if (!System.IO.File.Exists(vmxFile)) throw new VimException("File " + vmxPath + " was not found", new MethodFault());
            lock (_objects)
            {
                var vm = Add(new VirtualMachine(_client, Ref("VirtualMachine", "vm"), vmxFile, vmxPath) { ResourcePool = new ManagedObjectReference { Type = "ResourcePool", Value = "ha-root-pool" } });
                vm.Runtime.Host = _host.MoRef;
                if (name != null) vm.Name = name;
                return vm;
            }
        }

        public VirtualMachineSnapshot AddSnapshot(VirtualMachine vm)
        {
            lock (_objects)
                return Add(new VirtualMachineSnapshot(_client, Ref("VirtualMachineSnapshot", "snapshot")) { Machine = vm, Config = vm.Config });
        }

        public Datastore DatastoreOf(string datastorePath)
        {
            string name = datastorePath.TrimStart('[').Split(']')[0];
            return Entities().OfType<Datastore>().FirstOrDefault(d => d.Name == name);
        }

        /// <summary>
        /// The local file of a datastore path "[ds] folder/file".
        /// </summary>
        public string LocalPath(string datastorePath)
        {
            Datastore ds = DatastoreOf(datastorePath);
            if (ds == null) throw new VimException("Invalid datastore path '" + datastorePath + "'", new MethodFault());
            string relative = datastorePath.Substring(datastorePath.IndexOf(']') + 1).Trim();
            return Path.Combine(ds.Folder, relative.Replace('/', Path.DirectorySeparatorChar));
        }

        // The flat extent of a descriptor "disk.vmdk" is "disk-flat.vmdk".
        public static string ExtentOf(string descriptor)
        {
            return descriptor.Substring(0, descriptor.Length - 5) + "-flat.vmdk";
        }
    }
}
