/*
 * Selects recipients by their external_id aliases inside the include_aliases field.
 */
using System.Text.Json.Serialization;

namespace LANBERO.Infrastructure.PushNotification.Contexts;

public class NotificationAliases
{
    [JsonPropertyName("external_id")]
    public List<string> ExternalId { get; set; }
}
