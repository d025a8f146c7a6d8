/*
 * Describes a ticket custom field with an id, type, name, value and two colors. Each color stores
 * white as null and reads null back as white, so a field either has a non-white color or reads as
 * #ffffff.
 */
namespace LS.Models
{
    public class TicketCustomField
    {
        private string color;

        private string color2;
        public int FieldId { get; set; }
        public int Type { get; set; }
        public string Name { get; set; }
        public string Color
        {
            get
            {
                string returnValue = "#ffffff";
                if (color != null)
                {
                    returnValue = color;
                }
                return returnValue;
            }
            set
            {
                // The comparison ignores case, so "#FFFFFF" is also stored as null; a null value
                // throws in ToLowerInvariant.
                color = (value.ToLowerInvariant() != "#ffffff") ? value : null;
            }
        }
        public string Color2
        {
            get
            {
                string returnValue = "#ffffff";
                if (color2 != null)
                {
                    returnValue = color2;
                }
                return returnValue;
            }
            set
            {
                color2 = (value.ToLowerInvariant() != "#ffffff") ? value : null;
            }
        }
        public string Value { get; set; }

        /// <summary>
        /// Copying through the Color setters keeps white stored as null in the copy.
        /// </summary>
        public TicketCustomField Clone()
        {
            return new TicketCustomField
            {
                Value = Value,
                Name = Name,
                Color = Color,
                Color2 = Color2,
                FieldId = FieldId,
                Type = Type
            };
        }
    }
}
