// What the stand-ins for the web APIs share: one POST path, an Authorization header with the one key,
// a JSON body that the API checks and keeps; anything else is not found.
using System.Net;
using System.Text.Json.Nodes;

namespace Stubs;

public abstract class WebApi(string path, string authorization) : HttpMessageHandler
{
    protected abstract bool Accepts(JsonNode body);

    protected abstract HttpResponseMessage Accepted(JsonNode body);

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        if (request.Method != HttpMethod.Post || request.RequestUri?.AbsolutePath != path)
        {
            return new(HttpStatusCode.NotFound);
        }

        if (request.Headers.Authorization?.ToString() != authorization)
        {
            return new(HttpStatusCode.Unauthorized);
        }

        JsonNode? body = request.Content is null ? null : JsonNode.Parse(await request.Content.ReadAsStringAsync(cancellationToken));
        if (body is null || !Accepts(body))
        {
            return new(HttpStatusCode.BadRequest);
        }

        return Accepted(body);
    }
}
