// Stand-in for the Syncfusion.XlsIO interfaces CsvWriter works through: application, workbooks,
// worksheets, ranges, styles and fonts. The classes behind them (Workbook.cs) hand on to ClosedXML.
using System.Collections;
using Color = Syncfusion.Drawing.Color;

namespace Syncfusion.XlsIO;

public interface IApplication
{
    ExcelVersion DefaultVersion { get; set; }

    IWorkbooks Workbooks { get; }
}

public interface IWorkbooks
{
    IWorkbook Create(int worksheetsQuantity);
}

public interface IWorkbook
{
    IWorksheets Worksheets { get; }

    IStyles Styles { get; }

    void SaveAs(Stream stream);
}

public interface IWorksheets
{
    IWorksheet this[int index] { get; }
}

public interface IWorksheet
{
    string Name { get; set; }

    IRange this[string name] { get; }

    IRange UsedRange { get; }

    int ImportData(IEnumerable arrObject, int firstRow, int firstColumn, bool includeHeader);
}

public interface IRange
{
    string Text { get; set; }

    IStyle CellStyle { get; set; }

    void Merge();

    void AutofitColumns();
}

public interface IStyles
{
    IStyle Add(string name);
}

public interface IStyle
{
    IFont Font { get; }

    ExcelHAlign HorizontalAlignment { get; set; }

    ExcelVAlign VerticalAlignment { get; set; }

    Color Color { get; set; }
}

public interface IFont
{
    string FontName { get; set; }

    double Size { get; set; }

    bool Bold { get; set; }

    ExcelKnownColors Color { get; set; }
}
