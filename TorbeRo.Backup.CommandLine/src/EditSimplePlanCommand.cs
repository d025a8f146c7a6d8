/*
 * Edits an existing plan through the HyperVPlanCommand flow. The constructor sets editing mode,
 * and ValidateAndApply applies a new plan name from disableOptionField before it resolves the
 * default account.
 */
using System;
using App.Strings;

public class EditSimplePlanCommand : HyperVPlanCommand {
    /// <summary>
    /// The command is reachable under its main name and one alias.
    /// </summary>
    public override CommandParameter GetParameter() {
        var result = new CommandParameter(StringTable.LookupString1517(), StringTable.LookupString1518());
        result.Aliases()
              .Add(StringTable.LookupString1519());
        return result;
    }
    
    public EditSimplePlanCommand() {
        editMode = PlanPageBase.EditMode.Editing;
    }
    
    /// <summary>
    /// The name is changed even when GetDefaultAccount then returns false.
    /// </summary>
    protected override bool ValidateAndApply() {
        if (disableOptionField.IsSet()) {
            plan.Name = disableOptionField.GetValue();
            WriteLine2(string.Format(StringTable.LookupString1495(), plan.Name));
        }

        return GetDefaultAccount();
    }

    protected override string GetCommandName() {
        return StringTable.LookupString1520() + Environment.NewLine + Environment.NewLine + StringTable.LookupString1521() + pathLabel +
               StringTable.LoadString471() + Environment.NewLine;
    }
}
