/*
 * Runs a caller-supplied SQL command with parameters on the given DbContext, discarding the
 * affected-row count; the class keeps no state.
 */
using System.Collections.Generic;

using PrineMex.IDL.Lec;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories
{
    public class RawSqlRepository : IRawSqlRepository
    {
        public RawSqlRepository()
        {
        }

        public void ExecuteSqlCommand(string sqlStatement, List<SqlParameter> sqlParameters, DbContext context)
        {
            _ = context.Database.ExecuteSqlRaw(sqlStatement, sqlParameters);
        }
    }
}
