/*
 * Resolves a name plus a list of member names to a single ChildEntry. TryResolve can bail out
 * early for scopes that lv.guy accepts, and it hands off entirely to a RouteProviderHost node.
 * Otherwise it takes candidates from ProviderLookup.gtg and prefers an exact-match entry. Failing
 * that, it falls back to FindUniqueMatch, which compares member names. Ambiguity raises
 * ResolutionException instead of returning false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class ChildEntryResolver
{
    internal static ChildEntry FindUniqueMatch(ICollection<ChildEntry> entries, ICollection<string> names, string context)
    {
        ChildEntry match = null;
        foreach (ChildEntry entry in entries)
        {
            IEnumerable<IElement> members = entry.__nb447575d443589834d759ec7();
            // When this flag is set, the first member is dropped before comparing, e.g. members
            // [x, a, b] against names {a, b} compare as [a, b].
            if (entry.__ndf8233134532d859a242c265())
            {
                members = members.Skip(1);
            }
            List<IElement> memberList = members.ToList();
            // Only the counts and membership are compared, so members [a, a] also match names {a,
            // b}; member order is ignored.
            if (memberList.Count == names.Count && !memberList.Any(member => names.All(name => name != member.Name)))
            {
                if (match == null)
                    match = entry;
                else
                    throw new ResolutionException(ErrorMessages2.kvz(context, string.Join(StringLookup.GetString(-588468332), names.ToArray())));
            }
        }

        return match;
    }
    internal static bool TryResolve(string name, IList<string> memberNames, INamed scope, DependencyNode node, out ChildEntry result)
    {
        // The name must contain a lookup substring in this case; otherwise resolution fails at
        // once with a null result.
        if (scope != null && lv.guy(scope) && !name.Contains(StringLookup.GetString(-588471113)))
        {
            result = null;
            return false;
        }
        RouteProviderHost host = node as RouteProviderHost;
        if (host != null)
            return (result = host.__n6202a2c708390adb72eb7113(scope, name, memberNames)) != null;

        IList<ChildEntry> candidates = ProviderLookup.gtg(node, scope, name).ToList();
        if (candidates.Count == 0)
        {
            result = null;
            return false;
        }

        if (!MemberCache.tjh(candidates))
            throw new ResolutionException(ErrorMessages2.kvr(name));

        // An exact match must be the only candidate and must come with no member names; either
        // violation throws.
        if (candidates.Any(IsExactMatch))
        {
            if (candidates.Count > 1)
                throw new ResolutionException(ErrorMessages2.kwa(name));
            if (memberNames.Count() != 0)
                throw dgf.aijz(ErrorMessages2.kwl(name));
            result = candidates.Single();
            return true;
        }
        else
        {
            result = FindUniqueMatch(candidates, memberNames, name);
            if (result != null)
                return true;
        }
        return false;
    }
    private static bool IsExactMatch(ChildEntry entry)
    {
        return entry.__n2309f604a1726ee3fe76ed9b();
    }
}
