/*
 * Streams the first worksheet of an xlsx file row by row with XlsxHelper, labelling each cell with
 * the first-row text of its column. The workbook is opened twice: once by GetHeader to build the
 * column-to-header map, then again to walk the rows after skipping startFrom, passing each row to
 * the async handler with a running counter.
 */
using LANBERO.Infrastructure.Files.Models;
using XlsxHelper;

namespace LANBERO.Infrastructure.Files;

public class ExcelFastReader
{
    static Dictionary<ColumnName, string> GetHeader(string path)
    {
        Dictionary<ColumnName, string> ReadHeader(Row row)
        {
            Dictionary<ColumnName, string> headers = new();
            foreach (Cell cell in row.Cells)
            {
                headers.Add(cell.ColumnName, cell.CellValue ?? "");
            }

            return headers;
        }

        using (Workbook workbook = XlsxReader.OpenWorkbook(path))
        {
            Worksheet worksheet = workbook.Worksheets.First();
            using var rowReader = worksheet.WorksheetReader;
            // Only the first row is read; its cells give the header text for each column.
            return ReadHeader(rowReader.First());
        }
    }

    public static async Task<bool> ProcessFile(string path,
        Func<FileRowItem[], int, Task<string>>? handler, int startFrom)
    {
        if (!File.Exists(path))
        {
            return false;
        }

        Dictionary<ColumnName, string> headerLookup = GetHeader(path);
        
        using (Workbook workbook = XlsxReader.OpenWorkbook(path))
        {
            Worksheet worksheet = workbook.Worksheets.First();
            using var rowReader = worksheet.WorksheetReader;
            // Skip counts from the sheet's first row, so startFrom 0 also hands the header row to
            // the handler, while startFrom 1 starts just after it.
            IEnumerable<Row> rows = rowReader.Skip(startFrom);
            int processed = startFrom;
            
            foreach (Row? row in rows)
            { 
                // A column with no cell in the header row gets an empty header.
                FileRowItem[] items = row.Cells.Select(x => FileRowItem.Create( x.CellValue??"", headerLookup.GetValueOrDefault(x.ColumnName, ""))).ToArray();
                if (handler is not null)
                {
                    // The counter moves only when a handler exists, and before the call, so with
                    // startFrom 1 the first handled row gets 2. The handler's returned string is
                    // ignored.
                    processed += 1;
                    await handler.Invoke(items,processed);
                }
            }
        }

        return true;
    }
}
