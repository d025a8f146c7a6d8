/*
 * Maps the status strings reported for VMware Tools onto byte codes of three enums. Each method
 * works the same way: null returns the enum's unknown value. Otherwise the text is lower-cased and
 * trimmed, matched against fixed lower-case names, and any unmatched text also gives unknown. For
 * example, " toolsOk " becomes "toolsok" and maps to VmwareToolsStatus.ok.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class StatusMapper
    {
        /// <summary>
        /// Handles the four tools states: not installed, not running, ok and old.
        /// </summary>
        public static byte SetToolsStatus(string value)
        {
            var toolsStatus = (byte)VmwareToolsStatus.unknown;

            if (value == null)
            {
                return toolsStatus;
            }

            // ToLower uses the current culture, and trimming happens after lower-casing. Both
            // steps come before the match.
            switch (value.ToLower().Trim())
            {
                case "toolsnotinstalled":
                    toolsStatus = (byte)VmwareToolsStatus.not_installed;
                    break;
                case "toolsnotrunning":
                    toolsStatus = (byte)VmwareToolsStatus.not_running;
                    break;
                case "toolsok":
                    toolsStatus = (byte)VmwareToolsStatus.ok;
                    break;
                case "toolsold":
                    toolsStatus = (byte)VmwareToolsStatus.old;
                    break;
                default:
                    toolsStatus = (byte)VmwareToolsStatus.unknown;
                    break;
            }

            return toolsStatus;
        }

        /// <summary>
        /// Handles three running states: executing scripts, not running and running.
        /// </summary>
        public static byte SetToolsRunningStatus(string value)
        {
            var toolsRunningStatus = (byte)VmwareToolsRunningStatus.unknown;

            if (value == null)
            {
                return toolsRunningStatus;
            }

            switch (value.ToLower().Trim())
            {
                case "guesttoolsexecutingscripts":
                    toolsRunningStatus = (byte)VmwareToolsRunningStatus.executing_scripts;
                    break;
                case "guesttoolsnotrunning":
                    toolsRunningStatus = (byte)VmwareToolsRunningStatus.not_running;
                    break;
                case "guesttoolsrunning":
                    toolsRunningStatus = (byte)VmwareToolsRunningStatus.running;
                    break;
                default:
                    toolsRunningStatus = (byte)VmwareToolsRunningStatus.unknown;
                    break;
            }

            return toolsRunningStatus;
        }

        /// <summary>
        /// Handles four version states: current, needs upgrade, not installed and unmanaged.
        /// </summary>
        public static byte SetToolsVersionStatus(string value)
        {
            var status = (byte)VmwareToolsVersionStatus.unknown;

            if (value == null)
            {
                return status;
            }

            switch (value.ToLower().Trim())
            {
                case "guesttoolscurrent":
                    status = (byte)VmwareToolsVersionStatus.current;
                    break;
                case "guesttoolsneedupgrade":
                    status = (byte)VmwareToolsVersionStatus.need_upgrade;
                    break;
                case "guesttoolsnotinstalled":
                    status = (byte)VmwareToolsVersionStatus.not_installed;
                    break;
                case "guesttoolsunmanaged":
                    status = (byte)VmwareToolsVersionStatus.unmanaged;
                    break;
                default:
                    status = (byte)VmwareToolsVersionStatus.unknown;
                    break;
            }

            return status;
        }
    }
}
