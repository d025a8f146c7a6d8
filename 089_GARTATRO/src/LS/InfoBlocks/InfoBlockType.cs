namespace LS.InfoBlocks
{
    /// <summary>The kind of info block InfoBlock.aspx shows ("type=" in its address); the number is told nowhere.</summary>
    public enum InfoBlockType
    {
        LifecycleData
    }
}
