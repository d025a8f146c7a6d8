/*
 * Holds the pieces of one assets query: select, joins, where and order clauses, parameters, a
 * return object, and the Start and Top numbers.
 */
using System.Collections.Generic;
using System.Data;
using LS.WS.Exclude;

namespace LS.Models
{
  internal struct AssetsQuery
  {
    internal string SelectClause;
    internal string WhereClause;
    internal string Joins;
    internal List<IDbDataParameter> Parameters;
    internal JsReturnObject ReturnObject;
    internal string Order;
    internal int Start;
    internal int Top;
  }
}
