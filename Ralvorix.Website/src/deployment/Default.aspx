<%@ Page Title="" Language="C#" MasterPageFile="~/deployment/Deployment.master" AutoEventWireup="true" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- The deployment packages: the package list of DeploymentActions.aspx?action=loadPackages (with the current packages
     of CurrentPackages.aspx) and, in #packageDetails, the editor (action getSteps) of the package it selects; the
     functions of the step dialog (actions addStep and editStep). --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<title>Deployment packages | Deployment</title>
<script type="text/javascript">
    $(document).ready(function () {
        $("#packages").load("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=loadPackages", function () {
            if (window.currentPackageID) $("#packageDetails").load("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=getSteps&id=" + encodeURI(currentPackageID));
            else $(".packagesTopBar").addClass("packagesTopBarNoSteps");
        });
    });

    // Shows the section of sections whose id is id and hides the others; the inputs of the hidden sections are disabled
    // (only the shown section's fields are posted), those inside keep are left as they are.
    function setTypeForm(id, sections, keep) {
        sections.each(function () {
            $(this).toggle(this.id == id).find(":input").not($(this).find(keep).find(":input")).prop("disabled", this.id != id);
        });
    }

    // Makes the fields el editable (on) or read-only as the command boxes outside edit mode; read-only fields are posted.
    function enableField(on, el) {
        el.prop("readonly", !on).toggleClass("readOnly", !on);
    }

    // Shows the MSI options row for an install file that is an .msi.
    function displayMsi(path, row) {
        row.toggle(/\.msi"?$/i.test($.trim(path.val())));
    }

    // The installer's command outside edit mode: an .msi (its MSI options shown) through msiexec with its operation,
    // No restart and Quiet options, another file as it is; then the parameters.
    function createInstallCommand() {
        if ($("#installCustomCheck").prop("checked")) return;
        var msi = $("#msiRow").css("display") != "none";
        $("#installCommandTxt").val($.grep([msi ? "msiexec.exe " + $("#installRbtn, #repairRbtn, #uninstallRbtn").filter(":checked").val() : "", $.trim($("#pathTxt").val()),
            msi && $("#noRestartChk").prop("checked") ? "/norestart" : "", msi && $("#quietChk").prop("checked") ? "/qn" : "", $.trim($("#paramTxt").val())], function (p) { return p != ""; }).join(" "));
    }

    // The kill step's command outside edit mode: taskkill of the process, /f to kill it forcefully, /t with its child processes.
    function createKillCommand() {
        if ($("#killCustomCheck").prop("checked")) return;
        $("#killCommandTxt").val("taskkill /im " + $.trim($("#processTxt").val()) + ($("#forceCheck").prop("checked") ? " /f" : "") + ($("#childKillCheck").prop("checked") ? " /t" : ""));
    }

    // The script step's command outside edit mode: the script path and its parameters.
    function createScriptCommand() {
        if ($("#scriptCustomCheck").prop("checked")) return;
        $("#scriptCommandTxt").val($.trim($.trim($("#scriptPathTxt").val()) + " " + $.trim($("#scriptParamsTxt").val())));
    }

    // Shows the field's limit message while its text is as long as its maxlength.
    function checkLength(el) {
        el.siblings(".limitMessage").text("[lost: command length message]").toggle(el.val().length >= el.attr("maxlength"));
    }
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
<div id="packages"></div>
<div id="packageDetails"></div>
<div id="loadingDialog" class="ui-widget-overlay" style="display: none; position: fixed; width: 100%; height: 100%; z-index: 1001;"></div>
<div id="loadingDialog2" style="display: none; padding: 5px; border: 1px solid black; background-color: white; color: black; font-size: 20px; position: fixed; top: 50%; left: 40%; z-index: 1009;"><img style="float: left; margin-right: 5px;" src="<%= LS.General.PathPrefix() %>images/loading.gif" /><div style="float: left;">Processing ...</div></div>
</asp:Content>
