/*
 * Models the sync kind as a string value with two named values, which Equals compares
 * case-insensitively. Each static property builds a new instance, so callers must compare with
 * Equals, not with the reference comparison of ==.
 */
using System;

namespace PrineMex.Syncer
{
    public class SyncType
    {
        private SyncType(string value)
        {
            Value = value;
        }
        public string Value { get; private set; }

        public static SyncType FullSync => new SyncType("fullSync");
        public static SyncType RegularSync => new SyncType("regularSync");


        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return string.Equals(this.Value, ((SyncType)obj).Value, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
