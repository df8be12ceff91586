namespace Messaging.Services;

/// <summary>The service that carries a message.</summary>
public enum MessageService
{
    SendGrid
}
