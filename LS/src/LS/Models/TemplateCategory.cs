/*
 * Pairs a template category id with its name; Clone returns a separate copy, and since both fields
 * are an int and an immutable string, nothing is shared.
 */
namespace LS.Models
{
    public class TemplateCategory
    {
        public TemplateCategory(int TemplateCatergoryID, string Name)
        {
            this.TemplateCatergoryID = TemplateCatergoryID;
            this.Name = Name;
        }
        public int TemplateCatergoryID { get; set; }
        public string Name { get; set; }

        public TemplateCategory Clone()
        {
            return new TemplateCategory(TemplateCatergoryID, Name);
        }
    }
}
