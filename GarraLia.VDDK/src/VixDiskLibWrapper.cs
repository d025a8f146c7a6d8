using System;
using System.Data.SqlTypes;
using System.Linq;
using System.Security;
using GarraLia.RemotingSharedLib.Business.Exceptions;

namespace GarraLia.VDDK
{
    public unsafe partial class VixDiskLibWrapper
    {
        // very important technical details to NOT have problems with redundant VDDK threads not being closed,
        // so we need to do VixDiskLib_Exit method from the DLL even for the Disconnect method or CloseDisk method for it to work OK:
        // https://vmware.github.io/vSphere-Storage-APIs-Programming-Guide-for-VSAN/chapter_11_backup_and_restore.html
        // At the end of reading and writing virtual disks, do the following:
        // Disconnect from the host:
        // VixDiskLib_Disconnect(connection);
        // Clean up:
        // VixDiskLib_Exit();

        public uint SectorSize;
        private VixDiskLibConnectParam* _vixConnHandle;
        private VixDiskLibHandleStruct* _vixDiskHandle;
        private VixDiskLibConnectParams* _vixConnectParams;
        private static bool _vixDiskLibInitialized = false;

        public VixDiskLibWrapper()
        {
            // The sector size starts at 512 bytes, so byte offsets divide by 512 (a 1 MiB offset
            // is sector 2048).
            SectorSize = 512;
            _vixConnHandle = null;
            _vixDiskHandle = null;
            _vixConnectParams = null;
        }


        public void Disconnect()
        {
            // Checking for null makes a repeated Disconnect skip the delete instead of freeing the
            // parameters twice.
            if (_vixConnectParams != null) // added null check
            {
                delete(_vixConnectParams);
                _vixConnectParams = null;
            }

            // The connection handle is cleared before the status check, so a failed disconnect
            // still leaves this instance without a handle; the exception carries the library's own
            // error text and code.
            ulong pret = VixDiskLib_Disconnect(_vixConnHandle);
            _vixConnHandle = null;
            if (0 != pret)
            {
                string errNameText = new string(VixDiskLib_GetErrorText(pret, null));
                throw new VMWareException(errNameText, (int)pret);
            }
            // we need to release the VMWare thread properly - as for the VDDK DLL:
            // https://vmware.github.io/vSphere-Storage-APIs-Programming-Guide-for-VSAN/chapter_11_backup_and_restore.html
            /* 
             * On Linux, you might see the following error message if you have not called VixDiskLib_Exit():

            *** Error in `<your binary>': corrupted double-linked list: 0x00002aaab4000dc0 ***
            *** Error in `<your binary>': corrupted double-linked list: 0x00002aabcc000c20 ***
            ======= Backtrace: =========
            /lib64/libc.so.6(+0x7d5bc)[0x2aaab801f5bc]
            /lib64/libdl.so.2(dlopen+0x70)[0x3620a0c5e0]
            /lib64/libc.so.6[0x3d22df5382]
            /lib64/libc.so.6(cfree+0x4b)[0x3d22df5dd3]
            /lib64/libldap-2.4.so.2(+0x18e75)[0x3617218e75]
            /lib64/libldap-2.4.so.2(ldap_bind+0x14)[0x36172213c0]
            */
            VixDiskLib_Exit();
            VDDKLogger.Log.Info("Release VMWare resources");
        }

        // closes the disk access and brings it to invalid state again
        // it is named CloseDisk because the Disconnect method releases all the other VMWare 
        public void CloseDisk()
        {
            // The disk handle is cleared even when closing fails, so a second call passes null
            // rather than a stale handle.
            ulong pret = VixDiskLib_Close(_vixDiskHandle); // close the disk access
            _vixDiskHandle = null; // invalidate structure
            if (0 != pret)
                throw new VMWareException(new string(VixDiskLib_GetErrorText(pret, null)), (int)pret);
        }


        #region context construction and destruction

        /// <summary>
        /// At the time when the application using DataLib terminates, execute component deallocation sequence
        /// </summary>
        private static void OnProcessExit(object sender, EventArgs e)
        {
            // The flag is only read here and never set in the code shown, so the exit cleanup runs
            // only if the flag is set elsewhere.
            if (_vixDiskLibInitialized)
            {
                VixDiskLib_Exit();
                VDDKLogger.Log.Info("Release VDDK resources");
            }
        }

        /// <summary>
        /// Subscribe and initialize
        /// </summary>
        static VixDiskLibWrapper()
        {
            if (!_vixDiskLibInitialized)
            {
                // The static constructor runs once per AppDomain, so this handler is attached at
                // most once no matter how many wrappers are created.
                AppDomain.CurrentDomain.ProcessExit += OnProcessExit; // to call VixDiskLib_Exit to get rid of VDDK threads
            }
        }

        #endregion construction and destruction context



        /// <summary>
        /// check the flag and possibly throw an <see cref="Exception"/> of type <see cref="VMWareException"/>
        /// </summary>
        /// <param name="status"></param>
        private void CheckStatus(ulong status)
        {
            // Zero means success; any other status becomes a VMWareException, and the ulong code
            // is cast to int for the exception.
            if (0 != status)
                throw new VMWareException(new string(VixDiskLib_GetErrorText(status, null)), (int)status);
        }
    }
}
