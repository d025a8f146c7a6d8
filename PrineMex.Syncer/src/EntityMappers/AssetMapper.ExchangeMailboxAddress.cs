/*
 * Builds an ExchangeMailboxAddress message from a dynamic entity, wrapping each of three string
 * fields only when the entity has it and leaving absent ones null. Present ids are then turned
 * into keys scoped by the install key, one for the address itself and one for its mailbox.
 */
using Ralvorix.Configuration.GRPC;
using Ralvorix.Asset.GRPC;
using Newtonsoft.Json;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    /// <summary>
    /// Mapper implementation that convert DataRows to Asset entities based on their columns
    /// </summary>
    public static partial class AssetMapper
    {
        private static ExchangeMailboxAddress DynamicToExchangeMailboxAddress(dynamic entity, string installKey)
        {
            // A field absent from the entity stays null rather than being wrapped, so absence
            // stays distinguishable from a present value.
            var output = new ExchangeMailboxAddress
            {
                ExchangeMailboxAddressId = TypesMapper.CheckFieldExists(entity, "exchangeMailboxAddressId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.exchangeMailboxAddressId, "exchangeMailboxAddressId") }
                    : null,
                MailboxId = TypesMapper.CheckFieldExists(entity, "mailboxId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.mailboxId, "mailboxId") }
                    : null,
                Address = TypesMapper.CheckFieldExists(entity, "address")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.address, "address") }
                    : null
            };


            // Keys are derived after construction because they read the already-wrapped ids; a
            // null id leaves its key unset.
            if (output.ExchangeMailboxAddressId != null)
            {
                output.ExchangeMailboxAddressKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(
                       output.ExchangeMailboxAddressId.Data,
                           "ExchangeMailboxAddress",
                           installKey)
                };
            }

            if (output.MailboxId != null)
            {
                // Uses the "ExchangeMailbox" type name, so this keys the referenced mailbox rather
                // than this address.
                output.MailboxKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(
                        output.MailboxId.Data,
                            "ExchangeMailbox",
                            installKey)
                };
            }

            return output;
        }
    }
}
