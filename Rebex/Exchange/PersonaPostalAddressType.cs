/*
 * Postal address with optional geographic coordinates and location source. Each double has a
 * Specified flag because 0.0 is itself a real reading, such as a latitude on the equator, and
 * could not otherwise be told apart from unset.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PersonaPostalAddressType {
        public string Street;
        public string City;
        public string State;
        public string Country;
        public string PostalCode;
        public string PostOfficeBox;
        public string Type;
        public double Latitude;
        public bool LatitudeSpecified;
        public double Longitude;
        public bool LongitudeSpecified;
        public double Accuracy;
        public bool AccuracySpecified;
        public double Altitude;
        public bool AltitudeSpecified;
        public double AltitudeAccuracy;
        public bool AltitudeAccuracySpecified;
        /// <summary>
        /// FormattedAddress is stored as given, not built from the other parts.
        /// </summary>
        public string FormattedAddress;
        public string LocationUri;
        public Rebex.Exchange.LocationSourceType LocationSource;
        public bool LocationSourceSpecified;
        public PersonaPostalAddressType() {
        }
    }
}
