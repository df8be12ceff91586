// Stand-in for SendGrid's mail send API (POST /v3/mail/send), which can't be reached here: it checks the
// key and the mail as the service does, and keeps each mail that it accepts in Outbox.
using System.Net;
using System.Text.Json.Nodes;

namespace Stubs;

public class SendGridApi(string apiKey) : WebApi("/v3/mail/send", "Bearer " + apiKey)
{
    public List<JsonNode> Outbox { get; } = new();

    protected override bool Accepts(JsonNode mail)
    {
        static bool Given(JsonNode? node) => !string.IsNullOrWhiteSpace(node?.GetValue<string>());

        bool subject = Given(mail["subject"]);
        return Given(mail["from"]?["email"])
            && mail["content"]?.AsArray().Count > 0
            && mail["personalizations"]?.AsArray() is { Count: > 0 } personalizations
            && personalizations.All(x => (subject || Given(x?["subject"]))
                && x?["to"]?.AsArray() is { Count: > 0 } recipients
                && recipients.All(to => to?["email"]?.GetValue<string>().Contains('@') == true));
    }

    protected override HttpResponseMessage Accepted(JsonNode mail)
    {
        Outbox.Add(mail);
        return new(HttpStatusCode.Accepted);
    }
}
