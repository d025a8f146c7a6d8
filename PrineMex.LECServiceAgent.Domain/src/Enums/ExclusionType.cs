/*
 * Exclusion categories valued 1 to 5; zero matches no member.
 */
namespace PrineMex.LECServiceAgent.Domain.Enums
{
	public enum ExclusionType
	{
		AssetType = 1,
		Ip,
		WindowsComputer,
		WindowsEvent,
		WorkgroupOrDomain
	}
}
