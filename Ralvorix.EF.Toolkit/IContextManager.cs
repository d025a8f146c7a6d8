namespace Ralvorix.EF.Toolkit
{
    /// <summary>
    /// The context a repository method works in (see <see cref="ContextManager"/>); disposing it disposes
    /// the context only where the manager created it.
    /// </summary>
    public interface IContextManager : IDisposable
    {
        IDbContext Context { get; }

        ChangeSet SaveChanges();
    }
}
