/*
 * Exclusion matching a Windows event by name, optional code, and a comment.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions
{
    public class WindowsEventExclusionDto : AssetExclusionDto
    {
        public string EventName { get; set; }
        /// <summary>
        /// Nullable, so an exclusion can match by name alone.
        /// </summary>
        public int? EventCode { get; set; }
        public string Comment { get; set; }
    }
}
