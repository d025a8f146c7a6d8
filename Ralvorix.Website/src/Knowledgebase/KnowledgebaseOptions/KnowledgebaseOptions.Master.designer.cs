/// <summary>
/// Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions 的类。
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions {
    
    /// <summary>
    /// helpdeskhead 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.ContentPlaceHolder helpdeskhead;
    
    /// <summary>
    /// helpdeskcontent 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.ContentPlaceHolder helpdeskcontent;
}
