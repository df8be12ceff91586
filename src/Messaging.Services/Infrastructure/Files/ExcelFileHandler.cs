/*
 * Reads and annotates workbooks with ClosedXML, using the first worksheet and its first used row
 * as the header. GetContext finds or adds a Summary column. Both ProcessFile overloads turn each
 * later row into FileRowItem pairs, pass them to a handler and write its text into the Summary
 * cell, saving as they go. OpenFile only reads rows and writes nothing back.
 */
using ClosedXML.Excel;
using LANBERO.Infrastructure.Files.Models;

namespace LANBERO.Infrastructure.Files;

public class ExcelFileHandler
{
    /// <summary>
    /// Carries the Summary column number and the rows left after skipping from GetContext to
    /// ProcessFile.
    /// </summary>
    internal class ExcelFileContext
    {
        public int SummaryColumnNumber { get; internal set; }
        
        public required IEnumerable<IXLRow> Rows { get; internal set; }
    }

    static ExcelFileContext? GetContext(XLWorkbook workBook, int startingRow = 1)
    {
        IXLWorksheet? workSheet = workBook.Worksheets.FirstOrDefault();

        if (workSheet is null)
        {
            return null;
        }

        // Looks in the first used row for a header reading Summary in any letter case.
        IXLCell? summaryCell = workSheet.FirstRowUsed()
            .CellsUsed(c => c.Value.ToString().Equals("Summary", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

        if (summaryCell is null)
        {
            // Otherwise the header goes one column past the count of used columns: with four used
            // columns it lands in column 5, E.
            summaryCell = workSheet.FirstRowUsed().Cell(workSheet.ColumnsUsed().Count() + 1);
            summaryCell.Value = "Summary";
        }

        int columnSummaryNumber = summaryCell.Address.ColumnNumber;

        // The default of 1 skips only the header row. The async overload passes startFrom, which
        // skips that many used rows, header included.
        IEnumerable<IXLRow> rows = workSheet.RowsUsed().Skip(startingRow);

        ExcelFileContext context = new()
        {
            Rows = rows,
            SummaryColumnNumber = columnSummaryNumber
        };
        return context;
    }

    public static bool ProcessFile(string path, Func<FileRowItem[], FileRowResult>? handler)
    {
        if (!File.Exists(path))
        {
            return false;
        }

        using (XLWorkbook workBook = new XLWorkbook(path))
        {
            try
            {
                ExcelFileContext? context = GetContext(workBook);
                if (context is null)
                {
                    return false;
                }

                foreach (IXLRow? row in context.Rows)
                {
                    // Only non-empty cells become items, each labelled with the text in row 1 of
                    // its column, so item positions do not line up with header positions.
                    FileRowItem[] items = row.CellsUsed().Select(x =>
                        FileRowItem.Create(x.Value.ToString(), x.WorksheetColumn().FirstCell().Value.ToString())
                    ).ToArray();
                    if (handler is not null)
                    {
                        FileRowResult result = handler.Invoke(items);
                        // The comment stays in memory until a later result sets SaveDocument; that
                        // Save writes every change made so far back to the file.
                        row.Cell(context.SummaryColumnNumber).Value = result.Comment;
                        if (result.SaveDocument)
                        {
                            workBook.Save();
                        }
                    }
                }

                return true;
            }
            catch
            {
                throw;
            }
            finally
            {
                workBook.Dispose();
            }
        }
    }

    public static async Task<bool> ProcessFile(string path,
        Func<FileRowItem[], int, Task<string>>? handler, int startFrom)
    {
        if (!File.Exists(path))
        {
            return false;
        }

        using (XLWorkbook workBook = new XLWorkbook(path))
        {
            try
            {
                ExcelFileContext? context = GetContext(workBook, startFrom);
                if (context is null)
                {
                    return false;
                }

                // Counts handled rows since the last save. With 2500 rows, saves happen after rows
                // 1000 and 2000, and the save in finally writes the last 500.
                int fileTracker = 0;
                int processed = startFrom;
                foreach (IXLRow? row in context.Rows)
                {
                    FileRowItem[] items = row.CellsUsed().Select(x =>
                        FileRowItem.Create(x.Value.ToString(), x.WorksheetColumn().FirstCell().Value.ToString())
                    ).ToArray();
                    if (handler is not null)
                    {
                        // Incremented before the call, so startFrom 1 gives the first handled row
                        // the number 2.
                        processed += 1;
                        string comment = await handler.Invoke(items, processed);
                        row.Cell(context.SummaryColumnNumber).Value = comment;
                        fileTracker += 1;
                        if (fileTracker >= 1000)
                        {
                            fileTracker = 0;
                            workBook.Save();
                        }
                    }
                }

                return true;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Also runs when the handler throws, so comments written before the failure reach
                // the file.
                workBook.Save();
                workBook.Dispose();
            }
        }
    }

    /// <summary>
    /// Builds the full list of rows after the first used row before the workbook closes. No
    /// worksheet yields an empty list.
    /// </summary>
    public static IEnumerable<FileRowItem[]> OpenFile(Stream fileStream)
    {
        List<FileRowItem[]> lines = new();
        using (var wb = new XLWorkbook(fileStream))
        {
            IXLWorksheet? workSheet = wb.Worksheets.FirstOrDefault();
            if (workSheet is null)
            {
                return lines;
            }

            List<IXLCell> header = workSheet.FirstRowUsed().CellsUsed().ToList();
            IEnumerable<IXLRow> rows = workSheet.RowsUsed().Skip(1);

            foreach (IXLRow? row in rows)
            {
                IEnumerable<FileRowItem> items = row.CellsUsed().Select(x =>
                    FileRowItem.Create(x.Value.ToString(), x.WorksheetColumn().FirstCell().Value.ToString()));
                lines.Add(items.ToArray());
            }
        }

        return lines;
    }

    /// <summary>
    /// A missing file gives an empty list. OpenFile(Stream) returns a fully built list, so closing
    /// the stream afterwards leaves the result intact.
    /// </summary>
    public static IEnumerable<FileRowItem[]> OpenFile(string path)
    {
        if (!File.Exists(path))
        {
            return new List<FileRowItem[]>();
        }

        using (var reader = File.OpenRead(path))
        {
            return OpenFile(reader);
        }
    }
}
