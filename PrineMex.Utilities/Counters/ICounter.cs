using System.Data;

namespace PrineMex.Utilities.Counters
{
    public interface ICounter
    {
        int Count(IDbConnection connection);
    }
}
