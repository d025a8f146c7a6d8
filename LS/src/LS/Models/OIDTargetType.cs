/*
 * Plain record of a target type's id, name and icon.
 */
namespace LS.Models
{
    public class OIDTargetType
    {
        public OIDTargetType() { }

        public int TargetTypeID { get; set;  }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
