using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// The controls of main.master that the page parser declares, and the body, whose children are
    /// the MainContent placeholder only (__Render__control4 renders Controls[0] between the menus).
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
            ((IParserAccessor)body).AddParsedSubObject(__BuildControlMainContent());
            body.SetRenderMethodDelegate(new RenderMethod(__Render__control4));
            return body;
        }
    }
}
