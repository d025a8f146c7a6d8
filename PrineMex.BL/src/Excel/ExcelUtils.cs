using System.Data;
using ClosedXML.Excel;

namespace PrineMex.Utilities.Excel
{
    /// <summary>
    /// Writes a table as an Excel workbook (AlertMailingManager mails reports exported with it), on
    /// ClosedXML: one sheet of the given name, the table's column names in its first row.
    /// </summary>
    public class ExcelUtils
    {
        public void SaveToFile(string sheetName, DataTable table, string filePath)
        {
            using var workbook = new XLWorkbook();
            workbook.Worksheets.Add(table, sheetName);
            workbook.SaveAs(filePath);
        }
    }
}
