using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LS.Models {
    /// <summary>
    /// Represents a custom field value
    /// </summary>
    public class CustomFieldValue {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="customFieldValueId">ID</param>
        /// <param name="name">Value</param>
        /// <param name="color1">Tag color</param>
        /// <param name="color2">Tag color</param>
        /// <param name="visible">Visibility of the item</param>
        /// <param name="linkedFields">Linked custom fields</param>
        public CustomFieldValue(int customFieldValueId, string name, string color1, string color2, bool visible, Dictionary<int, HDCustomField> linkedFields) {
            // LinkedFields is stored by reference.
            CustomFieldValueID = customFieldValueId;
            Name = name;
            Color1 = color1;
            Color2 = color2;
            Visible = visible;
            LinkedFields = linkedFields;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="customFieldValueId">ID</param>
        /// <param name="name">Value</param>
        /// <param name="color1">Tag color</param>
        /// <param name="color2">Tag color</param>
        /// <param name="visible">Visibility of the item</param>
        public CustomFieldValue(int customFieldValueId, string name, string color1, string color2, bool visible) {
            // This overload leaves LinkedFields null, so callers must handle a missing dictionary.
            CustomFieldValueID = customFieldValueId;
            Name = name;
            Color1 = color1;
            Color2 = color2;
            Visible = visible;
        }

        /// <summary>
        /// Represents a custom field value
        /// </summary>
        public int CustomFieldValueID { get; set; }
        /// <summary>
        /// Represents a custom field value
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Represents a custom field value
        /// </summary>
        public string Color1 { get; set; }

        /// <summary>
        /// Represents a custom field value
        /// </summary>
        public string Color2 { get; set; }

        /// <summary>
        /// Represents a custom field value
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Represents a custom field value
        /// </summary>
        public Dictionary<int, HDCustomField> LinkedFields { get; set; }

        /// <summary>
        /// Deep copy
        /// </summary>
        /// <returns></returns>
        public CustomFieldValue Clone() {
            // The LinkedFields dictionary is shared with the copy, and a null one stays null.
            return new CustomFieldValue(CustomFieldValueID, Name, Color1, Color2, Visible, LinkedFields);
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        #region override ToString()
        public override string ToString() {
            // The ID and LinkedFields are not included in this output.
            StringBuilder result = new StringBuilder("*** CustomFieldValue ***   \n");
            result.Append("Name : " + Name + "\n");
            result.Append("Color1 : " + Color1 + "\n");
            result.Append("Color2 : " + Color2 + "\n");
            result.Append("Visible : " + Visible.ToString() + "\n");
            result.Append("******   \n");
            return result.ToString();
        }
        #endregion
    }
}
