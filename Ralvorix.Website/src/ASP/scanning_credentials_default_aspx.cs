using System.Web;
using System.Web.UI;

namespace ASP
{
    /// <summary>
    /// Scanning/Credentials/Default.aspx, the scanning credentials page of the Scanning menu (#navigationLeft
    /// a#credentials; 028's object factory creates it), on 028's
    /// code-behind: it loads the credentials list (CurrentCredentials.aspx) and the mappings
    /// (CredentialsMappings.aspx), both precompiled pages, and opens credentialsactions.aspx's dialogs (addcred, editcred,
    /// loadimportcredentials); the list's links carry no id, its rows do (the row id is the CredID).
    /// </summary>
    public class scanning_credentials_default_aspx : global::scanning_Credentials_Default, IHttpHandler
    {
        public scanning_credentials_default_aspx()
        {
            this.AppRelativeVirtualPath = "~/Scanning/Credentials/Default.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.MasterPageFile = "~/Scanning/Scanning.master";
            this.__BuildControlTree(this);
        }

        private void __BuildControlTree(scanning_credentials_default_aspx __ctrl)
        {
            __ctrl.Title = "";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControlContent2)));
        }

        private void __BuildControlContent1(Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderContent1));
        }

        private void __RenderContent1(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write(@"
<title>Scanning credentials | Scanning</title>
<script type=""text/javascript"">
    var credentialsActions = '");
            __w.Write(LS.General.PathPrefix());
            __w.Write(@"Scanning/Credentials/credentialsactions.aspx';
    function loadCredentials() {
        $('#currentcredentials').load('");
            __w.Write(LS.General.PathPrefix());
            __w.Write(@"Scanning/Credentials/CurrentCredentials.aspx');
        $('#credentialmappings').load('");
            __w.Write(LS.General.PathPrefix());
            __w.Write(@"Scanning/Credentials/CredentialsMappings.aspx');
    }
    function openCredentialsDialog(url, title) {
        $('#credentialsdialog').load(url, function () {
            $('#credentialsdialog').dialog({ modal: true, width: 520, title: title });
        });
    }
    $(document).ready(function () {
        $(""#navigationLeft a#credentials"").addClass(""active"");
        loadCredentials();
        $('#addcredential').click(function (e) { e.preventDefault(); openCredentialsDialog(credentialsActions + '?action=addcred', $(this).text()); });
        $('#importcredentials').click(function (e) { e.preventDefault(); openCredentialsDialog(credentialsActions + '?action=loadimportcredentials', $(this).text()); });
        $(document).on('click', '#currentcredentials a[href*=""credentialsactions.aspx""], #credentialmappings a[href*=""credentialsactions.aspx""]', function (e) {
            e.preventDefault();
            var id = $(this).closest('tr').attr('id');
            var url = this.href + (id ? '&id=' + encodeURIComponent(id) : '');
            if (url.indexOf('action=editcred') > -1) openCredentialsDialog(url, $(this).attr('title') || 'Edit credential');
            else $.get(url, loadCredentials);
        });
        // The dialogs' forms post to their page (their action keeps the query) and answer JSON.
        $(document).on('submit', '#credentialsdialog form:not(#importForm)', function (e) {
            e.preventDefault();
            $.post($(this).attr('action'), $(this).serialize(), function (data) {
                var ret = typeof data === 'string' ? $.parseJSON(data) : data;
                if (ret.Error) $('#credentialsdialog .verror').text(ret.Emsg);
                else { $('#credentialsdialog').dialog('close'); loadCredentials(); }
            });
        });
    });
</script>
");
        }

        private void __BuildControlContent2(Control __ctrl)
        {
            ((IParserAccessor)__ctrl).AddParsedSubObject(new LiteralControl(@"
<div id=""credentialspage"">
    <h1>Scanning credentials</h1>
    <div class=""buttons"">
        <a href=""#"" id=""addcredential"" class=""button"">Add credential</a>
        <a href=""#"" id=""importcredentials"" class=""button"">Import credentials</a>
    </div>
    <h2>Credentials</h2>
    <div id=""currentcredentials""></div>
    <h2>Credential mappings</h2>
    <div id=""credentialmappings""></div>
    <div id=""credentialsdialog"" style=""display: none;""></div>
</div>
"));
        }
    }
}
