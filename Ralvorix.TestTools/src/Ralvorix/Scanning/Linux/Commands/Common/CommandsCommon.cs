using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Scanning.Linux.Validators;
using Ralvorix.Scanning.Mac;

namespace Ralvorix.Scanning.Linux.Commands.Common
{
    /// <summary><c>lshal</c> (the HAL daemon's device list, on older hosts), or null where it doesn't answer.</summary>
    public class HalCommandsCommon
    {
        private static readonly CommonCommandsValidator Validator = new CommonCommandsValidator();

        public string GetDevices(DataSource source)
        {
            string output = source.RunCommand("lshal 2>/dev/null");
            return Validator.IsValid(output) && output.Contains("udi = ") ? output : null;
        }
    }

    /// <summary><c>prtconf</c> (AIX's and Solaris's configuration listing), or null.</summary>
    public class PrtconfCommandCommon
    {
        private readonly ProcessorCommandsValidator _validator;

        public PrtconfCommandCommon(ProcessorCommandsValidator validator) { _validator = validator; }

        public string Run(DataSource source)
        {
            string output = source.RunCommand("prtconf 2>/dev/null");
            return _validator.IsValid(output) ? output : null;
        }
    }

    /// <summary><c>machinfo</c> (HP-UX's machine listing), or null.</summary>
    public class MachinfoCommandCommon
    {
        private readonly ProcessorCommandsValidator _validator;

        public MachinfoCommandCommon(ProcessorCommandsValidator validator) { _validator = validator; }

        public string Run(DataSource source)
        {
            string output = source.RunCommand("machinfo 2>/dev/null");
            return _validator.IsValid(output) ? output : null;
        }
    }

    /// <summary>
    /// The SMBIOS table through <c>dmidecode</c> (root only: run with sudo when the scan has a sudo password). The
    /// table is read once a data source (a scan) and kept for the other sections.
    /// </summary>
    public class SmbiosCommandsCommon
    {
        private static readonly ConditionalWeakTable<DataSource, List<SmbiosStructure>> Tables =
            new ConditionalWeakTable<DataSource, List<SmbiosStructure>>();

        private readonly SmbiosCommandsParsersCommon _parser;
        private readonly SmbiosCommandsCommonValidator _validator;

        public SmbiosCommandsCommon(SmbiosCommandsParsersCommon parser, SmbiosCommandsCommonValidator validator)
        {
            _parser = parser;
            _validator = validator;
        }

        /// <summary>All structures, empty when dmidecode can't be run.</summary>
        public List<SmbiosStructure> GetStructures(DataSource source)
        {
            lock (Tables)
            {
                if (!Tables.TryGetValue(source, out List<SmbiosStructure> table))
                {
                    string output = source.RunCommand("dmidecode 2>&1", true);
                    table = _validator.IsValid(output) ? _parser.ParseStructures(output) : new List<SmbiosStructure>();
                    Tables.Add(source, table);
                }

                return table;
            }
        }

        public List<SmbiosStructure> GetStructures(DataSource source, int type)
        {
            return GetStructures(source).Where(s => s.Type == type).ToList();
        }

        public SmbiosStructure GetStructure(DataSource source, int type)
        {
            return GetStructures(source, type).FirstOrDefault();
        }
    }
}
