using System;
using Microsoft.Extensions.DependencyInjection;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.Domain.Echo;
using PrineMex.IDL.Echo;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Encryption;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// RelaySecretManager with an AES installation key and a faked repository.
    /// </summary>
    public class RelaySecretTests
    {
        private static PasswordEncoder Key(int hash) => new PasswordEncoder(new AesEncryption(new byte[32], hash), hash);

        private static (RelaySecretManager, IEchoRelayConfigRepository) Manager(PasswordEncoder key)
        {
            var keys = Fake<ICredentialEncryptionManager>.Of((m, a) => key);
            var config = Fake<IScanConfig>.Of((m, a) => key == null ? null : keys);
            var repository = Fake<IEchoRelayConfigRepository>.Of((m, a) => null);
            var services = new ServiceCollection().AddSingleton(config).BuildServiceProvider();
            return (new RelaySecretManager(services, repository), repository);
        }

        [Fact]
        public void SetSecret_StoresItEncryptedWithTheKeyHash_AndGetSecretReadsItBack()
        {
            var (manager, repository) = Manager(Key(7));
            var relay = new EchoRelayConfig { Id = Guid.NewGuid() };
            manager.SetSecret(relay, "s3cret", null);

            Assert.NotEqual("s3cret", relay.RelaySecret);
            Assert.Equal(7, relay.RelaySecretKeyHash);
            var save = Assert.Single(Fake<IEchoRelayConfigRepository>.CallsOf(repository));
            Assert.Equal(new object[] { relay.Id, relay.RelaySecret, 7, null }, save.Args);
            Assert.Equal("s3cret", manager.GetSecret(relay));
        }

        [Fact]
        public void NoSecretNoKeyOrAnotherKey_LeaveTheStoredSecretAndReadAsNull()
        {
            var (manager, _) = Manager(Key(7));
            var relay = new EchoRelayConfig { RelaySecret = "old", RelaySecretKeyHash = 7 };
            manager.SetSecret(relay, "", null);
            Assert.Equal("old", relay.RelaySecret);

            var (keyless, repository) = Manager(null);
            keyless.SetSecret(relay, "new", null);
            Assert.Equal("old", relay.RelaySecret);
            Assert.Empty(Fake<IEchoRelayConfigRepository>.CallsOf(repository));
            Assert.Null(keyless.GetSecret(relay));

            manager.SetSecret(relay, "s3cret", null);
            Assert.Null(Manager(Key(8)).Item1.GetSecret(relay));
        }
    }
}
