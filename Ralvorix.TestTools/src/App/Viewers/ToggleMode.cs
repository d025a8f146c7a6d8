namespace App.Viewers
{
    /// <summary>ToggleValueConverter's parameter: Reversed swaps its true and false values.</summary>
    public enum ToggleMode
    {
        Normal,
        Reversed
    }
}
