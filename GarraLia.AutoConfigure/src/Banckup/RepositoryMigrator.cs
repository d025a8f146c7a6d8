/*
 * Builds a SaveSetConfiguration from one repository element for JobMigrator, which fills in the
 * job-level fields afterwards. The type attribute picks file save sets on cloud or disk storage.
 * Only a disk repository takes its url as the local storage path. Credential, report, compression
 * and encryption elements are read past.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using NLog;
using GarraLia.RemotingSharedLib;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.RemotingSharedLib.Business.SaveSetContent;
using GarraLia.ServiceCommon.Business;
using GarraLia.ServiceCommon.Business.Preferences;
using GarraLia.Utils.Logging;
using System.Xml.Linq;


namespace GarraLia.AutoConfigure.Banckup
{
    class RepositoryMigrator
    {
        public static SaveSetConfiguration DoRepository(XElement repo)
        {
            SaveSetConfiguration ssc = new SaveSetConfiguration();
            var rtype = repo.Attribute("type");
            // With no type attribute or an unknown value, SaveSetType and StorageType stay at
            // whatever the new SaveSetConfiguration holds by default.
            if (rtype != null)
                switch (rtype.Value)
                {
                    case "remote":
                        ssc.SaveSetType = SaveSetType.File;
                        ssc.StorageType = SaveSetStorageType.Cloud;
                        Program.Log.Info("\tRepository Type : " + rtype.Value);
                        break;
                    case "local":
                        ssc.SaveSetType = SaveSetType.File;
                        ssc.StorageType = SaveSetStorageType.Disk;
                        Program.Log.Info("\tRepository Type : " + rtype.Value);
                        break;                   
                    default:
                        Program.Log.Info("\tRepository Type Unknown : " + rtype.Value);
                        break;
                }

            foreach (XElement el in repo.Elements())
            {
                switch (el.Name.ToString())
                {
                    // These elements are accepted without logging and leave the result unchanged.
                    case "username":
                    case "password":
                    case "sendReport":
                    case "createCDB":
                    case "compression":
                    case "encryption":
                        break;
                    case "url":
                        // Relies on the type attribute having been read before the elements, so a
                        // remote repository's url is dropped and never becomes a storage path.
                        if (ssc.StorageType != SaveSetStorageType.Disk)
                            break;
                        ssc.LocalStoragePath = el.Value;
                        Program.Log.Info("\t\turl : " + el.Value);
                        break;
                    default:
                        // Unrecognised elements are only logged; they do not stop the loop.
                        Program.Log.Info("\t\tUnknown Element " + el.Name.ToString());
                        break;
                }
            }

            return ssc;
        }
    }
}
