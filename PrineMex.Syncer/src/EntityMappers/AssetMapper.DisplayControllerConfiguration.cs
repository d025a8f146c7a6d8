/*
 * Builds a DisplayControllerConfiguration message from a loosely typed entity read through
 * dynamic, copying a fixed set of named fields. Each field is read only when
 * TypesMapper.CheckFieldExists reports it present, so a missing field leaves its message property
 * as constructed. Text fields go into NullableString, numeric ones into NullableFloat, and
 * lastChanged arrives as text from GetDateTimeProperty.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Member reads such as entity.bitsPerPixel are bound at run time, so each one relies on
        /// the existence check before it.
        /// </summary>
        private static DisplayControllerConfiguration DynamicToDisplayControllerConfiguration(dynamic entity)
        {
            var gprcDisplayControllerConfiguration = new DisplayControllerConfiguration();
            
            if (TypesMapper.CheckFieldExists(entity, "displayControllerConfigurationId"))
            {
                // Whatever GetStringProperty returns goes into Data, so a field that is present
                // but empty still yields a wrapper, unlike an absent one.
                gprcDisplayControllerConfiguration.DisplayControllerConfigurationId = new NullableString() { Data = TypesMapper.GetStringProperty(entity.displayControllerConfigurationId, "displayControllerConfigurationId") };
            }
    
            if (TypesMapper.CheckFieldExists(entity, "bitsPerPixel"))
            {
                // Numeric fields pass through GetDefaultProperty, whose result is assigned
                // straight to NullableFloat.Data; every getter also receives the field's own name
                // as its second argument.
                gprcDisplayControllerConfiguration.BitsPerPixel = new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.bitsPerPixel, "bitsPerPixel") };
            }

            if (TypesMapper.CheckFieldExists(entity, "caption"))
            {
                gprcDisplayControllerConfiguration.Caption = new NullableString() { Data = TypesMapper.GetStringProperty(entity.caption, "caption") };
            }

            if (TypesMapper.CheckFieldExists(entity, "colorPlanes"))
            {
                gprcDisplayControllerConfiguration.ColorPlanes = new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.colorPlanes, "colorPlanes") };
            }

            if (TypesMapper.CheckFieldExists(entity, "deviceEntriesInAColorTable"))
            {
                gprcDisplayControllerConfiguration.DeviceEntriesInAColorTable = new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.deviceEntriesInAColorTable, "deviceEntriesInAColorTable") };
            }

            if (TypesMapper.CheckFieldExists(entity, "deviceSpecificPens"))
            {
                gprcDisplayControllerConfiguration.DeviceSpecificPens = new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.deviceSpecificPens, "deviceSpecificPens") };
            }
            
            if (TypesMapper.CheckFieldExists(entity, "horizontalResolution"))
            {
                gprcDisplayControllerConfiguration.HorizontalResolution = new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.horizontalResolution, "horizontalResolution") };
            }

            if (TypesMapper.CheckFieldExists(entity, "refreshRate"))
            {
                gprcDisplayControllerConfiguration.RefreshRate = new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.refreshRate, "refreshRate") };
            }

            if (TypesMapper.CheckFieldExists(entity, "verticalResolution"))
            {
                gprcDisplayControllerConfiguration.VerticalResolution = new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.verticalResolution, "verticalResolution") };
            }

            if (TypesMapper.CheckFieldExists(entity, "videoMode"))
            {
                gprcDisplayControllerConfiguration.VideoMode = new NullableString() { Data = TypesMapper.GetStringProperty(entity.videoMode, "videoMode") };
            }

            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
            {
                // The date-time value is stored in a NullableString, so the message carries it as
                // text.
                gprcDisplayControllerConfiguration.LastChanged = new NullableString() { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") };
            }
            
            // With no matching fields the result is just the freshly constructed message.
            return gprcDisplayControllerConfiguration;
        }
    }
}
