// Stand-in for Syncfusion.XlsIO.ExcelEngine: the entry to the spreadsheet engine. Its application makes
// workbooks held by ClosedXML, which the engine disposes of with itself.
using Syncfusion.Maui.Core;

namespace Syncfusion.XlsIO;

public class ExcelEngine : IDisposable
{
    private readonly ExcelApplication _excel = new();

    public ExcelEngine()
    {
        LicenseHelper.ValidateLicense(this);
    }

    public IApplication Excel => _excel;

    public void Dispose() => _excel.Dispose();
}

internal sealed class ExcelApplication : IApplication, IWorkbooks, IDisposable
{
    private readonly List<Workbook> _workbooks = new();

    public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2016;

    public IWorkbooks Workbooks => this;

    public IWorkbook Create(int worksheetsQuantity)
    {
        var workbook = new Workbook(worksheetsQuantity);
        _workbooks.Add(workbook);
        return workbook;
    }

    public void Dispose()
    {
        foreach (var workbook in _workbooks)
        {
            workbook.Dispose();
        }

        _workbooks.Clear();
    }
}
