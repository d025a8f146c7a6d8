/*
 * Turns the stored condition rows of one dynamic asset group into a single parameterized SQL query
 * and runs it to return matching InfoId and Info rows. Querybuilder reads the group's AssetGroups
 * rows in Sequence order and walks them twice: the first pass counts kinds of rows to size the
 * parameter array, and the second collects join text from From, conditions from GetCompare and
 * extra fragments from GetORStatement into three StringBuilders. GetCompare and GetORStatement
 * take their operator text and "@n" placeholder from GetOperator and their column names from
 * GetTableFieldName. The counter given to them must therefore equal the index at which
 * Querybuilder stores the matching parameter. The overload without a connection argument opens and
 * closes its own connection around the other overload.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Threading;
using PrineMex.DL.Infrastructure;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Dynamicgroup database class
    /// </summary>
    public class DynamicGroupRepository : IDynamicGroupRepository
    {
        /// <summary>
        /// Comparators representing which field is used
        /// </summary>
        public enum Compare
        {
            /// <summary>
            /// The numbers are the integers read from the AssetGroups Compare column, which From,
            /// GetCompare and GetTableFieldName cast to this enum. No member has the value 4, so a
            /// stored 4 falls to each switch's default branch.
            /// </summary>
            Assetname = 1,
            Domain = 2,
            Software = 3, 
            Iplocation = 5,
            ComputerOu = 6,
            Assettype = 7,
            WindowsOs = 8,
            WindowsServicePack = 9,
            ScanServer = 10,
            Architecture = 11,
            State = 12,
            Memory = 13,
            Domainrole = 14,
            Location = 15,
            Model = 16,
            Manufacturer = 17,
            Chassis = 18,
            Custom1 = 19,
            Custom2 = 20,
            Custom3 = 21,
            Custom4 = 22,
            Custom5 = 23,
            Custom6 = 24,
            Custom7 = 25,
            Custom8 = 26,
            Custom9 = 27,
            Custom10 = 28,
            Custom11 = 29,
            Custom12 = 30,
            Custom13 = 31,
            Custom14 = 32,
            Custom15 = 33,
            Custom16 = 34,
            Custom17 = 35,
            Custom18 = 36,
            Custom19 = 37,
            Custom20 = 38
        }

        /// <summary>
        /// The database operator used
        /// </summary>
        public enum Operator
        {
            /// <summary>
            /// The numbers are the integers read from the AssetGroups Operator column. GetOperator
            /// turns each one into SQL operator text, and any value not listed here is treated like
            /// Equal.
            /// </summary>
            Equal = 1,
            NotEqual = 2,
            Like = 3,
            NotLike = 4,
            LargerOrEqual = 5,
            SmallerOrEqual = 6
        }

        /// <summary>
        /// Querybuilder/Decoder
        /// </summary>
        /// <param name="assetGroupId">Id of the AssetGroup</param>
        /// <param name="scanServer">ScanServerName</param>
        /// <param name="assetId">AssetId : to check if specified asset meets group conditions</param>
        /// <param name="thisScanServer">Filter by scanserver</param>
        /// <param name="windowsAssetsOnly">Filter the querybuilder to return windows assets only.</param>
        public DataTable Querybuilder(int assetGroupId, string scanServer, int assetId = 0, bool thisScanServer = true, bool windowsAssetsOnly = false)
        {
            // The connection is owned by this overload; the using block disposes it even if the
            // inner call throws before CloseConn runs.
            using (var connection = DB.Instance.NewDbConnection())
            {
                DB.Instance.OpenConn(connection);
                var resultDataTable = Querybuilder(assetGroupId, scanServer, connection, assetId, thisScanServer, windowsAssetsOnly);
                DB.Instance.CloseConn(connection);
                return resultDataTable;
            }
        }

        /// <summary>
        /// Querybuilder/Decoder
        /// </summary>
        /// <param name="assetGroupId">Id of the AssetGroup</param>
        /// <param name="scanServer">ScanServerName</param>
        /// <param name="connection">DbConnection</param>
        /// <param name="assetId">AssetId : to check if specified asset meets group conditions</param>
        /// <param name="thisScanServer">Filter by scanserver</param>
        /// <param name="windowsAssetsOnly">Filter the querybuilder to return windows assets only.</param>
        public DataTable Querybuilder(int assetGroupId, string scanServer, IDbConnection connection, int assetId = 0, bool thisScanServer = true,  bool windowsAssetsOnly = false)
        {
            // Setting the invariant culture makes number-to-text conversions such as counter + 1
            // culture independent. The setting is not restored, so it stays on this thread after
            // the method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var assetIDTable = new DataTable();

            try
            {
                // Row order from ORDER BY Sequence matters: the second loop decides each row's OR
                // or AND joiner by comparing it with the row before it.
                var assetIDTableQuery = $"SELECT * FROM AssetGroups WHERE AssetGroupId=@AssetGroupId" + (windowsAssetsOnly ? " AND ActOnAssetType=-1 " : string.Empty) + " ORDER BY Sequence";

                using (var assetIDTableRows = DB.Instance.ExecuteDataset(connection, assetIDTableQuery,
                    DB.Instance.NewDBParameter("@AssetGroupId", assetGroupId)))
                {
                    // braces collects the SELECT and FROM/JOIN text, cmpr the main condition list,
                    // and query the GetORStatement fragments that are appended to cmpr at the end.
                    var braces = new StringBuilder();
                    var query = new StringBuilder();
                    var cmpr = new StringBuilder();
                    var or1 = string.Empty;
                    var or2 = string.Empty;
                    // Holds the previous row's Compare text; an empty value marks that no row has
                    // been handled yet.
                    var currentComparator = string.Empty;
                    var or3 = string.Empty;
                    var singleEqualSignsCount = 0;
                    var singleNotEqualSignsCount = 0;
                    var orCount = 0;
                    // Becomes true once query holds a fragment, so that a joiner is put only
                    // between fragments and never before the first one.
                    var or3Used = false;

                    // The first pass only counts rows, so that the parameter array can be sized
                    // and the SELECT prefix chosen before any condition text is built.
                    foreach (DataRow assetRow in assetIDTableRows.Rows)
                    {
                        if (assetRow["Compare"].ToString() == "=")
                        {
                            singleEqualSignsCount++;
                        }

                        if (assetRow["Compare"].ToString() == "=" && assetRow["Operator"].ToString() != "True" &&
                            assetRow["Operator"].ToString() != "False")
                        {
                            singleNotEqualSignsCount++;
                        }

                        if (assetRow["Compare"].ToString() == "or")
                        {
                            orCount++;
                        }
                    }

                    // When any row's Compare text is "or", an opening parenthesis is put into the
                    // SELECT prefix. When a "=" row has an Operator other than "True" or "False",
                    // NOT and OR are added as well.
                    if (orCount > 0)
                    {
                        or3 = "(";
                    }
                    if (singleNotEqualSignsCount > 0)
                    {
                        or1 = " NOT ";
                        or2 = " OR ";
                    }

                    braces.Append("SELECT InfoId, Info, '' as Cmpr" + or3 + or1 +
                        " FROM (SELECT InfoId, Info, pSearch(Info, @infoTemp) OR Info = @infoZero as Cmpr FROM ( SELECT DISTINCT InfoId, Info " +
                        "FROM AssetInfo WHERE InfoId NOT IN " + or2);

                    // Reserves the trailing parameter slots: one for @ScanServer, plus one more
                    // for the asset id when assetId is not 0.
                    var credValue = 1;

                    if (assetId != 0)
                        credValue++;

                    var parameterTeller = 0;
                    // Gives one slot per row, one extra per row whose Compare is "=", plus the
                    // trailing slots. For example, 3 rows with one "=" row and assetId 42 give 3 +
                    // 1 + 2 = 6 slots.
                    var parameters = new IDbDataParameter[assetIDTableRows.Rows.Count + singleEqualSignsCount + credValue];

                    foreach (DataRow assetRow in assetIDTableRows.Rows)
                    {
                        // The current braces text is passed in so that From can skip a join or
                        // FROM clause that is already present; each fragment is therefore added at
                        // most once.
                        braces.Append(From(assetRow, braces.ToString()));

                        // parameterTeller is the index the row's value parameter will take below,
                        // so the "@n" placeholder inside firstCompare matches parameters[n].
                        var (firstCompare, secondCompare) = GetCompare(assetRow, parameterTeller);

                        var innerCompare = firstCompare;
                        var afterCompare = secondCompare;

                        // This reads the Operator of the same row, so the equality test in the
                        // branch below compares the row with itself and the choice depends only on
                        // the "True"/"False" check.
                        var currentOperator = assetRow["Operator"].ToString();

                        // The first row opens the condition group with "( ". Later rows add a
                        // joiner before their condition.
                        if (currentComparator == string.Empty) //first comparator
                        {
                            currentComparator = assetRow["Compare"].ToString();
                            cmpr.Append("( " + innerCompare);

                            if (assetRow["Compare"].ToString() == "="
                                && (assetRow["Operator"].ToString() == "=" ||
                                    assetRow["Operator"].ToString() == "="))
                            {
                                query.Append(GetORStatement(assetRow, parameterTeller));
                                or3Used = true;
                            }
                        }
                        else
                        {
                            if (currentComparator == assetRow["Compare"].ToString())
                            {
                                // When the row repeats the previous Compare and its Operator text
                                // is "True" or "False", the rows are joined with OR. When the
                                // Compare repeats with any other operator, they are joined with
                                // AND.
                                if (currentOperator == assetRow["Operator"].ToString() &&
                                    (assetRow["Operator"].ToString() == "True" || assetRow["Operator"].ToString() == "False")) 
                                {
                                    cmpr.Append(" OR ");

                                    if (assetRow["Compare"].ToString() == "=" &&
                                        (assetRow["Operator"].ToString() == "=" ||
                                            assetRow["Operator"].ToString() == "="))
                                    {
                                        if (or3Used) query.Append(" OR ");

                                        query.Append(GetORStatement(assetRow, parameterTeller));
                                        or3Used = true;
                                    }
                                }
                                else
                                {
                                    cmpr.Append(" AND ");

                                    if (assetRow["Compare"].ToString() == "="
                                        && (assetRow["Operator"].ToString() == "=" ||
                                            assetRow["Operator"].ToString() == "="))
                                    {
                                        if (or3Used) query.Append(" AND ");

                                        query.Append(GetORStatement(assetRow, parameterTeller));
                                        or3Used = true;
                                    }
                                }
                            }
                            else
                            {
                                // When the Compare differs from the previous row's, the condition
                                // is always joined with OR.
                                cmpr.Append(" OR ");

                                if (assetRow["Compare"].ToString() == "=")
                                {
                                    if (assetRow["Operator"].ToString() == "=" ||
                                        assetRow["Operator"].ToString() == "=")
                                    {
                                        query.Append(GetORStatement(assetRow, parameterTeller));
                                        or3Used = true;
                                    }
                                }
                            }

                            // Updated after the joiner is chosen, so the next row is compared with
                            // this one.
                            currentComparator = assetRow["Compare"].ToString();

                            cmpr.Append(innerCompare);
                        }

                        if (assetRow["Compare"].ToString() == "in")
                        {
                            // Only rows whose Compare text is "in" pass their value through
                            // StringHelpers.FixAdsiPath; other rows use ValueText as it is.
                            var strValue = StringHelpers.FixAdsiPath(assetRow["ValueText"].ToString());

                            // A non-empty afterCompare comes only from Like or NotLike. For those
                            // rows the value is wrapped as "(" + value + "(", so ValueText "abc"
                            // becomes "(abc(".
                            if (!string.IsNullOrWhiteSpace(afterCompare))
                            {
                                parameters[parameterTeller] = DB.Instance.NewDBParameter("@" + parameterTeller, "(" + strValue + "(");
                            }
                            else
                            {
                                parameters[parameterTeller] = DB.Instance.NewDBParameter("@" + parameterTeller, strValue);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(afterCompare))
                            {
                                parameters[parameterTeller] = DB.Instance.NewDBParameter("@" + parameterTeller,
                                    "(" + assetRow["ValueText"] + "(");
                            }
                            else
                            {
                                parameters[parameterTeller] = DB.Instance.NewDBParameter("@" + parameterTeller, assetRow["ValueText"].ToString());
                            }
                        }

                        // The increment must follow the store so that the next row's placeholder
                        // index matches its slot.
                        parameterTeller++;

                        // A "=" row uses a second slot for its Value column. These are the slots
                        // counted by singleEqualSignsCount when the array was sized.
                        if (assetRow["Compare"].ToString() == "=")
                        {
                            // A blank Value becomes "(", so the stored parameter is then "(((".
                            var noval = string.IsNullOrWhiteSpace(assetRow["Value"].ToString()) ? "(" : assetRow["Value"].ToString();
                            parameters[parameterTeller] = DB.Instance.NewDBParameter("@" + parameterTeller,
                                "(" + noval + "(");
                            parameterTeller++;
                        }
                    }

                    // With no condition rows, no asset query runs and the empty table created
                    // above is returned.
                    if (assetIDTableRows.Rows.Count != 0)
                    {
                        // @ScanServer takes the slot right after the last row parameter and is
                        // added even when thisScanServer is false and the WHERE clause does not
                        // use it.
                        parameters[parameterTeller] = DB.Instance.NewDBParameter("@ScanServer", scanServer);

                        if (thisScanServer)
                        {
                            braces.Append(" WHERE ScanServer=@ScanServer ");
                        }
                        else
                        {
                            braces.Append(" WHERE 1=1 ");
                        }

                        // The asset id goes in the final slot, which credValue reserved only for
                        // this case.
                        if (assetId != 0)
                        {
                            parameterTeller++;
                            parameters[parameterTeller] = DB.Instance.NewDBParameter("@bla4i74n23", assetId);
                            braces.Append(" AND AssetId=@bla4i74n23");
                        }

                        // The collected fragments are joined to the main conditions with OR inside
                        // the same closing parenthesis. When there are none, only the parenthesis
                        // is closed.
                        if (query.Length != 0)
                        {
                            cmpr.Append(" OR " + query + ")");
                        }
                        else
                        {
                            cmpr.Append(")");
                        }

                        // This restriction is added after the closing parenthesis, so it applies
                        // with AND to the whole condition group and not to a single condition.
                        if(windowsAssetsOnly)
                        {
                            cmpr.Append(" AND Info IN ('Windows', 'Server')");
                        }

                        // The query is built in this order: SELECT prefix, joins and WHERE from
                        // braces, then the condition group from cmpr, then ORDER BY InfoId.
                        var assetQuery = braces + cmpr.ToString()+" ORDER BY InfoId";

                        assetIDTable = DB.Instance.ExecuteDataset(connection, assetQuery, parameters); //assest ids met conditions ophalen
                    }
                }

                return assetIDTable;
            }
            catch (Exception ex)
            {
                // Any failure while building or running the query is logged at Info level, and
                // null is returned instead of a table, so callers must tell null apart from an
                // empty table.
                Logger.Info(ex, "DynamicGroup Querybuilder Decode");
                return null;
            }
        }
    

        public static Tuple<string, string, string, string> GetOperator(Operator Op, DataRow AssetIDTableRows, int teller)
        {
            // The first element is always "Contains(". The fourth element is a placeholder only
            // for Like and NotLike, and GetCompare returns it as the afterCompare value that
            // Querybuilder uses to decide on wrapping.
            switch (Op)
            {
                case Operator.NotEqual:
                    return Tuple.Create("Contains(", "!=", "@" + teller.ToString(), string.Empty);
                case Operator.Like:
                    return Tuple.Create("Contains(", "like '%'+", "@" + teller.ToString(), "@" + teller.ToString());
                case Operator.NotLike:
                    return Tuple.Create("Contains(", "not like '%'+", "@" + teller.ToString(), "@" + teller.ToString());
                case Operator.LargerOrEqual:
                    return Tuple.Create("Contains(", ">=", "@" + teller.ToString(), string.Empty);
                case Operator.SmallerOrEqual:
                    return Tuple.Create("Contains(", "<=", "@" + teller.ToString(), string.Empty);
                // Equal and any unlisted Operator value both give "=". For example, teller 3 gives
                // ("Contains(", "=", "@3", "").
                default:
                    return Tuple.Create("Contains(", "=", "@" + teller.ToString(), string.Empty);
            }
        }

        public static string From(DataRow assetIdTableRow, string stringbuilder)
        {
            // The cast unboxes the column value, so the column must hold an integer (or this
            // enum). Any other boxed type throws and ends in Querybuilder's catch.
            var cmprComp = (Compare) assetIdTableRow["Compare"];

            switch (cmprComp)
            {
                case Compare.Assetname:
                case Compare.Domain:
                case Compare.Software:
                case Compare.Iplocation:
                case Compare.Assettype:
                case Compare.ScanServer:
                case Compare.State:
                case Compare.Location:
                case Compare.Model:
                case Compare.Manufacturer:
                case Compare.Custom1:
                case Compare.Custom2:
                case Compare.Custom3:
                case Compare.Custom4:
                case Compare.Custom5:
                case Compare.Custom6:
                case Compare.Custom7:
                case Compare.Custom8:
                case Compare.Custom9:
                case Compare.Custom10:
                case Compare.Custom11:
                case Compare.Custom12:
                case Compare.Custom13:
                case Compare.Custom14:
                case Compare.Custom15:
                case Compare.Custom16:
                case Compare.Custom17:
                case Compare.Custom18:
                case Compare.Custom19:
                case Compare.Custom20:
                    return string.Empty;
                case Compare.Architecture:
                case Compare.Memory:
                case Compare.Domainrole:
                    // Architecture, Memory and Domainrole share one "FROM AssetInfo" clause. The
                    // Contains check on the text built so far stops a second copy when several of
                    // these rows appear.
                    if (stringbuilder.Contains("FROM AssetInfo"))
                    {
                        return string.Empty;
                    }

                    return "FROM AssetInfo";
                case Compare.Chassis:
                    if (stringbuilder.Contains("FROM dbo.SystemEnclosure child"))
                    {
                        return string.Empty;
                    }

                    return "FROM dbo.SystemEnclosure child";
                case Compare.ComputerOu:
                    if (stringbuilder.Contains(" LEFT JOIN tnAssetPermissions TRS ON TRS.AssetId = info.AssetId AND TRS.PrincipalType = 1"))
                    {
                        return string.Empty;
                    }

                    return " LEFT JOIN tnAssetPermissions TRS ON TRS.AssetId = info.AssetId AND TRS.PrincipalType = 1";
                case Compare.WindowsOs:
                    if (stringbuilder.Contains(" LEFT JOIN OperatingSystem OPS ON OPS.AssetId = info.AssetId"))
                    {
                        return string.Empty;
                    }

                    return " LEFT JOIN OperatingSystem OPS ON OPS.AssetId = info.AssetId";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps each Compare to the alias-qualified column used in the conditions. The aliases
        /// info, child, TRS, OPS and asl have to exist in the query text for the condition to
        /// resolve.
        /// </summary>
        internal static string GetTableFieldName(Compare Co)
        {
            switch (Co)
            {
                case Compare.Architecture:
                    return "child.Architecture";
                case Compare.Assetname:
                    return "info.AssetName";
                case Compare.Assettype:
                    return "info.Assettype";
                case Compare.ComputerOu:
                    return "TRS.AccountName";
                case Compare.Custom1:
                    return "info.UserField1";
                case Compare.Custom2:
                    return "info.UserField2";
                case Compare.Custom3:
                    return "info.UserField3";
                case Compare.Custom4:
                    return "info.UserField4";
                case Compare.Custom5:
                    return "info.UserField5";
                case Compare.Custom6:
                    return "info.UserField6";
                case Compare.Custom7:
                    return "info.UserField7";
                case Compare.Custom8:
                    return "info.UserField8";
                case Compare.Custom9:
                    return "info.UserField9";
                case Compare.Custom10:
                    return "info.UserField10";
                case Compare.Custom11:
                    return "info.UserField11";
                case Compare.Custom12:
                    return "info.UserField12";
                case Compare.Custom13:
                    return "info.UserField13";
                case Compare.Custom14:
                    return "info.UserField14";
                case Compare.Custom15:
                    return "info.UserField15";
                case Compare.Custom16:
                    return "info.UserField16";
                case Compare.Custom17:
                    return "info.UserField17";
                case Compare.Custom18:
                    return "info.UserField18";
                case Compare.Custom19:
                    return "info.UserField19";
                case Compare.Custom20:
                    return "info.UserField20";
                case Compare.Domain:
                    return "info.Domain";
                case Compare.Domainrole:
                    return "child.DomainRole";
                case Compare.Iplocation:
                    return "info.IPLocation";
                case Compare.Memory:
                    return "child.TotalPhysicalMemory";
                case Compare.Location:
                    return "info.LocationInfo";
                case Compare.Manufacturer:
                    return "info.Manufacturer";
                case Compare.Model:
                    return "info.Model";
                case Compare.ScanServer:
                    return "info.ScanServer";
                case Compare.Chassis:
                    return "child.ChassisFamily";
                case Compare.Software:
                    return "asl.ProductName";
                case Compare.State:
                    return "info.State";
                case Compare.WindowsOs:
                    return "OPS.Caption";
				// Any Compare value without its own case, including the unused value 4, is mapped
				// to info.Info.
				default:
					return "info.Info";
            }
        }

        public static Tuple<string, string> GetCompare(DataRow assetIdTableRow, int counter)
        {
            // The counter argument becomes the "@counter" placeholder. For rows other than
            // Software, the result for Domain with NotEqual and counter 3 is "(info.Domain!=@3 OR
            // info.Domain is null)".
            var comparator = (Operator)assetIdTableRow["Operator"];
            var (firstOperatorCompareString, secondOperatorCompareString, dynamicVariable, thirdCompare) = GetOperator(comparator, assetIdTableRow, counter);

            var columnName = (Compare)assetIdTableRow["Compare"];
            var fieldName = GetTableFieldName(columnName);

            // For NotEqual and NotLike, the text " OR <field> is null" is appended to the
            // condition.
            var operatorToUse = comparator == Operator.NotLike || comparator == Operator.NotEqual ? " OR " + fieldName + " is null" : string.Empty;

            // Example: counter 2 gives " OR (3 is not null)" when ValueText is empty and " OR (3)"
            // when it is not. Only the Software branches use this text.
            var orOperator = " OR (" + (counter + 1) + (string.IsNullOrEmpty(assetIdTableRow["ValueText"].ToString()) ? " is not null" : string.Empty) + ")";

            switch (columnName)
            {
                // The Software branches nest a subquery on SoftwareProducts. They choose a form by
                // whether the operator text contains "like" and then "not", using case-insensitive
                // matching.
                case Compare.Software:
                    if (firstOperatorCompareString.CaseInsensitiveContains("like"))
                    {
                        if (secondOperatorCompareString.CaseInsensitiveContains("not"))
                        {

                            return Tuple.Create(
                                "(Contains(computer_softwarelist.ProductId, (SELECT distinct ProductId as result from SoftwareProducts as temp where " + fieldName
                                + firstOperatorCompareString + " computer_softwarelist.ProductId >900 and contains(computer_softwarelist.ProductName " + dynamicVariable + orOperator + ")))",
                                thirdCompare);
                        }

                        return Tuple.Create(
                            "(Contains(computer_softwarelist.ProductId, (SELECT distinct ProductId as result from SoftwareProducts as temp where " + fieldName +
                            firstOperatorCompareString + " contains(computer_softwarelist.ProductName " + dynamicVariable + orOperator + ")))",
                            thirdCompare);
                    }

                    // This is the Software form used when the first operator piece does not
                    // contain "like". Here the operator and placeholder follow the closing
                    // parentheses of the subquery.
                    return Tuple.Create(
                        "(Contains(computer_softwarelist.ProductId, (SELECT distinct ProductId as result from SoftwareProducts as temp where " + fieldName + firstOperatorCompareString +
                        ")) " + secondOperatorCompareString + dynamicVariable + orOperator +
                        ")",
                        thirdCompare);
                case Compare.WindowsOs:
                    return Tuple.Create("(" + fieldName +
                                        secondOperatorCompareString + dynamicVariable + operatorToUse + ")",
                        thirdCompare);
                // The default and WindowsOs branches build the same text, a parenthesized field,
                // operator, placeholder and optional null test. The only difference is the join
                // that From adds for WindowsOs.
                default:
                    return Tuple.Create("(" + fieldName +
                                        secondOperatorCompareString + dynamicVariable + operatorToUse + ")",
                        thirdCompare);
            }
        }

		/// <summary>
		/// Builds a fragment that Querybuilder appends to query, using the same counter as the
		/// row's value parameter so that the placeholder matches the slot.
		/// </summary>
		private static string GetORStatement(DataRow assetIDTableRow, int counter)
        {
            var (_, associatedOperator, dynamicVariable, _) = GetOperator((Operator)assetIDTableRow["Operator"], assetIDTableRow, counter);

            // Example: Equal, counter 4 and a non-empty ValueText give " OR =@4 AND (5)". An empty
            // ValueText gives " OR =@4 AND (5 AND InfoId is not null)".
            return " OR " + associatedOperator + dynamicVariable + " AND (" + (counter + 1) + (string.IsNullOrEmpty(assetIDTableRow["ValueText"].ToString()) ? " AND InfoId is not null" : string.Empty) + ")";
        }

    }
}
