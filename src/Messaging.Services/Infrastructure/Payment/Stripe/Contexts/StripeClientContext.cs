/*
 * Carries the Stripe client secret and client key, and a payment intent's id and status, all as
 * strings.
 */
namespace LANBERO.Infrastructure.Payment.Stripe.Contexts;

public class StripeClientContext
{
    public string ClientSecret { get; set; }

    public string ClientKey { get; set; }

    public string PaymentIntentId { get; set; }

    public string PaymentIntentStatus { get; set; }
}
