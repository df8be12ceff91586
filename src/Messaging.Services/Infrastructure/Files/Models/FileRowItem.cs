/*
 * Holds one cell of a parsed row: its column's header text and the cell text after
 * StringConverter.Default.TryConvert. FileRowResult carries a handler's comment and its save
 * request.
 */
using LANBERO.Shared.Converters;

namespace LANBERO.Infrastructure.Files.Models;

public class FileRowItem()
{
    public object? Value { get; private set; }
    public string Header { get; private set; } = string.Empty;

    public static FileRowItem Create(string value, string header)
    {
        object? converted = StringConverter.Default.TryConvert(value);
       
        return new FileRowItem {  Header = header, Value = converted };
    } 
}

public class FileRowResult()
{
    public string Comment { get; set; }
    public bool SaveDocument { get; set; }
}
