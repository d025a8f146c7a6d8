/*
 * Renames the parameters of non-SELECT DbCommands after the columns they are assigned to or
 * compared with, changing both the parameter objects and the SQL text. ModifyParameters parses
 * CommandText with an Irony SqlGrammar parser and walks the UPDATE, DELETE or INSERT tree. It
 * fills a map from the old name to "@column". GetParametersFromExpression finds such pairs in
 * WHERE clauses and subquery filters, and AddParameterRename keeps the new names distinct. The map
 * is applied only after the whole tree has been walked. Parse errors and exceptions are logged.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Irony;
using Irony.Parsing;
using log4net;

namespace LS.AssetJournal
{
    public class CommandParameterNameCorrector
    {
        static readonly ILog Logger = LogManager.GetLogger(typeof(CommandParameterNameCorrector));
        /// <summary>
        /// Built once from SqlGrammar and shared by every call and instance.
        /// </summary>
        static readonly Parser SqlParser = new Parser(new SqlGrammar());

        public void ModifyParameters(DbCommand command)
        {
            // Only the prefix "SELECT " with a trailing space is skipped, so "SELECT" followed by
            // a newline still goes on to the parser.
            if (command.CommandText.StartsWith("SELECT ", StringComparison.InvariantCultureIgnoreCase))
                return;

            var parameterCount = command.Parameters.Count;

            if (parameterCount <= 0)
                return;

            ParseTree parseTree;
            try
            {
                parseTree = SqlParser.Parse(command.CommandText);

                if (parseTree.HasErrors())
                {
                    var error = parseTree.ParserMessages.FirstOrDefault(x => x.Level == ErrorLevel.Error);
                    Logger.Error(string.Format("Error parsing sql and parameters for command: {0} on Position {1}\n\tSQL: {2}", error.Message, error.Location, command.CommandText));
                    return;
                }
                var root = parseTree.Root.ChildNodes[0];

                // The keys are case-insensitive, so a name found in the tree matches its entry in
                // command.Parameters whatever its casing.
                Dictionary<string, string> parameterRenames = new Dictionary<string, string>(parameterCount, StringComparer.InvariantCultureIgnoreCase);

                // The root's first child is the statement node, and its grammar term name chooses
                // the case.
                var rootName = root.Term.Name.ToLowerInvariant();

                switch (rootName)//a lot of elements work on update or delete statements but for inserts we would have to do things differently
                {
                    case "updatestmt":
                    case "deletestmt":
                        // The WHERE clause is walked before the SET list, so WHERE parameters take
                        // the plain names first. For "UPDATE t SET a=@p0 WHERE a=@p1", @p1 becomes
                        // @a and @p0 becomes @a_.
                        var whereNode = root.ChildNodes.FirstOrDefault(x => string.Equals(x.Term.Name, "whereClauseOpt", StringComparison.InvariantCultureIgnoreCase));
                        if (whereNode != null)
                        {
                            GetParametersFromExpression(parameterRenames, whereNode);
                        }

                        var assignListNode = root.ChildNodes.FirstOrDefault(x => string.Equals(x.Term.Name, "assignList", StringComparison.InvariantCultureIgnoreCase));

                        if (assignListNode == null)
                        {
                            break;
                        }
                        for (var i = 0; i < assignListNode.ChildNodes.Count; i++)
                        {
                            var assignment = assignListNode.ChildNodes[i];
                            // An assignment has the column at child 0 and the value at child 2. A
                            // value that is not a bare parameter, such as a literal or an
                            // expression, is left alone.
                            if (!string.Equals(assignment.Term.Name, "assignment", StringComparison.InvariantCultureIgnoreCase)
                                || !string.Equals(assignment.ChildNodes[2].Term.Name, "parameter", StringComparison.InvariantCultureIgnoreCase))
                            {
                                continue;
                            }
                            // FindToken returns the first token of the subtree, which here is the
                            // parameter name and the column name.
                            AddParameterRename(parameterRenames, assignment.ChildNodes[2].FindToken().ValueString, "@" + assignment.ChildNodes[0].FindToken().ValueString);
                        }
                        break;

                    case "insertstmt":
                        var idlistPar = root.ChildNodes.FirstOrDefault(x => string.Equals(x.Term.Name, "idlistPar", StringComparison.InvariantCultureIgnoreCase));
                        if (idlistPar == null)
                        {
                            return;
                        }
                        var insertData = root.ChildNodes.FirstOrDefault(x => string.Equals(x.Term.Name, "insertData", StringComparison.InvariantCultureIgnoreCase));
                        if (insertData == null)
                        {
                            return;
                        }
                        var columnNames = new List<string>();
                        // Child 0 of idlistPar holds the column list in order. The first token of
                        // each entry is taken as the column name, to be matched by position with
                        // the values.
                        for (var i = 0; i < idlistPar.ChildNodes[0].ChildNodes.Count; i++)
                        {
                            var idlist = idlistPar.ChildNodes[0].ChildNodes[i];
                            columnNames.Add(idlist.ChildNodes[0].FindToken().ValueString);
                        }

                        // In INSERT ... SELECT, only the parameters in the inner select's WHERE
                        // clause are renamed. Parameters in its select list keep their names.
                        if (insertData.ChildNodes.Count == 1 && string.Equals(insertData.ChildNodes[0].Term.Name, "selectstmt",  StringComparison.InvariantCultureIgnoreCase))
                        {
                            var selectStmt = insertData.ChildNodes[0];
                            var expressionwhereNode = selectStmt.ChildNodes.FirstOrDefault(x => string.Equals(x.Term.Name, "whereClauseOpt", StringComparison.InvariantCultureIgnoreCase));
                            if (expressionwhereNode != null)
                            {
                                GetParametersFromExpression(parameterRenames, expressionwhereNode);
                            }
                        }
                        else
                        {
                            // The counter advances for every value node, not only for parameters,
                            // so that positions stay in line with columnNames. For "INSERT INTO t
                            // (a,b,c) VALUES (1,@x,@y)", @x becomes @b and @y becomes @c.
                            var parameterN = 0;
                            for (var i = 0; i < insertData.ChildNodes[1].ChildNodes.Count; i++)
                            {
                                var selectNodeChild = insertData.ChildNodes[1].ChildNodes[i];
                                if (string.Equals(selectNodeChild.Term.Name, "parameter",
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    AddParameterRename(parameterRenames, selectNodeChild.FindToken().ValueString, "@" + columnNames[parameterN]);
                                }
                                parameterN++;
                            }
                        }
                        break;
                }

                var sql = command.CommandText;
                foreach (var item in parameterRenames)
                {
                    // Entries that would rename a parameter to its own name, ignoring case, are
                    // skipped.
                    if (!string.Equals(item.Key, item.Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        command.Parameters[item.Key].ParameterName = item.Value ?? "";
                        // The \b stops @p1 from matching the start of @p10. Every occurrence is
                        // replaced, ignoring case.
                        sql = Regex.Replace(sql, Regex.Escape(item.Key) + @"\b", item.Value ?? "", RegexOptions.IgnoreCase);
                    }
                }
                // The rewritten text is assigned only once the loop has renamed every parameter.
                command.CommandText = sql;
            }
            catch (Exception ex)
            {
                Logger.Error("Error handling sql and parameters for command: " + ex.Message + "\n\tSQL: " + command.CommandText);
            }
        }

        private static void AddParameterRename(IDictionary<string, string> parameterRenames, string key, string value)
        {
            while (parameterRenames.Values.Contains(value))
            {
                value += "_";
            }
            parameterRenames.Add(key, value);
        }

        private static void GetParametersFromExpression(IDictionary<string, string> parameterRenames,
            ParseTreeNode expression)
        {
            if (string.Equals(expression.Term.Name, "whereClauseOpt", StringComparison.InvariantCultureIgnoreCase) ||               
                string.Equals(expression.Term.Name, "exprList", StringComparison.InvariantCultureIgnoreCase))
            {
                for (var i = expression.ChildNodes.Count - 1; i >= 0; i--)
                {
                    var child = expression.ChildNodes[i];
                    if(string.Equals(child.Term.Name, "exprList", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(child.Term.Name, "binExpr", StringComparison.InvariantCultureIgnoreCase))
                    {
                        GetParametersFromExpression(parameterRenames, child);
                    }
                }

                return;
            }

            if (string.Equals(expression.Term.Name, "binExpr", StringComparison.InvariantCultureIgnoreCase))
            {
                // A binary expression whose right operand, child 2, is a parameter maps that
                // parameter to "@" plus the first token of the left operand, and nothing below it
                // is searched.
                if (expression.ChildNodes.Count > 2 && string.Equals(expression.ChildNodes[2].Term.Name, "parameter",
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    var key = expression.ChildNodes[2].FindToken().ValueString;
                    AddParameterRename(parameterRenames, key, "@" + expression.ChildNodes[0].FindToken().ValueString);

                    return;
                }

                for (var i = expression.ChildNodes.Count - 1; i >= 0; i--)
                {
                    var child = expression.ChildNodes[i];
                    if (string.Equals(child.Term.Name, "exprList", StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(child.Term.Name, "binExpr", StringComparison.InvariantCultureIgnoreCase))
                    {
                        GetParametersFromExpression(parameterRenames, child);
                        continue;
                    }

                    // A child that wraps only a selectstmt is a subquery. Only its WHERE clause is
                    // searched, so parameters in its select list are not renamed.
                    if (child.ChildNodes.Count == 1 && string.Equals(child.ChildNodes[0].Term.Name, "selectstmt",
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        var selectStmt = child.ChildNodes[0];
                        var selectStmtChildNode = selectStmt.ChildNodes.FirstOrDefault(x => string.Equals(x.Term.Name, "whereClauseOpt", StringComparison.InvariantCultureIgnoreCase));
                        if (selectStmtChildNode != null)
                        {
                            GetParametersFromExpression(parameterRenames, selectStmtChildNode);
                        }
                        continue;
                    }
                }
            }                   
        }
    }
}
