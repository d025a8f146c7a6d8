// Stand-in for VMware.Vim, the vSphere client library, over a host that these machines lack. The
// "host" is this machine: each subfolder of $VSPHERE_DATASTORES is a datastore, each .vmx file in
// them a virtual machine with the disks its scsi/sata/ide entries name (flat extents "-flat.vmdk").
// Power state, snapshots and change tracking live in memory for the process.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace VMware.Vim
{
    /// <summary>
    /// A session with a host: its inventory is shared by every client of the same host in the process.
    /// </summary>
    public partial class VimClientImpl
    {
        private static readonly Dictionary<string, Inventory> Hosts = new Dictionary<string, Inventory>(StringComparer.OrdinalIgnoreCase);
        private string _host;
        internal Inventory Inventory { get; set; }

        public int ServiceTimeout { get; set; }
        public ServiceContent ServiceContent { get; private set; }

        public void Connect(string host, CommunicationProtocol protocol, ushort port)
        {
            string root = Environment.GetEnvironmentVariable("VSPHERE_DATASTORES");
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                throw new WebException("Unable to connect to " + host + ":" + port, WebExceptionStatus.ConnectFailure);
            _host = host;
        }

        public void Login(string userName, string password)
        {
            if (_host == null) throw new InvalidOperationException("Not connected");
            if (string.IsNullOrEmpty(userName)) throw new VimException("Cannot complete login due to an incorrect user name or password.", new InvalidLogin());
            lock (Hosts)
            {
                Inventory inventory;
                if (!Hosts.TryGetValue(_host, out inventory))
                {
                    inventory = new Inventory(_host, Environment.GetEnvironmentVariable("VSPHERE_DATASTORES"));
                    Hosts[_host] = inventory;
                }
                Inventory = inventory;
            }
            ServiceContent = new ServiceContent { VirtualDiskManager = Inventory.VirtualDiskManager, FileManager = Inventory.FileManager };
        }

        public void Disconnect()
        {
            Inventory = null;
            ServiceContent = null;
        }

        /// <summary>
        /// Entities of the type; a filter value is a regular expression the property must match.
        /// </summary>
        public List<EntityViewBase> FindEntityViews(Type viewType, ManagedObjectReference beginEntity, NameValueCollection filter, string[] properties)
        {
            IEnumerable<EntityViewBase> views = Session().Entities().Where(viewType.IsInstanceOfType);
            string name = filter?["name"];
            if (name != null) views = views.Where(v => Regex.IsMatch(v.Name, name));
            return views.ToList();
        }

        public ViewBase GetView(ManagedObjectReference moRef, string[] properties)
        {
            return Session().Find(moRef);
        }

        internal Inventory Session()
        {
            if (Inventory == null) throw new InvalidOperationException("Not logged in");
            return Inventory;
        }
    }

    public class ViewBase
    {
        protected ViewBase(VimClientImpl client, ManagedObjectReference moRef)
        {
            Client = client;
            MoRef = moRef;
        }

        public VimClientImpl Client { get; }
        public ManagedObjectReference MoRef { get; }
    }

    public partial class EntityViewBase : ViewBase
    {
        protected EntityViewBase(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        public string Name { get; set; }
    }

    public partial class HostSystem : EntityViewBase
    {
        internal HostSystem(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        // A host that no vCenter manages has no management server address.
        public HostListSummary Summary { get; } = new HostListSummary();
    }

    public partial class Folder : EntityViewBase
    {
        internal Folder(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        public ManagedObjectReference RegisterVM(string path, string name, bool asTemplate, ManagedObjectReference pool, ManagedObjectReference host)
        {
            if (asTemplate) throw new NotSupportedException("Templates are not supported by this host");
            return Client.Session().Register(Client.Session().LocalPath(path), path, name).MoRef;
        }
    }

    public partial class Datacenter : EntityViewBase
    {
        internal Datacenter(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        public ManagedObjectReference[] Datastore { get; internal set; }
        public ManagedObjectReference VmFolder { get; internal set; }
    }

    public partial class Datastore : EntityViewBase
    {
        internal Datastore(VimClientImpl client, ManagedObjectReference moRef, string folder) : base(client, moRef)
        {
            Folder = folder;
        }

        internal string Folder { get; }
        public ManagedObjectReference Browser { get; internal set; }
        public DatastoreSummary Summary => new DatastoreSummary { Datastore = MoRef, Name = Name, Accessible = Directory.Exists(Folder) };
    }

    public class HostDatastoreBrowser : ViewBase
    {
        internal HostDatastoreBrowser(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        /// <summary>
        /// Files under the datastore folder (and its subfolders) whose names match a pattern, one result per folder.
        /// </summary>
        public HostDatastoreBrowserSearchResults[] SearchDatastoreSubFolders(string datastorePath, HostDatastoreBrowserSearchSpec searchSpec)
        {
            string folder = Client.Session().LocalPath(datastorePath);
            string prefix = datastorePath.TrimEnd('/', ' ');
            var results = new List<HostDatastoreBrowserSearchResults>();
            foreach (string dir in new[] { folder }.Concat(Directory.GetDirectories(folder, "*", SearchOption.AllDirectories)))
            {
                var files = (searchSpec.MatchPattern ?? new[] { "*" }).SelectMany(p => Directory.GetFiles(dir, p)).Distinct()
                    .Select(f => new System.IO.FileInfo(f))
                    .Select(f => new FileInfo
                    {
                        Path = f.Name,
                        FileSize = searchSpec.Details?.FileSize == true ? f.Length : (long?)null,
                        Modification = searchSpec.Details?.Modification == true ? f.LastWriteTimeUtc : (DateTime?)null
                    }).ToArray();
                if (files.Length == 0) continue;
                string relative = dir.Substring(folder.Length).Trim(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                results.Add(new HostDatastoreBrowserSearchResults { FolderPath = relative.Length == 0 ? prefix : prefix + "/" + relative, File = files });
            }
            return results.ToArray();
        }
    }

    public class VirtualDiskManager : ViewBase
    {
        public VirtualDiskManager(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        /// <summary>
        /// Deletes the descriptor of the disk and its flat extent.
        /// </summary>
        public void DeleteVirtualDisk(string name, ManagedObjectReference datacenter)
        {
            string descriptor = Client.Session().LocalPath(name);
            System.IO.File.Delete(descriptor);
            System.IO.File.Delete(Inventory.ExtentOf(descriptor));
        }
    }

    public class FileManager : ViewBase
    {
        public FileManager(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        public void MakeDirectory(string name, ManagedObjectReference datacenter, bool? createParentDirectories)
        {
            string folder = Client.Session().LocalPath(name);
            if (createParentDirectories != true && !Directory.Exists(Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar))))
                throw new VimException("Cannot complete the operation because the file or folder " + name + " does not exist", new MethodFault());
            Directory.CreateDirectory(folder);
        }
    }
}
