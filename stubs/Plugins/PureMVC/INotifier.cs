// Stand-in for PureMVC's INotifier: anything that can send notifications.
namespace PureMVC.Interfaces
{
    public interface INotifier
    {
        void SendNotification(string notificationName, object body = null);
    }
}
