/*
 * Turns command-line parameters into accounts and plan item lists, reading accounts from the
 * shared EngineSettings.Instance list. FindAccount resolves an account from a parameter holding an
 * ID or a display name, and falls back to defaults when the parameter is absent; GetDefaultAccount
 * returns the first account. GetPlanItems merges two path parameters into PlanItems through
 * BuildPlanItems. MergePlanItems combines item lists and removes included items from the
 * exclusions.
 */
using App.Strings;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Base;
using TorbeRo.Base.CommandLine;
using TorbeRo.Base.Panel;
using TorbeRo.Backup.Engine.PlanHistory;
using System;
using System.Collections.Generic;
using TorbeRo.Backup.Engine;
using System.Linq;

public class PlanResolver
{
#region utilites

    /// <summary>
    /// A GUID argument is tried against the account ID first. If it does not match, it is still
    /// compared with the display name, case-insensitively under the current UI culture.
    /// </summary>
    private bool MatchesAccount(string arg, BaseConnection acc)
    {
        Guid storageId;
        if (Guid.TryParse(arg, out storageId))
        {
            if (acc.ID.Equals(storageId))
                return true;
        }
        if (String.Compare(acc.DisplayName, arg, true, System.Globalization.CultureInfo.CurrentUICulture) == 0)
            return true;
        return false;
    }

    public BaseConnection FindAccount(CommandParameter accountParameter, bool requireArchive, bool allowMissing = false)
    {
        BaseConnection baseConnection = (BaseConnection) null;
        // With no parameter, allowMissing returns null without an error and managed mode takes the
        // first account. Otherwise an account is chosen only when exactly one exists, and zero or
        // several accounts give an error.
        if (!accountParameter.IsSet())
        {
            if (allowMissing)
                return (BaseConnection) null;
            if (ConsoleMode2.IsManagedMode())
            {
                if (EngineSettings.Instance.Accounts.Count == 0)
                {
                    ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1159(), new string[0]);
                    return (BaseConnection) null;
                }
                return EngineSettings.Instance.Accounts[0];
            }
            if (EngineSettings.Instance.Accounts.Count == 1)
                return EngineSettings.Instance.Accounts[0];
            ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1160(), new string[0]);
            return (BaseConnection) null;
        }
        // The first matching account in list order wins, so duplicate display names resolve to the
        // earlier account.
        foreach (BaseConnection current in EngineSettings.Instance.Accounts)
        {
            if (this.MatchesAccount(accountParameter.GetValue(), current))
            {
                baseConnection = current;
                break;
            }
        }
        if (baseConnection == null)
        {
            ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1161(), new string[1]{ accountParameter.GetValue() });
            return (BaseConnection) null;
        }
        // The other failures write an error and return null, but an account without archive
        // support, when one is required, throws instead.
        if (requireArchive && !baseConnection.IsSupportArchive)
            throw new DescriptiveException();
        return baseConnection;
    }

    public BaseConnection GetDefaultAccount()
    {
        // Works only when ProductSettings reports IsMbs and throws otherwise. With no accounts it
        // writes an error and returns null.
        if (!ProductSettings.GetInstance().IsMbs)
            throw new NotSupportedException();
        if (EngineSettings.Instance.Accounts.Count == 0)
        {
            ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1159(), new string[0]);
            return (BaseConnection) null;
        }
        return EngineSettings.Instance.Accounts[0];
    }

    public PlanItems GetPlanItems(CommandParameter itemsParameter, CommandParameter extraItemsParameter)
    {
        // A null or unset parameter contributes nothing, so two unset parameters give an empty
        // PlanItems.
        IEnumerable<string> extraItems = extraItemsParameter != null && extraItemsParameter.IsSet() ? extraItemsParameter.GetValues() : (IEnumerable<string>) null;
        IEnumerable<string> items = itemsParameter != null && itemsParameter.IsSet() ? itemsParameter.GetValues() : (IEnumerable<string>) null;
        return this.BuildPlanItems(items, extraItems);
    }

    private PlanItems BuildPlanItems(IEnumerable<string> first, IEnumerable<string> second)
    {
        // The set is case-insensitive, so "C:\Data" and "c:\data" from either parameter produce
        // one item.
        HashSet<string> hashSet = new HashSet<string>((IEqualityComparer<string>) StringComparer.OrdinalIgnoreCase);
        if (first != null)
        {
            foreach (string itemPath in first)
                hashSet.Add(itemPath);
        }
        if (second != null)
        {
            foreach (string itemPath in second)
                hashSet.Add(itemPath);
        }
        PlanItems planItems = new PlanItems();
        foreach (string replacedPath in hashSet)
        {
            // Paths that begin with the user profile variable are added as given, with no
            // existence check.
            if (replacedPath.StartsWith(HistoryPathHelper.UserProfileVariable, StringComparison.OrdinalIgnoreCase))
                planItems.Add(replacedPath);
            else if (PathValidator2.DirectoryExists(replacedPath))
                planItems.Add(PlanPathHelper.CreateItem(replacedPath));
            else if (PathValidator.FileExists(replacedPath))
                planItems.Add(PlanPathHelper.CreateItem(replacedPath));
            else
                ConsoleWriter.WriteWarning(string.Format(ResourceStrings.StringTable.LookupString1162(), (object) replacedPath), new string[0]);
        }
        return planItems;
    }

    public void MergePlanItems(PlanItems items, PlanItems addedItems, PlanItems excludedItems)
    {
        // When items is null, addedItems becomes the list that the exclusion pass below runs over.
        if (items == null)
        {
            items = addedItems;
        }
        else
        {
            // An item is added only when List.Contains finds no equal item already present.
            foreach (PlanItem planItem in (List<PlanItem>) addedItems)
            {
                if (!((List<PlanItem>) items).Contains(planItem))
                    ((List<PlanItem>) items).Add(planItem);
            }
        }
        // Anything now included is taken out of excludedItems. Remove drops one equal entry for
        // each included item.
        foreach (PlanItem planItem1 in (List<PlanItem>) items)
        {
            if (((List<PlanItem>) excludedItems).Contains(planItem1))
                ((List<PlanItem>) excludedItems).Remove(planItem1);
        }
    }

    #endregion
}
