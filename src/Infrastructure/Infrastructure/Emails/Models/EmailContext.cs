/*
 * Bundles one email's recipient, subject and body, which must be set on creation, with an optional
 * MessageService and SendGrid configuration.
 */
using Messaging.Services;

namespace LANBERO.Infrastructure.Emails.Models;
public class EmailContext
{
    public MessageService? MessageService { get; set; }
    public SendGridConfig? SendGrid { get; set; }
    public required string EmailBody { get; set; }
    public required string RecipientName { get; set; }
    public required string Subject { get; set; }
    public required string Recipient { get; set; }
}
