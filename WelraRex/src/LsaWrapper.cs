/*
 * Wraps the Local Security Authority policy API in advapi32 so an account name can be granted one
 * right or stripped of all its rights. LsaWrapper opens a policy handle in its constructor;
 * GetSIDInformation turns an account name into a SID copied into HGlobal memory; and AddPrivileges
 * or RemovePrivileges pass that SID and the handle to LSA, then free the SID. NTSTATUS results
 * become UnauthorizedAccessException, OutOfMemoryException or Win32Exception. The handle stays
 * open until Dispose or the finalizer closes it.
 */
namespace WelraRex
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security.Principal;

    /// <summary>
    /// The sequential layout mirrors the native attributes block; the constructor zeroes every
    /// field except Length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LSA_OBJECT_ATTRIBUTES : IDisposable
    {
        internal int Length;
        internal IntPtr RootDirectory;
        internal IntPtr ObjectName;
        internal int Attributes;
        internal IntPtr SecurityDescriptor;
        internal IntPtr SecurityQualityOfService;
        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// SecurityQualityOfService is freed only when non-zero and then zeroed, so repeat calls on
        /// the same copy do nothing; being a struct, each copy tracks this on its own.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (SecurityQualityOfService != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(SecurityQualityOfService);
                    SecurityQualityOfService = IntPtr.Zero;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Length and MaximumLength count bytes, not characters, and Buffer is marshaled as a pointer
    /// to a wide-character string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LSA_UNICODE_STRING
    {
        internal ushort Length;
        internal ushort MaximumLength;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Buffer;
    }

    internal class Win32Sec
    {
        /// <summary>
        /// NTSTATUS codes checked against the LSA return values; any other non-zero code goes
        /// through LsaNtStatusToWinError.
        /// </summary>
        internal const uint STATUS_ACCESS_DENIED = 0xc0000022;
        internal const uint STATUS_INSUFFICIENT_RESOURCES = 0xc000009aU;
        internal const uint STATUS_NO_MEMORY = 0xc0000017U;
        /// <summary>
        /// Access mask requested when the constructor opens the policy.
        /// </summary>
        internal const uint POLICY_ALL_ACCESS = 0x000F0FFF;

        [DllImport("advapi32")]
        internal static extern uint LsaNtStatusToWinError(
        int NTSTATUS
        );

        [DllImport("advapi32")]
        internal static extern uint LsaClose(
        IntPtr PolicyHandle
        );

        [DllImport("advapi32")]
        internal static extern uint LsaOpenPolicy(
        LSA_UNICODE_STRING[] SystemName,
        ref LSA_OBJECT_ATTRIBUTES ObjectAttributes,
        uint DesiredAccess,
        out IntPtr PolicyHandle
        );

        [DllImport("advapi32")]
        internal static extern uint LsaAddAccountRights(
        IntPtr PolicyHandle,
        IntPtr pSID,
        LSA_UNICODE_STRING[] UserRights,
        uint CountOfRights
        );

        /// <summary>
        /// Unlike the other imports, this one returns a signed int, which is passed straight to
        /// LsaNtStatusToWinError.
        /// </summary>
        [DllImport("advapi32")]
        internal static extern int LsaLookupNames2(
        IntPtr PolicyHandle,
        uint Flags,
        uint Count,
        LSA_UNICODE_STRING[] Names,
        ref IntPtr ReferencedDomains,
        ref IntPtr Sids
        );

        [DllImport("advapi32")]
        internal static extern uint LsaFreeMemory(
        IntPtr Buffer
        );

        [DllImport("advapi32")]
        internal static extern uint LsaRemoveAccountRights(
        IntPtr PolicyHandle,
        IntPtr pSID,
        bool AllRights,
        LSA_UNICODE_STRING[] UserRights,
        uint CountOfRights
        );
    }

    internal sealed class LsaWrapper : IDisposable
    {
        /// <summary>
        /// The values start at 1 so they line up with the native enumeration used in
        /// LSA_TRANSLATED_SID2.
        /// </summary>
        private enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer
        }

        /// <summary>
        /// Mirrors one entry written by LsaLookupNames2; only Sid is read, in GetSIDInformation.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_TRANSLATED_SID2
        {
            internal SID_NAME_USE Use;
            internal IntPtr Sid;
            internal int DomainIndex;
            private uint Flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_TRUST_INFORMATION
        {
            internal LSA_UNICODE_STRING Name;
            internal IntPtr Sid;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_REFERENCED_DOMAIN_LIST
        {
            internal uint Entries;
            internal LSA_TRUST_INFORMATION Domains;
        }

        /// <summary>
        /// Zero means no open handle, which Dispose uses to close the handle only once.
        /// </summary>
        private IntPtr m_LsaHandle;

        /// <summary>
        /// Passes a null system name, so the policy is opened on the local machine.
        /// </summary>
        public LsaWrapper()
            : this(null)
        {
        }

        // Open the Policy Object on the target
        // If the target system is null then the local system is used
        internal LsaWrapper(string systemName)
        {
            LSA_OBJECT_ATTRIBUTES lsaAttr;
            lsaAttr.RootDirectory = IntPtr.Zero;
            lsaAttr.ObjectName = IntPtr.Zero;
            lsaAttr.Attributes = 0;
            lsaAttr.SecurityDescriptor = IntPtr.Zero;
            lsaAttr.SecurityQualityOfService = IntPtr.Zero;
            // Length carries the marshaled size of the block, the one field that is not zero.
            lsaAttr.Length = Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES));
            m_LsaHandle = IntPtr.Zero;

            // Get a handle to the Policy Object
            LSA_UNICODE_STRING[] system = null;
            // A name is wrapped in a one-element array; null stays a null array, which marshals as
            // a null pointer.
            if (systemName != null)
            {
                system = new LSA_UNICODE_STRING[1];
                system[0] = InitLsaString(systemName);
            }
            uint ret = Win32Sec.LsaOpenPolicy(
                system,
                ref lsaAttr,
                Win32Sec.POLICY_ALL_ACCESS,
                out m_LsaHandle);

            // Zero is success; access-denied and resource codes map to .NET exceptions, and any
            // other status becomes a Win32Exception with the converted code.
            if (ret == 0)
            {
                return;
            }
            if (ret == Win32Sec.STATUS_ACCESS_DENIED)
            {
                throw new UnauthorizedAccessException();
            }
            if ((ret == Win32Sec.STATUS_INSUFFICIENT_RESOURCES) ||
                (ret == Win32Sec.STATUS_NO_MEMORY))
            {
                throw new OutOfMemoryException();
            }
            throw new Win32Exception((int)Win32Sec.LsaNtStatusToWinError((int)ret));
        }

        // Give a account the privilege
        internal void AddPrivileges(string account, string privilege)
        {
            // Resolves the account to a fresh SID block, asks LSA to add the one named right, and
            // frees the SID before examining the status.
            IntPtr pSid = GetSIDInformation(account);
            LSA_UNICODE_STRING[] privileges = new LSA_UNICODE_STRING[1];
            privileges[0] = InitLsaString(privilege);
            uint ret = Win32Sec.LsaAddAccountRights(
                m_LsaHandle,
                pSid,
                privileges,
                1);
            Marshal.FreeHGlobal(pSid);

            if (ret == 0)
            {
                return;
            }
            if (ret == Win32Sec.STATUS_ACCESS_DENIED)
            {
                throw new UnauthorizedAccessException();
            }
            if ((ret == Win32Sec.STATUS_INSUFFICIENT_RESOURCES) ||
                (ret == Win32Sec.STATUS_NO_MEMORY))
            {
                throw new OutOfMemoryException();
            }
            throw new Win32Exception((int)Win32Sec.LsaNtStatusToWinError((int)ret));
        }

        /// <summary>
        /// With AllRights true, LSA removes every right the account holds; the one-element array
        /// holds only a default entry.
        /// </summary>
        internal void RemovePrivileges(string account)
        {
            IntPtr pSid = GetSIDInformation(account);
            LSA_UNICODE_STRING[] privileges = new LSA_UNICODE_STRING[1];
            uint ret = Win32Sec.LsaRemoveAccountRights(
                m_LsaHandle,
                pSid,
                true,
                privileges,
                1);
            Marshal.FreeHGlobal(pSid);

            if (ret == 0)
            {
                return;
            }
            if (ret == Win32Sec.STATUS_ACCESS_DENIED)
            {
                throw new UnauthorizedAccessException();
            }
            if ((ret == Win32Sec.STATUS_INSUFFICIENT_RESOURCES) ||
                (ret == Win32Sec.STATUS_NO_MEMORY))
            {
                throw new OutOfMemoryException();
            }
            throw new Win32Exception((int)Win32Sec.LsaNtStatusToWinError((int)ret));
        }

        /// <summary>
        /// Looks up one name, copies the first translated SID into a new HGlobal block, and frees
        /// both LSA buffers; the caller must release the result with Marshal.FreeHGlobal.
        /// </summary>
        internal IntPtr GetSIDInformation(string account)
        {
            LSA_UNICODE_STRING[] names = new LSA_UNICODE_STRING[1];
            LSA_TRANSLATED_SID2 lts2 = new LSA_TRANSLATED_SID2();
            IntPtr tdPtr = IntPtr.Zero;
            IntPtr sidPtr = IntPtr.Zero;

            names[0] = InitLsaString(account);
            lts2.Sid = IntPtr.Zero;

            // get the SID for the account to be given the right
            int ret = Win32Sec.LsaLookupNames2(
                m_LsaHandle,
                0,
                1,
                names,
                ref tdPtr,
                ref sidPtr);

            if (ret != 0)
            {
                throw new Win32Exception((int)Win32Sec.LsaNtStatusToWinError(ret));
            }

            // Count is 1, so only the first translated entry is read.
            lts2 = (LSA_TRANSLATED_SID2)Marshal.PtrToStructure(sidPtr, typeof(LSA_TRANSLATED_SID2));
            SecurityIdentifier sid = new SecurityIdentifier(lts2.Sid);
            byte[] sidBytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(sidBytes, 0);
            // The copy keeps the returned SID valid after the LSA buffers are freed below, and
            // lets the callers release it with FreeHGlobal.
            IntPtr sidCopy = Marshal.AllocHGlobal(sidBytes.Length);
            Marshal.Copy(sidBytes, 0, sidCopy, sidBytes.Length);

            Win32Sec.LsaFreeMemory(sidPtr);
            Win32Sec.LsaFreeMemory(tdPtr);

            return sidCopy;
        }

        /// <summary>
        /// Builds the native string descriptor with byte counts: "abc" gives Length 6 and
        /// MaximumLength 8.
        /// </summary>
        private static LSA_UNICODE_STRING InitLsaString(string s)
        {
            // Unicode strings are max 32k
            if (s.Length > 0x7ffe)
            {
                throw new ArgumentException("String too long");
            }
            LSA_UNICODE_STRING lus;
            lus = new LSA_UNICODE_STRING();
            lus.Buffer = s;
            lus.Length = (ushort)(s.Length * sizeof(char));
            lus.MaximumLength = (ushort)(lus.Length + sizeof(char));
            return lus;
        }
        #region Implementation of IDisposable

        /// <summary>
        /// Closes the handle once and zeroes it so later calls skip it; finalization is suppressed
        /// because nothing is left to release.
        /// </summary>
        public void Dispose()
        {
            if (m_LsaHandle != IntPtr.Zero)
            {
                Win32Sec.LsaClose(m_LsaHandle);
                m_LsaHandle = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes the handle through the same Dispose when the object is collected without having
        /// been disposed.
        /// </summary>
        ~LsaWrapper()
        {
            Dispose();
        }
        #endregion
    }
}
