using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;

namespace LS.CF {
// The form fields of KnowledgebaseActions.aspx: for the action the page was opened with,
// the fields its postback handlers in Load read, and the title checksum they check (computed as AddTabs.aspx does).
public partial class KnowledgebaseActions
{
  public static void PageControls(object sender, EventArgs e)
  {
    HttpContext Context = HttpContext.Current;
    StringBuilder html = new StringBuilder();
    string titleField = null;
    switch (Context.Request["action"])
    {
      case "addkbcategory":
        titleField = "title";
        html.Append(TextField("Title", "title", "")).Append(TextField("Color", "color", "#FFFFFF"));
        break;
      case "addkbarticle":
        titleField = "title";
        html.Append(TextField("Title", "title", "")).Append(CategoryField("catid", 0)).Append(ArticleFields(""));
        break;
      case "editkbarticle":
        int kbid;
        Models.KBArticle article = int.TryParse(Context.Request["id"], out kbid) ? Controllers.KBArticleController.GetCachedArticle(kbid) : null;
        if (article == null) {
          html.Append("<span class=\"error\">Unknown article.</span>");
          break;
        }
        titleField = "name";
        html.Append("<input type=\"hidden\" name=\"id\" value=\"" + kbid + "\" />")
            .Append("<input type=\"hidden\" name=\"originalvalue\" value=\"" + HttpUtility.HtmlAttributeEncode(article.Name) + "\" />")
            .Append("<input type=\"hidden\" name=\"filestodelete\" value=\"\" />")
            .Append(TextField("Title", "name", article.Name)).Append(CategoryField("category", article.Category.KBCatergoryID))
            .Append(ArticleFields(article.Message));
        break;
    }
    if (titleField != null) {
      html.Append("<input type=\"hidden\" id=\"chksm\" name=\"chksm\" value=\"\" /><input type=\"submit\" value=\"Save\" />")
          .Append("<script type=\"text/javascript\">$('form').submit(function () { var name = $('[name=" + titleField + "]').val(), codes = '';")
          .Append(" for (var j = 0; j < name.length; j++) { codes += name.charCodeAt(j); }")
          .Append(" $('#chksm').val(((codes / 15) + \"\").replace('.', '').replace(',', '').substring(0, 10)); });</script>");
    }
    Context.Response.Write(html.ToString());
  }

  private static string TextField(string label, string name, string value)
  {
    return "<div><label>" + label + "</label> <input type=\"text\" name=\"" + name + "\" class=\"stylish\" value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\" /></div>";
  }

  private static string CategoryField(string name, int selected)
  {
    return "<div><label>Category</label> <select name=\"" + name + "\">"
      + string.Concat(Controllers.KBCategoryController.GetCachedKbCategories().Values.OrderBy(c => c.SortOrder).Select(c =>
          "<option value=\"" + c.KBCatergoryID + "\"" + (c.KBCatergoryID == selected ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(c.Name) + "</option>"))
      + "</select></div>";
  }

  private static string ArticleFields(string text)
  {
    return "<div><textarea name=\"kbtext\" rows=\"15\" cols=\"80\">" + HttpUtility.HtmlEncode(text) + "</textarea></div>"
      + "<input type=\"hidden\" name=\"inlineattachments\" value=\"0\" /><div><input type=\"file\" name=\"files\" multiple=\"multiple\" /></div>";
  }
}
}
