using LANBERO.Infrastructure.Emails.Models;

namespace LANBERO.Domain.Services;

/// <summary>
/// A mail the service refuses, for a bad key or address, gives false.
/// </summary>
public interface IEmailSender
{
    /// <returns>true when the mail service accepted the mail</returns>
    Task<bool> SendEmail(EmailContext context);
}
