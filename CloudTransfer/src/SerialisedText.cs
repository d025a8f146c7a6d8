/// <summary>
/// Named text item hidden from COM; its constructors pass name and text to the base collection.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class SerialisedText : NamedItemCollection {
    public SerialisedText() {
    }
    public SerialisedText(string name) : base(name) {
    }
    public SerialisedText(string name, string text) : base(name, text) {
    }
    internal override void WriteContent(ContentWriter writer) {
        // Adds text to the writer before the follow-up call below.
        writer.AddText(efu(), __n43e2d3f830b74b2a3a033056());
        __n101b57b183f91cbdfac97180();
    }
}
