using System;
using System.Xml.Linq;
using GarraLia.ServiceCommon.Business;

namespace GarraLia.AutoConfigure.Banckup
{
    /// <summary>
    /// Reads a Banckup XML export (args[1]) and turns each of its job elements into backup sets.
    /// </summary>
    class BanckupMigrator : IMigrator
    {
        private String _exportFile;

        public void Initialize(String[] args)
        {
            _exportFile = args[1];
        }

        public Configuration CreateConfiguration()
        {
            Configuration config = new Configuration();
            foreach (XElement job in XDocument.Load(_exportFile).Descendants("job"))
            {
                JobMigrator.DoJob(job, config);
            }
            return config;
        }
    }
}
