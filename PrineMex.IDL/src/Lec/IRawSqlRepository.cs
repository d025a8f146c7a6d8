/*
 * Runs a SQL statement with SqlParameter values directly against an EF Core DbContext.
 */
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.IDL.Lec;

public interface IRawSqlRepository
{
    void ExecuteSqlCommand(string sqlStatement, List<SqlParameter> sqlParameters, DbContext context);
}
