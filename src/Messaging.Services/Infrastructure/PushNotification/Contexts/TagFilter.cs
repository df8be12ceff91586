/*
 * A filter entry that tests a user tag. The field is always tag, the relation defaults to =, and
 * Key and Value name the tag and the value compared.
 */
using System.Text.Json.Serialization;

namespace LANBERO.Infrastructure.PushNotification.Contexts;

public class TagFilter : NotificationFilter
{
    [JsonPropertyName("relation")]
    public string Relation { get; set; } = "=";

    [JsonPropertyName("field")]
    public string Field { get; } = "tag";

    [JsonPropertyName("key")]
    public string Key { get; set; }

    [JsonPropertyName("value")]
    public string Value { get; set; }
}
