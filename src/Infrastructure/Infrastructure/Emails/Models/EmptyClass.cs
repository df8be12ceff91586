/*
 * Declares a class with no members in the email models namespace.
 */
namespace LANBERO.Infrastructure.Emails.Models;
public class EmptyClass
{
}
