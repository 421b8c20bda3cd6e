// Stand-in for PureMVC's SimpleCommand: work run for a notification.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier
    {
        public virtual void Execute(INotification notification) { }
    }
}
