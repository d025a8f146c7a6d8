using System.Resources;

namespace LS.Properties
{
    /// <summary>The library's resources (Resources.resx), in the form the resource designer generates.</summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("LS.Properties.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }
    }
}
