/*
 * Base OneSignal notification body, mapped to snake_case JSON names. It holds the app id, the
 * collapse id, a get-only target channel that is always push, and recipients chosen by segments,
 * aliases or filters. OneSignalService drops null properties, so unset targeting fields are not
 * sent.
 */
using System.Text.Json.Serialization;

namespace LANBERO.Infrastructure.PushNotification.Contexts;

public class PushNotification
{
    [JsonPropertyName("app_id")]
    public string AppId { get; set; }

    [JsonPropertyName("collapse_id")]
    public string CollapseId { get; set; }

    [JsonPropertyName("target_channel")]
    public string TargetChannel { get; } = "push";

    [JsonPropertyName("included_segments")]
    public List<string> IncludeSegments { get; set; }
    
    [JsonPropertyName("include_aliases")]
    public NotificationAliases IncludeAliases { get; set; }
    
    [JsonPropertyName("filters")] 
    public List<NotificationFilter> Filters { get; set; }
}
