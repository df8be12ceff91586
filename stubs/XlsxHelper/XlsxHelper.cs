// Stand-in for the XlsxHelper package, which no registry here serves: only the members that
// ExcelFastReader calls. It reads through ClosedXML: the rows that hold values, each with the cells
// that hold values, as text.
using ClosedXML.Excel;

namespace XlsxHelper;

public static class XlsxReader
{
    public static Workbook OpenWorkbook(string path) => new(new XLWorkbook(path));
}

public sealed class Workbook(XLWorkbook workbook) : IDisposable
{
    public IEnumerable<Worksheet> Worksheets => workbook.Worksheets.Select(x => new Worksheet(x));

    public void Dispose() => workbook.Dispose();
}

public sealed class Worksheet(IXLWorksheet worksheet)
{
    public WorksheetReader WorksheetReader => new(worksheet);
}

public sealed class WorksheetReader(IXLWorksheet worksheet) : IEnumerable<Row>, IDisposable
{
    public IEnumerator<Row> GetEnumerator() => worksheet.RowsUsed().Select(x => new Row(x)).GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    public void Dispose()
    {
    }
}

public sealed class Row(IXLRow row)
{
    public IEnumerable<Cell> Cells => row.CellsUsed().Select(x => new Cell(new ColumnName(x.Address.ColumnLetter), x.Value.ToString()));
}

public sealed record Cell(ColumnName ColumnName, string? CellValue);

public sealed record ColumnName(string Name);
