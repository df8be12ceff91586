/*
 * Registers the email sender and SendGrid config per scope, one shared OneSignalService, and the
 * default IHttpClientFactory from which OneSignalService creates its client.
 */
using Microsoft.Extensions.DependencyInjection;
using LANBERO.Domain.Services;
using LANBERO.Infrastructure.Emails;
using LANBERO.Infrastructure.PushNotification;

namespace LANBERO.Infrastructure;

public static class DependencyInjection
{
    public static IServiceCollection AddInfrastructureServices(this IServiceCollection services)
    {
        services.AddScoped<IEmailSender, EmailSender>();
        services.AddScoped<ISendGridConfig, SendGridConfig>();

        services.AddSingleton<OneSignalService>();
        services.AddHttpClient();
        return services;
    }
}
