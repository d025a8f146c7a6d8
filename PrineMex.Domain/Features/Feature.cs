using System.Runtime.InteropServices;

namespace PrineMex.Domain.Features
{
    [ComVisible(false)]
    public class Feature
    {
        public int FeatureID { get; set; }
        public int AssetID { get; set; }
        public int FeatureUniID { get; set; }
        public DateTime Lastchanged { get; set; }
        public FeatureUni FeatureUni { get; set; }
        public Asset Asset { get; set; }
    }
}
