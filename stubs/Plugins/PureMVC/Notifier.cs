// Stand-in for PureMVC's Notifier: sends notifications through the one Facade.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notifier : INotifier
    {
        public void SendNotification(string notificationName, object body = null)
        {
            Facade.SendNotification(notificationName, body);
        }

        protected IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }
    }
}
