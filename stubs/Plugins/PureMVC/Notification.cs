// Stand-in for PureMVC's Notification.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        /// <summary>
        /// No notification type here, unlike PureMVC.
        /// </summary>
        public Notification(string name, object body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; }
        public object Body { get; }
    }
}
