/*
 * Plain record of a template's id and name, and the pool it belongs to.
 */
namespace LS.Models.Citrix {
    public class CitrixTemplate {

        public CitrixTemplate() {

        }

        public int TemplateId { get; set; }
        public int PoolId { get; set; }
        public string Name { get; set; }
    }
}
