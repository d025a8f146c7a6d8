/*
 * Passes configuration reads and writes to a ConfigRepository, either one supplied by the caller
 * or one created by the parameterless constructor.
 */
using System;
using System.Data;
using LS.DAL;
using LS.Enums;

namespace LS.Controllers
{
    public class ConfigController
    {
        private readonly ConfigRepository _configRepository;

        public ConfigController(ConfigRepository configRepository)
        {
            // A null repository is rejected with an exception instead of falling back to a new
            // instance.
            _configRepository = configRepository ?? throw new ArgumentException(nameof(configRepository));
        }

        public ConfigController()
        {
            _configRepository = new ConfigRepository();
        }

        public DataTable GetConfig(params string[] fields)
        {
            return _configRepository.GetConfig(fields);
        }

        internal void SetHideCloudTab(bool hide)
        {
            _configRepository.SetHideCloudTab(hide); 
        }

        internal void UpdateConfigItem(string parameter, object value = null)
        {
            _configRepository.UpdateConfigItem(parameter, value);
            // The update runs after the write, so UpdateItem.TsysConfig is signalled only once
            // UpdateConfigItem returns, and an exception from the write skips it.
            UpdateController.Update(UpdateItem.TsysConfig);
        }
    }
}
