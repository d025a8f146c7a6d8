using System;

/// <summary>
/// Code-behind of InfoBlock.aspx (the precompiled page is 014's): the block the request names, shown with the
/// element id of "id" and hidden unless display=1. Only the console's static blocks ("static", StaticInfoBlock's ids)
/// are shown; their colours, icons and texts are placeholders (the icon a blank image). A "type" selects no block.
/// </summary>
public class InfoBlock : LS.NoViewStatePage
{
    public LS.Models.InfoBlocks.InfoBlock InfoBlockObject;
    public string ElementId;
    public bool Display;

    protected void Page_Load(object sender, EventArgs e)
    {
        ElementId = Request["id"];
        Display = Request["display"] == "1";
        int staticId;
        if (int.TryParse(Request["static"], out staticId))
            InfoBlockObject = new LS.Models.InfoBlocks.InfoBlock
            {
                InfoBlockId = staticId, IsStatic = true, Color = "", Icon = "images/infoblock.png", Title = "[lost: info block " + staticId + "]", Description = ""
            };
    }
}
