/*
 * Settings that EmailSender falls back on for the key, the sender and the recipient when an
 * EmailContext leaves them blank.
 */
namespace LANBERO.Domain.Services;

public interface ISendGridConfig
{
    string ApiKey { get; }
    string LogoLink { get; }
    string Icon { get; }
    string IconTitle { get; }
    string CompanyTitle { get; }
    string SenderName { get; }
    string SenderEmail { get; }
    string DefaultRecipient { get; }
    string EmailBaseLink { get; }
}
