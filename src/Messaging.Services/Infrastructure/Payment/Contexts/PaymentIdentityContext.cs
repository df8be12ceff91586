/*
 * Base payment fields: a session Guid that defaults to empty, an id, and optional name and email.
 */
namespace LANBERO.Infrastructure.Payment.Contexts;

public abstract class PaymentIdentityContext
{
    public Guid SessionId { get; set; } = Guid.Empty;
    public string Id { get; set; } = string.Empty;
    public string? Name { get; set; }
    public string? Email { get; set; }
}
