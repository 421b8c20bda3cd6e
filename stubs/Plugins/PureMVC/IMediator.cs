// Stand-in for PureMVC's IMediator: a named view wrapper that handles the notifications it lists.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    public interface IMediator : INotifier
    {
        string MediatorName { get; }
        IEnumerable<string> ListNotificationInterests { get; }
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }
}
