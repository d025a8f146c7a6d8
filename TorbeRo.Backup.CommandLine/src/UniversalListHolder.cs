/*
 * Binds ValueHolder to UniversalListInfo, so a listing result can be formatted through
 * OutputSerializer and parsed from JSON.
 */
using TorbeRo.Backup.CommandLine.Output;

public class UniversalListHolder : ValueHolder<UniversalListInfo>
{
	public UniversalListHolder(UniversalListInfo info) : base(info)
	{
	}
}
