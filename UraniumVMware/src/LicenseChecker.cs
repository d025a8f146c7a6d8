using Microsoft.VisualBasic.CompilerServices;
using VimApi_55;

public sealed class LicenseChecker
{
	public LicenseChecker()
	{
	}

	/// <summary>
	/// A product name holding the marker text passes without checking any licence.
	/// </summary>
	public static bool HasLicenseFeature()
	{
		if (Launcher.Session.vn.asq().about.fullName.ToUpperInvariant().Contains(StringTable.gw(201404282)))
		{
			return true;
		}
		ManagedObjectReference licenseManager = Launcher.Session.vn.asq().licenseManager;
		_ = (ManagedObjectReference)Launcher.Session.vo.asz(licenseManager, StringTable.gw(201404040));
		LicenseManagerLicenseInfo[] licenses = (LicenseManagerLicenseInfo[])Launcher.Session.vo.asz(licenseManager, StringTable.gw(201404073));
		bool result = false;
		// Only the first licence is read, and an empty array throws IndexOutOfRangeException.
		KeyAnyValue[] properties = licenses[0].properties;
		for (int i = 0; i < properties.Length; i = checked(i + 1))
		{
			KeyAnyValue keyAnyValue = properties[i];
			// Needs the exact KeyValue type, so subclasses never match.
			if ((object)keyAnyValue.value.GetType() == typeof(KeyValue) && Operators.CompareString(((KeyValue)keyAnyValue.value).key, StringTable.gw(201404094), false) == 0)
			{
				result = true;
				break;
			}
		}
		return result;
	}
}
