using System.Collections.Generic;

namespace PrineMex.IDL.Infrastructure
{
    public interface ISqlCommandParser
    {
        IEnumerable<char> ParseSqlCommand(string sqlCommand);
    }
}
