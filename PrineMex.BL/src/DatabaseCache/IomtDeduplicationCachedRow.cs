/*
 * Carries one row of deduplication settings keyed by Id: nine flags grouped under HL7, DICOM and
 * POCT1 names. Every property is get-only and set once in the constructor, so a row cannot change
 * after it is built. The flags are stored exactly as passed, with no defaults or checks.
 */
using PrineMex.Utilities.Caching;

// ReSharper disable once CheckNamespace
namespace PrineMex.BL.DatabaseCache
{
    public class IomtDeduplicationCachedRow : ICachedData<int>
    {
        public int Id { get; }

        public bool Hl7SendingApplication { get; }

        public bool Hl7SendingFacility { get; }

        public bool Hl7IpAddress { get; }

        public bool DicomApplicationEntity { get; }

        public bool DicomStationName { get; }

        public bool DicomSerialNumber { get; }

        public bool DicomIpAddress { get; }

        public bool Poct1DeviceId { get; }

        public bool Poct1IpAddress { get; }

        public IomtDeduplicationCachedRow(
            int id,
            bool hl7SendingApplication,
            bool hl7SendingFacility,
            bool hl7IpAddress,
            bool dicomApplicationEntity,
            bool dicomStationName,
            bool dicomSerialNumber,
            bool dicomIpAddress,
            bool poct1DeviceId,
            bool poct1IpAddress)
        {
            Id = id;
            Hl7SendingApplication = hl7SendingApplication;
            Hl7SendingFacility = hl7SendingFacility;
            Hl7IpAddress = hl7IpAddress;
            DicomApplicationEntity = dicomApplicationEntity;
            DicomStationName = dicomStationName;
            DicomSerialNumber = dicomSerialNumber;
            DicomIpAddress = dicomIpAddress;
            Poct1DeviceId = poct1DeviceId;
            Poct1IpAddress = poct1IpAddress;
        }
    }
}
