/*
 * Converts a dynamically typed certificate-location record into the gRPC CertificateLocation
 * message, one field at a time. Each field is looked up by its key with
 * TypesMapper.CheckFieldExists, read through a TypesMapper getter chosen by the field's kind
 * (string, date-time or default), and wrapped in the matching nullable wrapper. A key absent from
 * the record leaves the message field null, while a key that is present always produces a wrapper,
 * even if its Data ends up null. The nested key-usage list is handed to
 * DynamicToCertificateKeyUsageList, another member of the AssetMapper partial class.
 */
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.EntityMappers;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using NullableInt32 = Ralvorix.Stream.GRPC.NullableInt32;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes the record as dynamic so members such as entity.subject bind at runtime; the
        /// method only reads from it and builds a new message on each call.
        /// </summary>
        private static CertificateLocation DynamicToCertificateLocation(dynamic entity)
        {
            // Each member access sits in the true branch of its conditional, so it runs only after
            // CheckFieldExists has reported the key, and a missing key never reaches runtime
            // member binding. The key string and the member name are spelled alike in each branch,
            // including "AssetID" and "certificateID", so a rename must change both. StartDate and
            // ExpirationDate go through GetDateTimeProperty but are carried as NullableString.
            // IsArchived, HasPrivateKey and Version cast to non-nullable bool and int, so
            // GetDefaultProperty must hand back a value of that type for those keys.
            var result = new CertificateLocation()
            {
                CertificateLocationId = ((TypesMapper.CheckFieldExists(entity, "certificateLocationId"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.certificateLocationId, "certificateLocationId") }
                    : null),
                AssetId = ((TypesMapper.CheckFieldExists(entity, "AssetID"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.AssetID, "AssetID") }
                    : null),
                Store = ((TypesMapper.CheckFieldExists(entity, "store"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.store, "store") }
                    : null),
                CertificateId = ((TypesMapper.CheckFieldExists(entity, "certificateID"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.certificateID, "certificateID") }
                    : null),
                Subject = ((TypesMapper.CheckFieldExists(entity, "subject"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.subject, "subject") }
                    : null),
                IssuerName = ((TypesMapper.CheckFieldExists(entity, "issuerName"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.issuerName, "issuerName") }
                    : null),
                Thumbprint = ((TypesMapper.CheckFieldExists(entity, "thumbprint"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.thumbprint, "thumbprint") }
                    : null),
                Serial = ((TypesMapper.CheckFieldExists(entity, "serial"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.serial, "serial") }
                    : null),
                StartDate = ((TypesMapper.CheckFieldExists(entity, "startDate"))
                    ? new NullableString { Data = (string?)TypesMapper.GetDateTimeProperty(entity.startDate, "startDate") }
                    : null),
                ExpirationDate = ((TypesMapper.CheckFieldExists(entity, "expirationDate"))
                    ? new NullableString { Data = (string?)TypesMapper.GetDateTimeProperty(entity.expirationDate, "expirationDate") }
                    : null),
                FriendlyName = ((TypesMapper.CheckFieldExists(entity, "friendlyName"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.friendlyName, "friendlyName") }
                    : null),
                IsArchived = ((TypesMapper.CheckFieldExists(entity, "isArchived"))
                    ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.isArchived, "isArchived") }
                    : null),
                Template = ((TypesMapper.CheckFieldExists(entity, "template"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.template, "template") }
                    : null),
                CertificateKeyUsages = ((TypesMapper.CheckFieldExists(entity, "certificateKeyUsages"))
                    ? new NullableCertificateKeyUsageList { Data = (CertificateKeyUsageList)DynamicToCertificateKeyUsageList(entity.certificateKeyUsages) }
                    : null),
                DnsNameList = ((TypesMapper.CheckFieldExists(entity, "dnsNameList"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.dnsNameList, "dnsNameList") }
                    : null),
                SignatureAlgorithm = ((TypesMapper.CheckFieldExists(entity, "signatureAlgorithm"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.signatureAlgorithm, "signatureAlgorithm") }
                    : null),
                Version = ((TypesMapper.CheckFieldExists(entity, "version"))
                    ? new NullableInt32 { Data = (int)TypesMapper.GetDefaultProperty(entity.version, "version") }
                    : null),
                HasPrivateKey = ((TypesMapper.CheckFieldExists(entity, "hasPrivateKey"))
                    ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.hasPrivateKey, "hasPrivateKey") }
                    : null),
                Issuer = ((TypesMapper.CheckFieldExists(entity, "issuer"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.issuer, "issuer") }
                    : null),
                SubjectAlternativeName = ((TypesMapper.CheckFieldExists(entity, "subjectAlternativeName"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.subjectAlternativeName, "subjectAlternativeName") }
                    : null),
                SubjectName = ((TypesMapper.CheckFieldExists(entity, "subjectName"))
                    ? new NullableString { Data = (string?)TypesMapper.GetStringProperty(entity.subjectName, "subjectName") }
                    : null),
            };
            // For example, a record holding only subject "CN=host" returns a message whose Subject
            // wraps "CN=host" and whose other fields are all null.
            return result;
        }
    }
}
