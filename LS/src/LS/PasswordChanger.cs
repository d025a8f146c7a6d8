/*
 * Encrypts or decrypts the connectionStrings section of web.config with the DPAPI provider. The
 * direction depends on the DoNotEncryptConnectionstring app setting: "1" removes protection, and
 * any other value adds it. A file that already matches the wanted state is not saved again. Any
 * exception is caught and ignored, so callers get no sign of failure.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;

namespace LS
{
	public static class PasswordChanger
	{
		public static void EncryptConnectionString()
		{
			string webconfigPath = System.IO.Path.GetDirectoryName(HttpContext.Current.Server.MapPath("~")) + "\\web.config";

			bool doNotEncrypt = false;
			if (File.Exists(webconfigPath))
			{
				try
				{
					Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = webconfigPath }, ConfigurationUserLevel.None);

					// The flag comes from the running application's AppSettings, not from the
					// mapped file opened above.
					if (ConfigurationManager.AppSettings["DoNotEncryptConnectionstring"] != null && ConfigurationManager.AppSettings["DoNotEncryptConnectionstring"] == "1")
					{
						doNotEncrypt = true;
					}

					var section = configuration.GetSection("connectionStrings") as ConnectionStringsSection;
					if (section != null)
					{
						if (section.SectionInformation.IsProtected)
						{
							if (doNotEncrypt)
							{
								section.SectionInformation.UnprotectSection();
								configuration.Save();
							}
							// An already protected section returns here either way, so it is never
							// protected a second time.
							return;
						}
						if (doNotEncrypt == false)
						{
							section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
							configuration.Save();
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
