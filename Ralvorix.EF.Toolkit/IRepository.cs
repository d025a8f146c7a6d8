namespace Ralvorix.EF.Toolkit
{
    /// <summary>
    /// Marks a class as a repository (every <see cref="IGenericRepository{T}"/> is one).
    /// </summary>
    public interface IRepository
    {
    }
}
