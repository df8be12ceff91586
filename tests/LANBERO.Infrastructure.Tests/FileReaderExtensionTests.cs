/*
 * Checks reading typed values from a row by header name, and StringConverter's rule that text
 * becomes a long, decimal or bool only when printing the value back gives the very same text.
 */
using LANBERO.Infrastructure.Files.Extensions;
using LANBERO.Infrastructure.Files.Models;
using LANBERO.Shared.Converters;

namespace LANBERO.Infrastructure.Tests;

public class FileReaderExtensionTests
{
    [Fact]
    public void ReadsTypedValuesByHeader()
    {
        // Headers match ignoring case and surrounding spaces, so " Count " is found as "count".
        FileRowItem[] row =
        [
            FileRowItem.Create("42", " Count "), FileRowItem.Create("1.5", "Rate"), FileRowItem.Create("1", "Active"),
            FileRowItem.Create("2026-12-11", "Date"), FileRowItem.Create("NULL", "Note"), FileRowItem.Create("007", "Code")
        ];

        Assert.Equal(42, row.GetValue("count").ToInt());
        Assert.Equal(1.5, row.GetValue("rate").ToDouble());
        Assert.Equal(1.5f, row.GetValue("Rate").ToFloat());
        Assert.True(row.GetValue("Active").ToBoolean());
        Assert.Equal(new DateTime(2026, 12, 11), row.GetValue("Date").ToDateTimeOffset()?.Date);
        Assert.Equal("007", row.GetValue("Code").AsString());
        Assert.Null(row.GetValue("Code").ToBoolean());
        // The text "NULL" reads as a null value, and a header that no cell has gives null instead
        // of throwing.
        Assert.Null(row.GetValue("Note").Value);
        Assert.Null(row.GetValue("Missing").Value);
        Assert.Null(row.GetValue("Missing").ToInt());
    }

    [Fact]
    public void ConvertsOnlyWhereNothingIsLost()
    {
        StringConverter converter = StringConverter.Default;

        Assert.Null(converter.TryConvert(" "));
        Assert.Equal(12L, converter.TryConvert("12"));
        Assert.Equal(-3.25m, converter.TryConvert("-3.25"));
        // "True" fails long and decimal, parses as bool, and prints back as "True", so it
        // converts; "true" would print as "True" and stay text.
        Assert.Equal(true, converter.TryConvert("True"));
        // "007" parses as 7 but prints "7"; "1,000" parses as decimal 1000 but prints "1000";
        // "1.50 " prints "1.50". Each mismatch keeps the original text.
        Assert.Equal("007", converter.TryConvert("007"));
        Assert.Equal("1,000", converter.TryConvert("1,000"));
        Assert.Equal("1.50 ", converter.TryConvert("1.50 "));
        Assert.Equal("Name", converter.TryConvert("Name"));
    }
}
