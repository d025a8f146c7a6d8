namespace LS.Models
{
    /// <summary>
    /// The steps of the first-run wizard in the order it walks them; ItemNumber is the step's
    /// data-menuItem in the wizard's step list (the first is 1) and what FirstRun.js switches on.
    /// </summary>
    public sealed class FirstRunPages
    {
        public static readonly FirstRunPages Welcome = new FirstRunPages(1);
        public static readonly FirstRunPages Unlock = new FirstRunPages(2);
        public static readonly FirstRunPages ConfigureLogin = new FirstRunPages(3);
        public static readonly FirstRunPages ConfigureScanning = new FirstRunPages(4);
        public static readonly FirstRunPages Scan = new FirstRunPages(5);

        private FirstRunPages(int itemNumber)
        {
            ItemNumber = itemNumber;
        }

        public int ItemNumber { get; }
    }
}
