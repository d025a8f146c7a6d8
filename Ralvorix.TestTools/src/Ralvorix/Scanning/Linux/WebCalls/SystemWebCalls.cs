using PrineMex.Domain.Linux;
using Ralvorix.Scanning.Linux.Parsers;
using Ralvorix.Scanning.Mac;

namespace Ralvorix.Scanning.Linux.WebCalls
{
    /// <summary>
    /// Fills what SMBIOS left empty of the system from the DMI ids the kernel exports to user space
    /// (/sys/class/dmi/id, readable without root for all but the serials).
    /// </summary>
    public class SystemWebCalls
    {
        private readonly SystemParser _parser;

        public SystemWebCalls(SystemParser parser) { _parser = parser; }

        public void Complete(DataSource source, LinuxSystem system)
        {
            if (system == null || (system.Manufacturer != null && system.Model != null && system.Serial != null)) return;
            string output = source.RunCommand(
                "cd /sys/class/dmi/id 2>/dev/null && for f in sys_vendor product_name product_version product_serial product_uuid; do [ -r $f ] && echo \"$f:$(cat $f)\"; done",
                true);
            _parser.ParseDmiFiles(output, system);
        }
    }
}
