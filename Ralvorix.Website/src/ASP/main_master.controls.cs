using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// The controls of main.master that the page parser declares, and the body, whose child is the master's server form
    /// around the MainContent placeholder (__Render__control4 renders Controls[0] between the menus): the content pages'
    /// server controls need it, and their scripts post it as #aspnetForm, the name ASP.NET gives a master's form. The
    /// placeholder sits in #Maincontent, which the master's style sets below the fixed top bar.
    /// </summary>
    public partial class main_master
    {
        protected HtmlHead master_Head;
        protected HtmlMeta master_xuaCompatibleMeta;
        protected PlaceHolder metatags;
        protected ContentPlaceHolder HeadContent;
        protected ContentPlaceHolder MainContent;

        private HtmlGenericControl __BuildControl__control4()
        {
            HtmlGenericControl body = new HtmlGenericControl("body");
            HtmlForm form = new HtmlForm();
            // ASP.NET names a master page's form aspnetForm, which the pages' scripts post; Mono's System.Web names it by
            // its id, so that is the name here.
            form.ID = "aspnetForm";
            form.ClientIDMode = ClientIDMode.Static;
            HtmlGenericControl content = new HtmlGenericControl("div");
            content.ID = "Maincontent";
            content.ClientIDMode = ClientIDMode.Static;
            ((IParserAccessor)content).AddParsedSubObject(__BuildControlMainContent());
            ((IParserAccessor)form).AddParsedSubObject(content);
            ((IParserAccessor)body).AddParsedSubObject(form);
            body.SetRenderMethodDelegate(new RenderMethod(__Render__control4));
            return body;
        }
    }
}
