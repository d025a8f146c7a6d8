namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    /// <summary>
    /// Command actions shared by several handlers: EntityMessageHandler compares the lower-cased action with them, as
    /// MessageHandler does with Constants' actions.
    /// </summary>
    public static class CommonActionNames
    {
        public const string Sync = "sync";
    }
}
