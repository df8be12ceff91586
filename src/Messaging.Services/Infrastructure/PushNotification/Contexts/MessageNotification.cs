/*
 * Adds the visible text of a push, contents, headings and subtitle, each a dictionary written as a
 * JSON object; null ones are left out.
 */
using System.Text.Json.Serialization;

namespace LANBERO.Infrastructure.PushNotification.Contexts;

public class MessageNotification : PushNotification
{
    [JsonPropertyName("contents")]
    public Dictionary<string, object> Contents { get; set; }

    [JsonPropertyName("headings")]
    public Dictionary<string, object> Headings { get; set; }
    
    [JsonPropertyName("subtitle")]
    public Dictionary<string, object> Subtitle { get; set; }
}
