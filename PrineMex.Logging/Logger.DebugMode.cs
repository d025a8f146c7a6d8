using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace PrineMex.Logging
{
    public static partial class Logger
    {
        private static bool _isInDebugMode;
        private static Level _configuredRootLevel;

        /// <summary>
        /// In debug mode every section writes every level, whatever the configuration says (the scanning test tool
        /// turns it on); turned off, the configured levels apply again.
        /// </summary>
        public static bool IsInDebugMode
        {
            get => _isInDebugMode;
            set
            {
                if (value == _isInDebugMode || LogManager.GetRepository(typeof(Logger).Assembly) is not Hierarchy hierarchy)
                {
                    _isInDebugMode = value;
                    return;
                }

                _isInDebugMode = value;
                if (value)
                {
                    _configuredRootLevel = hierarchy.Root.Level;
                }

                hierarchy.Root.Level = value ? Level.All : _configuredRootLevel;
                hierarchy.RaiseConfigurationChanged(System.EventArgs.Empty);
            }
        }
    }
}
