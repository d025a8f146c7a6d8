/*
 * Hands each widget query to the WidgetRepository passed to the constructor and returns its
 * DataTable unchanged: all widgets, the asset-management set or the agent set.
 */
using LS.Models;
using System.Data;
using LS.DAL;

namespace LS.Controllers
{
    public class WidgetController
    {
        private readonly WidgetRepository _widgetRepository;

        public WidgetController(WidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public DataTable GetAllWidgets()
        {
            return _widgetRepository.GetAllWidgets();
        }

        public DataTable GetAllWidgetsForAssetManagement()
        {
            return _widgetRepository.GetWidgetsForAssetManagement();
        }

        public DataTable GetAllWidgetsForAgent()
        {
            return _widgetRepository.GetWidgetsForAgent();
        }
    }
}
