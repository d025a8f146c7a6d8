namespace LS.InfoBlocks
{
    /// <summary>The kind of info block InfoBlock.aspx shows ("type=" in its address).</summary>
    public enum InfoBlockType
    {
        LifecycleData
    }
}
