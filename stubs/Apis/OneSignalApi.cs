// Stand-in for OneSignal's create-notification API (POST /notifications), which can't be reached here: it
// checks the key, the app id and the audience as the service does, and keeps each notification that it
// accepts in Sent.
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace Stubs;

public class OneSignalApi(string apiKey) : WebApi("/notifications", "Key " + apiKey)
{
    public List<JsonNode> Sent { get; } = new();

    protected override bool Accepts(JsonNode notification)
    {
        return !string.IsNullOrWhiteSpace(notification["app_id"]?.GetValue<string>())
            && new[] { "included_segments", "include_aliases", "include_player_ids", "filters" }.Any(x => notification[x] is not null);
    }

    protected override HttpResponseMessage Accepted(JsonNode notification)
    {
        Sent.Add(notification);
        return new(HttpStatusCode.OK) { Content = JsonContent.Create(new { id = Guid.NewGuid() }) };
    }
}
