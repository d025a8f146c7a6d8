/*
 * Serves every request of the license management page. One static entry point reads the "action"
 * request value and routes it to handlers for three license families: software licenses, OS
 * licenses and SQL Server licenses, each with sublicense rows, orders and attached documents. Read
 * handlers fill the DataTables passed by reference so the page can render them. Edit, delete and
 * add handlers write through DB and usually answer with a JsReturnObject written as JSON. All
 * handlers read HttpContext.Current instead of parameters, so they only work inside a request
 * whose handler is a Page. Uploaded documents live on disk as "<guid>_<name>" and are tied to
 * their rows by that guid in the Doclink column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using LS.Exceptions;
using System.Linq;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// Holds no fields. All state lives in the current request, the session (see FormatDateTime)
    /// and the database, so any action can be served on its own without earlier calls.
    /// </summary>
    public static class LicenseActions
    {
        #region Load

        /// <summary>
        /// Works in up to three phases on one request. The id-driven read switch runs on every
        /// request and fills the ref tables. Non-postback requests then run one action from the
        /// second switch and return. Postbacks skip that switch and reach the save switch. On a
        /// postback with action getinfo, getosinfo or getsqlinfo, the matching read handler runs
        /// before the save handler, so the tables the page gets hold the rows as they were before
        /// the save. Tables that no chosen handler sets keep the values the caller passed in.
        /// </summary>
        public static void Load(ref string currentsymbol, ref DataTable licensetypes, ref DataTable dtresults)
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            // The current culture's currency symbol goes back through HtmlDecode so the page gets
            // plain text. It is set on every request, whatever the action.
            currentsymbol = context.Server.HtmlDecode(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);

            // Only this first switch is gated on the id. The read handlers it calls repeat the
            // empty-id check themselves, so a blank id always leaves dtresults and licensetypes
            // untouched.
            if (context.Request["id"] != "")
            {
                switch (context.Request["action"].ToLower())
                {
                    case "getinfo":
                        Showdetails(ref dtresults, ref licensetypes);
                        break;
                    case "getsoftware":
                        Getsoftware(ref dtresults);
                        break;
                    case "getdocs":
                        Getdocs(ref dtresults);
                        break;
                    case "getorders":
                        Getorders(ref dtresults);
                        break;
                    case "getosinfo":
                        Getosinfo(ref dtresults);
                        break;
                    case "getossoftware":
                        Getossoftware(ref dtresults);
                        break;
                    case "getosorders":
                        Getosorders(ref dtresults);
                        break;
                    case "getosdocs":
                        Getosdocs(ref dtresults);
                        break;
                    case "getsqlinfo":
                        GetSqlInfo(ref dtresults, ref licensetypes);
                        break;
                    case "getsqldocs":
                        Getsqldocs(ref dtresults);
                        break;
                    case "getsqlorders":
                        Getsqlorders(ref dtresults);
                        break;
                }
            }

            // Non-postback actions are self-contained calls: most write their own JSON or file
            // body to the response. Some write nothing, for example the plain deletes, so the
            // caller only sees whether the request failed.
            if (!page.IsPostBack)
            {
                switch (context.Request["action"].ToLower())
                {
                    case "getsoftwarelist":
                        Getsoftwarelist();
                        break;
                    case "delorder":
                        Delorder();
                        break;
                    case "editlicenses":
                        Editlicenses();
                        break;
                    case "dellicense":
                        DelLicense();
                        break;
                    case "editsoftware":
                        Editsoftware();
                        break;
                    case "delsoftware":
                        Delsoftware();
                        break;
                    case "orderstable":
                        EditOrder();
                        break;
                    case "deldoc":
                        Deldoc();
                        break;
                    case "getdocfile":
                        Getdocfile();
                        break;
                    case "docstable":
                        Docstable();
                        break;
                    case "deloslicense":
                        DelosLicense();
                        break;
                    case "tbloslicenses":
                        Edittbloslicenses();
                        break;
                    case "ossoftware":
                        Ossoftware();
                        break;
                    case "delossoftware":
                        Delossoftware();
                        break;
                    case "osorderstable":
                        EditOsOrder();
                        break;
                    case "delosorder":
                        Delosorder();
                        break;
                    case "docstableos":
                        Docstableos();
                        break;
                    case "delosdoc":
                        Delosdoc();
                        break;
                    case "getosdocfile":
                        Getosdocfile();
                        break;
                    case "getsqllicenseslist":
                        GetSQLLicenseslist();
                        break;
                    case "delsqllicense":
                        DelSqlLicense();
                        break;
                    case "delsqldoc":
                        Delsqldoc();
                        break;
                    case "getsqldocfile":
                        Getsqldocfile();
                        break;
                    case "delsqlorder":
                        Delsqlorder();
                        break;
                    case "tblsqllicenses":
                        Edittblsqllicenses();
                        break;
                    case "sqlserverorderstable":
                    case "sqlorderstable":
                        EditSqlOrder();
                        break;
                    case "docstablesql":
                        Docstablesql();
                        break;
                    case "getsqlservers":
                        // getsqlservers is the only action in this switch that fills the ref table
                        // instead of writing to the response. It is listed here rather than in the
                        // id-gated switch, so it also runs when no id check has happened above.
                        GetSqlServers(ref dtresults);
                        break;
                    case "editsservers":
                        EditServers();
                        break;
                    case "delsqlserver":
                        DelSqlServer();
                        break;
                    case "addnewos":
                        AddNewOS();
                        break;
                    case "addnewsoftlicense":
                        AddNewSoftware();
                        break;
                }

                // Returning here keeps non-postback requests from reaching the save switch below,
                // even when an action name appears in both places.
                return;
            }

            // Form postbacks only. Several names here, such as getinfo, are the same as read
            // actions above: the same page address both shows a record and saves its form.
            switch (context.Request["action"].ToLower())
            {
                case "getinfo":
                    Saveinfo();
                    break;
                case "addorder":
                    Addorder();
                    break;
                case "addsoftware":
                    Addsoftware();
                    break;
                case "adddoc":
                    AddDoc();
                    break;
                case "addos":
                    Addos();
                    break;
                case "getosinfo":
                    Saveosinfo();
                    break;
                case "addsqllicense":
                    AddSQLLicense();
                    break;
                case "getsqlinfo":
                    Savesqlinfo();
                    break;
                case "addsqlserver":
                    AddSqlServer();
                    break;
            }
        }

        #endregion

        #region Get Info

        /// <summary>
        /// Every Get* read handler follows this pattern. An empty id returns at once, leaving
        /// dtresults as it was. Otherwise the id goes through int.Parse, which throws
        /// FormatException for non-numeric text, and this handler does not catch it. The matching
        /// rows are then selected with the id passed as a parameter. This one returns the orders of
        /// one OS license.
        /// </summary>
        private static void Getosorders(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            if (context.Request["id"] == "")
            {
                return;
            }

            int intosid = int.Parse(context.Request["id"]);

            dtresults = DB.ExecuteDataset("SELECT * FROM tblOSSublicensesOrders WHERE OSLicenseidID=@OSLicenseidID",
                DB.NewDBParameter("@OSLicenseidID", intosid));
        }

        /// <summary>
        /// Returns the sublicense rows (one per OS entry) that belong to the OS license in "id".
        /// </summary>
        private static void Getossoftware(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            if (context.Request["id"] == "")
            {
                return;
            }

            int intosid = int.Parse(context.Request["id"]);

            dtresults = DB.ExecuteDataset("SELECT * FROM tblOssubLicenses WHERE OSLicenseidID=@OSLicenseidID",
                DB.NewDBParameter("@OSLicenseidID", intosid));
        }

        /// <summary>
        /// Returns the single tblOsLicenses header row for the id. The page reads it alongside the
        /// sublicense, order and doc tables loaded by the other getos* actions.
        /// </summary>
        private static void Getosinfo(ref DataTable dtresults)
        {

            var context = HttpContext.Current;

            if (context.Request["id"] == "")
            {
                return;
            }

            int intosid = int.Parse(context.Request["id"]);

            dtresults = DB.ExecuteDataset(
                "SELECT * FROM tblOsLicenses WHERE OSLicenseidID=@OSLicenseidID",
                DB.NewDBParameter("@OSLicenseidID", intosid));

        }

        /// <summary>
        /// Returns the orders recorded against a software license. Addorder fills this table when
        /// "to" is neither os nor sql.
        /// </summary>
        private static void Getorders(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            if (context.Request["id"] == "")
            {
                return;
            }

            int intlid = int.Parse(context.Request["id"]);

            dtresults = DB.ExecuteDataset(
                "SELECT * FROM tblSublicensesOrders WHERE LicenseidID=@LicenseidID",
                DB.NewDBParameter("@LicenseidID", intlid));
        }

        /// <summary>
        /// Returns the document rows of a software license. Each row's Doclink plus "_" plus
        /// Docname gives the file name used on disk by Getdocfile and Deldoc.
        /// </summary>
        private static void Getdocs(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            if (context.Request["id"] == "")
            {
                return;
            }

            int intlid = int.Parse(context.Request["id"]);

            dtresults = DB.ExecuteDataset(
                "SELECT * FROM tblSublicenseDocs WHERE LicenseidID=@LicenseidID",
                DB.NewDBParameter("@LicenseidID", intlid));
        }

        /// <summary>
        /// Returns the OS license document rows. These share the on-disk naming scheme and folder
        /// with the software and SQL documents.
        /// </summary>
        private static void Getosdocs(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            if (context.Request["id"] == "")
            {
                return;
            }

            int intosid = int.Parse(context.Request["id"]);

            dtresults = DB.ExecuteDataset(
                "SELECT * FROM tblOSSublicenseDocs WHERE OSLicenseidID=@OSLicenseidID",
                DB.NewDBParameter("@OSLicenseidID", intosid));
        }

        /// <summary>
        /// Returns the software name/version sublicense rows of a software license. Addsoftware and
        /// Editsoftware write this table.
        /// </summary>
        private static void Getsoftware(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            if (context.Request["id"] == "")
            {
                return;
            }

            int intlicenseid = int.Parse(context.Request["id"]);

            dtresults =
                DB.ExecuteDataset(
                    "SELECT * FROM tblSublicenses WHERE LicenseidID=@LicenseidID",
                    DB.NewDBParameter("@LicenseidID", intlicenseid));
        }

        /// <summary>
        /// Loads one software license together with its license type details, and always reloads
        /// the full list of license types as well.
        /// </summary>
        private static void Showdetails(ref DataTable dtresults, ref DataTable licensetypes)
        {
            var context = HttpContext.Current;

            if (context.Request["id"] == "")
            {
                return;
            }

            int intlicenseid = int.Parse(context.Request["id"]);

            // The LEFT OUTER JOIN keeps the license row even when its LicenseType has no match in
            // tsyslicensetype; the joined type columns then come back as null.
            dtresults =
                DB.ExecuteDataset(
                    "SELECT * FROM  tblLicenses LEFT OUTER JOIN tsyslicensetype ON tsyslicensetype.LicenseType = tblLicenses.LicenseType WHERE LicenseidID=@LicenseidID",
                    DB.NewDBParameter("@LicenseidID", intlicenseid));

            #region License types
            // Loaded after the license row and only when the id is non-empty, ordered by
            // LicenseType. The caller receives every type, not only the one this license uses.
            licensetypes =
                DB.ExecuteDataset("SELECT * FROM tsyslicensetype ORDER BY LicenseType");
            #endregion
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes one OS license document, both its row and its file. The request key is named
        /// LicensesubdocID but carries the Doclink guid, which is what the queries match on.
        /// </summary>
        private static void Delosdoc()
        {
            // The value is passed as a parameter unchanged. A missing key gives null and simply
            // matches no row.
            string doclink = HttpContext.Current.Request["LicensesubdocID"];

            var doc =
                DB.ExecuteDataset(
                    "SELECT * FROM tblOSSublicenseDocs WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Doclink", doclink));

            // With no matching row the method does nothing and writes no response. A repeated
            // delete of the same guid is therefore a silent no-op.
            if (doc.Rows.Count != 0)
            {
                // Builds the same "<guid>_<name>" file name that AddDoc used when saving, so the
                // file can be found without storing a path in the row.
                string filename = doc.Rows[0]["Doclink"].ToString() + "_" + doc.Rows[0]["Docname"].ToString();

                // The row is removed before the file. File.Delete does not throw when the file is
                // already gone, so an earlier manual cleanup does not block the row delete.
                DB.ExecuteNonQuery(
                    "DELETE FROM tblOSSublicenseDocs WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Doclink", doclink));

                System.IO.File.Delete(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.LicenseDocs) + filename);
            }
        }

        /// <summary>
        /// Saves an inline edit of an OS document comment. The request carries the Doclink in
        /// LicensesubdocID and the new text in "value".
        /// </summary>
        private static void Docstableos()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();

            try
            {

                string doclink = context.Request["LicensesubdocID"];
                string newcomment = context.Request["value"];

                DB.ExecuteNonQuery(
                    "UPDATE tblOSSublicenseDocs SET Comments=@Comments WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Comments", newcomment),
                    DB.NewDBParameter("@Doclink", doclink));

                // Echoes the saved text as the single added row so the client can show what was
                // stored.
                jsonresult.AddedRows.Add(new[] { newcomment });
            }
            catch (Exception ex)
            {
                // The pre-edit value from "originalvalue" is handed to General.CatchException
                // together with the exception, which fills jsonresult for the client.
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());
        }

        /// <summary>
        /// Deletes one OS license order by its id. A missing or non-numeric OSLicensesuborderid
        /// makes int.Parse throw before any SQL runs, and nothing is written to the response.
        /// </summary>
        private static void Delosorder()
        {
            int osorderid = int.Parse(HttpContext.Current.Request["OSLicensesuborderid"]);

            DB.ExecuteNonQuery(
                "DELETE tblOSSublicensesOrders WHERE OsLicensesuborderid=@OsLicensesuborderid",
                DB.NewDBParameter("@OsLicensesuborderid", osorderid));
        }

        /// <summary>
        /// Updates every column of one OS license order in a single statement. It is called from an
        /// inline table editor that posts the edited cell as "value".
        /// </summary>
        private static void EditOsOrder()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();

            try
            {

                int intid = int.Parse(context.Request["OSLicensesuborderid"]);
                // Each field takes its own request key when present and otherwise falls back to
                // "value". Example: Comments="note", Ordernumber missing, value="PO-7" gives
                // Comments "note" and Ordernumber "PO-7". Any key the client leaves out is
                // therefore overwritten with the edited cell's text.
                string orderComments = context.Request["Comments"] ?? context.Request["value"];
                string licenseKey = context.Request["Licensekey"] ?? context.Request["value"];
                string orderNumber = context.Request["Ordernumber"] ?? context.Request["value"];

                var converter = new Extensions.StringToDecimalConverter();
                string price = context.Request["Priceperlicense"] ?? context.Request["value"];
                // The price text goes through StringToDecimalConverter.ConvertPositivePrice. Its
                // exceptions fall into the generic catch below.
                decimal pricePerLicense = converter.ConvertPositivePrice(price);

                // int.Parse throws on empty or non-numeric input, for example when "value" holds a
                // comment and Nrlicenses was not sent. That error is reported through
                // General.CatchException.
                int perLicense = int.Parse(context.Request["Nrlicenses"] ?? context.Request["value"]);
                string dateline = context.Request["Orderdate"] ?? context.Request["value"];

                // A blank date, or one General.GetSaveDate turns into DBNull.Value, is rejected
                // before the update. GetSaveDate is called again for the parameter, so both calls
                // must agree on the same text.
                if (string.IsNullOrWhiteSpace(dateline) || General.GetSaveDate(dateline) == DBNull.Value)
                    throw new CustomException("Invalid order date.", "");

                // The WHERE clause matches only the order id, so exactly one row, or none, is
                // updated. A missing id is not reported as an error.
                DB.ExecuteNonQuery(
                    "UPDATE tblOSSublicensesOrders SET Comments=@Comments,Licensekey=@Licensekey,Ordernumber=@Ordernumber,Priceperlicense=@Priceperlicense,Nrlicenses=@Nrlicenses,Orderdate=@Orderdate WHERE OSLicensesuborderid=@OSLicensesuborderid",
                    DB.NewDBParameter("@OSLicensesuborderid", intid),
                    DB.NewDBParameter("@Comments", orderComments),
                    DB.NewDBParameter("@Licensekey", licenseKey),
                    DB.NewDBParameter("@Ordernumber", orderNumber),
                    DB.NewDBParameter("@Priceperlicense", pricePerLicense),
                    DB.NewDBParameter("@Nrlicenses", perLicense),
                    DB.NewDBParameter("@Orderdate", General.GetSaveDate(dateline)));

                // Echoes the raw "value" that was posted, not the converted price or date, so the
                // client cell shows what the user typed.
                jsonresult.AddedRows.Add(new[] { context.Request["value"] });


            }
            catch (SqlCeException ex)
            {
                // The code treats SQL Server Compact native error 25005 as a bad date and restores
                // "originalvalue". Any other SqlCeException sets Error with no Emsg and no row.
                if (ex.NativeError == 25005)
                {
                    jsonresult.Emsg = "Invalid order date.";
                    jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });
                }

                // Error is set for every SqlCeException, whichever branch above ran.
                jsonresult.Error = true;
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());

        }

        /// <summary>
        /// Deletes one OS sublicense row by OSLicensesubid. Its parent license and the other rows
        /// are left as they are.
        /// </summary>
        private static void Delossoftware()
        {
            int intsid = int.Parse(HttpContext.Current.Request["OSLicensesubid"]);

            DB.ExecuteNonQuery(
                "DELETE tblOssubLicenses WHERE OSLicensesubid=@OSLicensesubid",
                DB.NewDBParameter("@OSLicensesubid", intsid));
        }

        #endregion

        #region Edit

        /// <summary>
        /// Renames the OS of a single OS sublicense from an inline edit. It answers with the new
        /// name, or with the original value on failure.
        /// </summary>
        private static void Ossoftware()
        {
            var jsonresult = new JsReturnObject();

            var context = HttpContext.Current;

            try
            {
                string newos = context.Request["value"];
                int intosid = int.Parse(context.Request["OSLicensesubid"]);

                DB.ExecuteNonQuery(
                    "UPDATE tblOssubLicenses SET OS=@os WHERE OSLicensesubid=@OSLicensesubid",
                    DB.NewDBParameter("@OSLicensesubid", intosid),
                    DB.NewDBParameter("@os", newos));

                jsonresult.AddedRows.Add(new[] { newos });
            }
            catch (Exception ex)
            {
                // The exact type comparison means only a plain CustomException skips the file log.
                // Any other exception type, including a subclass of CustomException, is logged
                // through ErrorLogging.LogToFile.
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");

                jsonresult.Error = true;
                jsonresult.Emsg = ex.Message;
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }

            context.Response.Write(jsonresult.GetJson());
        }

        /// <summary>
        /// Saves the OS license header form on postback. The id comes from "id" and the editable
        /// fields come from their own request keys. There is no "value" fallback here, because the
        /// whole form is posted.
        /// </summary>
        private static void Saveosinfo()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();

            try
            {
                int intosid = int.Parse(context.Request["id"]);

                string comments = context.Request["Comments"];
                string licensecontact = context.Request["LicenseContact"];
                string licenseowner = context.Request["LicenseOwner"];

                var converter = new Extensions.StringToDecimalConverter();
                // The price is converted before the update, so a price the converter rejects stops
                // the whole save. The other fields are then not written either.
                decimal pricePerLicense = converter.ConvertPositivePrice(context.Request["Priceperlicense"]);

                DB.ExecuteNonQuery(
                    "UPDATE tblOsLicenses SET Comments=@Comments,LicenseContact=@LicenseContact,LicenseOwner=@LicenseOwner, Priceperlicense=@Priceperlicense WHERE OSLicenseidID=@OSLicenseidID",
                    DB.NewDBParameter("@OSLicenseidID", intosid),
                    DB.NewDBParameter("@Comments", comments),
                    DB.NewDBParameter("@LicenseContact", licensecontact),
                    DB.NewDBParameter("@LicenseOwner", licenseowner),
                    DB.NewDBParameter("@Priceperlicense", pricePerLicense));
            }
            catch (Exception ex)
            {
                jsonresult.Error = true;
                jsonresult.Emsg = ex.Message;
            }

            // Unlike most handlers, this one serializes jsonresult through JSONHelper.ToJSON
            // rather than GetJson. On success Error stays false and Emsg is not set.
            context.Response.Write(JSONHelper.ToJSON(jsonresult));
        }

        /// <summary>
        /// Renames an OS license. The id arrives under the key LicenseidID but is matched against
        /// OSLicenseidID.
        /// </summary>
        private static void Edittbloslicenses()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;

            try
            {
                string name = context.Request["value"];
                // int.Parse runs before the update. A bad id goes to the generic catch, not to the
                // SQL-specific ones.
                int intid = int.Parse(context.Request["LicenseidID"]);

                DB.ExecuteNonQuery(
                    "UPDATE tblOslicenses SET OS=@OS WHERE OSLicenseidID=@OSLicenseidID",
                    DB.NewDBParameter("@OSLicenseidID", intid),
                    DB.NewDBParameter("@OS", name));

                jsonresult.AddedRows.Add(new[] { name });

            }
            catch (SqlException ex)
            {
                jsonresult.Error = true;
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });

                // The code treats SqlException numbers 2601 and 2627, read from the first error in
                // the collection, as a name that already exists. Any other number is shown as
                // ErrorCode and Message. Both SqlException and SqlCeException must be caught
                // before the general Exception clause, which has to stay last.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonresult.Emsg = "This License name already exists! \n Please enter a unique License name.";
                }
                else
                {
                    jsonresult.Emsg = ex.ErrorCode + ": " + ex.Message;
                }

            }
            catch (SqlCeException ex)
            {
                jsonresult.Error = true;
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });

                // The same duplicate-name handling for SQL Server Compact, where native error
                // 25016 selects the friendly message.
                if (ex.Errors[0].NativeError == 25016)
                {
                    jsonresult.Emsg = "This License name already exists! \n Please enter a unique License name.";
                }
                else
                {
                    jsonresult.Emsg = ex.ErrorCode + ": " + ex.Message;
                }

            }
            catch (Exception ex)
            {
                // The catch for any other exception, including int.Parse failures, hands
                // "originalvalue" to General.CatchException.
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes the OS license row with the given id. It writes no response, and a parse failure
        /// propagates out of the method.
        /// </summary>
        private static void DelosLicense()
        {
            int intosid = int.Parse(HttpContext.Current.Request["LicenseidID"]);

            DB.ExecuteNonQuery(
                "DELETE tblOslicenses WHERE OSLicenseidID=@OSLicenseidID",
                DB.NewDBParameter("@OSLicenseidID", intosid));
        }

        #endregion

        #region Save

        /// <summary>
        /// Adds the posted OS names as sublicenses. Each item is handled in its own try block, so
        /// one failing name does not stop the rest. With id -1 each OS also gets a new OS license
        /// of its own. Otherwise all of them are attached to the existing license with that id.
        /// </summary>
        private static void Addos()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;
            // osraw keeps the trimmed but not yet decoded text of the item being processed, so the
            // outer catches can name the item that was current when they fired.
            string oscurrent, osresult, osraw = "";
            int os;

            try
            {
                var intid = int.Parse(context.Request["id"]);

                var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                // "selected" must be a JSON array. Each element is cast to string in the loop
                // below, so a non-string element throws InvalidCastException, and that goes to the
                // generic catch.
                var selected = (Array)ser.Deserialize(context.Request["selected"], typeof(object[]));

                osresult = "";
                os = 0;

                // os counts successful inserts and osresult collects failure text. Both are read
                // only after the loop.
                foreach (string oscur in selected)
                {
                    // Only trailing whitespace is removed, then HTML entities are decoded.
                    // Example: "A &amp; B  " becomes "A & B". Failure messages use the untouched
                    // oscur.
                    oscurrent = oscur.TrimEnd();
                    osraw = oscurrent;
                    oscurrent = HttpUtility.HtmlDecode(oscurrent);

                    // id -1 is the marker for "new license per OS". Any other value must be an
                    // existing OSLicenseidID.
                    if (intid == -1)
                    {
                        try
                        {
                            int licenseid;
                            // A new license row is created with the fixed price 500, and its
                            // generated id is returned through the out parameter. The sublicense
                            // insert below needs that id as its foreign key, so the two inserts
                            // must stay in this order.
                            DB.ExecuteInsert(
                                "INSERT INTO tblOsLicenses(OS, Priceperlicense) VALUES(@OS,500)",
                                out licenseid,
                                DB.NewDBParameter("@OS", oscurrent));


                            // Puts the same OS under the license just created. If this insert
                            // fails, the license row from the previous insert stays, and the catch
                            // below reports the item.
                            DB.ExecuteNonQuery(
                                "INSERT INTO tblOssubLicenses(OSLicenseidID,OS) VALUES(@OSLicenseidID,@os)",
                                DB.NewDBParameter("@OSLicenseidID", licenseid),
                                DB.NewDBParameter("@os", oscurrent));

                            // For new licenses the row carries the new license id, not the
                            // sublicense id, so the client can link to the license.
                            jsonresult.AddedRows.Add(new[] { oscurrent, licenseid.ToString() });

                            os++;
                        }
                        catch (SqlException ex)
                        {
                            // A duplicate-key number replaces osresult with a fixed message,
                            // dropping earlier failure text. Other errors append to osresult.
                            // Messages are joined directly with no separator.
                            if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                            {
                                osresult = oscur + "failed to be added: Cannot add OS to license, as the same OS was already added to a license. Each OS can only be added to a single license.";
                            }
                            else
                            {
                                osresult = osresult + oscur + "failed to be added: " + ex.Message;
                            }

                        }
                        catch (SqlCeException ex)
                        {
                            if (ex.Errors[0].NativeError == 25016)
                            {
                                osresult = oscur + "failed to be added: Cannot add OS to license, as the same OS was already added to a license. Each OS can only be added to a single license.";
                            }
                            else
                            {
                                jsonresult.Emsg = jsonresult.Emsg + oscur + "failed to be added: " + ex.Message;
                            }

                        }

                        // Skips the existing-license insert below. That path is only for a
                        // positive id.
                        continue;
                    }

                    // Attaches the OS to the existing license. A unique constraint on the OS
                    // column makes a second license for the same OS fail here with the duplicate
                    // message.
                    try
                    {
                        int recordId;

                        DB.ExecuteInsert(
                            "INSERT INTO tblOssubLicenses(OSLicenseidID,OS) VALUES(@OSLicenseidID,@os)",
                            out recordId,
                            DB.NewDBParameter("@OSLicenseidID", intid),
                            DB.NewDBParameter("@os", oscurrent));

                        // For existing licenses the row carries the new sublicense record id.
                        jsonresult.AddedRows.Add(new[] { oscurrent, recordId.ToString() });
                        os++;
                    }
                    catch (SqlException ex)
                    {
                        if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                        {
                            osresult = oscur + "failed to be added: Cannot add OS to license, as the same OS was already added to a license. Each OS can only be added to a single license.";
                        }
                        else
                        {
                            osresult = osresult + oscur + "failed to be added: " + ex.Message;
                        }

                    }
                    catch (SqlCeException ex)
                    {
                        if (ex.Errors[0].NativeError == 25016)
                        {
                            osresult = oscur + "failed to be added: Cannot add OS to license, as the same OS was already added to a license. Each OS can only be added to a single license.";
                        }
                        else
                        {
                            jsonresult.Emsg = jsonresult.Emsg + oscur + "failed to be added: " + ex.Message;
                        }

                    }

                }

                // The call counts as failed only when no item was added. With a partial success
                // Error stays false, and osresult still reports the failures.
                if (os == 0)
                {
                    jsonresult.Error = true;
                }

                // Emsg is set from osresult at the end, so this is the text the client receives
                // for per-item failures.
                jsonresult.Emsg = osresult;
            }
            catch (SqlException ex)
            {
                // Reached only for errors outside the per-item blocks, such as the JSON
                // deserialization. osraw names the last item processed, and stays empty if the
                // loop never started.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonresult.Emsg = osraw + "failed to be added: Cannot add OS to license, as the same OS was already added to a license. Each OS can only be added to a single license.";
                }
                else
                {
                    jsonresult.Emsg = jsonresult.Emsg + osraw + "failed to be added: " + ex.Message;
                }

            }
            catch (SqlCeException ex)
            {
                if (ex.Errors[0].NativeError == 25016)
                {
                    jsonresult.Emsg = osraw + "failed to be added: Cannot add OS to license, as the same OS was already added to a license. Each OS can only be added to a single license.";
                }
                else
                {
                    jsonresult.Emsg = jsonresult.Emsg + osraw + "failed to be added: " + ex.Message;
                }

            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());
        }

        /// <summary>
        /// Saves an inline edit of a software license document comment. It mirrors Docstableos for
        /// tblSublicenseDocs, but logs and reports the error itself instead of calling
        /// General.CatchException.
        /// </summary>
        private static void Docstable()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;

            try
            {
                string doclink = context.Request["LicensesubdocID"];

                string newcomment = context.Request["value"];

                DB.ExecuteNonQuery(
                    "UPDATE tblSublicenseDocs SET Comments=@Comments WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Doclink", doclink),
                    DB.NewDBParameter("@Comments", newcomment));

                jsonresult.AddedRows.Add(new[] { newcomment });
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");

                jsonresult.Error = true;
                jsonresult.Emsg = ex.Message;
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }

            context.Response.Write(jsonresult.GetJson());
        }

        /// <summary>
        /// Streams a software license document to the browser by its Doclink guid from "id". It is
        /// used by the links that AddDoc returns.
        /// </summary>
        private static void Getdocfile()
        {
            var context = HttpContext.Current;

            try
            {
                string id = context.Request["id"];

                var doc = DB.ExecuteDataset(
                    "SELECT * FROM tblSublicenseDocs WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Doclink", id));

                // If no row matches, Rows[0] throws IndexOutOfRangeException. The bare catch turns
                // that into a 500 response.
                string filename = doc.Rows[0]["Doclink"] + "_" + doc.Rows[0]["Docname"];

                // When the browser type reported by ASP.NET, in upper case, contains
                // INTERNETEXPLORER or IE, the file name is percent-escaped. Example: "my doc.pdf"
                // becomes "my%20doc.pdf". Other browsers get the raw name in quotes.
                if (context.Request.Browser.Type.ToUpper().Contains("INTERNETEXPLORER") || context.Request.Browser.Type.ToUpper().Contains("IE"))
                {
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString(doc.Rows[0]["Docname"].ToString()) + "\"");
                }
                else
                {
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + doc.Rows[0]["Docname"] + "\"");
                }

                context.Response.ContentType = "application/octet-stream";

                // TransmitFile sends the file from disk without buffering it in memory. The path
                // is the LicenseDocs folder plus "<guid>_<name>", the same name AddDoc saved
                // under.
                context.Response.TransmitFile(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.LicenseDocs) + filename);
            }
            catch
            {
                // Any failure, whether a missing row, a missing file or a header error, gives
                // status 500 with a fixed text. The exception itself is not logged.
                context.Response.StatusCode = 500;
                context.Response.Write("Error while getting file");
            }
        }

        /// <summary>
        /// Same download as Getdocfile, but for OS license documents. It uses the same LicenseDocs
        /// folder, because AddDoc saves all three document kinds in one directory, told apart only
        /// by the guid prefix.
        /// </summary>
        private static void Getosdocfile()
        {
            var context = HttpContext.Current;

            try
            {
                string id = context.Request["id"];

                var doc = DB.ExecuteDataset(
                    "SELECT * FROM tblOSSublicenseDocs WHERE Doclink=@id",
                    DB.NewDBParameter("@id", id));

                string filename = doc.Rows[0]["Doclink"] + "_" + doc.Rows[0]["Docname"];

                if (context.Request.Browser.Type.ToUpper().Contains("INTERNETEXPLORER") || context.Request.Browser.Type.ToUpper().Contains("IE"))
                {
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString(doc.Rows[0]["Docname"].ToString()) + "\"");
                }
                else
                {
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + doc.Rows[0]["Docname"] + "\"");
                }

                context.Response.ContentType = "application/octet-stream";

                // The file name is the one built from the row, not the raw request value, so the
                // request id only selects which row supplies the name.
                context.Response.TransmitFile(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.LicenseDocs) + filename);

            }
            catch
            {
                context.Response.StatusCode = 500;
                context.Response.Write("Error while getting file");
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes a software license document row and its file. The guid comes from
        /// LicensesubdocID, as in Delosdoc.
        /// </summary>
        private static void Deldoc()
        {
            string doclink = HttpContext.Current.Request["LicensesubdocID"];

            var doc =
                DB.ExecuteDataset(
                    "SELECT * FROM tblSublicenseDocs WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Doclink", doclink));

            // When no row matches, nothing is deleted and no response is written.
            if (doc.Rows.Count != 0)
            {
                string filename = doc.Rows[0]["Doclink"].ToString() + "_" + doc.Rows[0]["Docname"].ToString();

                DB.ExecuteNonQuery(
                    "DELETE FROM tblSublicenseDocs WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Doclink", doclink));

                System.IO.File.Delete(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.LicenseDocs) + filename);
            }
        }

        #endregion

        #region Upload

        /// <summary>
        /// Handles a document upload postback for all three license families. The page must contain
        /// the FileUpload control "fileupload" and the text boxes "doccomment" and "docname". Every
        /// outcome ends with one JSON object written to a cleared response.
        /// </summary>
        private static void AddDoc()
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var result = new JsReturnObject();

            // FindControl returns null if the page has no such control, and the next line would
            // then throw outside the try block.
            var fileupload = (FileUpload)page.FindControl("fileupload");

            // A missing or zero-length upload is answered with "No file was sent." and nothing is
            // written to disk.
            if (fileupload.PostedFile != null && fileupload.PostedFile.ContentLength > 0)
            {
                try
                {
                    var candidate = fileupload.FileName;
                    // The extension is lowercased. It is empty when the name has none, and the
                    // empty string then has to be in General.AllowedExtensions to pass.
                    var extension = Path.GetExtension(candidate)?.ToLower() ?? string.Empty;

                    // The check runs against the client's file name before anything touches the
                    // disk. A rejected extension becomes the Emsg through the catch below.
                    if (!General.AllowedExtensions.Contains(extension, StringComparer.InvariantCultureIgnoreCase))
                        throw new CustomException("File extension ('" + extension + "') is not allowed.", "");

                    var comments = ((TextBox)page.FindControl("doccomment")).Text;
                    // The comment, and the override name below, go through
                    // General.CheckForSpecialSigns before they are used in a file name or stored.
                    General.CheckForSpecialSigns(comments);

                    //Set orignal file name
                    string FileName = Path.GetFileName(fileupload.PostedFile.FileName);

                    //Override filename if requested
                    var overridename = ((TextBox)page.FindControl("docname")).Text;
                    if (!string.IsNullOrWhiteSpace(overridename))
                    {
                        General.CheckForSpecialSigns(overridename);
                        // An override replaces only the base name and keeps the uploaded
                        // extension. Example: upload "scan.PDF" with docname "contract" gives
                        // "contract.pdf".
                        FileName = overridename + extension;
                    }

                    // A new guid per upload makes the disk name unique even when two documents
                    // share the same display name. The guid is also the Doclink key for later
                    // download and delete.
                    string docid = Guid.NewGuid().ToString();

                    // Both folder levels are created on demand, so the first upload on a fresh
                    // site works without setup.
                    var docpath = context.Server.MapPath("~") + "\\DOCS\\";
                    if (!Directory.Exists(docpath))
                        Directory.CreateDirectory(docpath);

                    docpath = docpath + "Licenses\\";
                    if (!Directory.Exists(docpath))
                        Directory.CreateDirectory(docpath);

                    // Final path: site root, DOCS, Licenses, then "<guid>_<FileName>", the same
                    // pattern the download and delete handlers rebuild from the row.
                    docpath = context.Server.MapPath("~/") + "DOCS\\" + General.PathCombine("Licenses", docid + "_" + FileName);

                    // The file is written before the id is parsed and before the row is inserted.
                    fileupload.PostedFile.SaveAs(docpath);

                    // "id" is the owning license id. Its meaning depends on "to": LicenseidID,
                    // OSLicenseidID or the SQL LicenseID.
                    int intid = int.Parse(context.Request["id"]);

                    // "to" is compared case-insensitively. Any value other than os or sql,
                    // including a missing one, selects the software license table.
                    if (!string.Equals(context.Request["to"], "os", StringComparison.InvariantCultureIgnoreCase)
                        && !string.Equals(context.Request["to"], "sql", StringComparison.InvariantCultureIgnoreCase))
                    {
                        DB.ExecuteInsert(
                            "INSERT INTO tblSublicenseDocs(LicenseidID,Docname,Doclink,Comments) VALUES(@LicenseidID,@Docname,@Doclink,@Comments)",
                            out _,
                            DB.NewDBParameter("@LicenseidID", intid),
                            DB.NewDBParameter("@Docname", FileName),
                            DB.NewDBParameter("@Doclink", docid),
                            DB.NewDBParameter("@Comments", comments));

                        // The returned row holds an HTML-encoded download link to getdocfile with
                        // the guid, then the guid, then the comment. The OS and SQL branches only
                        // change the action name.
                        string[] docs = {
                                                    HttpUtility.HtmlEncode("<a href='LicenseActions.aspx?action=getdocfile&id=" + docid + "'>" + FileName + "</a>"),
                                                    docid, comments
                                                };

                        result.AddedRows.Add(docs);
                    }
                    else if (!string.Equals(context.Request["to"], "sql", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Reached only when "to" is os. The sql case falls through to the last
                        // branch.
                        DB.ExecuteInsert(
                            "INSERT INTO tblOSSublicenseDocs(OSLicenseidID,Docname,Doclink,Comments) VALUES(@OSLicenseidID,@Docname,@Doclink,@Comments)",
                            out _,
                            DB.NewDBParameter("@OSLicenseidID", intid),
                            DB.NewDBParameter("@Docname", FileName),
                            DB.NewDBParameter("@Doclink", docid),
                            DB.NewDBParameter("@Comments", comments));

                        string[] docs = {
                                                    HttpUtility.HtmlEncode("<a href='LicenseActions.aspx?action=getosdocfile&id=" + docid + "'>" + FileName + "</a>"),
                                                    docid, comments
                                                };

                        result.AddedRows.Add(docs);

                    }
                    else
                    {
                        DB.ExecuteInsert(
                            "INSERT INTO tblSqlLicenseDocs(LicenseID,Docname,Doclink,Comments) VALUES(@LicenseID,@Docname,@Doclink,@Comments)",
                            out _,
                            DB.NewDBParameter("@LicenseID", intid),
                            DB.NewDBParameter("@Docname", FileName),
                            DB.NewDBParameter("@Doclink", docid),
                            DB.NewDBParameter("@Comments", comments));

                        string[] docs = {
                                                    HttpUtility.HtmlEncode("<a href='LicenseActions.aspx?action=getsqldocfile&id=" + docid + "'>" + FileName + "</a>"),
                                                    docid, comments
                                                };

                        result.AddedRows.Add(docs);
                    }
                }
                catch (Exception ex)
                {
                    result.Error = true;
                    result.Emsg = ex.Message;
                }
            }
            else
            {
                result.Error = true;
                result.Emsg = "No file was sent.";
            }

            // Clearing the response drops any page output buffered so far, so the body holds only
            // the JSON.
            context.Response.Clear();
            context.Response.Write(result.GetJson());
        }

        #endregion

        #region Save Software

        /// <summary>
        /// Adds the posted name/version pairs as sublicenses. When "to" is "licenses" it first
        /// creates one license per distinct name. Otherwise all pairs go under the existing license
        /// in "id". Each pair has its own try block, and results are collected the same way as in
        /// Addos.
        /// </summary>
        private static void Addsoftware()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;
            string softservidcurrent = "", softservidresult = "";
            string version;

            try
            {
                var intid = int.Parse(context.Request["id"]);

                var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                // "selected" must be a JSON array of arrays. Each inner array gives the name at
                // index 0 and the version at index 1.
                var selected = (Array)ser.Deserialize(context.Request["selected"], typeof(object[]));

                // casing holds the names already inserted as licenses during this request.
                // List.Contains is case-sensitive.
                var casing = new List<string>();

                softservidresult = "";
                var software = 0;

                // Each element is cast to object[], so an element that is not an array throws
                // InvalidCastException into the outer generic catch.
                foreach (object[] add in selected)
                {
                    // Both values are HTML-decoded before use, so the database stores plain text.
                    softservidcurrent = HttpUtility.HtmlDecode(add.GetValue(0).ToString());
                    version = HttpUtility.HtmlDecode(add.GetValue(1).ToString());

                    // The comparison is exact and case-sensitive. Only the literal "licenses"
                    // creates new licenses.
                    if (context.Request["to"] == "licenses")
                    {
                        try
                        {
                            int licensecount;
                            // Example: [["App","1.0"],["App","2.0"]]. The first pair inserts
                            // license L and sublicense App 1.0. The second finds App in casing,
                            // selects L again and only adds App 2.0 under it.
                            if (casing.Contains(softservidcurrent))
                            {
                                // ExecuteScalar's result is cast straight to int. It relies on the
                                // license inserted earlier in this request still being findable by
                                // name.
                                licensecount =
                                    (int)
                                    DB.ExecuteScalar(
                                        "select LicenseidID FROM tblLicenses WHERE softwareName=@softwareName",
                                        DB.NewDBParameter("@softwareName", softservidcurrent));
                            }
                            else
                            {
                                // The name is recorded before the insert, so if the insert throws,
                                // a later pair with the same name still takes the lookup path.
                                casing.Add(softservidcurrent);
                                DB.ExecuteInsert(
                                    "INSERT INTO tblLicenses(softwareName, Priceperlicense, LicenseType) VALUES(@softwareName,500,11)",
                                    out licensecount,
                                    DB.NewDBParameter("@softwareName", softservidcurrent));

                                // Only the first pair per name adds a row, carrying the license
                                // id. Later versions of the same name add nothing to AddedRows.
                                jsonresult.AddedRows.Add(new[] { softservidcurrent, licensecount.ToString() });
                            }

                            int lsub;
                            // The sublicense always links to licensecount, which holds the license
                            // id from either the insert or the lookup above.
                            DB.ExecuteInsert(
                                "INSERT INTO tblSublicenses(LicenseidID,softwareName,softwareVersion) VALUES(@LicenseidID,@softwareName,@softwareVersion)",
                                out lsub,
                                DB.NewDBParameter("@LicenseidID", licensecount),
                                DB.NewDBParameter("@softwareName", softservidcurrent),
                                DB.NewDBParameter("@softwareVersion", version));

                            software++;

                            // After a success the loop moves to the next pair and skips the
                            // existing-license insert further down.
                            continue;
                        }
                        catch (SqlException ex)
                        {
                            if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                            {
                                // A duplicate replaces the accumulated text and quotes the name.
                                // Other failures append, with nothing between messages.
                                softservidresult = "\"" + softservidcurrent + "\" failed to be added: Cannot add software to license, as the same software was already added to a license. Each piece of software can only be added to a single license.";
                            }
                            else
                            {
                                softservidresult = softservidresult + "\"" + softservidcurrent + "\" failed to be added: " +
                                                   ex.Message;
                            }

                        }
                        catch (SqlCeException ex)
                        {
                            if (ex.Errors[0].NativeError == 25016)
                            {
                                softservidresult = "\"" + softservidcurrent + "\" failed to be added: Cannot add software to license, as the same software was already added to a license. Each piece of software can only be added to a single license.";
                            }
                            else
                            {
                                softservidresult = softservidresult + "\"" + softservidcurrent + "\" failed to be added: " +
                                                   ex.Message;
                            }

                        }

                        // After a caught failure, the loop also skips the existing-license branch.
                        continue;
                    }

                    // Existing-license path: the id must be valid. A duplicate name/version is
                    // reported per item.
                    try
                    {
                        int lsub;
                        DB.ExecuteInsert(
                            "INSERT INTO tblSublicenses(LicenseidID,softwareName,softwareVersion) VALUES(@LicenseidID,@softwareName,@softwareVersion)",
                            out lsub,
                            DB.NewDBParameter("@LicenseidID", intid),
                            DB.NewDBParameter("@softwareName", softservidcurrent),
                            DB.NewDBParameter("@softwareVersion", version));

                        // The row carries name, new sublicense id and version, in that order.
                        jsonresult.AddedRows.Add(new[] { softservidcurrent, lsub.ToString(), version });
                        software++;
                    }
                    catch (SqlException ex)
                    {
                        if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                        {
                            softservidresult = softservidcurrent +
                                               "failed to be added: Cannot add software to license, as the same software was already added to a license. Each piece of software can only be added to a single license.";
                        }
                        else
                        {
                            softservidresult = softservidresult + softservidcurrent + "failed to be added: " +
                                               ex.Message;
                        }

                    }
                    catch (SqlCeException ex)
                    {
                        if (ex.Errors[0].NativeError == 25016)
                        {
                            softservidresult = "\"" + softservidcurrent + "\" failed to be added: Cannot add software to license, as the same software was already added to a license. Each piece of software can only be added to a single license.";
                        }
                        else
                        {
                            softservidresult = softservidresult + "\"" + softservidcurrent + "\" failed to be added: " +
                                               ex.Message;
                        }

                    }

                }

                // As in Addos, Error means that nothing at all was added. Partial failures only
                // show up in Emsg.
                if (software == 0)
                {
                    jsonresult.Error = true;
                }

                // The collected failure text is always set last, and is empty when every pair was
                // added.
                jsonresult.Emsg = softservidresult;
            }
            catch (SqlException ex)
            {
                // These outer handlers cover errors raised outside the per-pair blocks. They
                // always set Error, and name the pair that was current, if any.
                jsonresult.Error = true;

                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonresult.Emsg = softservidcurrent + "failed to be added: Cannot add software to license, as the same software was already added to a license. Each piece of software can only be added to a single license.";
                }
                else
                {
                    jsonresult.Emsg = jsonresult.Emsg + softservidcurrent + "failed to be added: " + ex.Message;
                }

            }
            catch (SqlCeException ex)
            {
                jsonresult.Error = true;

                if (ex.Errors[0].NativeError == 25016)
                {
                    jsonresult.Emsg = softservidcurrent + "failed to be added: Cannot add software to license, as the same software was already added to a license. Each piece of software can only be added to a single license.";
                }
                else
                {
                    jsonresult.Emsg = jsonresult.Emsg + softservidcurrent + "failed to be added: " + ex.Message;
                }

            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());
        }

        #endregion

        #region GetSoftwareList

        /// <summary>
        /// Serves the server-side paging request of a DataTables table that lists installed
        /// software not yet licensed. It uses the legacy parameter names sEcho, iDisplayStart,
        /// iDisplayLength, sSearch and sSortDir_0, and writes the JSON by hand before ending the
        /// response.
        /// </summary>
        private static void Getsoftwarelist()
        {
            var results = new StringBuilder();
            var context = HttpContext.Current;

            string jsondata, searchquery, orderby;

            int intid = int.Parse(context.Request["id"]);
            // These values must be present and numeric, otherwise int.Parse throws, and nothing
            // here catches it.
            int sEcho = int.Parse(context.Request.Params["sEcho"]);
            int displayLength = int.Parse(context.Request.Params["iDisplayLength"]);
            int displayStart = int.Parse(context.Request.Params["iDisplayStart"]);
            // Every filter is wrapped in % for LIKE. An empty or missing filter becomes "%%" and
            // matches every non-null value.
            string gsearch = "%" + context.Request.Params["sSearch"] + "%";
            string psearch1 = "%" + context.Request["sSearch_1"] + "%";
            string psearch2 = "%" + context.Request["sSearch_2"] + "%";
            string psearch3 = "%" + context.Request["sSearch_3"] + "%";
            string columnsortorder = context.Request["sSortDir_0"];
            string columnsortorderno = context.Request["iSortCol_0"];

            // The sort column comes only from this fixed switch. Any index other than 0 to 3 falls
            // back to softwareName, so request text never reaches the ORDER BY.
            switch (columnsortorderno)
            {
                case "0":
                    orderby = "softwareName";
                    break;
                case "1":
                    orderby = "SoftwarePublisher";
                    break;
                case "2":
                    orderby = "softwareVersion";
                    break;
                case "3":
                    orderby = "Count";
                    break;
                default:
                    orderby = "softwareName";
                    break;
            }

            results.Clear();

            searchquery = "";
            // The global search must hit name, publisher or version, and in addition each column
            // filter must match its own column.
            searchquery += " ((tblSoftwareUni.softwareName LIKE @p1) OR (tblSoftwareUni.SoftwarePublisher LIKE @p1) OR (tblSoftware.softwareVersion LIKE @p1)) AND tblSoftwareUni.softwareName LIKE @p11 AND tblSoftwareUni.SoftwarePublisher LIKE @p12 AND tblSoftware.softwareVersion LIKE @p13 ";

            // Hides name/version pairs that already exist as a sublicense anywhere, so installed
            // software can only be picked for one license.
            searchquery += " AND NOT EXISTS(SELECT tblSublicenses.softwareName, tblSublicenses.softwareVersion FROM tblSublicenses " +
                           "WHERE tblSublicenses.softwareName=tblSoftwareUni.softwareName AND tblSublicenses.softwareVersion=tblSoftware.softwareVersion) ";

            // With id -1, names that already own a license row are excluded too, because every
            // pick will create a new license with that name.
            if (intid == -1)
            {
                // Only software on assets with State 1 is counted. Count holds the number of
                // installations per name, publisher and version group.
                searchquery = "Select Count(*) As Count, tblSoftwareUni.softwareName,tblSoftwareUni.SoftwarePublisher,tblSoftware.softwareVersion, COUNT(softwareName) As Count2 From tblSoftware "
                              + "Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID  INNER JOIN tblAssetCustom ON tblSoftware.AssetID = tblAssetCustom.AssetID "
                              + "WHERE (tblAssetCustom.State = 1) AND softwareName NOT IN(SELECT softwareName FROM tblLicenses) AND " + searchquery;
            }
            else
            {
                searchquery = "Select Count(*) As Count,tblSoftwareUni.softwareName,tblSoftwareUni.SoftwarePublisher,tblSoftware.softwareVersion, COUNT(tblSoftwareUni.softwareName) As Count2 From tblSoftware "
                              + "Inner Join tblSoftwareUni On tblSoftwareUni.SoftID = tblSoftware.softID  INNER JOIN tblAssetCustom ON tblSoftware.AssetID = tblAssetCustom.AssetID "
                              + "WHERE  (tblAssetCustom.State = 1) AND " + searchquery;
            }

            // Only " DESC" or " ASC" is appended. Any value other than "desc" sorts ascending.
            searchquery = searchquery + "Group By tblSoftwareUni.softwareName, tblSoftwareUni.SoftwarePublisher,tblSoftware.softwareVersion ORDER BY "
                          + orderby + (columnsortorder == "desc" ? " DESC" : " ASC");

            // The full result is fetched and paging happens in memory below, so the query cost
            // does not depend on the page size.
            var dtresults = DB.ExecuteDataset(
                searchquery,
                DB.NewDBParameter("@p1", gsearch),
                DB.NewDBParameter("@p11", psearch1),
                DB.NewDBParameter("@p12", psearch2),
                DB.NewDBParameter("@p13", psearch3));



            // Both totals reported to DataTables are this filtered row count. Example: 120 rows
            // with iDisplayStart 20 and iDisplayLength 10 send rows 21 to 30, with 120 as both
            // iTotalRecords and iTotalDisplayRecords.
            int totalrecords = dtresults.Rows.Count;

            results.Clear();
            jsondata = string.Empty;

            var pagedcount = totalrecords;
            int paged = totalrecords;

            // If displayLength is -1, Take gives no rows.
            foreach (DataRow row in dtresults.AsEnumerable().Skip(displayStart).Take(displayLength))
            {
                results.Append('{');
                // DT_RowId is the encoded name joined to the version with no separator. Example:
                // "App" and "1.0" give "App1.0".
                results.Append(string.Format("\"DT_RowId\":{0},", JSONHelper.ToJSON(HttpUtility.HtmlEncode(row["softwareName"] + row["softwareVersion"].ToString()))));

                results.Append(string.Format("\"0\":{0},", JSONHelper.ToJSON("<input type=\"checkbox\" class=\"chksoft\"/>")));
                results.Append(string.Format("\"1\":{0},", JSONHelper.ToJSON(HttpUtility.HtmlEncode(row["softwareName"].ToString()))));
                results.Append(string.Format("\"2\":{0},", JSONHelper.ToJSON(HttpUtility.HtmlEncode(row["SoftwarePublisher"].ToString()))));
                results.Append(string.Format("\"3\":{0},", JSONHelper.ToJSON(HttpUtility.HtmlEncode(row["softwareVersion"].ToString()))));
                results.Append(string.Format("\"4\":{0},", JSONHelper.ToJSON(row["Count"].ToString())));
                results.Append("\"5\":\"\"");

                results.Append("},");
            }

            jsondata = results.ToString();
            // Removes the trailing comma after the last row. With no rows the string is empty and
            // stays empty.
            if (jsondata.Length > 1)
                jsondata = jsondata.Remove(jsondata.Length - 1);

            //send the results back to the browser
            results.Clear();
            results.Append('{');
            results.Append("\"sEcho\": ");
            results.Append(sEcho);
            results.Append(',');
            results.Append("\"iTotalRecords\": ");
            // paged and pagedcount are both the full row count from above.
            results.Append(paged);
            results.Append(',');
            results.Append("\"iTotalDisplayRecords\": ");
            results.Append(pagedcount);
            results.Append(',');

            results.Append("\"aaData\": [");
            results.Append(jsondata);
            results.Append(']');
            results.Append('}');

            jsondata = results.ToString();
            context.Response.Clear();
            context.Response.Write(jsondata);
            // Response.End stops the rest of the page from running or writing after the JSON.
            context.Response.End();
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes a software license, then its sublicenses, documents and orders, in that order,
        /// with separate statements and no transaction. Document files on disk are not removed
        /// here.
        /// </summary>
        private static void DelLicense()
        {
            int licenseid = int.Parse(HttpContext.Current.Request["LicenseidID"]);

            // int.Parse above must succeed before any delete runs. If a later statement fails, the
            // earlier deletes stay done.
            DB.ExecuteNonQuery("DELETE FROM tblLicenses WHERE LicenseidID=@LicenseidID",
                DB.NewDBParameter("@LicenseidID", licenseid));


            DB.ExecuteNonQuery("DELETE FROM tblSublicenses WHERE LicenseidID=@LicenseidID",
                DB.NewDBParameter("@LicenseidID", licenseid));

            DB.ExecuteNonQuery("DELETE FROM tblSublicenseDocs WHERE LicenseidID=@LicenseidID",
                DB.NewDBParameter("@LicenseidID", licenseid));

            DB.ExecuteNonQuery("DELETE FROM tblSublicensesOrders WHERE LicenseidID=@LicenseidID",
                DB.NewDBParameter("@LicenseidID", licenseid));


        }

        #endregion

        #region Edite

        /// <summary>
        /// Renames a software license from an inline edit. Duplicate names are reported with a
        /// fixed message, as in Edittbloslicenses.
        /// </summary>
        private static void Editlicenses()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;

            try
            {
                int intid = int.Parse(context.Request["LicenseidID"]);

                string name = context.Request["value"];

                DB.ExecuteNonQuery(
                    "UPDATE tblLicenses SET softwareName=@softwareName WHERE LicenseidID=@LicenseidID",
                    DB.NewDBParameter("@LicenseidID", intid),
                    DB.NewDBParameter("@softwareName", name));

                jsonresult.AddedRows.Add(new[] { name });

            }
            catch (SqlException ex)
            {
                jsonresult.Error = true;
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });

                // Duplicate detection reads only the first error in the collection. Any other
                // error is shown as ErrorCode and Message, and "originalvalue" is sent back in
                // both cases.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonresult.Emsg = "This License name already exists! \n Please enter a unique License name.";
                }
                else
                {
                    jsonresult.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException ex)
            {
                jsonresult.Error = true;
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });

                if (ex.Errors[0].NativeError == 25016)
                {
                    jsonresult.Emsg = "This License name already exists! \n Please enter a unique License name.";
                }
                else
                {
                    jsonresult.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());
        }

        #endregion

        #region Save

        /// <summary>
        /// Adds an order to a software, OS or SQL license from a posted form. The target table
        /// depends on "to", and for SQL also on "type". It answers with the stored values formatted
        /// for a new table row.
        /// </summary>
        private static void Addorder()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;
            string dateline;

            try
            {
                int licenseid = int.Parse(context.Request["id"]);

                string orderComments = context.Request["Comments"];
                string licenseKey = context.Request["Licensekey"];
                dateline = context.Request["Orderdate"];
                string orderNumber = context.Request["Ordernumber"];

                int perLicense = 0;
                // TryParse leaves 0 when the count is missing or non-numeric, so an order can be
                // stored with 0 licenses.
                int.TryParse(context.Request["Nrlicenses"], out perLicense);

                // A missing price defaults to the text "500". An empty string is passed to the
                // converter unchanged.
                string price = context.Request["Priceperlicense"] ?? "500";

                var converter = new Extensions.StringToDecimalConverter();
                decimal pricePerLicense = converter.ConvertPositivePrice(price);

                // The date must be non-blank and accepted by General.GetSaveDate, otherwise
                // nothing is inserted and the CustomException goes to General.CatchException.
                if (string.IsNullOrWhiteSpace(dateline) || General.GetSaveDate(dateline) == DBNull.Value)
                    throw new CustomException("Invalid order date.", "");

                int orderId;
                var serverOrder = 1;

                // These comparisons are case-sensitive, unlike the ones in AddDoc. "to" values
                // other than exactly "os" or "sql" go to the software order table.
                if (context.Request["to"] != "os" && context.Request["to"] != "sql")
                {
                    DB.ExecuteInsert(
                        "INSERT INTO tblSublicensesOrders(LicenseidID,Comments,Licensekey,Ordernumber,Priceperlicense,Nrlicenses,Orderdate) VALUES(@LicenseidID,@Comments,@Licensekey,@Ordernumber,@Priceperlicense,@Nrlicenses,@Orderdate)",
                        out orderId,
                        DB.NewDBParameter("@LicenseidID", licenseid),
                        DB.NewDBParameter("@Comments", orderComments),
                        DB.NewDBParameter("@Licensekey", licenseKey),
                        DB.NewDBParameter("@Ordernumber", orderNumber),
                        DB.NewDBParameter("@Priceperlicense", pricePerLicense),
                        DB.NewDBParameter("@Nrlicenses", perLicense),
                        DB.NewDBParameter("@Orderdate", General.GetSaveDate(dateline)));
                }
                else if (context.Request["to"] != "sql")
                {
                    DB.ExecuteInsert(
                        "INSERT INTO tblOSSublicensesOrders(OSLicenseidID,Comments,Licensekey,Ordernumber,Priceperlicense,Nrlicenses,Orderdate) VALUES(@OSLicenseidID,@Comments,@Licensekey,@Ordernumber,@Priceperlicense,@Nrlicenses,@Orderdate)",
                        out orderId,
                        DB.NewDBParameter("@OSLicenseidID", licenseid),
                        DB.NewDBParameter("@Comments", orderComments),
                        DB.NewDBParameter("@Licensekey", licenseKey),
                        DB.NewDBParameter("@Ordernumber", orderNumber),
                        DB.NewDBParameter("@Priceperlicense", pricePerLicense),
                        DB.NewDBParameter("@Nrlicenses", perLicense),
                        DB.NewDBParameter("@Orderdate", General.GetSaveDate(dateline)));
                }
                else
                {
                    string table;

                    // SQL orders are split across two tables. type=server uses the server orders
                    // table and keeps serverOrder 1. Anything else uses tblSqlLicensesOrders with
                    // serverOrder 0. Getsqlorders later merges both tables and marks each row with
                    // this flag.
                    if (context.Request["type"] == "server")
                    {
                        table = "tblSqlLicensesServerOrders";
                    }
                    else
                    {
                        table = "tblSqlLicensesOrders";
                        serverOrder = 0;
                    }

                    // The table name is spliced into the SQL, but it can only be one of the two
                    // literals chosen above. SQL orders store no license key.
                    DB.ExecuteInsert(
                        "INSERT INTO " + table + "(LicenseID,Comments,Ordernumber,Priceperlicense,Nrlicenses,Orderdate) VALUES(@LicenseID,@Comments,@Ordernumber,@Priceperlicense,@Nrlicenses,@Orderdate)",
                        out orderId,
                        DB.NewDBParameter("@LicenseID", licenseid),
                        DB.NewDBParameter("@Comments", orderComments),
                        DB.NewDBParameter("@Ordernumber", orderNumber),
                        DB.NewDBParameter("@Priceperlicense", pricePerLicense),
                        DB.NewDBParameter("@Nrlicenses", perLicense),
                        DB.NewDBParameter("@Orderdate", General.GetSaveDate(dateline)));
                }

                // The price is re-read from the decimal and formatted, so the client shows the
                // normalized value rather than the typed text.
                string priceFormatted = FormatCurrency(pricePerLicense.ToString());
                string[] orderdata;

                // The row layout depends on the family. SQL rows start with the serverOrder flag
                // and have no license key. The other rows end with the key, then the new order id.
                if (context.Request["to"] != "sql")
                {
                    orderdata = new[] {
                                                dateline,
                                                perLicense.ToString(),
                                                priceFormatted,
                                                orderNumber,
                                                orderComments,
                                                licenseKey,
                                                orderId.ToString() 
                                            };
                }
                else
                {
                    // Example: a server order of 3 licenses at 500 gives ["1", date, "3", "500",
                    // number, comments, id].
                    orderdata = new[] {
                                                serverOrder.ToString(),
                                                dateline,
                                                perLicense.ToString(),
                                                priceFormatted,
                                                orderNumber,
                                                orderComments,
                                                orderId.ToString()
                                            };
                }

                jsonresult.AddedRows.Add(orderdata);
            }
            catch (SqlCeException ex)
            {
                if (ex.NativeError == 25005)
                {
                    jsonresult.Emsg = "Invalid order date.";
                    jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });
                }

                jsonresult.Error = true;
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());
        }

        /// <summary>
        /// Formats a price string in the current culture's currency format without the symbol, and
        /// drops a zero fractional part.
        /// </summary>
        private static string FormatCurrency(string priceString)
        {
            // decimal.Parse uses the current culture and throws on unparseable text. C2 always
            // gives two decimals, and the symbol is then removed and spaces trimmed. Example in
            // en-US: 500 gives "$500.00", then "500.00".
            string tempPrice = string.Format("{0:C2}", decimal.Parse(priceString)).Replace(NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty).Trim();

            // Cutting three characters removes the decimal separator and the two zeros. Example:
            // "500.00" becomes "500" and "1,200.00" becomes "1,200", while "12.50" is left as it
            // is.
            if (tempPrice.EndsWith("00"))
            {
                tempPrice = tempPrice.Substring(0, tempPrice.Length - 3);
            }

            return tempPrice;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes one software license order by LicensesuborderID. It writes no response, and a
        /// bad id propagates as an exception.
        /// </summary>
        private static void Delorder()
        {
            int orderid = int.Parse(HttpContext.Current.Request["LicensesuborderID"]);

            DB.ExecuteNonQuery(
                "DELETE FROM tblSublicensesOrders WHERE LicensesuborderID=@LicensesuborderID",
                DB.NewDBParameter("@LicensesuborderID", orderid));
        }

        #endregion

        #region Edit

        /// <summary>
        /// Updates one software license order. It follows the same field fallback, date check and
        /// error handling as EditOsOrder, but on tblSublicensesOrders.
        /// </summary>
        private static void EditOrder()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();

            try
            {

                int intid = int.Parse(context.Request["LicensesuborderID"]);
                // As in EditOsOrder, a field missing from the request takes the value of the
                // edited cell from "value".
                string orderComments = context.Request["Comments"] ?? context.Request["value"];
                string licenseKey = context.Request["Licensekey"] ?? context.Request["value"];
                string orderNumber = context.Request["Ordernumber"] ?? context.Request["value"];

                var converter = new Extensions.StringToDecimalConverter();
                string price = context.Request["Priceperlicense"] ?? context.Request["value"];
                decimal pricePerLicense = converter.ConvertPositivePrice(price);

                int perLicense = int.Parse(context.Request["Nrlicenses"] ?? context.Request["value"]);
                string dateline = context.Request["Orderdate"] ?? context.Request["value"];

                if (string.IsNullOrWhiteSpace(dateline) || General.GetSaveDate(dateline) == DBNull.Value)
                    throw new CustomException("Invalid order date.", "");

                DB.ExecuteNonQuery(
                    "UPDATE tblSublicensesOrders SET Comments=@Comments,Licensekey=@Licensekey,Ordernumber=@Ordernumber,Priceperlicense=@Priceperlicense,Nrlicenses=@Nrlicenses,Orderdate=@Orderdate WHERE LicensesuborderID=@LicensesuborderID",
                    DB.NewDBParameter("@LicensesuborderID", intid),
                    DB.NewDBParameter("@Comments", orderComments),
                    DB.NewDBParameter("@Licensekey", licenseKey),
                    DB.NewDBParameter("@Ordernumber", orderNumber),
                    DB.NewDBParameter("@Priceperlicense", pricePerLicense),
                    DB.NewDBParameter("@Nrlicenses", perLicense),
                    DB.NewDBParameter("@Orderdate", General.GetSaveDate(dateline)));

                // Echoes the posted cell value back for display.
                jsonresult.AddedRows.Add(new[] { context.Request["value"] });


            }
            catch (SqlCeException ex)
            {
                if (ex.NativeError == 25005)
                {
                    jsonresult.Emsg = "Invalid order date.";
                    jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });
                }

                jsonresult.Error = true;
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());

        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes a single name/version sublicense by LicenseSubID. The parent license stays even
        /// if this was its last sublicense.
        /// </summary>
        private static void Delsoftware()
        {
            int intsid = int.Parse(HttpContext.Current.Request["LicenseSubID"]);

            DB.ExecuteNonQuery(
                "DELETE FROM tblSublicenses WHERE LicensesubID=@LicensesubID",
                DB.NewDBParameter("@LicensesubID", intsid));
        }

        #endregion

        #region Edit

        /// <summary>
        /// Updates the name and version of one software sublicense from an inline edit. A clash
        /// with an existing name/version pair is reported as a duplicate.
        /// </summary>
        private static void Editsoftware()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;

            try
            {
                int intsid = int.Parse(context.Request["LicenseSubID"]);

                // Either field falls back to "value" when its own key is missing, so editing only
                // the version cell leaves name set from its own key.
                string version = context.Request["softwareVersion"] ?? context.Request["value"];
                string name = context.Request["softwareName"] ?? context.Request["value"];

                // Decoding happens after the fallback, so entities in either source are turned
                // into plain text before storage.
                name = context.Server.HtmlDecode(name);
                version = context.Server.HtmlDecode(version);

                DB.ExecuteNonQuery(
                    "UPDATE tblSublicenses SET softwareName=@softwareName, softwareVersion=@softwareVersion "
                    + "WHERE LicensesubID=@LicensesubID",
                    DB.NewDBParameter("@LicensesubID", intsid),
                    DB.NewDBParameter("@softwareName", name),
                    DB.NewDBParameter("@softwareVersion", version));

                // The undecoded "value" is echoed back, not the decoded name or version.
                jsonresult.AddedRows.Add(new[] { context.Request["value"] });

            }
            catch (SqlException ex)
            {
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });

                jsonresult.Error = true;

                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonresult.Emsg = "This sublicense already exists! \n Please enter a unique sublicense.";
                }
                else
                {
                    jsonresult.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException ex)
            {
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });

                jsonresult.Error = true;

                if (ex.Errors[0].NativeError == 25016)
                {
                    jsonresult.Emsg = "This sublicense already exists! \n Please enter a unique sublicense.";
                }
                else
                {
                    jsonresult.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());

        }

        #endregion

        #region Save

        /// <summary>
        /// Saves the software license header form on postback. Unlike Saveosinfo, it also stores
        /// the contract flag, the expiration date and the license type.
        /// </summary>
        private static void Saveinfo()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();

            try
            {
                int intosid = int.Parse(context.Request["id"]);

                string comments = context.Request["Comments"];
                string licensecontact = context.Request["LicenseContact"];
                // An HTML checkbox posts "on" only when checked, so an absent key, or any other
                // value, stores 0.
                int licensecontract = context.Request["LicenseContract"] == "on" ? 1 : 0;
                // A missing or empty expiration stores NULL. Otherwise General.GetSaveDate's
                // result is stored, and DBNull.Value from it also ends up as NULL.
                object licenseExpiration = context.Request["LicenseExpiration"] == null || context.Request["LicenseExpiration"] == "" ? DBNull.Value : General.GetSaveDate(context.Request["LicenseExpiration"]);
                string licenseowner = context.Request["LicenseOwner"];
                // The license type is required. Missing or non-numeric text throws, and the catch
                // below reports it as Emsg.
                int licensetype = int.Parse(context.Request["LicenseType"]);
                string licensetypecomments = context.Request["LicenseTypeComments"];

                var converter = new Extensions.StringToDecimalConverter();
                decimal pricePerLicense = converter.ConvertPositivePrice(context.Request["Priceperlicense"]);

                DB.ExecuteNonQuery(
                    "UPDATE tblLicenses SET Comments=@Comments,LicenseContact=@LicenseContact,LicenseContract=@LicenseContract,LicenseExpiration=@LicenseExpiration,LicenseOwner=@LicenseOwner"
                    + ",LicenseType=@licensetype,LicenseTypeComments=@licensetypecomments, Priceperlicense=@Priceperlicense WHERE LicenseidID=@LicenseidID",
                    DB.NewDBParameter("@LicenseidID", intosid),
                    DB.NewDBParameter("@Comments", comments),
                    DB.NewDBParameter("@LicenseContact", licensecontact),
                    DB.NewDBParameter("@LicenseContract", licensecontract),
                    DB.NewDBParameter("@LicenseExpiration", licenseExpiration),
                    DB.NewDBParameter("@LicenseOwner", licenseowner),
                    DB.NewDBParameter("@licensetype", licensetype),
                    DB.NewDBParameter("@licensetypecomments", licensetypecomments),
                    DB.NewDBParameter("@Priceperlicense", pricePerLicense));
            }
            catch (Exception ex)
            {
                jsonresult.Error = true;
                jsonresult.Emsg = ex.Message;
            }
            // As in Saveosinfo, the result is serialized with JSONHelper.ToJSON, and a successful
            // save carries no rows.
            context.Response.Write(JSONHelper.ToJSON(jsonresult));
        }

        /// <summary>
        /// Turns a date string into the current user's date format and keeps only the first ten
        /// characters. Text that does not parse gives an empty string.
        /// </summary>
        public static string FormatDateTime(string date)
        {
            var context = HttpContext.Current;
            DateTime datetime;

            // DateTime.TryParse uses the current culture, so the same text can parse differently
            // under another culture.
            if (DateTime.TryParse(date, out datetime))
            {
                // Requires Session["Webuser"] to hold a WebUser, and its DateTimeFormat must
                // produce at least ten characters. Example: "dd/MM/yyyy HH:mm" keeps only the
                // ten-character date part.
                return string.Format("{0:" + ((WebUser)context.Session["Webuser"]).DateTimeFormat + "}", datetime).Substring(0, 10);
            }

            return "";
        }

        #endregion

        #region GetInfo
        /// <summary>
        /// Loads one SQL license row and the list of SQL license types. Unlike Showdetails, no join
        /// is used, and errors are reported as a 500 status while the page keeps rendering.
        /// </summary>
        private static void GetSqlInfo(ref DataTable dtresults, ref DataTable licensetypes)
        {
            var context = HttpContext.Current;

            try
            {
                // The id check is inside the try, so a parse failure below also ends up as a 500
                // with the exception message.
                if (context.Request["id"] == "")
                {
                    return;
                }

                int intlicenseid = int.Parse(context.Request["id"]);

                dtresults =
                    DB.ExecuteDataset(
                        "SELECT * FROM  tblSqlLicenses WHERE LicenseID=@LicenseID",
                        DB.NewDBParameter("@LicenseID", intlicenseid));

                // Loaded only when the license query succeeded, from tsysSqlLicenseTypes rather
                // than tsyslicensetype.
                licensetypes =
                    DB.ExecuteDataset("SELECT * FROM tsysSqlLicenseTypes ORDER BY LicenseType");
            }
            catch (Exception ex)
            {
                // The status and message are written into the same response the page will go on to
                // render, since nothing here ends it.
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }
        #endregion

        #region GetSQLLicenseslist
        /// <summary>
        /// Serves DataTables paging for the SQL Server instances on active assets that are not yet
        /// covered by any tblSqlSubServers row. It uses the same hand-built JSON and in-memory
        /// paging as Getsoftwarelist.
        /// </summary>
        private static void GetSQLLicenseslist()
        {
            var results = new StringBuilder();
            var context = HttpContext.Current;
            string columnsorder;
            string jsondata;

            int sEcho = int.Parse(context.Request.Params["sEcho"]);
            int displayLength = int.Parse(context.Request.Params["iDisplayLength"]);
            int displayStart = int.Parse(context.Request.Params["iDisplayStart"]);
            string psearch1 = "%" + context.Request["sSearch_1"] + "%";
            string psearch2 = "%" + context.Request["sSearch_2"] + "%";
            string psearch3 = "%" + context.Request["sSearch_3"] + "%";
            string columnsortorder = context.Request["sSortDir_0"];
            string lowerprice = "";
            string upperprice = "";

            results.Clear();
            string searchquery = "";
            searchquery += lowerprice;
            searchquery += upperprice;
            // Only the three column filters apply. There is no global sSearch term here.
            searchquery += " tblSqlServers.displayVersion LIKE @p1 AND tblSqlServers.skuName LIKE @p2 AND tblAssets.AssetName LIKE @p3 ";
            // Coverage is a LIKE match, so a stored Name or AssetName can hold wildcards. Example:
            // a subserver row with Name "X %" hides every instance whose version is "X", whatever
            // its skuName.
            searchquery += " AND NOT EXISTS(SELECT Name, AssetName FROM tblSqlSubServers WHERE (tblSqlServers.displayVersion + ' ' + tblSqlServers.skuName) LIKE Name AND tblAssets.AssetName LIKE AssetName) ";

            // The implicit joins keep only servers whose asset exists and has State 1. DISTINCT
            // collapses repeated version, skuName and asset triples.
            searchquery = "Select distinct tblSqlServers.displayVersion, tblSqlServers.skuName, tblAssets.AssetName From tblSqlServers, tblAssets, tblAssetCustom WHERE tblSqlServers.AssetID = tblAssets.AssetID AND tblAssets.AssetID = tblAssetCustom.AssetID AND tblAssetCustom.State = 1 AND " + searchquery;
            string columnsortorderno = context.Request["iSortCol_0"];
            // Only index 0 or 1 picks a specific column. Every other value, including a missing
            // one, sorts by AssetName.
            switch (columnsortorderno)
            {
                case "0":
                    searchquery = searchquery + "ORDER BY tblSqlServers.displayVersion";
                    break;
                case "1":
                    searchquery = searchquery + "ORDER BY tblSqlServers.skuName";
                    break;
                default:
                    searchquery = searchquery + "ORDER BY tblAssets.AssetName";
                    break;
            }
            // As in Getsoftwarelist, anything other than "desc" sorts ascending.
            searchquery = searchquery + (columnsortorder == "desc" ? " DESC" : " ASC");

            var dtresults = DB.ExecuteDataset(
                searchquery,
                DB.NewDBParameter("@p1", psearch1),
                DB.NewDBParameter("@p2", psearch2),
                DB.NewDBParameter("@p3", psearch3));

            int totalrecords = dtresults.Rows.Count;

            results.Clear();
            jsondata = string.Empty;

            int filteredrecords = totalrecords;
            int filteredTotal = totalrecords;

            // Rows are sliced after the full query, and both totals below equal the full filtered
            // count.
            foreach (DataRow row in dtresults.AsEnumerable().Skip(displayStart).Take(displayLength))
            {
                results.Append('{');
                // Every row gets DT_RowId 0, so rows are not told apart by id. The client
                // identifies them by their cell values.
                results.Append(string.Format("\"DT_RowId\":{0},", 0));
                results.Append(string.Format("\"0\":{0},", JSONHelper.ToJSON("<input type=\"checkbox\" class=\"chksqlserv\"/>")));
                results.Append(string.Format("\"1\":{0},", JSONHelper.ToJSON(HttpUtility.HtmlEncode(row["displayVersion"].ToString()))));
                results.Append(string.Format("\"2\":{0},", JSONHelper.ToJSON(HttpUtility.HtmlEncode(row["skuName"].ToString()))));
                results.Append(string.Format("\"3\":{0},", JSONHelper.ToJSON(HttpUtility.HtmlEncode(row["AssetName"].ToString()))));
                results.Append("\"4\":\"\"");
                results.Append("},");
            }
            jsondata = results.ToString();
            // Drops the trailing comma after the last row, when there is one.
            if (jsondata.Length > 1)
                jsondata = jsondata.Remove(jsondata.Length - 1);
            //send the results back to the browser
            results.Clear();
            results.Append('{');
            results.Append("\"sEcho\": ");
            results.Append(sEcho);
            results.Append(',');
            results.Append("\"iTotalRecords\": ");
            results.Append(filteredTotal);
            results.Append(',');
            results.Append("\"iTotalDisplayRecords\": ");
            results.Append(filteredrecords);
            results.Append(',');

            results.Append("\"aaData\": [");
            results.Append(jsondata);
            results.Append(']');

            results.Append('}');

            jsondata = results.ToString();
            context.Response.Clear();
            context.Response.Write(jsondata);
            // Ends the response so the page does not render after the JSON.
            context.Response.End();
        }
        #endregion

        #region AddSqlLicense
        /// <summary>
        /// Creates a new SQL license from a single posted name with fixed starting values, and
        /// answers with the name and the new id.
        /// </summary>
        private static void AddSQLLicense()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;

            // Here "selected" is a plain name, not JSON as in Addos or Addsoftware.
            string selected = context.Request["selected"];

            // An empty name returns without writing any response. A missing key gives null, which
            // passes this check and is inserted as the name.
            if (selected == "")
            {
                return;
            }

            try
            {
                int licenseid;

                // LicenseExpiration starts as the server's current time. Savesqlinfo only changes
                // it when a date is posted.
                DB.ExecuteInsert(
                    "INSERT INTO tblSqlLicenses(LicenseType, PricePerServer, NrOfTerms, PricePerTerm, Name, SharedCAL, LicenseExpiration) VALUES(1, 500, 0, 500, @name, 0, @date)",
                    out licenseid,
                    DB.NewDBParameter("@name", selected),
                    DB.NewDBParameter("@date", DateTime.Now));
                jsonresult.AddedRows.Add(new[] { selected, licenseid.ToString(CultureInfo.InvariantCulture) });
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");

                jsonresult.Error = true;
                jsonresult.Emsg = ex.Message;
                jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });
            }

            context.Response.Write(jsonresult.GetJson());
        }
        #endregion

        #region DelSqlLicense
        /// <summary>
        /// Deletes the SQL license row with the given LicenseID. Its orders, documents and
        /// subservers are not touched here. Errors become a 500 with the message.
        /// </summary>
        private static void DelSqlLicense()
        {
            var context = HttpContext.Current;

            try
            {
                int intosid = int.Parse(context.Request["LicenseID"]);

                DB.ExecuteNonQuery(
                    "DELETE tblSqlLicenses WHERE LicenseID=@LicenseID",
                    DB.NewDBParameter("@LicenseID", intosid));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }
        #endregion

        #region Savesqlinfo
        /// <summary>
        /// Saves the SQL license form on postback. Which price fields are stored depends on the
        /// license type.
        /// </summary>
        private static void Savesqlinfo()
        {
            var context = HttpContext.Current;
            int licensetypeSQL;
            var jsonresult = new JsReturnObject();

            try
            {
                int intsqlid = int.Parse(context.Request["id"]);

                licensetypeSQL = int.Parse(context.Request["LicenseTypeSQL"]);
                string licensetypecomments = context.Request["LicenseTypeComments"];
                // As with the other checkboxes, only the posted "on" stores 1.
                int sharedcals = context.Request["SharedCALs"] == "on" ? 1 : 0;
                // A missing NrOfTerms defaults to 0, but an empty string still reaches int.Parse
                // and throws.
                int nrofterms = int.Parse(context.Request["NrOfTerms"] ?? "0");
                string licensecontact = context.Request["LicenseContact"];
                string licenseowner = context.Request["LicenseOwner"];
                string comments = context.Request["Comments"];
                // The value is "" when no date is posted, otherwise whatever General.GetSaveDate
                // returns. It is held as dynamic because these two types differ, and it drives the
                // SET clause below.
                dynamic licenseExpiration = context.Request["LicenseExpirationSQL"] == null || context.Request["LicenseExpirationSQL"] == "" ? "" : General.GetSaveDate(context.Request["LicenseExpirationSQL"]);

                decimal pricePerLicense;
                // Only FullLicenseServer and PerLicense types read PriceperlicenseSQL into
                // PricePerServer. Every other type stores 0, whatever was posted.
                switch (licensetypeSQL)
                {
                    // Server based license levels
                    case ((int)PopupSQL.LicenseTypes.FullLicenseServer):
                    case ((int)PopupSQL.LicenseTypes.PerLicense):
                        string priceperserver = context.Request["PriceperlicenseSQL"];

                        var converter = new Extensions.StringToDecimalConverter();
                        pricePerLicense = converter.ConvertPositivePrice(priceperserver);
                        break;
                    default:
                        pricePerLicense = 0;
                        break;
                }

                decimal pricePerTerm;
                // FullLicenseServer stores a term price of 0. Every other type, PerLicense
                // included, takes PricePerTerm from the request. Example: PerLicense stores both
                // prices, FullLicenseServer only the server price.
                if (licensetypeSQL == ((int)PopupSQL.LicenseTypes.FullLicenseServer))
                {
                    pricePerTerm = 0;
                }
                else
                {
                    string priceperterm = context.Request["PricePerTerm"];
                    var converter = new Extensions.StringToDecimalConverter();
                    pricePerTerm = converter.ConvertPositivePrice(priceperterm);
                }

                // When the expiration is "", or DBNull.Value (whose ToString is also empty), the
                // LicenseExpiration assignment is left out, so the stored date keeps its value.
                // The @licenseExpiration parameter is still passed in that case.
                DB.ExecuteNonQuery(
                    "UPDATE tblSqlLicenses "
                    + "SET PricePerServer=@PricePerServer, LicenseType=@licensetype, LicenseTypeComments=@licensetypecomments, SharedCAL=@sharedCAL, NrOfTerms=@nrofterms, PricePerTerm=@priceperterm, Comments=@Comments, LicenseContact=@LicenseContact, LicenseOwner=@LicenseOwner"
                    + (licenseExpiration.ToString() == "" ? "" : ", LicenseExpiration=@licenseExpiration")
                    + " WHERE LicenseID=@LicenseID",
                    DB.NewDBParameter("@LicenseID", intsqlid),
                    DB.NewDBParameter("@PricePerServer", pricePerLicense),
                    DB.NewDBParameter("@licensetype", licensetypeSQL),
                    DB.NewDBParameter("@licensetypecomments", licensetypecomments),
                    DB.NewDBParameter("@sharedCAL", sharedcals),
                    DB.NewDBParameter("@nrofterms", nrofterms),
                    DB.NewDBParameter("@priceperterm", pricePerTerm),
                    DB.NewDBParameter("@Comments", comments),
                    DB.NewDBParameter("@LicenseContact", licensecontact),
                    DB.NewDBParameter("@LicenseOwner", licenseowner),
                    DB.NewDBParameter("@licenseExpiration", licenseExpiration));
            }
            catch (Exception exc)
            {
                jsonresult.Error = true;
                jsonresult.Emsg = exc.Message;
                // Here every exception is logged, CustomException included, and also returned as
                // Emsg.
                ErrorLogging.LogToFile(exc, "");
            }
            context.Response.Write(JSONHelper.ToJSON(jsonresult));
        }

        #endregion

        #region Getsqldocs
        /// <summary>
        /// Returns the documents of one SQL license, keyed by LicenseID. Errors become a 500 with
        /// the message.
        /// </summary>
        private static void Getsqldocs(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            try
            {
                if (context.Request["id"] == "")
                {
                    return;
                }

                int intlid = int.Parse(context.Request["id"]);

                dtresults = DB.ExecuteDataset(
                    "SELECT * FROM tblSqlLicenseDocs WHERE LicenseID=@LicenseID",
                    DB.NewDBParameter("@LicenseID", intlid));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }
        #endregion

        #region Delsqldoc
        /// <summary>
        /// Deletes a SQL license document row and then its file, using the same
        /// "&lt;guid&gt;_&lt;name&gt;" naming as the other document kinds.
        /// </summary>
        private static void Delsqldoc()
        {
            var context = HttpContext.Current;

            try
            {
                // The guid comes from LicensedocID. The OS and software handlers use
                // LicensesubdocID.
                string doclink = context.Request["LicensedocID"];

                var doc = DB.ExecuteDataset(
                    "SELECT * FROM tblSqlLicenseDocs WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Doclink", doclink));

                if (doc.Rows.Count != 0)
                {
                    string filename = doc.Rows[0]["Doclink"] + "_" + doc.Rows[0]["Docname"];

                    DB.ExecuteNonQuery(
                      "DELETE FROM tblSqlLicenseDocs WHERE Doclink=@Doclink",
                      DB.NewDBParameter("@Doclink", doclink));

                    System.IO.File.Delete(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.LicenseDocs) + filename);
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }
        #endregion

        #region Getsqldocfile
        /// <summary>
        /// Streams a SQL license document by its Doclink guid, with the same browser-dependent file
        /// name header as Getdocfile.
        /// </summary>
        private static void Getsqldocfile()
        {
            var context = HttpContext.Current;

            try
            {
                var video = context.Request["id"];

                var doc = DB.ExecuteDataset(
                    "SELECT * FROM tblSqlLicenseDocs WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Doclink", video));

                // A missing row throws on Rows[0], which the bare catch below turns into a 500
                // response.
                string filename = doc.Rows[0]["Doclink"] + "_" + doc.Rows[0]["Docname"];

                if (context.Request.Browser.Type.ToUpper().Contains("INTERNETEXPLORER") || context.Request.Browser.Type.ToUpper().Contains("IE"))
                {
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString(doc.Rows[0]["Docname"].ToString()) + "\"");
                }
                else
                {
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + doc.Rows[0]["Docname"] + "\"");
                }

                context.Response.ContentType = "application/octet-stream";

                context.Response.TransmitFile(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.LicenseDocs) + filename);

            }
            catch
            {
                context.Response.StatusCode = 500;
                context.Response.Write("Error during getting file");
            }
        }
        #endregion

        #region Getsqlorders
        /// <summary>
        /// Returns the orders of one SQL license from both order tables as one table, with a
        /// ServerOrder column that tells which table each row came from.
        /// </summary>
        private static void Getsqlorders(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            try
            {
                if (context.Request["id"] == "")
                {
                    return;
                }

                int intlid = int.Parse(context.Request["id"]);

                dtresults = DB.ExecuteDataset(
                    "SELECT * FROM tblSqlLicensesOrders WHERE LicenseID=@LicenseID",
                    DB.NewDBParameter("@LicenseID", intlid));

                // The extra column is typed bool. The 0 and 1 assigned below are stored as false
                // and true.
                dtresults.Columns.Add("ServerOrder", typeof(bool));

                foreach (DataRow row in dtresults.Rows)
                {
                    // Rows from tblSqlLicensesOrders are marked 0. Delsqlorder and EditSqlOrder
                    // receive this flag back as "serverorder".
                    row["ServerOrder"] = 0;
                }

                var serverorders = DB.ExecuteDataset(
                    "SELECT * FROM tblSqlLicensesServerOrders WHERE LicenseID=@LicenseID",
                    DB.NewDBParameter("@LicenseID", intlid));

                serverorders.Columns.Add("ServerOrder", typeof(bool));

                foreach (DataRow row in serverorders.Rows)
                {
                    row["ServerOrder"] = 1;
                }

                // Merge brings the server orders into dtresults, so the caller gets both sets in
                // one table, each row keeping its flag.
                dtresults.Merge(serverorders);
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }
        #endregion

        #region Delsqlorder
        /// <summary>
        /// Deletes one SQL order. "serverorder" chooses the table, and must be "1" for a server
        /// order. Any other value targets tblSqlLicensesOrders.
        /// </summary>
        private static void Delsqlorder()
        {
            var context = HttpContext.Current;

            try
            {
                int orderid = int.Parse(context.Request["Licenseorderid"]);

                // A missing serverorder makes the ToString call throw NullReferenceException,
                // which becomes a 500 response.
                if (context.Request["serverorder"].ToString(CultureInfo.InvariantCulture) == "1")
                {
                    DB.ExecuteNonQuery(
                      "DELETE tblSqlLicensesServerOrders WHERE Licenseorderid=@Licenseorderid",
                      DB.NewDBParameter("@Licenseorderid", orderid));
                }
                else
                {
                    DB.ExecuteNonQuery(
                      "DELETE tblSqlLicensesOrders WHERE Licenseorderid=@Licenseorderid",
                      DB.NewDBParameter("@Licenseorderid", orderid));
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }
        #endregion

        #region Edittblsqllicenses
        /// <summary>
        /// Renames a SQL license from an inline edit. There is no duplicate-name special case;
        /// every error goes to General.CatchException.
        /// </summary>
        private static void Edittblsqllicenses()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();

            try
            {
                string name = context.Request["value"];
                int intid = int.Parse(context.Request["LicenseID"]);

                DB.ExecuteNonQuery(
                    "UPDATE tblSqllicenses SET Name=@Name WHERE LicenseID=@LicenseID",
                    DB.NewDBParameter("@LicenseID", intid),
                    DB.NewDBParameter("@Name", name));

                jsonresult.AddedRows.Add(new[] { name });

            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }
            context.Response.Write(jsonresult.GetJson());
        }
        #endregion

        #region EditSqlOrder
        /// <summary>
        /// Updates one SQL order in whichever table "serverorder" names. It follows the same field
        /// fallback and date checks as EditOsOrder, without a license key.
        /// </summary>
        private static void EditSqlOrder()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();
            try
            {
                int intid = int.Parse(context.Request["Licenseorderid"]);
                string orderComments = context.Request["Comments"] ?? context.Request["value"];
                string orderNumber = context.Request["Ordernumber"] ?? context.Request["value"];

                var converter = new Extensions.StringToDecimalConverter();
                string stringPrice = context.Request["Priceperlicense"] ?? context.Request["value"];
                decimal pricePerLicense = converter.ConvertPositivePrice(stringPrice);

                int perLicense = int.Parse(context.Request["Nrlicenses"] ?? context.Request["value"]);
                string dateline = context.Request["Orderdate"] ?? context.Request["value"];

                if (string.IsNullOrWhiteSpace(dateline) || General.GetSaveDate(dateline) == DBNull.Value)
                    throw new CustomException("Invalid order date.", "");

                // Only "1" selects the server order table, matching the flag set by Getsqlorders
                // and Addorder. The name is one of two fixed literals before it is spliced into
                // the SQL.
                string table = context.Request["serverorder"].ToString(CultureInfo.InvariantCulture) == "1"
                           ? "tblSqlLicensesServerOrders"
                           : "tblSqlLicensesOrders";

                DB.ExecuteNonQuery(
                    "UPDATE " + table + " SET Comments=@Comments,Ordernumber=@Ordernumber,Priceperlicense=@Priceperlicense,Nrlicenses=@Nrlicenses,Orderdate=@Orderdate WHERE Licenseorderid=@Licenseorderid",
                    DB.NewDBParameter("@Licenseorderid", intid),
                    DB.NewDBParameter("@Comments", orderComments),
                    DB.NewDBParameter("@Ordernumber", orderNumber),
                    DB.NewDBParameter("@Priceperlicense", pricePerLicense),
                    DB.NewDBParameter("@Nrlicenses", perLicense),
                    DB.NewDBParameter("@Orderdate", General.GetSaveDate(dateline)));

                jsonresult.AddedRows.Add(new[] { context.Request["value"] });
            }
            catch (SqlCeException ex)
            {
                if (ex.NativeError == 25005)
                {
                    jsonresult.Emsg = "Invalid order date.";
                    jsonresult.AddedRows.Add(new[] { context.Request["originalvalue"] });
                }

                jsonresult.Error = true;
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());

        }
        #endregion

        #region Docstablesql
        /// <summary>
        /// Saves an inline edit of a SQL document comment. The key is LicensedocID, the same one
        /// Delsqldoc uses.
        /// </summary>
        private static void Docstablesql()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();

            try
            {

                string doclink = context.Request["LicensedocID"];
                string newcomment = context.Request["value"];

                DB.ExecuteNonQuery(
                    "UPDATE tblSqlLicenseDocs SET Comments=@Comments WHERE Doclink=@Doclink",
                    DB.NewDBParameter("@Comments", newcomment),
                    DB.NewDBParameter("@Doclink", doclink));

                jsonresult.AddedRows.Add(new[] { newcomment });
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());
        }
        #endregion

        #region GetSqlServers
        /// <summary>
        /// Loads the subserver rows of one SQL license. Rows whose Name contains '%' act as
        /// patterns: they remove the plain rows they match and are then listed after the rest.
        /// </summary>
        private static void GetSqlServers(ref DataTable dtresults)
        {
            var context = HttpContext.Current;

            try
            {
                if (context.Request["id"] == "")
                {
                    return;
                }

                int id = int.Parse(context.Request["id"]);

                // The first query reads every subserver of the license. Only its wildcard rows are
                // needed, for the filter and for the rows added back at the end.
                var customSubServers = DB.ExecuteDataset(
                    "SELECT * FROM tblSqlSubServers WHERE LicenseID=@LicenseID ORDER BY SubServerID ASC",
                    DB.NewDBParameter("@LicenseID", id));

                // The second query starts from the same license filter and gets one NOT LIKE
                // clause per wildcard row, with parameters named @Name0, @Name1 and so on.
                string selectCommand = "SELECT * FROM tblSqlSubServers WHERE LicenseID=@LicenseID ";
                var parameters = new List<IDbDataParameter> { DB.NewDBParameter("@LicenseID", id) };
                int nameIndex = 0;

                foreach (DataRow sub in customSubServers.Rows)
                {
                    // Example: rows "A 1", "A 2" and "A %". The pattern "A %" removes all three
                    // from the second query, itself included, and the loop at the end adds back
                    // only "A %".
                    if (sub["Name"].ToString().IndexOf('%') > -1)
                    {
                        string parameterName = "@Name" + nameIndex++;
                        selectCommand += "AND Name NOT LIKE " + parameterName + " ";
                        parameters.Add(DB.NewDBParameter(parameterName, sub["Name"].ToString()));
                    }
                }

                // The result keeps SubServerID order for the plain rows that no pattern matches.
                dtresults = DB.ExecuteDataset(
                    selectCommand + "ORDER BY SubServerID ASC",
                    parameters.ToArray());

                // Wildcard rows are appended after the ordered plain rows, so they always come
                // last whatever their ids.
                foreach (DataRow row in customSubServers.Rows)
                {
                    if (row["Name"].ToString().IndexOf('%') > -1)
                        dtresults.ImportRow(row);
                }
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }
        #endregion

        #region AddSqlServer
        /// <summary>
        /// Attaches the posted SQL Server instances to the license in "id". Each stored Name is
        /// "displayVersion skuName", the same concatenation that GetSQLLicenseslist and EditServers
        /// compare with.
        /// </summary>
        private static void AddSqlServer()
        {
            var jsonresult = new JsReturnObject();
            var context = HttpContext.Current;

            try
            {
                string assetname, skuname, displayversion;
                int intid = int.Parse(context.Request["id"]);

                var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                // "selected" is a JSON array of three-element arrays: display version, skuName,
                // asset name.
                var selected = (Array)ser.Deserialize(context.Request["selected"], typeof(object[]));

                foreach (object[] add in selected)
                {
                    displayversion = add.GetValue(0).ToString();
                    skuname = add.GetValue(1).ToString();
                    assetname = add.GetValue(2).ToString();

                    int subid;

                    // There is no per-item try block. The first failing insert stops the loop,
                    // earlier inserts stay, and General.CatchException receives the error.
                    DB.ExecuteInsert(
                        "INSERT INTO tblSqlSubServers(LicenseID,Name,AssetName) VALUES(@LicenseID,@name,@assetname)",
                        out subid,
                        DB.NewDBParameter("@LicenseID", intid),
                        DB.NewDBParameter("@name", displayversion + " " + skuname),
                        DB.NewDBParameter("@assetname", assetname));

                    // Each row returns the combined name, the new SubServerID in invariant digits,
                    // and the asset name.
                    jsonresult.AddedRows.Add(new[] { displayversion + " " + skuname, subid.ToString(CultureInfo.InvariantCulture), assetname });
                }
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());
        }
        #endregion

        #region EditServers
        /// <summary>
        /// Changes the name and asset pattern of one subserver, but refuses the change if any real
        /// server it would match is already matched by another subserver row.
        /// </summary>
        private static void EditServers()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();

            // As in the order editors, a field missing from the request takes "value". This
            // parsing runs before the try, so a bad SubServerID throws out of the method without a
            // JSON answer.
            string name = context.Request["Name"] ?? context.Request["value"];
            string assetname = context.Request["AssetName"] ?? context.Request["value"];
            int subid = int.Parse(context.Request["SubServerID"]);

            try
            {
                // Both values are used as LIKE patterns against real servers on assets. The inner
                // query collects servers already matched by other subserver rows, leaving out the
                // one being edited so it does not block itself.
                var chk = DB.ExecuteDataset(@"SELECT tblSqlServers.sqlServerId FROM tblSqlServers INNER JOIN tblAssets ON tblAssets.AssetID = tblSqlServers.AssetID 
                                    WHERE tblAssets.AssetName LIKE @AssetName AND tblSqlServers.displayVersion + ' ' + tblSqlServers.skuName LIKE @skuName AND
                                    tblSqlServers.sqlServerId IN (SELECT tblSqlServers.sqlServerId FROM tblAssets INNER JOIN
                                      tblSqlServers ON tblAssets.AssetID = tblSqlServers.AssetID INNER JOIN tblSqlSubServers ON tblAssets.AssetName LIKE tblSqlSubServers.AssetName AND 
                                      tblSqlServers.displayVersion + ' ' + tblSqlServers.skuName LIKE tblSqlSubServers.Name WHERE tblSqlSubServers.SubServerID <> @SubServerID)",
                                  DB.NewDBParameter("@AssetName", assetname),
                                  DB.NewDBParameter("@skuName", name),
                                  DB.NewDBParameter("@SubServerID", subid));

                // Any overlap rejects the whole edit with a CustomException, and the row is left
                // unchanged.
                if (chk.Rows.Count > 0)
                {
                    throw new CustomException("Some of these servers have already been added.", "");
                }

                // Runs only after the overlap check has passed.
                DB.ExecuteNonQuery(
                    "UPDATE tblSqlSubServers SET Name=@name, AssetName=@assetname WHERE SubServerID=@SubServerID",
                    DB.NewDBParameter("@SubServerID", subid),
                    DB.NewDBParameter("@name", name),
                    DB.NewDBParameter("@assetname", assetname));

                jsonresult.AddedRows.Add(new[] { context.Request["value"] });
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsonresult, ex, context.Request["originalvalue"]);
            }

            context.Response.Write(jsonresult.GetJson());

        }
        #endregion

        #region DelSqlServer
        /// <summary>
        /// Deletes one subserver row by SubServerID. Errors become a 500 with the message.
        /// </summary>
        private static void DelSqlServer()
        {
            var context = HttpContext.Current;

            try
            {
                int subid = int.Parse(context.Request["SubServerID"]);

                DB.ExecuteNonQuery(
                    "DELETE tblSqlSubServers WHERE SubServerID=@SubServerID",
                    DB.NewDBParameter("@SubServerID", subid));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
        }
        #endregion

        #region AddNewOS
        /// <summary>
        /// Writes nothing to the database. It echoes the posted OS name back as a single added row.
        /// </summary>
        private static void AddNewOS()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();
            string name = context.Request["addOS"];

            // With no addOS key the method returns without writing any response.
            if (name == null) return;

            try
            {
                // The name is echoed exactly as posted, with no trimming, decoding or length
                // check.
                jsonresult.AddedRows.Add(new[] { name });
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(ex.Message);
            }
            context.Response.Write(jsonresult.GetJson());
        }
        #endregion

        #region AddNewSoftware
        /// <summary>
        /// Validates a software name and version typed by hand and echoes them back as one row.
        /// Nothing is stored here.
        /// </summary>
        private static void AddNewSoftware()
        {
            var context = HttpContext.Current;
            var jsonresult = new JsReturnObject();
            var page = (Page)HttpContext.Current.Handler;
            string name = context.Request["name"];
            string version = context.Request["version"];

            // With no name key the method returns without writing any response. A present name
            // with a missing version makes version.Length throw, which the catch reports as Emsg.
            if (name == null) return;

            try
            {
                // Checks run in order, empty name, empty version, then the lengths, and the first
                // failure decides the message.
                if (name.Length == 0)
                    throw new CustomException("A name is required.", "");

                if (version.Length == 0)
                    throw new CustomException("A version is required.", "");


                // Limits: at most 300 characters for the name and 100 for the version. Example: a
                // 301-character name is rejected even when the version is valid.
                if (name.Length > 300)
                    throw new CustomException("The allowed max. length of the software name field is 300 characters.", "");

                if (version.Length > 100)
                    throw new CustomException("The allowed max. length of the software version field is 100 characters.", "");

                jsonresult.AddedRows.Add(new[] { name, version });
            }
            catch (Exception ex)
            {
                jsonresult.Error = true;
                jsonresult.Emsg = ex.Message;
            }
            // page.Response is the same response as context.Response for this request, so the JSON
            // goes into the page's output.
            page.Response.Write(jsonresult.GetJson());
        }
        #endregion
    }
}
