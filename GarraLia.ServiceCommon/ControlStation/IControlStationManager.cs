namespace GarraLia.ServiceCommon.ControlStation
{
    // doQuotaCacheReset: the storage quota must be computed again.
    public delegate void RaiseCSUpdatedEventHandler(bool doQuotaCacheReset);

    public delegate void RaiseCSSynchroConnectedEventHandler(bool connected);

    /// <summary>
    /// Runs the actions the control station queues for this agent and its remote browsing session.
    /// </summary>
    public interface IControlStationManager
    {
        event RaiseCSUpdatedEventHandler RaiseCSUpdated;
        event RaiseCSSynchroConnectedEventHandler RaiseCSSynchroConnected;
        bool IsConnected { get; }
        void DoPolling();
        void ConnectSynchro(string id);
    }
}
