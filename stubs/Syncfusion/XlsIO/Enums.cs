// Stand-in for the Syncfusion.XlsIO enums CsvWriter uses: file version, alignments, known colours.
namespace Syncfusion.XlsIO;

public enum ExcelVersion
{
    Excel2007,
    Excel2010,
    Excel2013,
    Excel2016
}

public enum ExcelHAlign
{
    HAlignGeneral,
    HAlignLeft,
    HAlignCenter,
    HAlignRight
}

public enum ExcelVAlign
{
    VAlignTop,
    VAlignCenter,
    VAlignBottom
}

public enum ExcelKnownColors
{
    Black,
    White
}
