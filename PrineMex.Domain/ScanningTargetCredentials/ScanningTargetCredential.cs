using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public interface IHasCredId
    {
        int CredId { get; set; }
    }

    /// <summary>
    /// Links one stored credential to one target; Priority orders the credentials of a target.
    /// </summary>
    [ComVisible(false)]
    public abstract class ScanningTargetCredential<TTarget> : IEntity, IHasCredId, ICloud where TTarget : class
    {
        public int Id { get; set; }
        public int CredId { get; set; }
        public int ScanningTargetId { get; set; }
        public int Priority { get; set; }
        public string CloudId { get; set; }
        public SystemCredential Credential { get; set; }
        public TTarget ScanningTarget { get; set; }
    }
}
