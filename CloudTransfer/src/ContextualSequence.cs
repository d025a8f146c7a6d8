/// <summary>
/// Pairs a sequence of djt items with a ctn context value; the constructor stores both through
/// private setters, so afterwards they can only be read through GetSource and GetContext.
/// </summary>
internal sealed class ContextualSequence
{
    internal ContextualSequence(System.Collections.Generic.IEnumerable<djt> source, ctn context)
    {
        SetSource(source);
        SetContext(context);
    }

    public System.Collections.Generic.IEnumerable<djt> GetSource()
    {
        return source;
    }

    private void SetSource(System.Collections.Generic.IEnumerable<djt> value)
    {
        source = value;
    }

    public ctn GetContext()
    {
        return context;
    }

    private void SetContext(ctn value)
    {
        context = value;
    }

    private System.Collections.Generic.IEnumerable<djt> source;
    private ctn context;
}
