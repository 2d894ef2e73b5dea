/*
 * Exports four household lists into one Excel 2016 workbook, one sheet each, and saves it as
 * MeinHaushalt.xlsx under MainSettings.LocalPath. Each collection is imported starting at row 4,
 * with its header row there, and rows 1 and 2 then get a merged title and a timestamp. The header
 * row is styled, the columns are autofitted, and the workbook is written to a memory stream that
 * FileHelper.SaveFile persists. Any exception is logged and turned into a false result.
 */
using System.Globalization;
using Common.Maui.Data;
using Common.Maui.Helper;
using meinhaushalt.Maui.Data;
using meinhaushalt.Maui.MyLogger;
using meinhaushalt.Maui.Service;
using meinhaushalt.Maui.Settings;
using Syncfusion.XlsIO;

namespace meinhaushalt.Maui.Database;

public class CsvWriter
{
    /// <summary>
    /// Returns true only after FileHelper.SaveFile has completed; if any step throws, the exception
    /// is logged and false is returned, so callers never see it.
    /// </summary>
    public async Task<bool> WriteData(IReadOnlyCollection<ShoppingListItem> shoppingListData,
        IReadOnlyCollection<StorageListItem> storageListData,
        IReadOnlyCollection<StoragePlace> storagePlaceData,
        IReadOnlyCollection<UnitData> unitData,
        string filePath,
        IDataService service)
    {
        try
        {
            // The de-CH culture fixes the timestamp text to the day.month.year hours:minutes form
            // used below, whatever the device culture is.
            CultureInfo de = new("de-CH");

            MyLog.Instance.Info($"Write data to [{filePath}]");

            // The save happens inside this using block, because disposing the engine releases the
            // workbook that SaveAs still needs.
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                application.DefaultVersion = ExcelVersion.Excel2016;

                // Create(4) makes exactly four sheets, so indices 0 to 3 below are valid, and
                // their order is the tab order in the saved file.
                IWorkbook workbook = application.Workbooks.Create(4);

                IWorksheet shopSheet = workbook.Worksheets[0];
                IWorksheet storageSheet = workbook.Worksheets[1];
                IWorksheet storagePlaceSheet = workbook.Worksheets[2];
                IWorksheet unitSheet = workbook.Worksheets[3];

                // With the last argument true, ImportData writes the property names as a header in
                // row 4 and one row per item from row 5 on, which leaves rows 1 to 3 free for the
                // title, the timestamp and a blank line.
                shopSheet.ImportData(shoppingListData, 4, 1, true);
                storageSheet.ImportData(storageListData, 4, 1, true);
                storagePlaceSheet.ImportData(storagePlaceData, 4, 1, true);
                unitSheet.ImportData(unitData, 4, 1, true);

                // These named styles are created once in the workbook and shared by the cells of
                // every sheet that is assigned them below.
                IStyle pageHeaderStyle = workbook.Styles.Add("PageHeaderStyle");
                IStyle tableHeaderStyle = workbook.Styles.Add("TableHeaderStyle");

                pageHeaderStyle.Font.FontName = "Calibri";
                pageHeaderStyle.Font.Size = 13;
                pageHeaderStyle.Font.Bold = true;
                pageHeaderStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                pageHeaderStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;

                tableHeaderStyle.Font.Color = ExcelKnownColors.White;
                tableHeaderStyle.Font.Bold = true;
                tableHeaderStyle.Font.Size = 11;
                tableHeaderStyle.Font.FontName = "Calibri";
                tableHeaderStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                tableHeaderStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                tableHeaderStyle.Color = Syncfusion.Drawing.Color.FromArgb(0, 204, 0, 0);

                shopSheet.Name = "Einkaufsliste";
                shopSheet["A1"].Text = "Einkaufsliste";
                shopSheet["A1"].CellStyle = pageHeaderStyle;
                // Merging A1:B1 lets the page title span two columns without widening column A.
                shopSheet["A1:B1"].Merge();

                shopSheet["A2"].Text = $"{DateTime.Now.ToString("dd.MM.yyyy", de)} {DateTime.Now.ToString("HH:mm", de)}";
                shopSheet["A2:B2"].Merge();
                // This styles seven header cells, A to G, of the row that ImportData wrote; if the
                // imported type gains or loses columns, this range has to change with it.
                shopSheet["A4:G4"].CellStyle = tableHeaderStyle;

                // Autofit runs after the title, timestamp and data are all in place, so the widths
                // take every filled cell into account.
                shopSheet.UsedRange.AutofitColumns();

                storageSheet.Name = "Vorratsliste";
                storageSheet["A1"].Text = "Vorratsliste";
                storageSheet["A1"].CellStyle = pageHeaderStyle;
                storageSheet["A1:B1"].Merge();

                storageSheet["A2"].Text = $"{DateTime.Now.ToString("dd.MM.yyyy", de)} {DateTime.Now.ToString("HH:mm", de)}";
                storageSheet["A2:B2"].Merge();
                // The storage list header is styled across fourteen columns, A to N.
                storageSheet["A4:N4"].CellStyle = tableHeaderStyle;

                storageSheet.UsedRange.AutofitColumns();

                storagePlaceSheet.Name = "Lagerorte";
                storagePlaceSheet["A1"].Text = "Lagerorte";
                storagePlaceSheet["A1"].CellStyle = pageHeaderStyle;
                storagePlaceSheet["A1:B1"].Merge();

                storagePlaceSheet["A2"].Text =
                    $"{DateTime.Now.ToString("dd.MM.yyyy", de)} {DateTime.Now.ToString("HH:mm", de)}";
                storagePlaceSheet["A2:B2"].Merge();
                // The storage place header is styled across four columns, A to D.
                storagePlaceSheet["A4:D4"].CellStyle = tableHeaderStyle;

                storagePlaceSheet.UsedRange.AutofitColumns();

                unitSheet.Name = "Einheiten";
                unitSheet["A1"].Text = "Einheiten";
                unitSheet["A1"].CellStyle = pageHeaderStyle;
                unitSheet["A1:B1"].Merge();

                unitSheet["A2"].Text = $"{DateTime.Now.ToString("dd.MM.yyyy", de)} {DateTime.Now.ToString("HH:mm", de)}";
                unitSheet["A2:B2"].Merge();
                // The unit header is styled across three columns, A to C.
                unitSheet["A4:C4"].CellStyle = tableHeaderStyle;

                unitSheet.UsedRange.AutofitColumns();

                // The finished workbook is serialized into memory first and then handed to
                // FileHelper.SaveFile, which writes it without a cancellation option.
                MemoryStream stream = new MemoryStream();
                workbook.SaveAs(stream);
                await FileHelper.SaveFile(MainSettings.LocalPath, "MeinHaushalt.xlsx", stream, CancellationToken.None);
                stream.Dispose();
            }

            return true;
        }
        catch (Exception e)
        {
            MyLog.Instance.Error(e, "Error while writing data to csv.");
            return false;
        }
    }
}
