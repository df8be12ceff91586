/*
 * Declares a class with no members in the email handler namespace.
 */
namespace LANBERO.Infrastructure.Emails.Handler;
public class EmptyClass
{
}
