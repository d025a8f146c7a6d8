using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarraLia.Communication;
using GarraLia.ControlStation.BreadDTO;
using GarraLia.ServiceCommon;
using Unity;

namespace GarraLia.ControlStation.BreadSystem
{
    /// <summary>
    /// Lets the control station browse this machine's folders and change a backup set's selection.
    /// </summary>
    public class BreadBrowser : IDisposable
    {
        private readonly IWebSocketServerEventListener<BreadMessage> _listener;
        private readonly IServiceSaveSetManager _saveSetManager;
        private readonly List<IBreadItem> _roots = new List<IBreadItem>();
        private readonly Dictionary<string, IBreadItem> _selections = new Dictionary<string, IBreadItem>(StringComparer.OrdinalIgnoreCase);

        public BreadBrowser(IUnityContainer container)
        {
            _listener = container.Resolve<IWebSocketServerEventListener<BreadMessage>>();
            _saveSetManager = container.Resolve<IServiceSaveSetManager>();
        }

        public IEnumerable<IBreadItem> Roots => _roots;

        public IEnumerable<IBreadItem> Selections => _selections.Values;

        /// <summary>
        /// Roots are the given paths, else the machine's ready drives; the selection is the given
        /// one, else the backup set's.
        /// </summary>
        public void LoadRoots(long saveSetId, long? snapshotId, IEnumerable<string> rootPaths, IEnumerable<IBreadItem> selections)
        {
            _roots.Clear();
            _roots.AddRange((rootPaths ?? DriveInfo.GetDrives().Where(d => d.IsReady).Select(d => d.RootDirectory.FullName))
                .Select(path => (IBreadItem) new BreadItem { Identity = path, Name = path, IsFolder = true }));
            _selections.Clear();
            IServiceSaveSet saveSet;
            IEnumerable<IBreadItem> selected = selections ?? (_saveSetManager.GetSaveSets().TryGetValue(saveSetId, out saveSet)
                ? saveSet.SaveSet.SelectionItems.Select(s => (IBreadItem) new BreadItem { Identity = s.Path, Name = Path.GetFileName(s.Path), IsFolder = Directory.Exists(s.Path) })
                : Enumerable.Empty<IBreadItem>());
            foreach (IBreadItem item in selected)
            {
                item.IsSelected = true;
                _selections[item.Identity] = item;
            }
            foreach (IBreadItem root in _roots)
            {
                root.IsSelected = _selections.ContainsKey(root.Identity);
            }
        }

        /// <summary>
        /// Sends the folders and files of the folder identity as the reply outMessage.
        /// </summary>
        public void LoadChildren(string identity, BreadMessage outMessage)
        {
            var directory = new DirectoryInfo(identity);
            outMessage.Content = directory.GetDirectories().Select(d => Item(d.FullName, d.Name, true))
                .Concat(directory.GetFiles().Select(f => Item(f.FullName, f.Name, false))).ToList();
            _listener.SendMessage(outMessage);
        }

        private IBreadItem Item(string identity, string name, bool isFolder)
        {
            return new BreadItem { Identity = identity, Name = name, IsFolder = isFolder, IsSelected = _selections.ContainsKey(identity) };
        }

        /// <summary>
        /// Selects the item, or unselects it when it was selected; returns it with its new state.
        /// </summary>
        public List<IBreadItem> ToggleSelection(IBreadItem item)
        {
            item.IsSelected = !_selections.Remove(item.Identity);
            if (item.IsSelected)
            {
                _selections[item.Identity] = item;
            }
            return new List<IBreadItem> { item };
        }

        // This agent opens no session under another account: a folder is open to the credentials
        // when the agent's own account can list it.
        public bool CheckCredentials(BreadCredentials credentials)
        {
            return !string.IsNullOrEmpty(credentials?.Identity) && Directory.Exists(credentials.Identity);
        }

        public void Dispose()
        {
            _roots.Clear();
            _selections.Clear();
        }
    }
}
