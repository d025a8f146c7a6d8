/*
 * Names two output targets, StdOut and Pipe; StdOut is value zero and therefore the default.
 */
namespace TorbeRo.Backup.CommandLine.Output
{
    using System.Reflection;

    [Obfuscation]
    public enum OutputType
    {
        StdOut,
        Pipe
    }
}
