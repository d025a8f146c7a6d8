/*
 * Caches the rows of htblEmail_accounts as HtblEmailAccountsCachedRow objects on the
 * SimpleDataCache pattern. LoadData reads the accounts and attaches each account's alias rows, and
 * CreateData maps the columns into a row object. OnUpdate replaces the stored secrets with their
 * decoded form. IsValid rejects accounts whose secrets were stored under a different encryption
 * key and flags them in the database.
 */
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using System;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailAccountsCache : SimpleDataCache<int, HtblEmailAccountsCachedRow>
    {
        private readonly IScanConfig _scanConfig;
        private readonly IDatabase _db;

        public HtblEmailAccountsCache(IScanConfig scanConfig, IDatabase db)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
        }

        /// <summary>
        /// The ORDER BY puts default accounts first. One extra alias query runs per account on the
        /// same connection, so three accounts cost four queries.
        /// </summary>
        protected override DataTable LoadData(IDbConnection conn)
        {
            var dataTable = _db.ExecuteDataset(conn, "SELECT * FROM htblEmail_accounts ORDER BY [default] DESC");
            // This added DataTable column lets each account row carry its own alias table into
            // CreateData, where the rows become EmailAccountAlias objects.
            dataTable.Columns.Add("Aliases", typeof(DataTable));

            foreach (DataRow row in dataTable.Rows)
            {
                row["Aliases"] = _db.ExecuteDataset(conn, "SELECT * FROM helpdesk_accounts_aliases WHERE account_id = @id ORDER BY [default] DESC",
                    _db.NewDBParameter("@id", row["id"]));
            }

            return dataTable;
        }

        /// <summary>
        /// Arguments are positional, so their order must match the constructor exactly.
        /// allowed_senders is split on ';', so "a;b;" yields "a", "b" and an empty entry. The
        /// protocol and mapishim columns are read as bytes and cast straight to their enums.
        /// </summary>
        protected override HtblEmailAccountsCachedRow CreateData(DataRow data)
        {
            return new HtblEmailAccountsCachedRow(
                data["id"].FixDbNullInt(),
                data["username_incoming"].FixDbNull<string>().Trim(),
                data["hashed"].FixDbNull<string>(),
                data["port_incoming"].FixDbNullInt(),
                data["TLS_incoming"].FixDbNull<bool>(),
                data["username_outgoing"].FixDbNull<string>().Trim(),
                data["password_outgoing"].FixDbNull<string>().Trim(),
                data["proxyserver"].FixDbNull<string>().Trim(),
                data["port_outgoing"].FixDbNullInt(),
                data["proxy_port"].FixDbNullInt(),
                data["SSL_outgoing"].FixDbNull<bool>(),
                data["server_incoming"].FixDbNull<string>().Trim(),
                data["server_incoming"].FixDbNull<string>().Trim(),
                data["client_side_domain_incoming"].FixDbNull<string>().Trim(),
                data["client_side_domain_outgoing"].FixDbNull<string>().Trim(),
                data["proxyusername"].FixDbNullInt(),
                data["server_proxy_port"].FixDbNullNullableInt(),
                data["CSDIP"].FixDbNull<bool>(),
                data["CSDOP"].FixDbNull<bool>(),
                data["ssl_config"].FixDbNull<bool>(),
                data["Aliases"].FixDbNull<DataTable>().AsEnumerable().Select(dr => new EmailAccountAlias(dr)),
                data["allowed_senders"].FixDbNull<string>().Split(';'),
                data["language"].FixDbNull<string>(),
                data["name"].FixDbNull<string>(),
                (IncomingMailProtocol)data["protocol"].FixDbNull<byte>(),
                (OutgoingMailProtocol)data["mapishim"].FixDbNull<byte>(),
                data["service_id"].FixDbNull<Guid>(),
                data["ewserver"].FixDbNull<Guid>(),
                data["apikey"].FixDbNull<string>(),
                data["application_id"].FixDbNull<Guid>(),
                data["external_service_id"].FixDbNull<Guid>(),
                data["tenant_id"].FixDbNull<string>(),
                data["default_seasonal_exclusions"].FixDbNullInt(),
                data["default_sla"].FixDbNullInt(),
                data["default_recurring_configuration"].FixDbNull<DateTime?>()
                );
        }

        /// <summary>
        /// Decodes the four secrets in place on the same object, using the key hash stored with the
        /// account, so the row then holds decoded values instead of the stored form.
        /// </summary>
        protected override HtblEmailAccountsCachedRow OnUpdate(HtblEmailAccountsCachedRow data)
        {
            data.PasswordIncoming = _scanConfig.CredentialEncryption.DecodePassword(data.PasswordIncoming, data.PasswordKeyHash);
            data.PasswordOutgoing = _scanConfig.CredentialEncryption.DecodePassword(data.PasswordOutgoing, data.PasswordKeyHash);
            data.ClientSecretIncoming = _scanConfig.CredentialEncryption.DecodePassword(data.ClientSecretIncoming, data.PasswordKeyHash);
            data.ClientSecretOutgoing = _scanConfig.CredentialEncryption.DecodePassword(data.ClientSecretOutgoing, data.PasswordKeyHash);

            return data;
        }

        /// <summary>
        /// Only accounts that authenticate or use the Graph protocol are checked against the
        /// current key hash; all other accounts pass.
        /// </summary>
        protected override bool IsValid(HtblEmailAccountsCachedRow data)
        {
            if (data.AuthenticationIncoming || data.AuthenticationOutgoing ||
                data.ProtocolIncoming == IncomingMailProtocol.Graph || data.ProtocolOutgoing == OutgoingMailProtocol.Graph)
            {
                // A differing hash means the secrets were saved under another encryption key than
                // the one now configured.
                if (data.PasswordKeyHash != _scanConfig.CredentialEncryptionHash)
                {
                    Logger.Info("The encryption hash of the current password differs from the encryption hash of password during the creation/update of the email account.");
                    // GetCurrentDateSql is placed after "error_status = @errorStatusTmp, " and
                    // before WHERE, so it must be a SET assignment fragment. The error_status <>
                    // @errorStatus condition skips accounts that already carry this error.
                    _db.ExecuteNonQuery("UPDATE htblEmail_accounts SET error_status = @errorStatusTmp, " +
                        _scanConfig.SqlRepository.GetCurrentDateSql +
                        " WHERE error_status <> @errorStatus AND id = @id",
                    _db.NewDBParameter("@errorStatus", EmailError.CreatedTokenCachedWithOtherEncryptionKey),
                    _db.NewDBParameter("@errorStatusTmp", EmailError.CreatedTokenCachedWithOtherEncryptionKey),
                    _db.NewDBParameter("@id", data.Id));
                    // Reports the row as invalid to the base cache after the account has been
                    // flagged.
                    return false;
                }
            }
            
            return true;
        }
    }
}
