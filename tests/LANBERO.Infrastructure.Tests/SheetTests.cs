/*
 * Builds a small workbook with ClosedXML in a temporary folder, runs the sheet readers over it,
 * and reads column C back to see what was written. The sheet has the header row Name and Level and
 * three data rows, the last with no Level, so a short row is covered. Summary returns C1 to C4 as
 * text, empty where nothing was written.
 */
using ClosedXML.Excel;
using LANBERO.Infrastructure.Files;
using LANBERO.Infrastructure.Files.Extensions;
using LANBERO.Infrastructure.Files.Models;

namespace LANBERO.Infrastructure.Tests;

public class SheetTests : IDisposable
{
    /// <summary>
    /// Each test gets its own folder, and Dispose deletes it with all files.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("lanbero-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    string Sheet()
    {
        string path = Path.Combine(folder, "players.xlsx");
        using XLWorkbook workbook = new();
        IXLWorksheet sheet = workbook.AddWorksheet("Players");
        sheet.Cell(1, 1).Value = "Name";
        sheet.Cell(1, 2).Value = "Level";
        sheet.Cell(2, 1).Value = "Ann";
        sheet.Cell(2, 2).Value = 7;
        sheet.Cell(3, 1).Value = "Bob";
        sheet.Cell(3, 2).Value = 12;
        // Cid has no Level cell, so its row lists only Name.
        sheet.Cell(4, 1).Value = "Cid";
        workbook.SaveAs(path);
        return path;
    }

    /// <summary>
    /// A cell without a header prints as "=value", as the late cell shows below.
    /// </summary>
    static string Row(FileRowItem[] row) => string.Join(",", row.Select(x => $"{x.Header}={x.AsString()}"));

    static string[] Summary(string path)
    {
        using XLWorkbook workbook = new(path);
        IXLWorksheet sheet = workbook.Worksheet(1);
        return Enumerable.Range(1, 4).Select(x => sheet.Cell(x, 3).GetString()).ToArray();
    }

    [Fact]
    public void ProcessFileWritesEachRowsComment()
    {
        string path = Sheet();
        List<string> rows = new();

        // No row asked for SaveDocument, so the comments were never saved and column C stays
        // empty.
        Assert.True(ExcelFileHandler.ProcessFile(path, _ => new FileRowResult { Comment = "unsaved" }));
        Assert.Equal(["", "", "", ""], Summary(path));
        Assert.True(ExcelFileHandler.ProcessFile(path, row =>
        {
            rows.Add(Row(row));
            // Cid has no level, so ToInt gives null, which interpolates as empty: "level ".
            return new FileRowResult { Comment = $"level {row.GetValue("level").ToInt()}", SaveDocument = true };
        }));

        Assert.Equal(["Name=Ann,Level=7", "Name=Bob,Level=12", "Name=Cid"], rows);
        // Saving also writes the header "Summary" into C1.
        Assert.Equal(["Summary", "level 7", "level 12", "level "], Summary(path));
    }

    [Fact]
    public async Task ProcessFileAsyncGivesRowNumbersAndSavesAtTheEnd()
    {
        string path = Sheet();
        List<string> rows = new();

        // With start 2, only rows after sheet row 2 arrive, numbered by their sheet row: 3 and 4.
        Assert.True(await ExcelFileHandler.ProcessFile(path, (row, number) =>
        {
            rows.Add($"{number}:{Row(row)}");
            return Task.FromResult($"row {number}");
        }, 2));

        Assert.Equal(["3:Name=Bob,Level=12", "4:Name=Cid"], rows);
        // C2 stays empty, and the file is saved without any SaveDocument flag.
        Assert.Equal(["Summary", "", "row 3", "row 4"], Summary(path));
    }

    [Fact]
    public async Task OpenFileAndFastReaderGiveTheSameRows()
    {
        string path = Sheet();
        using (XLWorkbook workbook = new(path))
        {
            // C3 lies under no header, yet every reader still yields it.
            workbook.Worksheet(1).Cell(3, 3).Value = "late";
            workbook.Save();
        }
        string[] expected = ["Name=Ann,Level=7", "Name=Bob,Level=12,=late", "Name=Cid"];
        List<string> streamed = new();

        using (FileStream stream = File.OpenRead(path))
        {
            Assert.Equal(expected, ExcelFileHandler.OpenFile(stream).Select(Row));
        }

        Assert.Equal(expected, ExcelFileHandler.OpenFile(path).Select(Row));
        // The XlsxHelper-based reader gives the same numbers and cells as ExcelFileHandler.
        Assert.True(await ExcelFastReader.ProcessFile(path, (row, number) =>
        {
            streamed.Add($"{number}:{Row(row)}");
            return Task.FromResult("");
        }, 2));
        Assert.Equal(["3:Name=Bob,Level=12,=late", "4:Name=Cid"], streamed);
    }

    [Fact]
    public async Task MissingFileGivesNoRows()
    {
        string path = Path.Combine(folder, "missing.xlsx");

        // A missing file gives an empty sequence and false from each ProcessFile, not an
        // exception.
        Assert.Empty(ExcelFileHandler.OpenFile(path));
        Assert.False(ExcelFileHandler.ProcessFile(path, _ => new FileRowResult()));
        Assert.False(await ExcelFileHandler.ProcessFile(path, (_, _) => Task.FromResult(""), 1));
        Assert.False(await ExcelFastReader.ProcessFile(path, (_, _) => Task.FromResult(""), 1));
    }
}
