// Stand-in for PureMVC's ICommand: work run for a notification.
namespace PureMVC.Interfaces
{
    public interface ICommand : INotifier
    {
        void Execute(INotification notification);
    }
}
