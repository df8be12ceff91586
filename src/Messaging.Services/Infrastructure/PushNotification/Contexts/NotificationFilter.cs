namespace LANBERO.Infrastructure.PushNotification.Contexts;

public class NotificationFilter;
