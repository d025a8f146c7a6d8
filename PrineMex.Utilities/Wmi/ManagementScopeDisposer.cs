using System.Management;

namespace PrineMex.Utilities.Wmi
{
    /// <summary>
    /// A WMI scope that is connected on creation; a failed connection is kept (Error, ConnectException,
    /// ErrorCode) instead of thrown. Dispose lets go of the connection.
    /// </summary>
    public sealed class ManagementScopeDisposer : IDisposable
    {
        public ManagementScopeDisposer(string path) : this(() => new ManagementScope(path), true)
        {
        }

        public ManagementScopeDisposer(string path, ConnectionOptions options) : this(() => new ManagementScope(path, options), true)
        {
        }

        /// <summary>
        /// A scope for namespacePath on the machine of parentScope.
        /// </summary>
        public ManagementScopeDisposer(string namespacePath, ManagementScope parentScope, ConnectionOptions options, bool connect)
            : this(() => WmiUtils.GetScope(namespacePath, parentScope, options, false), connect)
        {
        }

        private ManagementScopeDisposer(Func<ManagementScope> createScope, bool connect)
        {
            try
            {
                Scope = createScope();
                if (connect)
                    Scope.Connect();
            }
            catch (ManagementException ex)
            {
                Error = true;
                ConnectException = ex;
                ErrorCode = ex.ErrorCode;
            }
            catch (Exception ex)
            {
                Error = true;
                ConnectException = ex;
                ErrorCode = ManagementStatus.Failed;
            }
        }

        public ManagementScope Scope { get; private set; }
        public bool Error { get; }
        public Exception ConnectException { get; }
        public ManagementStatus ErrorCode { get; } = ManagementStatus.NoError;

        public void Dispose()
        {
            Scope = null;
        }
    }
}
