<%@ Page Language="C#" CodeFile="PackageShareActions.aspx.cs" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" Debug="true" Inherits="deployment_PackageShareActions" ResponseEncoding="UTF-8"%>
<%if (Request["action"] == "editshare" && !IsPostBack)
      {
%>
<script type="text/javascript">
    $("#packagesharefrm .togglePasswordMode").change(function (event) {
        var id = "sharePasswordTxt";
        var text = $("#" + id).val().replace(/\'/g, '&#39;');
        if ($("#" + id).prop("type") == "password") {
            if (text == "*****") text = "";
            $("#" + id).after('<input type="text"  id="sharePasswordTxt" name="password" style="width:250px" class="smallLeftMargin stylish" value="' + text + '" spellcheck="false" autocomplete="off" required/>');
            $("#" + id).remove();
        } else if ($("#" + id).prop("type") == "text") {
            $("#" + id).after('<input type="password"  id="sharePasswordTxt" name="password" style="width:250px" class="smallLeftMargin stylish" value="' + text + '" spellcheck="false" autocomplete="off" required/>');
            $("#" + id).remove();
        } else {
            CustomAlert("error showing/hiding password", "Error", "error");
        }
    });
</script>
<form id="packagesharefrm" runat="server">
        <table>
            <tr>
                <td><label>Default package share</label></td>
                <td><input id="packageShareTxt" name="share" style="width:250px" class="smallLeftMargin stylish nospecialsigns" value="<%: PackageShare["DefaultPackageShare"].ToString()%>" spellcheck="false" required data-cy="deployments-securityoptions-defaultpackageshare-folder"/></td>
                <td>&nbsp;</td>
            </tr>
            <tr>
                <td><label>Share username</label></td>
                <td><input id="txtshareusername" name="name" style="width:250px" class="smallLeftMargin stylish nospecialsigns" value="<%: PackageShare["DefaultShareUsername"].ToString()%>" spellcheck="false" required data-cy="deployments-securityoptions-defaultpackageshare-username"/></td>
                <td>&nbsp;</td>
            </tr>
            <tr>
                <td><label>Share password</label></td>
                
                <td><input style="display: none"/><input type="password" id="sharePasswordTxt" name="password" style="width:250px" class="smallLeftMargin stylish" value="<%if(!PasswordEmpty){Response.Write("*****");}%>" spellcheck="false" autocomplete="off" required data-cy="deployments-securityoptions-defaultpackageshare-password"/></td>
                <td class="frmerrorcontainer">
                    <input type="checkbox" class="togglePasswordMode" id="togglepassword"/>
                    <label for="togglepassword">Show password</label>
                </td>
            </tr>
        </table>
</form>
<%
    }
    else if (Request["action"].ToLowerInvariant() == "editsharelocation" && !IsPostBack)
    {
%>
    <script type="text/javascript">
        $("#editPackageShare .togglePasswordMode").change(function (event) {
            var id = "sharePassword";
            var text = $("#" + id).val().replace(/\'/g, '&#39;');
            if ($("#" + id).prop("type") == "password") {
                if (text == "*****") text = "";
                $("#" + id).after('<input type="text"  id="sharePassword" name="sharePassword" style="width:250px" class="smallLeftMargin stylish" value="' + text + '" spellcheck="false" autocomplete="off" required/>');
                $("#" + id).remove();
            } else if ($("#" + id).prop("type") == "text") {
                $("#" + id).after('<input type="password"  id="sharePassword" name="sharePassword" style="width:250px" class="smallLeftMargin stylish" value="' + text + '" spellcheck="false" autocomplete="off" required/>');
                $("#" + id).remove();
            } else {
                CustomAlert("error showing/hiding password", "Error", "error");
            }
        });
    </script>

    <form id="editPackageShare" runat="server">
        <table>
            <tr>
                <td><label>Package Share</label></td>
                <td><input id="sharePackage" name="sharePackage" style="width:250px" class="smallLeftMargin stylish nospecialsigns" value="<%: (CurrentIPLocation["packageShare"]).ToString()%>" spellcheck="false" required /></td>
                <td>&nbsp;</td>
            </tr>
            <tr>
                <td><label>Share Username</label></td>
                <td><input id="shareUsername" name="shareUsername" style="width:250px" class="smallLeftMargin stylish nospecialsigns" value="<%: (CurrentIPLocation["shareUsername"]).ToString()%>" spellcheck="false" required /></td>
                <td>&nbsp;</td>
            </tr>
            <tr>
                <td><label>Share Password</label></td>
                
                <td><input style="display: none"/><input type="password" id="sharePassword" name="sharePassword" style="width:250px" class="smallLeftMargin stylish" value="<%if(!PasswordEmpty){Response.Write("*****");}%>" spellcheck="false" autocomplete="off" required/></td>
                <td class="frmerrorcontainer">
                    <input type="checkbox" class="togglePasswordMode" id="togglepassword"/>
                    <label for="togglepassword">Show password</label>
                </td>
            </tr>
        </table>
    </form>
<%
    }
%>
