/*
 * Builds the master page's control tree when the framework initializes, with view state off. It
 * adds, in render order, a literal with the doctype and opening html tag, the head control, a
 * whitespace literal, the body control and the closing html tag.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
    public partial class main_master : global::main
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Runs after the base initialization, so the tree is built before later page
            // life-cycle stages.
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            ViewStateMode = ViewStateMode.Disabled;
            EnableViewState = false;
            IParserAccessor parser = this;
            parser.AddParsedSubObject(new LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n"));
            HtmlHead head = __BuildControlmaster_Head();
            parser.AddParsedSubObject(head);
            parser.AddParsedSubObject(new LiteralControl("\r\n    "));
            HtmlGenericControl body = __BuildControl__control4();
            parser.AddParsedSubObject(body);
            parser.AddParsedSubObject(new LiteralControl("\r\n</html>\r\n"));
        }
    }
}
