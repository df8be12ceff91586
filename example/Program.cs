// A host's part: the SendGridConfig settings, AddInfrastructureServices, and the stand-ins from stubs/Apis
// under the named clients. It emails each recipient of a sheet (columns Name and Email), writes "sent" or
// "rejected" into the row's Summary, sends one push notification, and prints what the stand-ins received.
using LANBERO.Domain.Services;
using LANBERO.Infrastructure;
using LANBERO.Infrastructure.Emails.Models;
using LANBERO.Infrastructure.Files;
using LANBERO.Infrastructure.Files.Extensions;
using LANBERO.Infrastructure.PushNotification;
using LANBERO.Infrastructure.PushNotification.Contexts;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Stubs;

// Exactly one argument, the sheet's path, is expected; otherwise usage goes to stderr and the exit
// code is 1.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- recipients.xlsx");
    return 1;
}

// These handlers compare the Authorization header with these keys. The SendGrid key must equal the
// configured ApiKey below, and the OneSignal key must equal the one passed to SendNotification at
// the end.
SendGridApi sendGrid = new("SG.example-key");
OneSignalApi oneSignal = new("onesignal-example-key");

ServiceCollection services = new();
// EmailSender uses these when an EmailContext leaves key or sender blank; DefaultRecipient
// receives the mail for any row whose Email cell is blank.
services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
{
    ["SendGridConfig:ApiKey"] = "SG.example-key",
    ["SendGridConfig:SenderEmail"] = "noreply@lanbero.example",
    ["SendGridConfig:SenderName"] = "LANBERO",
    ["SendGridConfig:DefaultRecipient"] = "office@lanbero.example"
}).Build());
services.AddInfrastructureServices();
// The handler lambda returns the same instance each time, so every request from these named
// clients lands in sendGrid.Outbox or oneSignal.Sent and nothing leaves the process.
services.AddHttpClient("SendGrid").ConfigurePrimaryHttpMessageHandler(() => sendGrid);
services.AddHttpClient("OneSignal").ConfigurePrimaryHttpMessageHandler(() => oneSignal);

using ServiceProvider provider = services.BuildServiceProvider();
using IServiceScope scope = provider.CreateScope();
IEmailSender emailSender = scope.ServiceProvider.GetRequiredService<IEmailSender>();

// With start 1, every row after the header row 1 is passed with its sheet row number. The returned
// text is written into the Summary column, and the file is saved after the last row.
bool processed = await ExcelFileHandler.ProcessFile(args[0], async (row, number) =>
{
    string name = row.GetValue("Name").AsString();
    // An Email cell without '@' is refused by the handler with 400, so SendEmail gives false and
    // the row reads "rejected".
    bool sent = await emailSender.SendEmail(new EmailContext
    {
        Recipient = row.GetValue("Email").AsString(),
        RecipientName = name,
        Subject = "Welcome to LANBERO",
        EmailBody = $"<p>Hello {name}, your place is booked.</p>"
    });
    return sent ? "sent" : "rejected";
}, 1);

// False means the path held no readable sheet; no row was processed.
if (!processed)
{
    Console.Error.WriteLine($"no sheet at {args[0]}");
    return 1;
}

// The handler needs an app id and an audience, here the segments. A wrong key makes
// SendNotification throw HttpRequestException instead of returning.
await provider.GetRequiredService<OneSignalService>().SendNotification(new MessageNotification
{
    AppId = "lanbero-example-app",
    IncludeSegments = ["Subscribed Users"],
    Contents = new() { ["en"] = "Bookings are open" }
}, "onesignal-example-key");

// Outbox holds only accepted mails, as JSON; the subject is read from the first personalization,
// where the sent mail carries it.
foreach (var mail in sendGrid.Outbox)
{
    Console.WriteLine($"SendGrid: to {mail["personalizations"]![0]!["to"]![0]!["email"]} from {mail["from"]!["email"]}: {mail["personalizations"]![0]!["subject"]}");
}

foreach (var notification in oneSignal.Sent)
{
    Console.WriteLine($"OneSignal: app {notification["app_id"]} to {notification["included_segments"]!.ToJsonString()}: {notification["contents"]!["en"]}");
}

return 0;
