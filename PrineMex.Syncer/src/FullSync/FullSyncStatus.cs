/*
 * Keeps progress counters for a full sync identified by PushId, keyed by entity name plus context.
 * Callers register expected totals with AddTotalByEntity, report increments with
 * UpdateEntityStatus, and query completion or progress per key. UpdateEntityStatus ignores keys
 * that were never registered. The JsonConstructor rebuilds the overall count and per-key statuses
 * from serialized state, while LastEntityUpdated starts empty in both constructors.
 */
using Newtonsoft.Json;

namespace PrineMex.Syncer.FullSync
{
    public class FullSyncStatus
    {
        private IDictionary<EntityKey, EntityStatus> _entitiesStatus;
        public FullSyncStatus(Guid pushId)
        {
            EntitiesProcessed = 0;
            _entitiesStatus = new Dictionary<EntityKey, EntityStatus>();
            LastEntityUpdated = new EntityProcessed();

            PushId = pushId;
        }

        [JsonConstructor]
        public FullSyncStatus(int entitiesProcessed, IEnumerable<KeyValuePair<EntityKey, EntityStatus>> entitiesStatus, Guid pushId)
        {
            EntitiesProcessed = entitiesProcessed;
            // Goes through the EntitiesStatus setter, so the entries are copied into a fresh
            // dictionary and duplicate keys in the input throw ArgumentException.
            EntitiesStatus = entitiesStatus;
            PushId = pushId;
            LastEntityUpdated = new EntityProcessed();
        }

        /// <summary>
        /// Summed on each read over all registered keys. Enumerable.Sum on int throws
        /// OverflowException rather than wrapping.
        /// </summary>
        public int TotalEntities => _entitiesStatus.Sum(x => x.Value.TotalEntities);

        public Guid PushId { get; private set; }

        public int EntitiesProcessed { get; private set; }

        public EntityProcessed LastEntityUpdated { get; private set; }

        public IEnumerable<KeyValuePair<EntityKey, EntityStatus>> EntitiesStatus
        {
            // Returns a new list on each read, so callers cannot add or remove keys through it,
            // though the EntityStatus objects in it are the same instances held here.
            get => _entitiesStatus.ToList();
            set
            {
                _entitiesStatus = value.ToDictionary(x => x.Key, x => x.Value);
            }
        }

        public void AddTotalByEntity(Dictionary<string, int> totalByEntities, string context)
        {
            foreach (var total in totalByEntities)
            {
                var entityKey = new EntityKey(total.Key, context);
                // Assigning through the indexer means re-registering a key replaces its status,
                // which resets its processed count to zero.
                _entitiesStatus[entityKey] = new EntityStatus(total.Value);
            }
        }

        public void UpdateEntityStatus(string entityName, string context, int entitiesProcessed)
        {
            var entityKey = new EntityKey(entityName, context);
            if (!_entitiesStatus.TryGetValue(entityKey, out var status))
            {
                // Unknown keys change neither the per-key count nor the overall EntitiesProcessed.
                return;
            }

            status.EntitiesProcessed += entitiesProcessed;
            EntitiesProcessed += entitiesProcessed;
            LastEntityUpdated.EntityName = entityName;
            // Holds only this call's increment, not the running total: after updates of 60 then 40
            // for Orders, this reads Orders with 40 while that key's count is 100.
            LastEntityUpdated.EntitiesProcessed = entitiesProcessed;
        }
        internal bool IsEntityAlreadyProcessed(string entityName, string context)
        {
            var entityKey = new EntityKey(entityName, context);
            return _entitiesStatus.TryGetValue(entityKey, out var status) && status.IsCompleted;
        }

        internal int? GetEntitiesProcessedFromEntity(string entityName, string context)
        {
            var entityKey = new EntityKey(entityName, context);

            return _entitiesStatus.TryGetValue(entityKey, out var status) ? status.EntitiesProcessed : null;
        }

        public class EntityProcessed
        {
            public string EntityName { get; set; }

            public int EntitiesProcessed { get; set; }
        }

        public class EntityStatus
        {
            public EntityStatus(int totalEntities)
            {
                TotalEntities = totalEntities;
                EntitiesProcessed = 0;
            }

            public int TotalEntities { get; }

            public int EntitiesProcessed { get; set; }

            /// <summary>
            /// Completed once processed reaches the total, and overshoot still counts. A total of 0
            /// is completed before any update. With a total of 100, 60 is incomplete while 100 or
            /// 110 is complete.
            /// </summary>
            public bool IsCompleted => TotalEntities <= EntitiesProcessed;
        }

        public class EntityKey : IEquatable<EntityKey>
        {
            public EntityKey(string entityName, string context)
            {
                EntityName = entityName ?? throw new ArgumentNullException(nameof(entityName));
                Context = context ?? throw new ArgumentNullException(nameof(context));
            }

            public string EntityName { get; }

            public string Context { get; }

            public override string ToString()
            {
                return EntityName + "-" + Context;
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines both parts with the multiplier 397 and lets overflow wrap inside
                    // the unchecked block. Equals compares both strings ordinally and
                    // case-sensitively, consistent with this hash.
                    return (EntityName.GetHashCode() * 397) ^ Context.GetHashCode();
                }
            }

            public bool Equals(EntityKey other)
            {
                if (other is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                return EntityName == other.EntityName && Context == other.Context;
            }

            public override bool Equals(object obj)
            {
                if (obj is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                if (obj.GetType() != GetType())
                {
                    return false;
                }

                return Equals((EntityKey)obj);
            }
        }
    }
}
