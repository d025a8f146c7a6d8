using System;

namespace Ralvorix.FeatureToggles
{
    /// <summary>
    /// A feature toggle the console's markup reads as FeatureToggle.&lt;Name&gt;.IsEnabled (the top bar's and the cloud
    /// link pages' ImproveLinkToCloud): an AppContext switch "Ralvorix.FeatureToggles.&lt;Name&gt;", as
    /// FeatureTogglesProvider reads its toggles; a toggle that is not set is off.
    /// </summary>
    public sealed class FeatureToggle
    {
        public static readonly FeatureToggle ImproveLinkToCloud = new FeatureToggle("ImproveLinkToCloud");

        private readonly string _name;

        private FeatureToggle(string name)
        {
            _name = name;
        }

        public bool IsEnabled => AppContext.TryGetSwitch("Ralvorix.FeatureToggles." + _name, out bool enabled) && enabled;
    }
}
