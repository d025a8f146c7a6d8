using System.Threading.Tasks;

namespace PrineMex.Deployment
{
    /// <summary>
    /// Starts deployment tasks, as many at once as the scan config allows.
    /// </summary>
    public interface ITaskHandler
    {
        void AddTask(Task t);
    }
}
