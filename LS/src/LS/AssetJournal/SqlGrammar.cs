using Irony.Parsing;

namespace LS.AssetJournal
{
    /// <summary>
    /// Irony grammar of the SQL statements the console writes (SELECT, INSERT, UPDATE, DELETE with
    /// @parameters), shaped for CommandParameterNameCorrector: the tree root holds the statements;
    /// insertStmt has idlistPar and insertData (VALUES + exprList, or a selectStmt); updateStmt has
    /// assignList (assignment = column, "=", value) and whereClauseOpt; binExpr is left, operator,
    /// right; @names are "parameter" tokens.
    /// </summary>
    [Language("SQL", "89", "SQL as the console writes it, with @parameters")]
    public class SqlGrammar : Grammar
    {
        public SqlGrammar() : base(false)
        {
            var comment = new CommentTerminal("comment", "/*", "*/");
            var lineComment = new CommentTerminal("line_comment", "--", "\n", "\r\n");
            NonGrammarTerminals.Add(comment);
            NonGrammarTerminals.Add(lineComment);

            var number = new NumberLiteral("number");
            var stringLiteral = new StringLiteral("string", "'", StringOptions.AllowsDoubledQuote);
            var nStringLiteral = new StringLiteral("nstring", "N'", StringOptions.AllowsDoubledQuote);
            var idSimple = CreateSqlIdentifier("id_simple");
            var parameter = new RegexBasedTerminal("parameter", @"@@?[A-Za-z_][A-Za-z0-9_]*");
            var comma = ToTerm(",");
            var dot = ToTerm(".");

            var SELECT = ToTerm("SELECT");
            var INSERT = ToTerm("INSERT");
            var UPDATE = ToTerm("UPDATE");
            var DELETE = ToTerm("DELETE");
            var FROM = ToTerm("FROM");
            var WHERE = ToTerm("WHERE");
            var SET = ToTerm("SET");
            var VALUES = ToTerm("VALUES");
            var INTO = ToTerm("INTO");
            var NOT = ToTerm("NOT");
            var NULL = ToTerm("NULL");
            var AS = ToTerm("AS");

            var stmtList = new NonTerminal("stmtList");
            var stmtLine = new NonTerminal("stmtLine");
            var semiOpt = new NonTerminal("semiOpt");
            var stmt = new NonTerminal("stmt");
            var Id = new NonTerminal("Id");
            var idlist = new NonTerminal("idlist");
            var idlistPar = new NonTerminal("idlistPar");
            var selectStmt = new NonTerminal("selectStmt");
            var insertStmt = new NonTerminal("insertStmt");
            var updateStmt = new NonTerminal("updateStmt");
            var deleteStmt = new NonTerminal("deleteStmt");
            var intoOpt = new NonTerminal("intoOpt");
            var insertData = new NonTerminal("insertData");
            var assignList = new NonTerminal("assignList");
            var assignment = new NonTerminal("assignment");
            var whereClauseOpt = new NonTerminal("whereClauseOpt");
            var fromOpt = new NonTerminal("fromOpt");
            var topOpt = new NonTerminal("topOpt");
            var selList = new NonTerminal("selList");
            var columnItemList = new NonTerminal("columnItemList");
            var columnItem = new NonTerminal("columnItem");
            var aliasOpt = new NonTerminal("aliasOpt");
            var fromList = new NonTerminal("fromList");
            var fromItem = new NonTerminal("fromItem");
            var joinChainOpt = new NonTerminal("joinChainOpt");
            var joinKind = new NonTerminal("joinKind");
            var orderOpt = new NonTerminal("orderOpt");
            var orderList = new NonTerminal("orderList");
            var orderMember = new NonTerminal("orderMember");
            var orderDirOpt = new NonTerminal("orderDirOpt");
            var expression = new NonTerminal("expression");
            var exprList = new NonTerminal("exprList");
            var term = new NonTerminal("term");
            var tuple = new NonTerminal("tuple");
            var unExpr = new NonTerminal("unExpr");
            var unOp = new NonTerminal("unOp");
            var binExpr = new NonTerminal("binExpr");
            var binOp = new NonTerminal("binOp");
            var funCall = new NonTerminal("funCall");
            var funArgsOpt = new NonTerminal("funArgsOpt");
            var isNullExpr = new NonTerminal("isNullExpr");

            stmtList.Rule = MakePlusRule(stmtList, stmtLine);
            stmtLine.Rule = stmt + semiOpt;
            semiOpt.Rule = Empty | ";";
            stmt.Rule = selectStmt | insertStmt | updateStmt | deleteStmt;

            Id.Rule = MakePlusRule(Id, dot, idSimple);
            idlist.Rule = MakePlusRule(idlist, comma, Id);
            idlistPar.Rule = "(" + idlist + ")";

            insertStmt.Rule = INSERT + intoOpt + Id + idlistPar + insertData;
            intoOpt.Rule = Empty | INTO;
            insertData.Rule = selectStmt | VALUES + "(" + exprList + ")";

            updateStmt.Rule = UPDATE + Id + SET + assignList + fromOpt + whereClauseOpt;
            assignList.Rule = MakePlusRule(assignList, comma, assignment);
            assignment.Rule = Id + "=" + expression;

            deleteStmt.Rule = DELETE + FROM + Id + whereClauseOpt | DELETE + Id + whereClauseOpt;

            selectStmt.Rule = SELECT + topOpt + selList + fromOpt + whereClauseOpt + orderOpt;
            topOpt.Rule = Empty | "TOP" + number | "DISTINCT";
            selList.Rule = columnItemList | "*";
            columnItemList.Rule = MakePlusRule(columnItemList, comma, columnItem);
            columnItem.Rule = expression + aliasOpt | Id + dot + "*";
            aliasOpt.Rule = Empty | idSimple | AS + idSimple;
            fromOpt.Rule = Empty | FROM + fromList;
            fromList.Rule = MakePlusRule(fromList, comma, fromItem);
            fromItem.Rule = Id + aliasOpt + joinChainOpt;
            joinChainOpt.Rule = Empty | joinKind + "JOIN" + Id + aliasOpt + "ON" + expression + joinChainOpt;
            joinKind.Rule = Empty | "INNER" | "LEFT" | "RIGHT" | "LEFT" + "OUTER" | "RIGHT" + "OUTER";
            whereClauseOpt.Rule = Empty | WHERE + expression;
            orderOpt.Rule = Empty | "ORDER" + "BY" + orderList;
            orderList.Rule = MakePlusRule(orderList, comma, orderMember);
            orderMember.Rule = Id + orderDirOpt;
            orderDirOpt.Rule = Empty | "ASC" | "DESC";

            expression.Rule = term | unExpr | binExpr | isNullExpr;
            exprList.Rule = MakePlusRule(exprList, comma, expression);
            term.Rule = Id | stringLiteral | nStringLiteral | number | parameter | funCall | tuple | NULL;
            tuple.Rule = "(" + exprList + ")" | "(" + selectStmt + ")";
            unExpr.Rule = unOp + term;
            unOp.Rule = NOT | "-" | "+";
            binExpr.Rule = expression + binOp + expression;
            binOp.Rule = ToTerm("+") | "-" | "*" | "/" | "%" | "=" | ">" | "<" | ">=" | "<=" | "<>" | "!=" | "AND" | "OR" | "LIKE" | NOT + "LIKE" | "IN" | NOT + "IN";
            isNullExpr.Rule = expression + "IS" + NULL | expression + "IS" + NOT + NULL;
            funCall.Rule = idSimple + "(" + funArgsOpt + ")";
            funArgsOpt.Rule = Empty | exprList | "*";

            RegisterOperators(10, "*", "/", "%");
            RegisterOperators(9, "+", "-");
            RegisterOperators(8, "=", ">", "<", ">=", "<=", "<>", "!=", "LIKE", "IN");
            RegisterOperators(7, NOT);
            RegisterOperators(6, "AND");
            RegisterOperators(5, "OR");

            MarkPunctuation(",", "(", ")", ";");
            MarkTransient(stmt, stmtLine, expression, term, unOp, tuple, semiOpt);
            Root = stmtList;
        }

        /// <summary>Names as the console writes them: plain, or in [brackets].</summary>
        private IdentifierTerminal CreateSqlIdentifier(string name)
        {
            var id = new IdentifierTerminal(name);
            var bracketed = new StringLiteral(name + "_bracketed");
            bracketed.AddStartEnd("[", "]", StringOptions.NoEscapes);
            bracketed.SetOutputTerminal(this, id);
            return id;
        }
    }
}
