using Stream = Ralvorix.Stream;
using System;
using System.Dynamic;
using System.Linq.Expressions;
// using Ralvorix.PagedResponse.GRPC; (no file holds this name)
// using Ralvorix.Utility.Http.Extensions; (no file holds this name)
// using Agent = Ralvorix.Asset.GRPC.Agent; (no file holds this name)
using Asset = Ralvorix.Asset.GRPC.Asset;
// using AssetProduct = Ralvorix.Asset.GRPC.AssetProduct; (no file holds this name)
// using AssetResource = Ralvorix.Asset.GRPC.AssetResource; (no file holds this name)
// using CustomField = Ralvorix.Asset.GRPC.CustomField; (no file holds this name)
// using CustomRow = Ralvorix.Asset.GRPC.CustomRow; (no file holds this name)
// using CustomTable = Ralvorix.Asset.GRPC.CustomTable; (no file holds this name)
// using CustomTableDefinition = Ralvorix.Asset.GRPC.CustomTableDefinition; (no file holds this name)
// using CustomTableIndexDefinition = Ralvorix.Asset.GRPC.CustomTableIndexDefinition; (no file holds this name)
// using DnsZone = Ralvorix.Asset.GRPC.DnsZone; (no file holds this name)
// using Firewall = Ralvorix.Asset.GRPC.Firewall; (no file holds this name)
// using FriendlyName = Ralvorix.Asset.GRPC.FriendlyName; (no file holds this name)
// using Ipmi = Ralvorix.Asset.GRPC.Ipmi; (no file holds this name)
using PrinterDriver = Ralvorix.Asset.GRPC.PrinterDriver;
// using Route = Ralvorix.Asset.GRPC.Route; (no file holds this name)
using User = Ralvorix.Asset.GRPC.User;
// using VirtualMachine = Ralvorix.Asset.GRPC.VirtualMachine; (no file holds this name)
// using VirtualResource = Ralvorix.Asset.GRPC.VirtualResource; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Builds a PrinterDriver message from a loosely typed record. Because entity is dynamic,
        /// member access such as entity.printerDriverId is bound at run time, and a misspelt name
        /// fails only when that line runs.
        /// </summary>
        private static PrinterDriver DynamicToPrinterDriver(dynamic entity)
        {
            // Each field is set only when CheckFieldExists finds it on the record; otherwise the
            // wrapper stays null, so a field absent from the record stays distinct from one
            // present with an empty value.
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
            // The returned message may have every field null when the record holds none of the
            // expected names.
            return driver;
        }
    }
}
