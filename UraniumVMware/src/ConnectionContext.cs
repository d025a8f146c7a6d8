/// <summary>
/// Creates one VimSession and a VimPropertyClient bound to that same session, exposing both as
/// public fields.
/// </summary>
public sealed class ConnectionContext {
    // Fields
    public VimSession Connection;
    public VimPropertyClient PropertyReader;
    // Methods
    public ConnectionContext() {
        Connection = new VimSession();
        PropertyReader = new VimPropertyClient(Connection);
    }
}
