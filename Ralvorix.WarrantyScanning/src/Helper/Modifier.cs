/*
 * Holds three strings, a name identifier, a description and a value code, in a mutable holder with
 * no validation.
 */
namespace Ralvorix.WarrantyScanning.Helper
{
    public class Modifier
    {
        private string _modifierNameIdentifier;
        private string _modifierDescription;
        /// <summary>
        /// Kept as text, so any numeric meaning must be parsed by the reader; it is null until set.
        /// </summary>
        private string _modifierValueCode;

        public string modifierNameIdentifier
        {
            get { return _modifierNameIdentifier; }
            set { _modifierNameIdentifier = value; }
        }

        public string modifierDescription
        {
            get { return _modifierDescription; }
            set { _modifierDescription = value; }
        }

        public string modifierValueCode
        {
            get { return _modifierValueCode; }
            set { _modifierValueCode = value; }
        }
    }
}
