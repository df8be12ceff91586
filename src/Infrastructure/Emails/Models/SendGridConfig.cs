/*
 * Holds SendGrid settings; ApiKey and SenderEmail must be set in the initializer, and the rest may
 * be left unset.
 */
namespace LANBERO.Infrastructure.Emails.Models;
public class SendGridConfig
{
    public required string ApiKey { get; set; }

    public required string SenderEmail { get; set; }

    public string SenderName { get; set; }
    public string? EmailBaseLink { get; set; }
    public string DefaultRecipient { get; set; }
}
