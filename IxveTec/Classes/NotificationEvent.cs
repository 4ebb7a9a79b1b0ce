/*
 * Declares the handler signatures for the error, notification and ping events raised by the
 * manager and query classes.
 */
using LordeRio.Classes;

namespace IxveTec.Classes
{
    public delegate void NotificationErrorEventHandler(object sender, ErrorEvent e);
    public delegate void NotificationEventHandler(object sender, NotificationEvent e);
    public delegate void PingEventHandler(object sender, PingEvent e);
}
