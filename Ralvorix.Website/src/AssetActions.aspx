<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="AssetActions" CodeFile="assetactions.aspx.cs" %>
<%-- The dialog form of the requested action with the controls the code-behind declares.
     A form's post is answered by LS.WS.AssetActions (JSON for the dialogs' callbacks); the selected assets travel in
     the hidden "addingassets". Its labels show the field names. --%>
<script runat="server">
    // The assets the dialog was opened for (posted by the dialog, or the asset page's own).
    string assets { get { return Request.Form["addingassets"] ?? Request["assetid"] ?? ""; } }
</script>
<% string action = (Request["action"] ?? "").ToLowerInvariant(); %>
<% if (action == "addcomment" || action == "editcomment") { %>
<form id="frmAddComment" runat="server">
    <input type="hidden" name="addingassets" value="<%: assets %>" />
    <textarea name="comment" rows="8" cols="60"><%: comment %></textarea>
</form>
<% } else if (action == "adddoc") { %>
<form id="adddocfrm" runat="server" enctype="multipart/form-data">
    <input type="hidden" name="addingassets" value="<%: assets %>" />
    <asp:TextBox ID="txtdocname" runat="server" />
    <asp:FileUpload ID="fileup" runat="server" />
    <asp:Button ID="btnOK" runat="server" Text="OK" />
</form>
<% } else if (action == "addtogroup") { %>
<form id="addtogroupfrm" runat="server">
    <input type="hidden" name="addingassets" value="<%: assets %>" />
    <select name="assetgroupid">
        <% foreach (System.Data.DataRow group in LS.DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups ORDER BY AssetGroup").Rows) { %>
        <option value="<%: group["AssetGroupID"] %>"><%: group["AssetGroup"] %></option>
        <% } %>
    </select>
</form>
<% } else if (action == "qrcodes") { %>
<form id="getqrcodes" runat="server">
    <input type="hidden" name="addingassets" value="<%: assets %>" />
    <select name="type"><option value="name">name</option><option value="serial">serial</option><option value="assetid">assetid</option></select>
    <select name="orientation"><option value="portrait">portrait</option><option value="landscape">landscape</option></select>
    <select name="document"><option value="3x8">3x8</option><option value="2x5">2x5</option><option value="1x1">1x1</option></select>
    <select name="color"><option value="black">black</option><option value="blue">blue</option></select>
    <select name="papertype"><option value="A4">A4</option><option value="Letter">Letter</option></select>
    <select name="url"><option value="0">0</option><option value="1">1</option></select>
    <select name="textalign"><option value="center">center</option><option value="left">left</option></select>
    <select name="titleposition"><option value="bottom">bottom</option><option value="top">top</option></select>
</form>
<% } else if (action == "qrcodesingle") { %>
<form id="getqrcodessingle" runat="server">
    <input type="hidden" name="addingassets" value="<%: assets %>" />
    <select name="type"><option value="name">name</option><option value="serial">serial</option><option value="assetid">assetid</option></select>
    <select name="color"><option value="black">black</option><option value="blue">blue</option></select>
    <select name="size"><option value="200">200</option><option value="100">100</option><option value="400">400</option></select>
    <select name="showname"><option value="1">1</option><option value="0">0</option></select>
</form>
<% } else if (action == "assetfieldschange") { addingassets.Value = assets; %>
<form id="frmAssetfieldschange" runat="server">
    <input type="hidden" id="addingassets" runat="server" />
    <table>
        <tr><td>State</td><td><select name="State">
            <% foreach (System.Data.DataRow state in LS.DB.ExecuteDataset("SELECT State, Statename FROM tblState ORDER BY Statename").Rows) { %>
            <option value="<%: state["State"] %>"><%: state["Statename"] %></option>
            <% } %></select></td></tr>
        <% foreach (System.Data.DataRow field in CustomFieldValues.Rows) { %>
        <tr><td><%: field["Displayname"] %></td><td><input type="text" name="<%: field["Customname"] %>" /></td></tr>
        <% } %>
    </table>
</form>
<% } else if (action == "selectuser") { %>
<form id="selectuserfrm" runat="server">
    <input type="hidden" name="addingassets" value="<%: assets %>" />
    <input type="text" name="search" />
</form>
<% } else if (action == "addrelation") { %>
<form id="frmAddRelation" runat="server">
    <input type="hidden" name="addingassets" value="<%: assets %>" />
    <input type="text" name="parentid" />
    <select name="relationtype">
        <% foreach (System.Data.DataRow type in LS.DB.ExecuteDataset("SELECT RelationTypeID, Name FROM tsysAssetRelationTypes ORDER BY Name").Rows) { %>
        <option value="<%: type["RelationTypeID"] %>"><%: type["Name"] %></option>
        <% } %>
    </select>
    <textarea name="relationcomment" rows="3" cols="40"></textarea>
</form>
<% } else if (action == "imgupload") { %>
<form id="frmUploadImg" runat="server" enctype="multipart/form-data">
    <asp:FileUpload ID="FileText" runat="server" />
    <asp:Button ID="btnOKimg" runat="server" Text="OK" />
</form>
<% } else if (action == "addtolocation") { %>
<form id="frmaddtolocation" runat="server">
    <input type="hidden" name="addingassets" value="<%: assets %>" />
    <select name="locationid">
        <% foreach (System.Data.DataRow location in LS.DB.ExecuteDataset("SELECT AssetID, AssetName FROM tblAssets WHERE Assettype = 66 AND AssetID <> @id ORDER BY AssetName", LS.DB.NewDBParameter("@id", Request["assetid"] ?? "0")).Rows) { %>
        <option value="<%: location["AssetID"] %>"><%: location["AssetName"] %></option>
        <% } %>
    </select>
</form>
<% } else if (action == "masseditinfo") { %>
<form id="masseditinfoform" runat="server">[lost: mass edit info]</form>
<% } else if (action == "rescans" || action == "wol") { %>
<form id="Form1" runat="server"><input type="hidden" name="addingassets" value="<%: assets %>" /></form>
<% } else if (action == "remove") { %>
<form id="Form2" runat="server"><input type="hidden" name="addingassets" value="<%: assets %>" /></form>
<% } else if (action == "selectasset") { %>
<form id="Form3" runat="server">
    <input type="text" name="search" value="<%: Request["search"] %>" />
    <% foreach (System.Data.DataRow asset in LS.DB.ExecuteDataset("SELECT TOP 100 AssetID, AssetName FROM tblAssets WHERE AssetName LIKE @search ORDER BY AssetName", LS.DB.NewDBParameter("@search", "%" + (Request["search"] ?? "") + "%")).Rows) { %>
    <label><input type="<%= Request["multiple"] == "1" ? "checkbox" : "radio" %>" name="addingassets" value="<%: asset["AssetID"] %>" /><%: asset["AssetName"] %></label><br />
    <% } %>
</form>
<% } %>
