/*
 * Describes one product with seven plain string properties, none of them validated.
 */
namespace Ralvorix.WarrantyScanning.Helper
{
    public class Product
    {
        private string _serialNumber;
        private string _objectOfServiceTypeCode;
        private string _productDescription;
        private string _productNumber;
        private string _productLineCode;
        private string _productLineDescription;
        private string _countryCode;

        /// <summary>
        /// Stored exactly as set, without the trimming DellWarrantyRequestBuilder applies, so
        /// matching it against trimmed service tags may need a Trim first.
        /// </summary>
        public string serialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public string objectOfServiceTypeCode
        {
            get { return _objectOfServiceTypeCode; }
            set { _objectOfServiceTypeCode = value; }
        }

        public string productDescription
        {
            get { return _productDescription; }
            set { _productDescription = value; }
        }

        public string productNumber
        {
            get { return _productNumber; }
            set { _productNumber = value; }
        }

        /// <summary>
        /// The line code and the line description are separate fields and nothing keeps them in
        /// step.
        /// </summary>
        public string productLineCode
        {
            get { return _productLineCode; }
            set { _productLineCode = value; }
        }

        public string productLineDescription
        {
            get { return _productLineDescription; }
            set { _productLineDescription = value; }
        }

        /// <summary>
        /// Any string is accepted, including null or an empty value; no format is enforced.
        /// </summary>
        public string countryCode
        {
            get { return _countryCode; }
            set { _countryCode = value; }
        }

    }
}
