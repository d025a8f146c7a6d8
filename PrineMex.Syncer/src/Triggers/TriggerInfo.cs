/*
 * Exposes trigger creation entries statically, both as one flat sequence and grouped by string
 * key.
 */
using System.Collections.Generic;

namespace PrineMex.Syncer.Triggers
{
    public static partial class TriggerInfo
    {
        public static readonly IEnumerable<TriggerCreationInfo> CreationInfoList;

        public static readonly IReadOnlyDictionary<string, IEnumerable<TriggerCreationInfo>> CreationInfo;
    }
}
