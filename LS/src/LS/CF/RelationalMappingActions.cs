/*
 * Handles the AJAX actions of the relation type page, chosen by the request's "action" value. Each
 * handler reads form fields, checks the database, changes tsysAssetRelationTypes, writes a log
 * entry and writes a JsReturnObject as JSON into the response. Inside each handler, any exception
 * becomes Error and Emsg on that object, and only exceptions that are not exactly CustomException
 * go to the file log.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using LS.WS.Exclude;
using LS.Controllers;
using LS;
using LS.Exceptions;
using LS.Enums;

namespace LS.CF
{
    public static class RelationalMappingActions
    {

        /// <summary>
        /// Edit and remove run on any request, while add runs only on postback, so a plain GET with
        /// action=addrelationtype does nothing.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            switch (context.Request["action"])
            {
                case "relationtypestable":
                    EditRelationtypes();
                    break;

                case "removerelationtype":
                    RemoveRelationtype();
                    break;
            }

            if (webpage.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "addrelationtype":
                        Saveaddrelationtype();
                        break;
                }
            }
        }

        private static void RemoveRelationtype()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject ret = new JsReturnObject();

            try
            {
                int RelationType = int.Parse(context.Request["RelationType"]);

                // Links of either kind block the delete: the counts from tblAssetRelations and
                // tblAssetUserRelations are summed.
                int count = (int)DB.ExecuteScalar("SELECT Count(RelationID) FROM tblAssetRelations WHERE Type=@p1", DB.NewDBParameter("@p1", RelationType));
                count += (int)DB.ExecuteScalar("SELECT Count(RelationID) FROM tblAssetUserRelations WHERE Type=@p1", DB.NewDBParameter("@p1", RelationType));

                // Example: a count of 1 gives "There is still 1 asset using..."; a count of 3
                // switches to "are", "assets" and "these assets". As a CustomException, this
                // message reaches the client without a file log entry.
                if (count != 0) throw new CustomException("There " + (count > 1 ? "are" : "is") + " still " + count + " " + (count > 1 ? "assets" : "asset") + " using this relation type. Please assign another relation type to " + (count > 1 ? "these assets" : "this asset") + " first.");

                DB.ExecuteNonQuery("DELETE FROM tsysAssetRelationTypes WHERE RelationTypeID=@RelationTypeID", DB.NewDBParameter("@RelationTypeID", RelationType));

                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted relation type: \'" + context.Request["relationtypename"] + "\'. (Relation types)", User.Current());
            }
            catch (Exception ex)
            {
                // This is an exact type comparison, so a subclass of CustomException is still
                // logged to file.
                if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex, "");

                ret.Error = true;
                ret.Emsg = ex.Message;
            }

            // This write comes after the catch, so the client gets JSON on both success and
            // failure.
            webpage.Response.Write(ret.GetJson());
        }

        private static void EditRelationtypes()
        {            
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject ret = new JsReturnObject();

            try
            {
                int RelationType = int.Parse(context.Request["RelationType"]);
                // Each field falls back to the single "value" field, so an inline edit that posts
                // only "value" writes that text into the name, reverse name and both icon columns.
                String relationtypename = context.Request["RelationTypename"] ?? context.Request["value"];
                String relationtypenamereverse = context.Request["RelationTypenameReverse"] ?? context.Request["value"];
                String relationtypeicon10 = context.Request["RelationTypeIcon10"] ?? context.Request["value"];
                String relationtypeicon16 = context.Request["RelationTypeIcon16"] ?? context.Request["value"];

                DataTable relationtype = DB.ExecuteDataset("SELECT Standard FROM tsysAssetRelationTypes WHERE RelationTypeID=@p1", DB.NewDBParameter("@p1", RelationType));

                // Rows marked Standard "1" refuse edits; an id with no row makes Rows[0] throw,
                // which the catch reports like any other error.
                if (relationtype.Rows[0][0].ToString() == "1") throw new CustomException("This item is locked!!!");

                DB.ExecuteNonQuery("UPDATE tsysAssetRelationTypes SET Name=@Name, RelationTypeIcon10=@RelationTypeIcon10, RelationTypeIcon16=@RelationTypeIcon16, ReverseName=@ReverseName WHERE RelationTypeID=@RelationTypeID", DB.NewDBParameter("@RelationTypeID", RelationType), DB.NewDBParameter("@Name", relationtypename), DB.NewDBParameter("@RelationTypeIcon10", relationtypeicon10), DB.NewDBParameter("@RelationTypeIcon16", relationtypeicon16), DB.NewDBParameter("@ReverseName", relationtypenamereverse));

                // The client gets back the posted "value" on success and "originalvalue" on
                // failure, letting it show the new text or restore the old one.
                ret.AddedRows.Add(new string[]{ context.Request["value"] });

                // When no explicit name is posted, the log names the type by "originalvalue".
                if (context.Request["relationtypename"] == null)
                    LoggingController.InsertLogItem(LogAction.Changed, "Altered relation type: \'" + context.Request["originalvalue"] + "\'. (Relation types)", User.Current());
                else
                    LoggingController.InsertLogItem(LogAction.Changed, "Altered relation type: \'" + context.Request["relationtypename"] + "\'. (Relation types)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex, "");

                ret.Error = true;
                ret.Emsg = ex.Message;
                ret.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }

            webpage.Response.Write(ret.GetJson());
        }

        private static void Saveaddrelationtype()
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject ret = new JsReturnObject();            
            string icon10;
            string icon16;
            string name;
            string reversename;
            int id;

            icon10 = context.Request["icon10"];
            icon16 = context.Request["icon16"];
            name = context.Request["name"];
            reversename = context.Request["reversename"];

            // Both names must be non-empty; otherwise nothing is inserted and no response is
            // written.
            if (name != "" && reversename != "")
            {
                try
                {
                    // The checksum covers name, reverse name and both icons, concatenated in that
                    // order; on a mismatch nothing is inserted and the return object is written
                    // unchanged.
                    if (LS.General.ValidChecksum(context.Request["chksm"], name + reversename + icon10 + icon16))
                    {
                        // New ids follow the highest existing one but never drop below 200: a
                        // maximum of 57 gives 58, which is raised to 200, while a maximum of 205
                        // gives 206.
                        id = (int)DB.ExecuteScalar("SELECT Max(RelationTypeID) FROM tsysAssetRelationTypes") + 1;

                        if (id < 200) id = 200;
                        DB.ExecuteNonQuery("INSERT INTO tsysAssetRelationTypes(RelationTypeID, Name, Standard, RelationTypeIcon10, RelationTypeIcon16, ReverseName) VALUES(@RelationTypeID,@Name,0,@RelationTypeIcon10,@RelationTypeIcon16,@ReverseName)", DB.NewDBParameter("@RelationTypeID", id), DB.NewDBParameter("@Name", name), DB.NewDBParameter("@RelationTypeIcon10", icon10), DB.NewDBParameter("@RelationTypeIcon16", icon16), DB.NewDBParameter("@ReverseName", reversename));

                        // The row cells are, in order: an img tag for icon16 under images/, then
                        // name, reverse name, the new id, icon10 and icon16, all encoded.
                        ret.AddedRows.Add(new string[] { "<img src='" + HttpUtility.HtmlAttributeEncode(General.PathPrefix() + "images/" + icon16) + "'/>", HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(reversename), id.ToString(), HttpUtility.HtmlEncode(icon10), HttpUtility.HtmlEncode(icon16) });

                        LoggingController.InsertLogItem(LogAction.Added, "Added relation type: \'" + name + "\'. (Relation types)", User.Current());
                    }
                }
                catch (Exception ex)
                {
                    if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex, "");

                    ret.Error = true;
                    ret.Emsg = ex.Message;
                    ret.AddedRows.Add(new string[] { context.Request["originalvalue"] });
                }

                webpage.Response.Write(ret.GetJson());
            }
        }
    }
}
