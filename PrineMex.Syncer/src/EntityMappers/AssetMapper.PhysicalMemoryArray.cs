/*
 * Converts a loosely typed entity into a PhysicalMemoryArray message by checking each expected
 * field by name and wrapping present values in nullable wrappers. Text fields go through
 * TypesMapper's string reader, numeric fields through its default reader cast to float, and
 * lastChanged through its date-time reader stored as a string. Fields the entity lacks stay null.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;
using System.Linq.Expressions;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so member access like entity.location binds at runtime, which is
        /// why each access is guarded by CheckFieldExists first.
        /// </summary>
        private static PhysicalMemoryArray DynamicToPhysicalMemoryArray(dynamic entity)
        {
            // Each property follows the same rule: a missing field leaves the property null, while
            // a present field gets a wrapper. The explicit float or string casts convert the
            // dynamic result at runtime and throw if it cannot convert.
            var target = new PhysicalMemoryArray
            {
                PhysicalMemoryArrayId = TypesMapper.CheckFieldExists(entity, "physicalMemoryArrayId") ?
                    new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.physicalMemoryArrayId, "physicalMemoryArrayId") } :
                    null ,
                Location = TypesMapper.CheckFieldExists(entity, "location") ?
                    new NullableFloat
                    {
                        Data = (float)TypesMapper.GetDefaultProperty(entity.location, "location")
                    } :
                    null,
                MaxCapacity = TypesMapper.CheckFieldExists(entity, "maxCapacity") ?
                    new NullableFloat
                    {
                        Data = (float)TypesMapper.GetDefaultProperty(entity.maxCapacity, "maxCapacity")
                    } :
                    null,
                MemoryDevices = TypesMapper.CheckFieldExists(entity, "memoryDevices") ?
                    new NullableFloat
                    {
                        Data = (float)TypesMapper.GetDefaultProperty(entity.memoryDevices, "memoryDevices")
                    } :
                    null,
                MemoryErrorCorrectIon = TypesMapper.CheckFieldExists(entity, "memoryErrorCorrectIon") ?
                    new NullableFloat
                    {
                        Data = (float)TypesMapper.GetDefaultProperty(entity.memoryErrorCorrectIon, "memoryErrorCorrectIon")
                    } :
                    null,
                Tag = TypesMapper.CheckFieldExists(entity, "tag") ?
                    new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.tag, "tag") } :
                    null,
                Use = TypesMapper.CheckFieldExists(entity, "use") ?
                    new NullableFloat
                    {
                        Data = (float)TypesMapper.GetDefaultProperty(entity.use, "use")
                    } :
                    null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ?
                    new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } :
                    null
            };

            // Every property is set, either to a wrapper or to null.
            return target;
        }
    }
}
