using System.Management;
using EnumerationOptions = System.Management.EnumerationOptions;

namespace PrineMex.Utilities.Wmi
{
    /// <summary>
    /// Runs WMI queries and disposes every searcher, result collection and object it handed out when
    /// it is disposed.
    /// </summary>
    public sealed class ManagementObjectDisposer : IDisposable
    {
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        /// <summary>
        /// Forward-only results that are returned as they arrive.
        /// </summary>
        public static EnumerationOptions DefaultEnumerationSettings => new EnumerationOptions { ReturnImmediately = true, Rewindable = false };

        public IEnumerable<ManagementBaseObject> Get(string query) => Get(query, null, null);

        public IEnumerable<ManagementBaseObject> Get(string query, ManagementScope scope) => Get(query, scope, null);

        /// <summary>
        /// A null scope queries the local default namespace; null options use the searcher's defaults.
        /// </summary>
        public IEnumerable<ManagementBaseObject> Get(string query, ManagementScope scope, EnumerationOptions options)
        {
            var searcher = scope == null ? new ManagementObjectSearcher(query) : new ManagementObjectSearcher(scope, new ObjectQuery(query));
            if (options != null)
                searcher.Options = options;
            _disposables.Add(searcher);
            var collection = searcher.Get();
            _disposables.Add(collection);
            foreach (ManagementBaseObject managementObject in collection)
            {
                _disposables.Add(managementObject);
                yield return managementObject;
            }
        }

        public void Dispose()
        {
            for (var i = _disposables.Count - 1; i >= 0; i--)
                _disposables[i].Dispose();
            _disposables.Clear();
        }
    }
}
