/*
 * Carries the data for sending one email message, including the sender details and the API key.
 */
namespace LANBERO.Infrastructure.Emails.Models;
public class EmailMessageContext
{
    public required string Recipient { get; set; }
    public required string RecipientName { get; set; }
    public required string EmailBody { get; set; }
    public required string ApiKey { get; set; }
    public required string Subject { get; set; }
    public required string SenderEmail { get; set; }
    public required string SenderName { get; set; }
    /// <summary>
    /// The only optional member; it stays null when no plain-text body is supplied.
    /// </summary>
    public string? PlainTextEmail { get; set; }
}
