/*
 * A filter entry that carries only an operator, which defaults to AND.
 */
using System.Text.Json.Serialization;

namespace LANBERO.Infrastructure.PushNotification.Contexts;

public class OperatorFilter: NotificationFilter
{
    [JsonPropertyName("operator")]
    public string Operator { get; set; } = "AND";
}
