/*
 * Sends one HTML mail through SendGrid on each call. It merges the EmailContext with
 * ISendGridConfig, and any blank field takes the configured value. It then builds a
 * single-recipient message and posts it over the "SendGrid" named HttpClient, so whatever primary
 * handler that client is given receives the request. A non-success status gives false.
 */
using LANBERO.Domain.Services;
using LANBERO.Infrastructure.Emails.Models;
using SendGrid;
using SendGrid.Helpers.Mail;

namespace LANBERO.Infrastructure.Emails;

public class EmailSender(ISendGridConfig config, IHttpClientFactory httpClientFactory) : IEmailSender
{
    public async Task<bool> SendEmail(EmailContext context)
    {
        // Null, empty or whitespace counts as not given, so a Recipient of " " goes to
        // DefaultRecipient.
        static string Given(string? value, string setting) => string.IsNullOrWhiteSpace(value) ? setting : value;

        EmailMessageContext message = new()
        {
            Recipient = Given(context.Recipient, config.DefaultRecipient),
            RecipientName = context.RecipientName,
            EmailBody = context.EmailBody,
            Subject = context.Subject,
            ApiKey = Given(context.SendGrid?.ApiKey, config.ApiKey),
            SenderEmail = Given(context.SendGrid?.SenderEmail, config.SenderEmail),
            SenderName = Given(context.SendGrid?.SenderName, config.SenderName)
        };

        // A new client is built per call with the merged key, so a context's own ApiKey replaces
        // the configured one for that mail only.
        SendGridClient client = new(httpClientFactory.CreateClient("SendGrid"), message.ApiKey);
        SendGridMessage mail = MailHelper.CreateSingleEmail(new EmailAddress(message.SenderEmail, message.SenderName),
            new EmailAddress(message.Recipient, message.RecipientName), message.Subject, message.PlainTextEmail, message.EmailBody);

        Response response = await client.SendEmailAsync(mail);
        // Any 2xx counts: the handler's 202 gives true, while its 400 or 401 gives false.
        return response.IsSuccessStatusCode;
    }
}
