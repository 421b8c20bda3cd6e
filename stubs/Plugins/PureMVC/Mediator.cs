// Stand-in for PureMVC's Mediator.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName, object viewComponent)
        {
            // A null name stays null here; PureMVC's Mediator falls back to NAME.
            MediatorName = mediatorName;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; }
        public object ViewComponent { get; }

        public virtual IEnumerable<string> ListNotificationInterests
        {
            get { return new string[0]; }
        }

        public virtual void HandleNotification(INotification notification) { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }
}
