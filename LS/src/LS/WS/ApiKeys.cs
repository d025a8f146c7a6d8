/*
 * Manages the rows of the tsysApiKeys table for a web page. The parameterless Load checks the
 * current user's EditConfiguration permission, then picks an add, delete or edit handler from the
 * "action" request value. Each handler reads its fields from the request, runs one parameterized
 * SQL statement and writes a JsReturnObject as JSON to the response. On failure, that object
 * carries the exception message instead. The DataTable overload is separate: it fills the caller's
 * table with every key, sorted by description, for display.
 */
#region

using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using LS.Enums;
using LS.Exceptions;
using LS.WS.Exclude;

#endregion

namespace LS.WS
{
    /// <summary>
    ///   Summary description for API Keys functionality.
    /// </summary>
    public class ApiKeys
    {
        #region Public Methods and Operators

        /// <summary>
        ///   Processes API key requests by action.
        /// </summary>
        public static void Load()
        {
            var context = HttpContext.Current;
            var page = (Page) HttpContext.Current.Handler;

            // Runs before the switch, so the role check comes ahead of every branch, including the
            // invalid-action reply.
            User.Current().CheckRoleRedirect(Permission.EditConfiguration);

            // A missing "action" value is null, which matches no case and falls to the default
            // reply, as any unknown action does.
            switch (context.Request["action"])
            {
                case "addapikey":
                    // On a first, non-postback request nothing is written, so the page renders
                    // normally.
                    if (page.IsPostBack)
                    {
                        AddAPIKey();
                    }
                    break;
                case "deleteapikey":
                    // Delete runs only on postback, like add and edit.
                    if (page.IsPostBack)
                    {
                        DeleteAPIKey();
                    }
                    break;
                case "editapikey":
                    if (page.IsPostBack)
                    {
                        EditAPIKey();
                    }
                    break;
                default:
                    context.Response.Write("Invalid action.");
                    break;
            }
        }

        /// <summary>
        ///   Load of published API keys
        /// </summary>
        /// <param name="keys">
        ///   Data table of published API keys
        /// </param>
        public static void Load(ref DataTable keys)
        {
            GetKeys(ref keys);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Get key list from database
        /// </summary>
        /// <param name="keys">
        ///   Table of returned keys 
        /// </param>
        private static void GetKeys(ref DataTable keys)
        {
            // Replaces the caller's table reference with a new result set holding all columns of
            // every key.
            keys = DB.ExecuteDataset("SELECT * FROM tsysApiKeys ORDER BY description");
        }

        /// <summary>
        /// Adds API key to database
        /// </summary>
        private static void AddAPIKey()
        {
            var rObject = new JsReturnObject();
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            try
            {
                string description = context.Request["description"];
                string apiKey = context.Request["apikey"];

                int lastKey;
                // lastKey is filled by the insert and sent back to the client so it can address
                // the new row in later edits or deletes.
                DB.ExecuteInsert("INSERT tsysApiKeys ([key], description) VALUES (@p1,@p2)", out lastKey,
                    DB.NewDBParameter("@p1", apiKey),
                    DB.NewDBParameter("@p2", description));

                // Row cells are ordered description, key, id; the client side has to read them in
                // that order.
                rObject.AddedRows.Add(new[] { description, apiKey, lastKey.ToString() });
            }
            catch (Exception e)
            {
                // This is an exact type comparison, so exceptions derived from CustomException are
                // still logged to file; only CustomException itself is skipped.
                if (e.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e, "");
                }
                rObject.Error = true;
                rObject.Emsg = e.Message;
            }

            page.Response.Write(rObject.GetJson());
        }

        /// <summary>
        /// Deletes an API key from the database via keyid
        /// </summary>
        private static void DeleteAPIKey()
        {
            var rObject = new JsReturnObject();
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            try
            {
                // int.Parse throws on a missing or non-numeric keyid, and the catch below turns
                // that into an error reply.
                int keyId = int.Parse(context.Request["keyid"]);

                DB.ExecuteNonQuery("DELETE FROM tsysApiKeys WHERE [keyid] = @keyid", DB.NewDBParameter("@keyid", keyId));
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e, "");
                }
                rObject.Error = true;
                rObject.Emsg = e.Message;
            }

            // On success the JSON carries no rows, only the object's default state without an
            // error.
            page.Response.Write(rObject.GetJson());
        }

        /// <summary>
        /// Saves an edited key description and key to database
        /// </summary>
        private static void EditAPIKey()
        {
            var rObject = new JsReturnObject();
            var page = (Page) HttpContext.Current.Handler;
            var context = HttpContext.Current;

            try
            {
                string description = context.Request["description"];
                string apiKey = context.Request["apikey"];
                // The edit reads its row id from "id", while delete reads it from "keyid".
                int id = int.Parse(context.Request["id"]);

                DB.ExecuteNonQuery(
                    "UPDATE tsysApiKeys SET description = @description, [key] = @key WHERE [keyid] = @keyid", 
                    DB.NewDBParameter("@description", description), DB.NewDBParameter("@key", apiKey),
                    DB.NewDBParameter("@keyid", id));

                // The returned row has only description and key, not the id, unlike the add reply.
                rObject.AddedRows.Add(new[] { description, apiKey });
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e, "");
                }
                rObject.Error = true;
                rObject.Emsg = e.Message;
            }

            page.Response.Write(rObject.GetJson());
        }
        #endregion
    }
}
