/*
 * Adds an amount and a currency code, which defaults to gbp, to the payment identity fields.
 */
namespace LANBERO.Infrastructure.Payment.Stripe.Contexts;

public class StripePaymentContext: Payment.Contexts.PaymentIdentityContext
{
    public long Amount { get; set; }

    public string Currency { get; set; } = "gbp";
}
