using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Code-behind of AssetsImport.aspx. The page only holds the upload form: its script sends the
/// CSV to Options.aspx?action=assetimports (validate, then import) and fills assetImportResults.
/// </summary>
public partial class AssetsImport : LS.NoViewStatePage
{
    protected TextBox TextbrowseOverlap;
    protected HtmlInputFile FileImportAssets;
    protected HtmlGenericControl assetImportResults;
}
