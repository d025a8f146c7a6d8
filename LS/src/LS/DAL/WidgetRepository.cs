/*
 * Reads widget rows from the TsysWebControls table as DataTables sorted by ControlName, returning
 * either all rows or those whose Category suits an asset-management or helpdesk view.
 */
using System.Data;

namespace LS.DAL
{
	public class WidgetRepository
	{
		public WidgetRepository()
		{
		}

		public DataTable GetAllWidgets()
		{
			return DB.ExecuteDataset(
				"select * from TsysWebControls order by ControlName", 
				true);
		}

		public DataTable GetWidgetsForAssetManagement()
		{
			// Category is compared by equality, not by bit test, so rows holding the combined
			// AssetManagement | Helpdesk value need their own parameter to be included.
			return DB.ExecuteDataset(
				"select * from TsysWebControls WHERE Category = @AssetManagement OR Category = @AssetManagementAndHD order by ControlName",
				true,
				DB.NewDBParameter("@AssetManagement", LS.Enums.WidgetCategory.AssetManagement),
				DB.NewDBParameter("@AssetManagementAndHD", LS.Enums.WidgetCategory.AssetManagement | LS.Enums.WidgetCategory.Helpdesk));
		}

		public DataTable GetWidgetsForAgent()
		{
			// Mirrors the asset-management query with Helpdesk as the single flag, so
			// combined-category widgets appear in both lists.
			return DB.ExecuteDataset(
                "select * from TsysWebControls WHERE Category = @Helpdesk OR Category = @AssetManagementAndHD order by ControlName",
				true, 
				DB.NewDBParameter("@Helpdesk", LS.Enums.WidgetCategory.Helpdesk),
				DB.NewDBParameter("@AssetManagementAndHD", LS.Enums.WidgetCategory.AssetManagement | LS.Enums.WidgetCategory.Helpdesk));

		}
	}
}
