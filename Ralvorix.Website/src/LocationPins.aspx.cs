using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;

/// <summary>
/// Asset/Location/LocationPins.aspx (the location tab and Map.aspx run it): the pins of the assets placed on the
/// location AssetID, at their stored position, in the markup the map's scripts give a newly placed pin (data-relation,
/// data-left/top, the last user and the related users). deletable=1 adds each pin's delete link; the pin of ChildAssetID
/// is marked as the map marks the asset being placed (positionedasset).
/// </summary>
public class Asset_Location_LocationPins : Page
{
    private DataTable pins = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AccessAssetManagement);
        // A new location (Map.aspx?new=1) has no asset id yet, so no pins.
        if (int.TryParse(Request["AssetID"], out int assetId))
            pins = LS.WS.AssetPageActions.LocationPins(assetId);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        string prefix = General.PathPrefix();
        foreach (DataRow pin in pins.Rows)
        {
            string id = pin["AssetID"].ToString(), name = HttpUtility.HtmlEncode(pin["AssetName"].ToString());
            string left = HttpUtility.HtmlEncode(pin["posX"].ToString()), top = HttpUtility.HtmlEncode(pin["posY"].ToString());
            writer.Write("<div data-left=\"" + left + "\" data-top=\"" + top + "\" style=\"position: absolute; left: " + left + "px; top: " + top + "px; white-space: nowrap\""
                + " class=\"ui-widget-content draggable stippel ui-draggable assetpin" + (id == Request["ChildAssetID"] ? " positionedasset" : "") + "\""
                + " data-relation=\"" + pin["RelationID"] + "\" title=\"" + name + "\"><img class=\"dragimg\" src=\"" + prefix + "images/" + HttpUtility.HtmlEncode(pin["Icon"].ToString())
                + "\" width=\"16\" height=\"16\"/><span><a class=\"popup\" style=\"display:inline-block\" href=\"" + prefix + "asset.aspx?AssetID=" + id + "\" rel=\"" + id + "\">" + name + "</a>");
            if (Request["deletable"] == "1")
                writer.Write("<a href=\"#\" title=\"delete\" class=\"delmapasset\" style=\"display:inline-block\"><img alt=\"del\" src=\"" + prefix + "images/delete.png\" width=\"10\" height=\"10\" /></a>");
            writer.Write("</span>");
            if (pin["Username"].ToString() != "" && pin["Userdomain"].ToString() != "")
                WriteUser(writer, "lastlogon", pin);
            foreach (DataRow user in ((DataTable)pin["relations"]).Rows)
                WriteUser(writer, "locrelation", user);
            writer.Write("</div>\r\n");
        }
    }

    private static void WriteUser(HtmlTextWriter writer, string cssClass, DataRow user)
    {
        string prefix = General.PathPrefix();
        string username = HttpUtility.UrlEncode(user["Username"].ToString()), userdomain = HttpUtility.UrlEncode(user["Userdomain"].ToString());
        writer.Write("<div class=\"" + cssClass + "\" style=\"margin-top: 2px;\"><img src=\"" + prefix + "thumbnail.aspx?user=" + username + "&amp;domain=" + userdomain
            + "&amp;size=16\" alt=\"\" width=\"16\" height=\"16\" style=\"border-radius: 2px;\"/>");
        if (user["Userdomain"].ToString() == ".." && user["Username"].ToString() == "Unauthenticated")
            writer.Write("<span>Built-in Admin</span>");
        else
            writer.Write("<a href=\"" + prefix + "user.aspx?username=" + username + "&amp;userdomain=" + userdomain + "\" class=\"popup\" rel=\"u||" + HttpUtility.HtmlEncode(user["Userdomain"].ToString())
                + "||" + HttpUtility.HtmlEncode(user["Username"].ToString()) + "\">" + HttpUtility.HtmlEncode(user["Displayname"].ToString()) + "</a>");
        writer.Write("</div>");
    }
}
