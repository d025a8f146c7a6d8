namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// An agent scan waiting in the agent scan queue; the queue holds each identifier once.
    /// </summary>
    public class AgentQueueItem
    {
        public string Identifier { get; set; }
    }
}
