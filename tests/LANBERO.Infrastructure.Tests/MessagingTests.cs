/*
 * Runs EmailSender and OneSignalService through the registrations of AddInfrastructureServices,
 * with the named clients pointed at in-process SendGridApi and OneSignalApi handlers that keep
 * what they accept. Host builds a fresh provider with a chosen configured SendGrid key, so a test
 * can make the configured account valid or refused. xUnit creates a new instance for each test, so
 * Outbox and Sent start empty each time.
 */
using LANBERO.Domain.Services;
using LANBERO.Infrastructure.Emails.Models;
using LANBERO.Infrastructure.PushNotification;
using LANBERO.Infrastructure.PushNotification.Contexts;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Stubs;

namespace LANBERO.Infrastructure.Tests;

public class MessagingTests
{
    /// <summary>
    /// The handlers accept only "Bearer SG.account" and "Key os-key".
    /// </summary>
    readonly SendGridApi sendGrid = new("SG.account");
    readonly OneSignalApi oneSignal = new("os-key");

    /// <summary>
    /// Any apiKey other than "SG.account" makes each mail sent with the configured key get 401, so
    /// SendEmail gives false.
    /// </summary>
    ServiceProvider Host(string apiKey)
    {
        ServiceCollection services = new();
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["SendGridConfig:ApiKey"] = apiKey,
            ["SendGridConfig:SenderEmail"] = "noreply@lanbero.test",
            ["SendGridConfig:SenderName"] = "LANBERO",
            ["SendGridConfig:DefaultRecipient"] = "office@lanbero.test"
        }).Build());
        services.AddInfrastructureServices();
        services.AddHttpClient("SendGrid").ConfigurePrimaryHttpMessageHandler(() => sendGrid);
        services.AddHttpClient("OneSignal").ConfigurePrimaryHttpMessageHandler(() => oneSignal);
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// Only the recipient varies; sender fields are left null so configuration fills them.
    /// </summary>
    static EmailContext Email(string recipient) => new() { Recipient = recipient, RecipientName = "Ann", Subject = "Welcome", EmailBody = "<p>Hi</p>" };

    [Fact]
    public async Task SendsEmailWithTheConfiguredAccount()
    {
        IEmailSender sender = Host("SG.account").CreateScope().ServiceProvider.GetRequiredService<IEmailSender>();

        // The address is accepted; " " is blank and goes to DefaultRecipient; "no-address" lacks
        // '@', gets 400, and is not kept.
        Assert.True(await sender.SendEmail(Email("ann@lanbero.test")));
        Assert.True(await sender.SendEmail(Email(" ")));
        Assert.False(await sender.SendEmail(Email("no-address")));

        // Two mails are kept, in send order, and the second went to the default recipient.
        Assert.Equal(2, sendGrid.Outbox.Count);
        Assert.Equal("noreply@lanbero.test", sendGrid.Outbox[0]["from"]!["email"]!.GetValue<string>());
        Assert.Equal("Welcome", sendGrid.Outbox[0]["personalizations"]![0]!["subject"]!.GetValue<string>());
        Assert.Equal("ann@lanbero.test", sendGrid.Outbox[0]["personalizations"]![0]!["to"]![0]!["email"]!.GetValue<string>());
        Assert.Equal("office@lanbero.test", sendGrid.Outbox[1]["personalizations"]![0]!["to"]![0]!["email"]!.GetValue<string>());
    }

    [Fact]
    public async Task SendsEmailWithTheContextsAccount()
    {
        // The configured key is refused, so only a context key can succeed.
        IEmailSender sender = Host("SG.refused").CreateScope().ServiceProvider.GetRequiredService<IEmailSender>();
        EmailContext email = Email("ann@lanbero.test");

        // This first attempt uses the configured key, gets 401 and stores nothing.
        Assert.False(await sender.SendEmail(email));
        // SenderName stays null, so it falls back to the configured "LANBERO", as checked below.
        email.SendGrid = new() { ApiKey = "SG.account", SenderEmail = "events@lanbero.test" };
        Assert.True(await sender.SendEmail(email));

        // Single holds because the refused attempt never reached Outbox.
        Assert.Equal("events@lanbero.test", sendGrid.Outbox.Single()["from"]!["email"]!.GetValue<string>());
        Assert.Equal("LANBERO", sendGrid.Outbox.Single()["from"]!["name"]!.GetValue<string>());
    }

    [Fact]
    public async Task SendsNotificationWithItsFilters()
    {
        // The empty SendGrid key does not matter here; only the OneSignal client is used.
        OneSignalService service = Host("").GetRequiredService<OneSignalService>();
        // No segments are given; the handler accepts "filters" alone as the audience.
        MessageNotification notification = new()
        {
            AppId = "app-1",
            Contents = new() { ["en"] = "Match starts" },
            Filters = [new TagFilter { Relation = ">", Key = "level", Value = "10" }, new OperatorFilter { Operator = "OR" }, new TagFilter { Key = "team", Value = "red" }]
        };

        await service.SendNotification(notification, "os-key");
        // A wrong key gets 401, and the service throws instead of returning; nothing is stored.
        await Assert.ThrowsAsync<HttpRequestException>(() => service.SendNotification(notification, "wrong-key"));

        var sent = oneSignal.Sent.Single();
        Assert.Equal("app-1", sent["app_id"]!.GetValue<string>());
        Assert.Equal("Match starts", sent["contents"]!["en"]!.GetValue<string>());
        // Filters keep their order; a tag filter carries key and value, and an operator filter
        // carries only operator.
        Assert.Equal("level", sent["filters"]![0]!["key"]!.GetValue<string>());
        Assert.Equal("10", sent["filters"]![0]!["value"]!.GetValue<string>());
        Assert.Equal("OR", sent["filters"]![1]!["operator"]!.GetValue<string>());
        Assert.Equal("team", sent["filters"]![2]!["key"]!.GetValue<string>());
        // The third filter set no Relation, yet it went out as "=".
        Assert.Equal("=", sent["filters"]![2]!["relation"]?.GetValue<string>());
    }
}
