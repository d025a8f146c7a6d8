/// <summary>
/// Holds a name, an optional timeout and a label behind get and set methods that store values
/// unchanged; the constructor goes through the same setters and leaves the label null until
/// SetLabel is called.
/// </summary>
internal class SessionTarget
{
    private string _name;
    private int? _timeout;
    private string _label;

    public SessionTarget(string name, int? timeout)
    {
        SetName(name);
        SetTimeout(timeout);
        SetLabel(null);
    }

    public string GetName()
    {
        return _name;
    }

    public void SetName(string value)
    {
        _name = value;
    }

    public int? GetTimeout()
    {
        return _timeout;
    }

    public void SetTimeout(int? value)
    {
        _timeout = value;
    }

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string value)
    {
        _label = value;
    }
}
