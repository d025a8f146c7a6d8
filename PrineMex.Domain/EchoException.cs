/*
 * Defines an application exception whose message is a fixed code. Each static factory returns a
 * new instance whose message equals the factory's name, so the message text alone tells which case
 * was raised.
 */
using System;

namespace PrineMex.Domain
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EchoException: ApplicationException
    {
        public EchoException(string message): base (message) {}

        public static EchoException AssetDoesNotExists() {
            return new EchoException("AssetDoesNotExists");
        }
        public static EchoException CompanyIsNotValid() {
            return new EchoException("CompanyIsNotValid");
        }
        public static EchoException AssetIsNotEnabled() {
            return new EchoException("AssetIsNotEnabled");
        }
        public static EchoException InstallerNotFoundForVersion() {
            return new EchoException("InstallerNotFoundForVersion");
        }
    }
}
