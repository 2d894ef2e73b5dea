// Stand-in for the Syncfusion.XlsIO workbook, worksheets, ranges and styles: each hands its work to the
// ClosedXML object behind it (real cell values, fonts, fills, alignment, merges, column widths), and
// SaveAs writes a real .xlsx.
using System.Collections;
using System.Reflection;
using ClosedXML.Excel;
using Color = Syncfusion.Drawing.Color;

namespace Syncfusion.XlsIO;

internal sealed class Workbook : IWorkbook, IWorksheets, IStyles, IDisposable
{
    private readonly XLWorkbook _workbook = new();
    private readonly List<Worksheet> _worksheets = new();
    private readonly Dictionary<string, Style> _styles = new();

    public Workbook(int worksheetsQuantity)
    {
        for (var i = 1; i <= worksheetsQuantity; i++)
        {
            _worksheets.Add(new Worksheet(_workbook.AddWorksheet("Sheet" + i)));
        }
    }

    public IWorksheets Worksheets => this;

    public IStyles Styles => this;

    public IWorksheet this[int index] => _worksheets[index];

    public IStyle Add(string name)
    {
        if (_styles.ContainsKey(name))
        {
            throw new ArgumentException($"A style named '{name}' exists already.", nameof(name));
        }

        return _styles[name] = new Style();
    }

    public void SaveAs(Stream stream) => _workbook.SaveAs(stream);

    public void Dispose() => _workbook.Dispose();
}

internal sealed class Worksheet(IXLWorksheet worksheet) : IWorksheet
{
    public string Name { get => worksheet.Name; set => worksheet.Name = value; }

    public IRange this[string name] => new Range(worksheet.Range(name));

    public IRange UsedRange => new Range(worksheet.RangeUsed() ?? worksheet.Range("A1"));

    /// <summary>One row per item from (firstRow, firstColumn), one column per public property; with
    /// includeHeader the property names come first, in a row of their own.</summary>
    public int ImportData(IEnumerable arrObject, int firstRow, int firstColumn, bool includeHeader)
    {
        var items = arrObject.Cast<object?>().ToList();
        var itemType = arrObject.GetType().GetInterfaces().Append(arrObject.GetType())
            .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0]
            ?? items.FirstOrDefault(i => i != null)?.GetType();
        if (itemType == null)
        {
            return 0;
        }

        var properties = itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
        var row = firstRow;
        if (includeHeader)
        {
            for (var column = 0; column < properties.Length; column++)
            {
                worksheet.Cell(row, firstColumn + column).Value = properties[column].Name;
            }

            row++;
        }

        foreach (var item in items)
        {
            for (var column = 0; column < properties.Length && item != null; column++)
            {
                worksheet.Cell(row, firstColumn + column).Value = XLCellValue.FromObject(properties[column].GetValue(item));
            }

            row++;
        }

        return items.Count;
    }
}

internal sealed class Range(IXLRange range) : IRange
{
    private Style? _style;

    public string Text
    {
        get => range.FirstCell().GetFormattedString();
        set
        {
            foreach (var cell in range.Cells())
            {
                cell.Value = value;
            }
        }
    }

    public IStyle CellStyle
    {
        get
        {
            if (_style == null)
            {
                _style = new Style();
                _style.AppliedTo(range);
            }

            return _style;
        }
        set
        {
            _style = (Style)value;
            _style.AppliedTo(range);
        }
    }

    public void Merge() => range.Merge();

    public void AutofitColumns()
    {
        var first = range.RangeAddress.FirstAddress;
        var last = range.RangeAddress.LastAddress;
        for (var column = first.ColumnNumber; column <= last.ColumnNumber; column++)
        {
            range.Worksheet.Column(column).AdjustToContents(first.RowNumber, last.RowNumber);
        }
    }
}

/// <summary>A cell style: what was set on it goes to every range it was given to, also when set later.</summary>
internal sealed class Style : IStyle
{
    private readonly List<IXLRange> _ranges = new();
    private ExcelHAlign _horizontalAlignment = ExcelHAlign.HAlignGeneral;
    private ExcelVAlign _verticalAlignment = ExcelVAlign.VAlignBottom;
    private Color? _color;

    public Style()
    {
        Font = new Font(this);
    }

    public IFont Font { get; }

    public ExcelHAlign HorizontalAlignment
    {
        get => _horizontalAlignment;
        set
        {
            _horizontalAlignment = value;
            Refresh();
        }
    }

    public ExcelVAlign VerticalAlignment
    {
        get => _verticalAlignment;
        set
        {
            _verticalAlignment = value;
            Refresh();
        }
    }

    public Color Color
    {
        get => _color ?? Color.FromArgb(255, 255, 255, 255);
        set
        {
            _color = value;
            Refresh();
        }
    }

    internal void AppliedTo(IXLRange range)
    {
        _ranges.Add(range);
        Apply(range);
    }

    internal void Refresh() => _ranges.ForEach(Apply);

    private void Apply(IXLRange range)
    {
        var style = range.Style;
        ((Font)Font).Apply(style.Font);
        style.Alignment.Horizontal = _horizontalAlignment switch
        {
            ExcelHAlign.HAlignLeft => XLAlignmentHorizontalValues.Left,
            ExcelHAlign.HAlignCenter => XLAlignmentHorizontalValues.Center,
            ExcelHAlign.HAlignRight => XLAlignmentHorizontalValues.Right,
            _ => XLAlignmentHorizontalValues.General
        };
        style.Alignment.Vertical = _verticalAlignment switch
        {
            ExcelVAlign.VAlignTop => XLAlignmentVerticalValues.Top,
            ExcelVAlign.VAlignCenter => XLAlignmentVerticalValues.Center,
            _ => XLAlignmentVerticalValues.Bottom
        };
        if (_color is { } color)
        {
            // a cell fill has no transparency in Excel: the alpha is dropped
            style.Fill.BackgroundColor = XLColor.FromArgb(color.R, color.G, color.B);
        }
    }
}

internal sealed class Font(Style style) : IFont
{
    private string? _fontName;
    private double? _size;
    private bool? _bold;
    private ExcelKnownColors? _color;

    public string FontName
    {
        get => _fontName ?? "Calibri";
        set
        {
            _fontName = value;
            style.Refresh();
        }
    }

    public double Size
    {
        get => _size ?? 11;
        set
        {
            _size = value;
            style.Refresh();
        }
    }

    public bool Bold
    {
        get => _bold ?? false;
        set
        {
            _bold = value;
            style.Refresh();
        }
    }

    public ExcelKnownColors Color
    {
        get => _color ?? ExcelKnownColors.Black;
        set
        {
            _color = value;
            style.Refresh();
        }
    }

    internal void Apply(IXLFont font)
    {
        if (_fontName != null)
        {
            font.FontName = _fontName;
        }

        if (_size is { } size)
        {
            font.FontSize = size;
        }

        if (_bold is { } bold)
        {
            font.Bold = bold;
        }

        if (_color is { } color)
        {
            // Any known colour other than White is written as black in this stub, unlike XlsIO,
            // where the font takes the chosen colour.
            font.FontColor = color == ExcelKnownColors.White ? XLColor.White : XLColor.Black;
        }
    }
}
