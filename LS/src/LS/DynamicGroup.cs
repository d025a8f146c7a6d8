/*
 * Turns the stored filter rows of one asset group into a single parameterized SQL query over the
 * asset tables and returns its result. Querybuilder reads the rows ordered by Compare and Operator
 * and works through them in one loop. For each row it asks From for any join the row's column
 * needs, GetCompare for the row's WHERE condition and wildcard flag, and GetSoftwareWhere for a
 * second condition on the joined software rows. GetOperator and GetTableFieldName supply the SQL
 * operator and column for every row. Parameters are numbered by one running counter, and a
 * Software row takes two slots: its name and then its version.
 */
using System;
using System.Data;
using System.Text;

namespace LS
{
    public static class DynamicGroup
    {
        /// <summary>
        /// Returns every asset when the group has no filters; otherwise the rows of the built
        /// query, ordered by asset name. With a positive Software filter, the inner software join
        /// gives one row per matching software entry. Any failure while reading filters, building
        /// text or running the query reaches the caller only as a generic Exception with a fixed
        /// message.
        /// </summary>
        public static DataTable Querybuilder(string AssetGroupID)
        {
            int teller;
            try
            {
                // Rows come sorted by Compare and then Operator (Equal 1 up to SmallerOrEqual 6);
                // the grouping below depends on rows with the same Compare being adjacent.
                var dt = DB.ExecuteDataset("Select FilterID, Compare, Operator, Comparevalue, versioncomparevalue From tsysassetgroupfilter where AssetGroupID = @AssetGroupID group by Compare,Operator,Comparevalue,FilterID,versioncomparevalue order by Compare, Operator", true, DB.NewDBParameter("@AssetGroupID", AssetGroupID));
                if (dt.Rows.Count == 0)
                {
                    // With no filter rows the group has no restriction, so all of tblAssets is
                    // returned with its own columns, not the column set built below.
                    dt = DB.ExecuteDataset("SELECT * FROM tblAssets", true);
                    return dt;
                }
                // Collects conditions on the joined software rows for Software filters with Equal
                // or Like, kept apart from the main condition text and appended at the end.
                var whereStringBuilder = new StringBuilder();
                var doneSoftware = false;
                var numberOfSoftware = 0;
                var numberOfLikeSoftware = 0;
                var numberOfMemory = 0;
                var addString = "";
                var addString2 = "";
                var addString3 = "";
                // This first pass only counts rows: Software rows size the parameter array,
                // positive Software rows decide the software join, and Memory rows add the memory
                // column.
                foreach (DataRow Filters in dt.Rows)
                {
                    if (Filters["Compare"].ToString() == ((int)Compare.Software).ToString())
                    {
                        numberOfSoftware++;
                    }
                    if (Filters["Compare"].ToString() == ((int)Compare.Software).ToString() && Filters["Operator"].ToString() != ((int)Operator.NotEqual).ToString() && Filters["Operator"].ToString() != ((int)Operator.NotLike).ToString())
                    {
                        numberOfLikeSoftware++;
                    }
                    if (Filters["Compare"].ToString() == ((int)Compare.Memory).ToString())
                    {
                        numberOfMemory++;
                    }
                }
                // Positive Software filters join tblSoftware and tblSoftwareUni directly so the
                // result can show the matched name and version; negative ones use a Not In
                // subquery in GetCompare and need no join.
                if (numberOfLikeSoftware > 0)
                {
                    addString = " ,tblSoftware.softwareVersion,tblSoftwareUni.softwareName ";
                    addString2 = " inner join tblSoftware ON tblSoftware.AssetID = tblA.AssetID\n\t\t\t\t\t\t              inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID ";
                }
                if (numberOfMemory > 0)
                {
                    // This tblComp column is valid only because From adds the tblComputersystem
                    // join for the Memory row in the second loop.
                    addString3 = " ,tblComp.TotalPhysicalMemory ";
                }
                var queryBuilder = new StringBuilder();
                // Main WHERE text: one GetCompare condition per row, arranged in parenthesised
                // groups.
                var whereSoftwareWithoutproduct = new StringBuilder();
                queryBuilder.Append("Select tblA.AssetName, tblA.AssetID, tsysAssetTypes.AssetTypeIcon10 As icon,  tblA.Ipaddress AS [IP Address], tsysAssetTypes.AssetTypename AS Type, tblA.Domain, tblA.Description," + @"tblACus.Manufacturer, tblACus.Model, tblACus.Location, tsysIPLocations.IPLocation,tblACus.State AS Thestate, tblA.Lastseen " + addString3 + addString + @" From tblAssets as tblA 
                                    LEFT OUTER JOIN tsysIPLocations ON tblA.LocationID = tsysIPLocations.LocationID 
                                    inner join tblAssetCustom as tblACus on tblA.AssetID = tblACus.AssetID 
                                    Inner Join tsysAssetTypes On tblA.Assettype = tsysAssetTypes.AssetType 
                                    " + addString2);
                var firstcompare = "";
                // One slot per row plus a version slot per Software row; e.g. Domain Equal and
                // Software Like give 2 + 1 = 3 slots: @Parameter0 for the domain, @Parameter1 for
                // the name, @Parameter2 for the version.
                var parameters = new IDbDataParameter[dt.Rows.Count + numberOfSoftware];
                teller = 0;
                foreach (DataRow Filters in dt.Rows)
                {
                    // From receives the query text built so far, so a join already appended for an
                    // earlier row is not added again.
                    queryBuilder.Append(From(Filters, queryBuilder.ToString()));
                    // GetCompare gets the current counter, so its condition names the same
                    // @Parameter slots that are filled further down in this iteration.
                    var tuple = GetCompare(Filters, teller);
                    var nextOp = Filters["Operator"].ToString();
                    // The first row opens the outer and the first group with ' (('; after that,
                    // firstcompare holds the Compare of the previous row.
                    if (firstcompare == "")
                    {
                        firstcompare = Filters["Compare"].ToString();
                        whereSoftwareWithoutproduct.Append(" ((" + tuple.Item1);
                        if (Filters["Compare"].ToString() == ((int)Compare.Software).ToString() && (Filters["Operator"].ToString() == ((int)Operator.Equal).ToString() || Filters["Operator"].ToString() == ((int)Operator.Like).ToString()))
                        {
                            whereStringBuilder.Append(GetSoftwareWhere(Filters, teller));
                            doneSoftware = true;
                        }

                    }
                    else
                    {
                        // Rows with the same Compare as the previous row are joined with Or,
                        // except NotEqual, NotLike, LargerOrEqual and SmallerOrEqual, which open a
                        // new And group; e.g. Domain Equal A, Domain Equal B, Domain NotEqual C
                        // give ((c0 Or c1) And (c2.
                        if (firstcompare == Filters["Compare"].ToString())
                        {
                            if ((Filters["Operator"].ToString() == ((int)Operator.NotEqual).ToString()) || (Filters["Operator"].ToString() == ((int)Operator.NotLike).ToString()) || (Filters["Operator"].ToString() == ((int)Operator.LargerOrEqual).ToString()) || (Filters["Operator"].ToString() == ((int)Operator.SmallerOrEqual).ToString()))
                            {
                                whereSoftwareWithoutproduct.Append(") And (");
                                if (Filters["Compare"].ToString() == ((int)Compare.Software).ToString() && (Filters["Operator"].ToString() == ((int)Operator.Equal).ToString() || Filters["Operator"].ToString() == ((int)Operator.Like).ToString()))
                                {
                                    if (doneSoftware)
                                    {
                                        whereStringBuilder.Append(") And (");
                                    }
                                    whereStringBuilder.Append(GetSoftwareWhere(Filters, teller));
                                    doneSoftware = true;
                                }
                            }
                            else
                            {
                                whereSoftwareWithoutproduct.Append(" Or ");
                                if (Filters["Compare"].ToString() == ((int)Compare.Software).ToString() && (Filters["Operator"].ToString() == ((int)Operator.Equal).ToString() || Filters["Operator"].ToString() == ((int)Operator.Like).ToString()))
                                {
                                    // doneSoftware records that whereStringBuilder already holds a
                                    // condition, so a separator is needed before the next one.
                                    if (doneSoftware)
                                    {
                                        whereStringBuilder.Append(" Or ");
                                    }
                                    whereStringBuilder.Append(GetSoftwareWhere(Filters, teller));
                                    doneSoftware = true;
                                }
                            }
                        }
                        else
                        {
                            // A new Compare always opens a new And group. Since rows are sorted by
                            // Compare, all Software rows are adjacent, so this branch only ever
                            // sees the first of them and needs no separator in whereStringBuilder.
                            whereSoftwareWithoutproduct.Append(") And (");
                            if (Filters["Compare"].ToString() == ((int)Compare.Software).ToString())
                            {
                                if (Filters["Operator"].ToString() == ((int)Operator.Equal).ToString() || Filters["Operator"].ToString() == ((int)Operator.Like).ToString())
                                {
                                    whereStringBuilder.Append(GetSoftwareWhere(Filters, teller));
                                    doneSoftware = true;
                                }
                            }
                        }
                        // Updated after the separator is chosen, so the next row is compared with
                        // this one.
                        firstcompare = Filters["Compare"].ToString();
                        whereSoftwareWithoutproduct.Append(tuple.Item1);
                    }
                    // ComputerOU values are normalised with FixAdsiPath before binding; a
                    // non-empty tuple.Item2 marks Like or NotLike, whose value is wrapped in %
                    // wildcards for a contains match.
                    if (Filters["Compare"].ToString() == ((int)Compare.ComputerOU).ToString())
                    {
                        var tempstring = FixAdsiPath(Filters["Comparevalue"].ToString());
                        if (!string.IsNullOrWhiteSpace(tuple.Item2))
                        {
                            parameters[teller] = DB.NewDBParameter("@Parameter" + teller, string.Format("%{0}%", tempstring));
                        }
                        else
                        {
                            parameters[teller] = DB.NewDBParameter("@Parameter" + teller, tempstring);
                        }
                    }
                    else
                    {
                        // Other rows bind the raw Comparevalue, with % on both sides for Like and
                        // NotLike; e.g. Like on 'srv' binds '%srv%'.
                        if (!string.IsNullOrWhiteSpace(tuple.Item2))
                        {
                            parameters[teller] = DB.NewDBParameter("@Parameter" + teller, string.Format("%{0}%", Filters["Comparevalue"]));
                        }
                        else
                        {
                            parameters[teller] = DB.NewDBParameter("@Parameter" + teller, Filters["Comparevalue"].ToString());
                        }
                    }
                    // Advancing here keeps the counter on the teller + 1 slot that GetCompare and
                    // GetSoftwareWhere used for the version.
                    teller++;
                    if (Filters["Compare"].ToString() == ((int)Compare.Software).ToString())
                    {
                        string versionvalue;
                        // A blank version becomes '%', bound as '%%%', which matches any non-null
                        // version; null versions are covered by the 'is null' term added when the
                        // stored version is empty.
                        if (string.IsNullOrWhiteSpace(Filters["versioncomparevalue"].ToString()))
                        {
                            versionvalue = "%";
                        }
                        else
                        {
                            versionvalue = Filters["versioncomparevalue"].ToString();
                        }
                        parameters[teller] = DB.NewDBParameter("@Parameter" + teller, string.Format("%{0}%", versionvalue));

                        teller++;
                    }
                }
                // The WHERE text always holds at least one condition here, because the no-filter
                // case returned earlier.
                queryBuilder.Append(" where ");
                // Closes the last group and the outer parenthesis; software-row conditions, if
                // any, join as one more And group, e.g. ((c0) And (c1) AND (s1)).
                if (whereStringBuilder.Length != 0)
                {
                    whereSoftwareWithoutproduct.Append(") AND (" + whereStringBuilder + "))");
                }
                else
                {
                    whereSoftwareWithoutproduct.Append("))");
                }
                dt = DB.ExecuteDataset(queryBuilder + whereSoftwareWithoutproduct.ToString() + " ORDER BY tblA.AssetName", true, parameters);

                return dt;
            }
            catch (Exception)
            {
                // The original exception is not kept, so callers see only this message.
                throw new Exception("Could not translate filters into query.");
            }
        }

        /// <summary>
        /// Returns the join a row's Compare needs, or an empty string when that join text is
        /// already in the query passed in. The check is a plain substring match, so the returned
        /// and checked texts must stay identical. tblA, tblACus and tsysIPLocations are joined in
        /// the base query and Software uses a subquery, so those cases add nothing.
        /// </summary>
        internal static string From(DataRow AssetIDTableRow, string stringbuilder)
        {
            switch ((Compare)AssetIDTableRow["Compare"])
            {

                case Compare.Architecture:
                // Architecture, Memory and Domainrole share the tblComp alias; as an inner join it
                // drops assets with no tblComputersystem row.
                case Compare.Memory:
                case Compare.Domainrole:
                    if (stringbuilder.Contains("inner join tblComputersystem as tblComp on tblA.AssetID = tblComp.AssetID "))
                    {
                        return "";
                    }
                    return "inner join tblComputersystem as tblComp on tblA.AssetID = tblComp.AssetID ";

                case Compare.Chassis:
                    if (stringbuilder.Contains("left outer join tblSystemEnclosure as tblSysEnc on tblA.AssetID = tblSysEnc.AssetID "))
                    {
                        return "";
                    }
                    return "left outer join tblSystemEnclosure as tblSysEnc on tblA.AssetID = tblSysEnc.AssetID ";
                case Compare.ComputerOU:
                    if (stringbuilder.Contains("left outer join tblADComputers as tblADComp on tblA.AssetID = tblADComp.AssetID "))
                    {
                        return "";
                    }
                    return "left outer join tblADComputers as tblADComp on tblA.AssetID = tblADComp.AssetID ";
                case Compare.WindowsOS:
                    // A null OSCode is mapped to '0' so such assets can still join to a tsysOS row
                    // with that code.
                    if (stringbuilder.Contains("left outer join tsysOS on (case when tblA.OSCode is null then '0' else tblA.OSCode end) = tsysOS.OSCode "))
                    {
                        return "";
                    }
                    return "left outer join tsysOS on (case when tblA.OSCode is null then '0' else tblA.OSCode end) = tsysOS.OSCode ";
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
                // Unlisted values, including WindowsServicePack, also add no join.
                default:
                    return "";
            }
        }

        /// <summary>
        /// For one operator, Item1 is the In or Not In used by Software subqueries and Item2 the
        /// SQL comparison with a trailing space. Item3 is the parameter name for the current
        /// counter. Item4 repeats that name only for Like and NotLike and is otherwise empty;
        /// Querybuilder uses it to decide on % wildcards.
        /// </summary>
        internal static Tuple<string, string, string, string> GetOperator(Operator Op, DataRow AssetIDTableRows, int teller)
        {
            switch (Op)
            {
                case Operator.LargerOrEqual:
                    return new Tuple<string, string, string, string>("In", ">= ", "@Parameter" + teller, "");
                case Operator.Like:
                    return new Tuple<string, string, string, string>("In", "Like ", "@Parameter" + teller, "@Parameter" + teller);
                case Operator.NotEqual:
                    return new Tuple<string, string, string, string>("Not In", "!= ", "@Parameter" + teller, "");
                case Operator.NotLike:
                    return new Tuple<string, string, string, string>("Not In", "Not Like ", "@Parameter" + teller, "@Parameter" + teller);
                case Operator.SmallerOrEqual:
                    return new Tuple<string, string, string, string>("In", "<= ", "@Parameter" + teller, "");
                // Equal and any unknown operator value compare with =.
                default:
                    return new Tuple<string, string, string, string>("In", "= ", "@Parameter" + teller, "");
            }
        }
        /// <summary>
        /// Maps a Compare to the qualified column its condition tests; the trailing space lets the
        /// operator be appended directly, and the alias must match one joined by the base query or
        /// by From.
        /// </summary>
        internal static string GetTableFieldName(Compare Co)
        {
            switch (Co)
            {
                case Compare.Architecture:
                    return "tblComp.SystemType ";
                case Compare.Assetname:
                    return "tblA.AssetName ";
                case Compare.Assettype:
                    return "tblA.Assettype ";
                case Compare.ComputerOU:
                    return "tblADComp.OU ";
                case Compare.Custom1:
                    return "tblACus.Custom1 ";
                case Compare.Custom10:
                    return "tblACus.Custom10 ";
                case Compare.Custom11:
                    return "tblACus.Custom11 ";
                case Compare.Custom12:
                    return "tblACus.Custom12 ";
                case Compare.Custom13:
                    return "tblACus.Custom13 ";
                case Compare.Custom14:
                    return "tblACus.Custom14 ";
                case Compare.Custom15:
                    return "tblACus.Custom15 ";
                case Compare.Custom16:
                    return "tblACus.Custom16 ";
                case Compare.Custom17:
                    return "tblACus.Custom17 ";
                case Compare.Custom18:
                    return "tblACus.Custom18 ";
                case Compare.Custom19:
                    return "tblACus.Custom19 ";
                case Compare.Custom2:
                    return "tblACus.Custom2 ";
                case Compare.Custom20:
                    return "tblACus.Custom20 ";
                case Compare.Custom3:
                    return "tblACus.Custom3 ";
                case Compare.Custom4:
                    return "tblACus.Custom4 ";
                case Compare.Custom5:
                    return "tblACus.Custom5 ";
                case Compare.Custom6:
                    return "tblACus.Custom6 ";
                case Compare.Custom7:
                    return "tblACus.Custom7 ";
                case Compare.Custom8:
                    return "tblACus.Custom8 ";
                case Compare.Custom9:
                    return "tblACus.Custom9 ";
                case Compare.Domain:
                    return "tblA.Domain ";
                case Compare.Domainrole:
                    return "tblComp.Domainrole ";
                case Compare.Iplocation:
                    return "tsysIPLocations.IPLocation ";
                case Compare.Memory:
                    return "tblComp.TotalPhysicalMemory ";
                case Compare.Location:
                    return "tblACus.Location ";
                case Compare.Manufacturer:
                    return "tblACus.Manufacturer ";
                case Compare.Model:
                    return "tblACus.Model ";
                case Compare.ScanServer:
                    return "tblA.ScanServer ";
                case Compare.Chassis:
                    return "tblSysEnc.ChassisTypes ";
                case Compare.Software:
                    // Software rows test the asset id against a subquery of asset ids, not a
                    // software column.
                    return "tblA.assetid ";
                case Compare.State:
                    return "tblACus.State ";
                case Compare.WindowsOS:
                    return "tsysOS.OSname ";
                // WindowsServicePack and any unlisted value fall back to this tblA column.
                default:
                    return "tblA.SP ";
            }

        }

        /// <summary>
        /// Values are compared with the integer Compare column of tsysassetgroupfilter, so the
        /// numbers are the stored form and must not change; there is no 4.
        /// </summary>
        public enum Compare
        {
            Assetname = 1,
            Domain = 2,
            Software = 3,
            Iplocation = 5,
            ComputerOU = 6,
            Assettype = 7,
            WindowsOS = 8,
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
            Custom20 = 38,
        }

        internal static Tuple<string, string> GetCompare(DataRow AssetIDTableRow, int teller)
        {
            var allowed = (Operator)AssetIDTableRow["Operator"];

            var tuple = GetOperator(allowed, AssetIDTableRow, teller);

            var comp = (Compare)AssetIDTableRow["Compare"];
            var fieldname = GetTableFieldName(comp);
            var nullQuery = "";
            switch (allowed)
            {
                case Operator.NotEqual:
                case Operator.NotLike:
                    nullQuery = " or " + fieldname + " is null";
                    break;
            }
            // The version test always uses the slot after the name's; an empty stored version also
            // admits software whose version is null.
            var versionWhere = " and (tblSoftware.softwareVersion Like @Parameter" + (teller + 1) + (string.IsNullOrEmpty(AssetIDTableRow["versioncomparevalue"].ToString()) ? " or tblSoftware.softwareVersion is null": "") + ")";
            switch (comp)
            {
                case Compare.Software:
                    // Negative Software filters become tblA.assetid Not In a subquery finding that
                    // software by name with = or Like, so an asset passes when it lacks the
                    // software. They also require the asset to have a TsysLastscan row with
                    // CFGcode 56.
                    if (tuple.Item1.Contains("Not In"))
                    {
                        if (tuple.Item2.Contains("Like"))
                        {
                            return new Tuple<string, string>(" " + fieldname + tuple.Item1 + "(Select Top 1000000 tblSoftware.AssetID From tblSoftware Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID Where tblSoftwareUni.softwareName Like " + tuple.Item3 + versionWhere + ") and tblA.AssetID in (Select Top 1000000 TsysLastscan.AssetID From TsysLastscan Where TsysLastscan.CFGcode = 56) ", tuple.Item4);
                        }
                        return new Tuple<string, string>(" " + fieldname + tuple.Item1 + "(Select Top 1000000 tblSoftware.AssetID From tblSoftware Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID Where tblSoftwareUni.softwareName = " + tuple.Item3 + versionWhere + " ) and tblA.AssetID in (Select Top 1000000 TsysLastscan.AssetID From TsysLastscan Where TsysLastscan.CFGcode = 56) ", tuple.Item4);
                    }
                    // Positive Software filters keep only assets whose id appears in the
                    // matching-software subquery.
                    return new Tuple<string, string>(" " + fieldname + tuple.Item1 + "(Select Top 1000000 tblSoftware.AssetID From tblSoftware Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID Where tblSoftwareUni.softwareName " + tuple.Item2 + tuple.Item3 + versionWhere + " ) ", tuple.Item4);
                case Compare.WindowsOS:
                    // WindowsOS conditions also require tblA.Assettype = -1, inside the same
                    // returned text.
                    return new Tuple<string, string>("(" + fieldname + tuple.Item2 + tuple.Item3 + nullQuery + ") and tblA.Assettype = -1", tuple.Item4);
                default:
                    return new Tuple<string, string>("(" + fieldname + tuple.Item2 + tuple.Item3 + nullQuery + ")", tuple.Item4);
            }
        }

        /// <summary>
        /// Builds a condition on the tblSoftwareUni and tblSoftware rows joined in the base query,
        /// reusing the name and version slots GetCompare used for the same row. It is called only
        /// for Equal and Like, so the result columns show only the matching software.
        /// </summary>
        private static string GetSoftwareWhere(DataRow AssetIDTableRow, int teller)
        {
            var allowed = (Operator)AssetIDTableRow["Operator"];

            var tuple = GetOperator(allowed, AssetIDTableRow, teller);

            var versionWhere = " and (tblSoftware.softwareVersion Like @Parameter" + (teller + 1) + (string.IsNullOrEmpty(AssetIDTableRow["versioncomparevalue"].ToString()) ? " or tblSoftware.softwareVersion is null" : "") + ")";
            return "(tblSoftwareUni.softwareName " + tuple.Item2 + tuple.Item3 + versionWhere + ")";
        }

        /// <summary>
        /// Normalises a directory path for matching. Null becomes empty, the text is lowercased,
        /// and one space on either side of the comma or equals sign before dc and ou components is
        /// removed. E.g. 'OU=Sales , DC = corp' becomes 'ou=sales,dc=corp'. The first component has
        /// no comma before it, so it keeps its spacing apart from the final trim.
        /// </summary>
        internal static string FixAdsiPath(string adsi)
        {
            if (adsi == null)
            {
                return "";
            }
            adsi = adsi.ToLowerInvariant();
            adsi = adsi.Replace(", dc", ",dc");
            adsi = adsi.Replace(",dc =", ",dc=");
            adsi = adsi.Replace(" ,dc=", ",dc=");
            adsi = adsi.Replace(",dc= ", ",dc=");
            adsi = adsi.Replace(", ou", ",ou");
            adsi = adsi.Replace(",ou =", ",ou=");
            adsi = adsi.Replace(" ,ou=", ",ou=");
            adsi = adsi.Replace(",ou= ", ",ou=");

            return adsi.Trim();
        }

        /// <summary>
        /// Values are compared with the integer Operator column of the filter rows and set the
        /// order those rows are sorted in.
        /// </summary>
        public enum Operator
        {
            Equal = 1,
            NotEqual = 2,
            Like = 3,
            NotLike = 4,
            LargerOrEqual = 5,
            SmallerOrEqual = 6
        }
    }
}
