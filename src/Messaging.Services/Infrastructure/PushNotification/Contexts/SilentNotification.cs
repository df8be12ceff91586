/*
 * A notification with no visible text, sent to player ids with a data payload. mutable_content and
 * content_available default to true, and Data stays out of the JSON until it is set.
 */
using System.Text.Json.Serialization;

namespace LANBERO.Infrastructure.PushNotification.Contexts;

public class SilentNotification : PushNotification
{
    [JsonPropertyName("include_player_ids")]
    public List<string> IncludePlayerIds { get; set; }

    [JsonPropertyName("mutable_content")] 
    public bool MutableContent { get; set; } = true;

    [JsonPropertyName("content_available")]
    public bool ContentAvailable { get; set; } = true;
    
    [JsonPropertyName("data")]
    public Dictionary<string, object> Data { get; set; }
}
