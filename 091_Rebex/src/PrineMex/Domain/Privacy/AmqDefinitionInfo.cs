namespace PrineMex.Domain.Privacy
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Identifies a query definition the caller already holds and when it last changed.
    /// </summary>
    [ComVisible(false)]
    public class AmqDefinitionInfo
    {
        public Guid Id { get; set; }

        public DateTime LastUpdateDate { get; set; }
    }
}
