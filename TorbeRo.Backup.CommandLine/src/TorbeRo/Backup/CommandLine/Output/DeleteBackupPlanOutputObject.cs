using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// Backup plan deletion output object
    /// </summary>
    [DataContract]
    [System.Reflection.Obfuscation]
    public class DeleteBackupPlanOutputObject : OutputObjectBase
    {
    }
}
