namespace Rebex.Mime.Headers
{
    internal interface ITrackedCollection
    {
        long ModificationCount
        {
            get;
        }

        bool IsReadOnly
        {
            get;
            set;
        }
    }
}
