/*
 * Builds an infrared-device protobuf message from a dynamic entity, as one part of the partial
 * AssetMapper class. Each of eight known keys is checked with TypesMapper.CheckFieldExists. When
 * the key is present, its value is read through a TypesMapper getter and wrapped in a nullable
 * wrapper message. Text fields use GetStringProperty and NullableString, while the error code and
 * the two flags use GetDefaultProperty with NullableFloat and NullableBool.
 */
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq.Expressions;
using ReferenceProto = Ralvorix.Asset.GRPC;
using InfraredDeviceProto = Ralvorix.Asset.GRPC.InfraredDevice;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, every member access below is bound at run time, and each read
        /// sits inside a CheckFieldExists test on the same key.
        /// </summary>
        private static InfraredDeviceProto DynamicToInfraredDevice(dynamic entity)
        {
            var message = new InfraredDeviceProto();

            // A key missing from the entity leaves the matching message field unassigned, so only
            // keys the entity carries get a wrapper.
            if (TypesMapper.CheckFieldExists(entity, "infraredDeviceId"))
            {
            	message.InfraredDeviceId = new Stream.GRPC.NullableString { 
                	Data = TypesMapper.GetStringProperty(entity.infraredDeviceId, "infraredDeviceId")
            	};	
            }

            if (TypesMapper.CheckFieldExists(entity, "availabilityId"))
            {
            	message.AvailabilityId = new Stream.GRPC.NullableString { 
                	Data = TypesMapper.GetStringProperty(entity.availabilityId, "availabilityId")
            	};	
            }

            if (TypesMapper.CheckFieldExists(entity, "caption"))
            {
            	message.Caption = new Stream.GRPC.NullableString { 
                	Data = TypesMapper.GetStringProperty(entity.caption, "caption")
            	};	
            }

            if (TypesMapper.CheckFieldExists(entity, "configManagerErrorCode"))
            {
            	// This field takes its float wrapper from ReferenceProto, while the text fields
            	// take NullableString from the Stream namespace.
            	message.ConfigManagerErrorCode = new ReferenceProto.NullableFloat { 
                	Data = TypesMapper.GetDefaultProperty(entity.configManagerErrorCode, "configManagerErrorCode")
            	};	
            }

            if (TypesMapper.CheckFieldExists(entity, "configManagerUserConfig"))
            {
            	message.ConfigManagerUserConfig = new ReferenceProto.NullableBool { 
                	Data = TypesMapper.GetDefaultProperty(entity.configManagerUserConfig, "configManagerUserConfig")
            	};	
            }

            if (TypesMapper.CheckFieldExists(entity, "manufacturer"))
            {
            	message.Manufacturer = new Stream.GRPC.NullableString { 
                	Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
            	};	
            }

            if (TypesMapper.CheckFieldExists(entity, "protocolSupported"))
            {
            	message.ProtocolSupported = new ReferenceProto.NullableBool { 
                	Data = TypesMapper.GetDefaultProperty(entity.protocolSupported, "protocolSupported")
            	};	
            }

            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
            {
            	message.LastChanged = new Stream.GRPC.NullableString { 
                	Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged")
            	};	
            }

        	// The message holds only the wrappers assigned above, and any absent key leaves its
        	// field at the message default.
        	return message;
        }
    }
} // namespace
