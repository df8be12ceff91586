/*
 * Registering both subtypes lets a NotificationFilter list serialize the fields of each TagFilter
 * or OperatorFilter it holds.
 */
using System.Text.Json.Serialization;

namespace LANBERO.Infrastructure.PushNotification.Contexts;

[JsonDerivedType(typeof(TagFilter))]
[JsonDerivedType(typeof(OperatorFilter))]
public class NotificationFilter;
