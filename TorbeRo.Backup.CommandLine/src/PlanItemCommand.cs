/*
 * Exposes the RestoreDiskImageCommand behavior under a different command name that also has one
 * alias.
 */
using App.Strings;

public class PlanItemCommand : RestoreDiskImageCommand {
    public override CommandParameter GetParameter() {
        var result = new CommandParameter(StringTable.LookupString1537(), StringTable.LookupString1538());
        result.Aliases()
              .Add(StringTable.LookupString1539());
        return result;
    }
}
