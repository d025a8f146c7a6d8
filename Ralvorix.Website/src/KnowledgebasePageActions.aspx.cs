using System;

/// <summary>
/// Knowledgebase/KnowledgebasePageActions.aspx: the knowledge base's actions
/// (LS.WS.KnowledgebasePageActions), and the main menu's knowledge base item that every main-master page runs.
/// </summary>
public partial class Knowledgebase_KnowledgebasePageActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.KnowledgebasePageActions.Load(sender, e);
    }
}
