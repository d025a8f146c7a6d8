namespace Ralvorix.EF.Toolkit
{
    /// <summary>
    /// What one save wrote: an entry for every entity that was added, changed or deleted.
    /// </summary>
    public class ChangeSet
    {
        public ChangeSet(IReadOnlyList<Change> changes)
        {
            Changes = changes;
        }

        public IReadOnlyList<Change> Changes { get; }
    }

    public class Change
    {
        public Change(object entity, ChangeState state)
        {
            Entity = entity;
            State = state;
        }

        public object Entity { get; }

        public ChangeState State { get; }
    }

    public enum ChangeState
    {
        Added,
        Changed,
        Deleted
    }
}
