/*
 * Four schedule kinds; Default is value zero, so an unset value reads as Default.
 */
namespace TorbeRo.Backup.CommandLine
{
    using System.Reflection;

    [Obfuscation]
    public enum TypeScheduleParameters
    {
        Default,
        ForceFull,
        Diff,
        TLog
    }
}
