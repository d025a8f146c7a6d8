// The names of the record fields a mapper reads (AssetMapper.PortableBattery.cs); the record's keys are matched without regard to
// case.
namespace PrineMex.Syncer.EntityMappers
{
    public static class ConstantsEntity
    {
        public const string PORTABLE_BATTERY_PORTABLE_BATTERY_ID = "portableBatteryId";
        public const string PORTABLE_BATTERY_CAPACITY_MULTIPLIER = "capacityMultiplier";
        public const string PORTABLE_BATTERY_CHEMISTRY = "chemistry";
        public const string PORTABLE_BATTERY_DESIGN_CAPACITY = "designCapacity";
        public const string PORTABLE_BATTERY_DESIGN_VOLTAGE = "designVoltage";
        public const string PORTABLE_BATTERY_DEVICE_ID = "deviceId";
        public const string PORTABLE_BATTERY_LOCATION = "location";
        public const string PORTABLE_BATTERY_MANUFACTURE_DATE = "manufactureDate";
        public const string PORTABLE_BATTERY_MAUFACTURER = "manufacturer";
        public const string PORTABLE_BATTERY_MAX_BATERRY_ERROR = "maxBatteryError";
        public const string PORTABLE_BATTERY_NAME = "name";
        public const string PORTABLE_BATTERY_SMART_BATTERY_VERSION = "smartBatteryVersion";
        public const string PORTABLE_BATTERY_LAST_CHANGED = "lastChanged";
    }
}
