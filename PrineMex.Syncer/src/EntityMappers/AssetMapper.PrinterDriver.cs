/*
 * Converts a dynamically typed entity into a gRPC PrinterDriver message, copying nine named
 * fields. Each field is wrapped in a NullableString only when TypesMapper.CheckFieldExists finds
 * that key on the entity; the date field uses TypesMapper's date-time getter instead of the string
 * getter.
 */
using Stream = Ralvorix.Stream;
using System;
using System.Dynamic;
using System.Linq.Expressions;
using Asset = Ralvorix.Asset.GRPC.Asset;
using PrinterDriver = Ralvorix.Asset.GRPC.PrinterDriver;
using User = Ralvorix.Asset.GRPC.User;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes any dynamic object and needs no other call first; the caller receives a new
        /// message each time.
        /// </summary>
        private static PrinterDriver DynamicToPrinterDriver(dynamic entity)
        {
            // The conditional operator evaluates only the chosen branch, so a dynamic member such
            // as entity.name is read only after its check passes. For example, an entity carrying
            // just "name" yields a message whose Name is set and whose other eight fields are
            // null.
            PrinterDriver driver = new PrinterDriver()
            {
                PrinterDriverId = TypesMapper.CheckFieldExists(entity, "printerDriverId") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.printerDriverId, "printerDriverId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Provider = TypesMapper.CheckFieldExists(entity, "provider") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.provider, "provider") } : null,
                Version = TypesMapper.CheckFieldExists(entity, "version") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
                DriverVersion = TypesMapper.CheckFieldExists(entity, "driverVersion") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.driverVersion, "driverVersion") } : null,
                DriverPath = TypesMapper.CheckFieldExists(entity, "driverPath") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.driverPath, "driverPath") } : null,
                HardwareId = TypesMapper.CheckFieldExists(entity, "hardwareId") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.hardwareId, "hardwareId") } : null,
                PrintProcessor = TypesMapper.CheckFieldExists(entity, "printProcessor") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.printProcessor, "printProcessor") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
            };
            // Only the nine initialized fields are set on the returned message.
            return driver;
        }
    }
}
