namespace PrineMex.Utilities.Collections
{
    public interface IPriorityQueue<T>
    {
        /// <summary>
        /// Lock to hold while reading or changing the queues.
        /// </summary>
        object LockObject { get; }

        /// <summary>
        /// Items over all priorities.
        /// </summary>
        int Count { get; }

        int GetCount(int priority);

        /// <summary>
        /// The items of one priority, in queue order; enumerate under LockObject.
        /// </summary>
        IEnumerable<T> GetEnumerator(int priority);

        void Enqueue(T item, int priority);

        bool TryDequeue(out T item);
    }

    /// <summary>
    /// One FIFO queue per priority, 0 up to the highest priority given.
    /// </summary>
    public class PriorityQueue<T> : IPriorityQueue<T>
    {
        protected readonly object LockQueues = new object();
        protected readonly Queue<T>[] Queues;

        public PriorityQueue(int highestPriority)
        {
            Queues = new Queue<T>[highestPriority + 1];
            for (var i = 0; i < Queues.Length; i++)
                Queues[i] = new Queue<T>();
        }

        public object LockObject => LockQueues;

        public int Count
        {
            get
            {
                lock (LockQueues)
                {
                    return Queues.Sum(q => q.Count);
                }
            }
        }

        public int GetCount(int priority)
        {
            lock (LockQueues)
            {
                return Queues[priority].Count;
            }
        }

        public IEnumerable<T> GetEnumerator(int priority)
        {
            return Queues[priority];
        }

        /// <summary>
        /// Adds the item at the end of the queue of its priority (0 = lowest).
        /// </summary>
        public void Enqueue(T item, int priority)
        {
            lock (LockQueues)
                Queues[Math.Clamp(priority, 0, Queues.Length - 1)].Enqueue(item);
        }

        /// <summary>
        /// Takes the longest-waiting item of the highest priority that has one.
        /// </summary>
        public bool TryDequeue(out T item)
        {
            lock (LockQueues)
            {
                for (var i = Queues.Length - 1; i >= 0; i--)
                    if (Queues[i].TryDequeue(out item))
                        return true;
            }
            item = default;
            return false;
        }
    }
}
