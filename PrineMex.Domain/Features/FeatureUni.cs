using System.Runtime.InteropServices;

namespace PrineMex.Domain.Features
{
    [ComVisible(false)]
    public class FeatureUni
    {
        public int Id { get; set; }
        public string FeatureName { get; set; }
        public string FeatureCaption { get; set; }
        public DateTime AddedDate { get; set; }
        public List<Feature> Features { get; set; } = new List<Feature>();
    }
}
