namespace Ralvorix.TestTools.App.Converters
{
    /// <summary>BooleanToValueConverter's parameter: Yes swaps its true and false values.</summary>
    public enum Inverted
    {
        No,
        Yes
    }
}
