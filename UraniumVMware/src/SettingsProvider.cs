/*
 * VB standard module whose single method returns the shared MySettings.Default instance.
 */
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

[StandardModule]
[DebuggerNonUserCode]
[HideModuleName]
internal sealed class SettingsProvider
{
	internal static UraniumVMware.My.MySettings GetSettings()
	{
		return UraniumVMware.My.MySettings.Default;
	}
}
