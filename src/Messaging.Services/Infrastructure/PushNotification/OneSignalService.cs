/*
 * Posts one notification to OneSignal's notifications endpoint, sending the given server key in
 * the Authorization header. Each call gets a client named OneSignal from IHttpClientFactory. A
 * non-success status makes EnsureSuccessStatusCode throw HttpRequestException.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using LANBERO.Infrastructure.PushNotification.Contexts;

namespace LANBERO.Infrastructure.PushNotification;

public class OneSignalService(IHttpClientFactory httpClientFactory)
{
    public async Task SendNotification(Contexts.PushNotification notification, string serverKey)
    {
        // Leaving nulls out means only the targeting and content fields the caller set reach the
        // request body.
        JsonSerializerOptions jsonOptions = new()
        {
            DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
            WriteIndented = true
        };

        var request = new HttpRequestMessage(HttpMethod.Post, new Uri("https://api.onesignal.com/notifications"));
        request.Headers.TryAddWithoutValidation("Authorization", "Key " + serverKey);

        // Serializing by the runtime type instead of the declared PushNotification type is what
        // writes the extra fields of MessageNotification, DataNotification or SilentNotification.
        var postData = JsonSerializer.Serialize(notification, notification.GetType(), jsonOptions);
        request.Content = new StringContent(postData, Encoding.UTF8, "application/json");

        HttpResponseMessage response = await httpClientFactory.CreateClient("OneSignal").SendAsync(request);
        response.EnsureSuccessStatusCode();
    }
}
