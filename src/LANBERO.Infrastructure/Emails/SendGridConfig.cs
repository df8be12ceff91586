/*
 * Exposes email-sending settings from the SendGridConfig configuration section through
 * ISendGridConfig, reading each value from the injected IConfiguration on every property access
 * rather than caching it.
 */
using Microsoft.Extensions.Configuration;
using LANBERO.Domain.Services;

namespace LANBERO.Infrastructure.Emails;

public class SendGridConfig : ISendGridConfig
{
    private readonly IConfiguration configuration;
    public SendGridConfig(IConfiguration configuration)
    {
        this.configuration = configuration;
    }

    /// <summary>
    /// Configuration keys are case-insensitive, so APiKey matches any casing of that key; a missing
    /// key yields an empty string instead of null.
    /// </summary>
    public string ApiKey => configuration["SendGridConfig:APiKey"] ?? "";
    public string LogoLink => configuration["SendGridConfig:EmailBaseLink"] ?? "";
    public string Icon => configuration["SendGridConfig:Logo"] ?? "";
    public string IconTitle => configuration["SendGridConfig:CompanyTitle"] ?? "";
    public string CompanyTitle => configuration["SendGridConfig:CompanyTitle"] ?? "";
    public string SenderName => configuration["SendGridConfig:SenderName"] ?? "";
    public string SenderEmail => configuration["SendGridConfig:SenderEmail"] ?? "";
    public string DefaultRecipient => configuration["SendGridConfig:DefaultRecipient"] ?? "";
    public string EmailBaseLink => configuration["SendGridConfig:EmailBaseLink"] ?? "";
}
