// Stand-in for PureMVC's Notifier: sends notifications through the one Facade.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notifier : INotifier
    {
        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.SendNotification(notificationName, body, type);
        }

        protected IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }
    }
}
