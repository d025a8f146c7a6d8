using System;
using System.IO;
using Newtonsoft.Json;
using NLog;
using GarraLia.Utils.Logging;

namespace GarraLia.AutoConfigure
{
    /// <summary>
    /// GarraLia.AutoConfigure.exe &lt;migrator&gt; &lt;export file&gt; &lt;configuration file&gt;: reads the export of
    /// another backup product with the named migrator and writes the configuration it gives as JSON.
    /// </summary>
    public static class Program
    {
        public static readonly Logger Log = LogManager.GetLogger("AutoConfigure");

        public static int Main(string[] args)
        {
            LogConfigurator.ToConsole();
            MigratorType type;
            if (args.Length < 3 || !Enum.TryParse(args[0], true, out type))
            {
                Log.Error("Usage: GarraLia.AutoConfigure <Banckup> <export file> <configuration file>");
                return 2;
            }
            IMigrator migrator = type == MigratorType.Banckup ? new Banckup.BanckupMigrator() : null;
            if (migrator == null)
            {
                Log.Error("No migrator for " + type);
                return 2;
            }
            migrator.Initialize(args);
            File.WriteAllText(args[2], JsonConvert.SerializeObject(migrator.CreateConfiguration(), Formatting.Indented));
            Log.Info("Configuration written to " + args[2]);
            return 0;
        }
    }
}
