/*
 * Turns a dynamically typed asset record into a gRPC PotsModem message, as one part of the partial
 * AssetMapper class. Each source key is first checked with TypesMapper.CheckFieldExists; only keys
 * that are present produce a value, wrapped in a NullableString or NullableFloat, and absent keys
 * leave that message field null.
 */
using System.Diagnostics.CodeAnalysis;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region Dynamic mapping functions
        
        /// <summary>
        /// Builds the message in a single object initializer, with no state shared between fields,
        /// so fields can be added or removed independently. The JSON-style camelCase key strings
        /// must match the source record exactly, or the field silently stays null.
        /// </summary>
        private static Asset.GRPC.PotsModem DynamicToPotsModem(dynamic entity)
        {
            // The presence check comes before each read so that a missing key yields a null
            // wrapper instead of a wrapper holding a default value. For example, a record lacking
            // "caption" gets Caption = null. The two baud-rate keys are read as float through
            // GetDefaultProperty<float>. Every other key, including lastChanged, is kept as a
            // string without parsing.
            return new PotsModem
            {
                PotsModemId = TypesMapper.CheckFieldExists(entity, "potsModemId")
                        ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "potsModemId") }
                        : null,
                AttachedTo = TypesMapper.CheckFieldExists(entity, "attachedTo")
                        ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "attachedTo") }
                        : null,
                Caption = TypesMapper.CheckFieldExists(entity, "caption")
                        ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "caption") }
                        : null,
                Countryselected = TypesMapper.CheckFieldExists(entity, "countryselected")
                        ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "countryselected") }
                        : null,
                DeviceType = TypesMapper.CheckFieldExists(entity, "deviceType")
                        ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "deviceType") }
                        : null,
                MaxBaudRateToPhone = TypesMapper.CheckFieldExists(entity, "maxBaudRateToPhone")
                        ? new NullableFloat() { Data = TypesMapper.GetDefaultProperty<float>(entity, "maxBaudRateToPhone") }
                        : null,
                MaxBaudRateToSerialPort = TypesMapper.CheckFieldExists(entity, "maxBaudRateToSerialPort")
                        ? new NullableFloat() { Data = TypesMapper.GetDefaultProperty<float>(entity, "maxBaudRateToSerialPort") }
                        : null,
                ProviderName = TypesMapper.CheckFieldExists(entity, "providerName")
                        ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "providerName") }
                        : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                        ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "lastChanged") }
                        : null,
            };
        }
        #endregion
    }
}
