/*
 * Checks a Windows user name and password with a network logon, then sorts the account into a
 * UserLevel from the groups in the resulting token. Check returns that level, an error text and
 * the resolved domain and user name in a JsReturnObject. LogonUserW yields the token, and
 * GetTokenInformation is called twice, first to size a TOKEN_GROUPS buffer and then to fill it.
 * Each group SID is compared with a SID built by AllocateAndInitializeSid and also inspected as a
 * string. GetGroups does the same logon but lists group names through WindowsIdentity.
 */
using LS.WS.Exclude;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace LS
{
	public partial class CheckNTUser
	{
		[DllImport("Kernel32.dll")]
		private static extern int GetLastError();

		[StructLayout(LayoutKind.Sequential)]
		public struct SID_AND_ATTRIBUTES
		{
			public IntPtr Sid;

			public uint Attributes;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct SidIdentifierAuthority
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=6, ArraySubType=UnmanagedType.I1)]
			public byte[] Value;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct TOKEN_GROUPS
		{
			public uint GroupCount;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=1)]
			public CheckNTUser.SID_AND_ATTRIBUTES[] Groups;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct TOKEN_USER
		{
			public CheckNTUser.SID_AND_ATTRIBUTES User;
		}

		public enum TOKEN_INFORMATION_CLASS
		{
			TokenGroups = 2,
		}

		public enum LogonType
		{
			LOGON32_PROVIDER_DEFAULT,
			LOGON32_LOGON_INTERACTIVE = 2,
			LOGON32_LOGON_NETWORK,
			LOGON32_LOGON_BATCH,
			LOGON32_LOGON_SERVICE,
			LOGON32_LOGON_UNLOCK = 7,
			LOGON32_LOGON_NETWORK_CLEARTEXT,
			LOGON32_LOGON_NEW_CREDENTIALS,
		}

		/// <summary>
		/// Callers receive these members as their numeric values in text form through Emsg, so
		/// renumbering or reordering them changes what clients see.
		/// </summary>
		public enum UserLevel : int
		{
			Unknown = -1,
			DomainAdmin = 0,
			LocalAdmin = 1,
			Normal = 2,
			Error = 3,
			BlankPass = 4,
			RequestFailed = 5,
			NotInDomain = 6,
			BadPass = 7,
		}

		private const int NtSecurityAuthority = 5;

		private const int AuthenticatedUser = 11;

		public CheckNTUser()
		{
		}

		[DllImport("ADVAPI32.dll", EntryPoint="LogonUserW", SetLastError=true)]
		private static extern bool LogonUserW([MarshalAs(UnmanagedType.LPWStr)] string lpwstrUsername, [MarshalAs(UnmanagedType.LPWStr)] string lpwstrDomain, [MarshalAs(UnmanagedType.LPWStr)] string lpwstrPassword, uint dwLogonType, uint dwLogonProvider, out IntPtr phToken);

		[DllImport("ADVAPI32.DLL")]
		private static extern bool GetTokenInformation(IntPtr TokenHandle, CheckNTUser.TOKEN_INFORMATION_CLASS TokenInformationClass, IntPtr TokenInformation, IntPtr TokenInformationLength, out IntPtr ReturnLength);

		[DllImport("advapi32.dll", SetLastError=true)]
		private static extern bool AllocateAndInitializeSid(ref CheckNTUser.SidIdentifierAuthority pIdentifierAuthority, byte nSubAuthorityCount, uint dwSubAuthority0, uint dwSubAuthority1, uint dwSubAuthority2, uint dwSubAuthority3, uint dwSubAuthority4, uint dwSubAuthority5, uint dwSubAuthority6, uint dwSubAuthority7, out IntPtr pSid);

		[DllImport("advapi32.dll", SetLastError=true)]
		private static extern void FreeSid(IntPtr pSid);

		[DllImport("advapi32.dll")]
		private static extern bool EqualSid(IntPtr pSid1, IntPtr pSid2);

		[DllImport("advapi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern bool ConvertSidToStringSid(IntPtr pSID, out IntPtr pSid);

		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		internal static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// Sets Emsg to the UserLevel number and adds two rows: the error text, which is empty on
		/// success, and then the domain and user name. An empty domain is replaced by "." before
		/// logon.
		/// </summary>
		public static JsReturnObject Check(string username, string password, string domain, string thisdom)
		{
			int nativeErrorCode;
			CheckNTUser.UserLevel userLevel = CheckNTUser.UserLevel.Unknown;
			IntPtr intPtr = IntPtr.Zero;
			IntPtr intPtr1 = IntPtr.Zero;
			IntPtr intPtr2 = IntPtr.Zero;
			JsReturnObject jsReturnObject = new JsReturnObject();
			string empty = "";
			if (domain == "")
			{
				domain = ".";
			}
			try
			{
				IntPtr num = IntPtr.Zero;
				CheckNTUser.SidIdentifierAuthority sidIdentifierAuthority = new CheckNTUser.SidIdentifierAuthority();
				bool flag = false;
				bool flag1 = false;
				// Authority 5 in the last byte, combined below with sub-authority 11, builds the
				// SID whose presence among the token's groups sets LocalAdmin.
				sidIdentifierAuthority.Value = new byte[] { 0, 0, 0, 0, 0, 5 };
				// Uses logon type 3 (LOGON32_LOGON_NETWORK in the enum) with the default provider
				// 0. On success the level starts as Normal, and only the group checks below can
				// raise it.
				if (CheckNTUser.LogonUserW(username, domain, password, (int)CheckNTUser.LogonType.LOGON32_LOGON_NETWORK, 0, out intPtr1))
				{
					userLevel = CheckNTUser.UserLevel.Normal;
					bool nativeErrorCode1 = true;
					if (username.Contains("@"))
					{
						try
						{
							WindowsIdentity windowsIdentity = new WindowsIdentity(intPtr1);
							try
							{
								string name = windowsIdentity.Name;
								char[] chrArray = new char[] { '\\' };
								string[] strArrays = name.Split(chrArray);
								if (strArrays.Length > 1)
								{
									if (!string.IsNullOrEmpty(strArrays[0]))
									{
										domain = strArrays[0];
									}
									if (!string.IsNullOrEmpty(strArrays[1]))
									{
										username = strArrays[1];
									}
								}
							}
							finally
							{
								if (windowsIdentity != null)
								{
									((IDisposable)windowsIdentity).Dispose();
								}
							}
						}
						catch
						{
						}
					}
					// A blank password that still logs on is reported as BlankPass. Clearing the
					// flag skips the group scan, so no buffer is allocated and the result of the
					// second GetTokenInformation call is ignored.
					if (password == "")
					{
						userLevel = CheckNTUser.UserLevel.BlankPass;
						nativeErrorCode1 = false;
					}
					else
					{
						// The first call passes a null buffer and a zero size only to learn the
						// required size in num. Any error other than 122 from this sizing call
						// disables the group scan.
						if (!CheckNTUser.GetTokenInformation(intPtr1, CheckNTUser.TOKEN_INFORMATION_CLASS.TokenGroups, IntPtr.Zero, num, out num) && CheckNTUser.GetLastError() != 122)
						{
							nativeErrorCode1 = false;
						}
						intPtr2 = Marshal.AllocHGlobal(num);
					}
					// This second call fills the allocated buffer. The group scan runs only if
					// both the sizing step and this call succeeded.
					bool flag2 = CheckNTUser.GetTokenInformation(intPtr1, CheckNTUser.TOKEN_INFORMATION_CLASS.TokenGroups, intPtr2, num, out num);
					if (nativeErrorCode1 && flag2)
					{
						CheckNTUser.TOKEN_GROUPS tOKENGROUP = (CheckNTUser.TOKEN_GROUPS)Marshal.PtrToStructure(intPtr2, typeof(CheckNTUser.TOKEN_GROUPS));
						// Builds the comparison SID with a single sub-authority, 11. It is freed
						// after the outer try through the intPtr check.
						CheckNTUser.AllocateAndInitializeSid(ref sidIdentifierAuthority, 1, 11, 0, 0, 0, 0, 0, 0, 0, out intPtr);
						try
						{
							int num1 = Marshal.SizeOf(typeof(CheckNTUser.SID_AND_ATTRIBUTES));
							long groupCount = tOKENGROUP.GroupCount;
							for (long i = 0; i < groupCount; i++)
							{
								IntPtr intPtr4 = IntPtr.Zero;
								// The Groups array starts one pointer size past GroupCount because
								// of alignment, so entry i is at IntPtr.Size + i * entry size. On
								// 64-bit, with 16-byte entries, entry 2 is at 8 + 32 = 40; on
								// 32-bit, with 8-byte entries, it is at 4 + 16 = 20.
								CheckNTUser.SID_AND_ATTRIBUTES sIDANDATTRIBUTE = (CheckNTUser.SID_AND_ATTRIBUTES)Marshal.PtrToStructure(new IntPtr(intPtr2.ToInt64() + i * num1 + IntPtr.Size), typeof(CheckNTUser.SID_AND_ATTRIBUTES));
								CheckNTUser.ConvertSidToStringSid(sIDANDATTRIBUTE.Sid, out intPtr4);
								string stringAuto = Marshal.PtrToStringAuto(intPtr4);
								if (stringAuto != null)
								{
									if (CheckNTUser.EqualSid(intPtr, sIDANDATTRIBUTE.Sid))
									{
										flag1 = true;
									}
									// A string SID longer than 15 characters that ends in -512
									// sets the flag that becomes DomainAdmin.
									if (stringAuto.Length > 15 && stringAuto.Substring(stringAuto.Length - 4) == "-512")
									{
										flag = true;
									}
								}
								if (intPtr4 != IntPtr.Zero)
								{
									CheckNTUser.FreeSid(intPtr4);
								}
							}
						}
						catch (Exception exception)
						{
							// An error during the scan reports Unknown with its message, but flags
							// already set can still raise the level below.
							Exception ex = exception;
							userLevel = CheckNTUser.UserLevel.Unknown;
							empty = ex.Message;
						}
						// Tested in this order so that DomainAdmin overrides LocalAdmin when both
						// flags are set.
						if (flag1)
						{
							userLevel = CheckNTUser.UserLevel.LocalAdmin;
						}
						if (flag)
						{
							userLevel = CheckNTUser.UserLevel.DomainAdmin;
						}
					}
				}
				else
				{
					// The failure code is read right after LogonUserW, which sets the last error,
					// and the error row becomes "code : system message".
					nativeErrorCode = Marshal.GetLastWin32Error();
					empty = string.Concat(nativeErrorCode.ToString(), " : ", (new Win32Exception(nativeErrorCode)).Message);
					// Code 1326 maps to BadPass only for a local domain or one equal to thisdom.
					// For any other domain it falls through, and unless it is 1327 or 1385 it
					// becomes NotInDomain.
					if (nativeErrorCode == 1326 && (domain == "" || domain == "." || thisdom == domain))
					{
						userLevel = CheckNTUser.UserLevel.BadPass;
					}
					else if (nativeErrorCode == 1327)
					{
						userLevel = CheckNTUser.UserLevel.BlankPass;
					}
					else if (nativeErrorCode == 1385)
					{
						userLevel = CheckNTUser.UserLevel.RequestFailed;
					}
					else if (domain != "" && domain != "." && thisdom != domain)
					{
						userLevel = CheckNTUser.UserLevel.NotInDomain;
					}
					else
					{
						userLevel = CheckNTUser.UserLevel.Error;
					}
				}
			}
			catch
			{
				// Any exception on the logon or marshalling path reports Unknown. Cleanup still
				// runs because it follows the try instead of being inside it.
				userLevel = CheckNTUser.UserLevel.Unknown;
			}
			// Each resource is released only if it was obtained, so the zero checks skip handles,
			// SIDs and buffers that were never set.
			if (intPtr1 != IntPtr.Zero)
			{
				CheckNTUser.CloseHandle(intPtr1);
			}
			if (intPtr != IntPtr.Zero)
			{
				CheckNTUser.FreeSid(intPtr);
			}
			if (intPtr2 != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(intPtr2);
			}
			JsReturnObject jsReturnObject1 = jsReturnObject;
			nativeErrorCode = (int)userLevel;
			// For example, DomainAdmin gives "0", LocalAdmin gives "1" and BadPass gives "7".
			jsReturnObject1.Emsg = nativeErrorCode.ToString();
			jsReturnObject.AddedRows.Add(new string[] { empty });
			jsReturnObject.AddedRows.Add(new string[] { domain, username });
			return jsReturnObject;
		}

		internal static bool Is64Bit()
		{
			// True when pointers are 8 bytes, meaning the process runs as 64-bit.
			if (IntPtr.Size == 8)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Logs on the same way as Check and returns the token's group names, translated to
		/// NTAccount form where possible and otherwise as the SID string. A failed logon or an
		/// exception returns whatever was gathered so far, possibly an empty list.
		/// </summary>
		internal static ArrayList GetGroups(string username, string password, string domain)
		{
			IntPtr intPtr = IntPtr.Zero;
			if (domain == "")
			{
				domain = ".";
			}
			ArrayList arrayLists = new ArrayList();
			try
			{
				if (CheckNTUser.LogonUserW(username, domain, password, (int)CheckNTUser.LogonType.LOGON32_LOGON_NETWORK, 0, out intPtr))
				{
					WindowsIdentity windowsIdentity = new WindowsIdentity(intPtr);
					try
					{
						foreach (IdentityReference group in windowsIdentity.Groups)
						{
							try
							{
								arrayLists.Add(group.Translate(typeof(NTAccount)).ToString());
							}
							catch
							{
								// A group that cannot be translated falls back to its SID value,
								// and a group failing both ways is left out.
								try
								{
									arrayLists.Add(group.Value);
								}
								catch
								{
								}
							}
						}
					}
					finally
					{
						if (windowsIdentity != null)
						{
							((IDisposable)windowsIdentity).Dispose();
						}
					}
				}
			}
			catch
			{
			}
			// The token is closed after the try, so it is released even when building the identity
			// or enumerating its groups threw.
			if (intPtr != IntPtr.Zero)
			{
				CheckNTUser.CloseHandle(intPtr);
			}
			return arrayLists;
		}
	}
}
