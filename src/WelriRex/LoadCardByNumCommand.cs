/*
 * On LOAD_CARD_BY_NUM, passes the body, cast to ModelLockIdWithPage, to
 * CardListProxy.LoadCardByNum; any other body type throws.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    // LOAD_CARD_BY_NUM (ModelLockIdWithPage)
    public class LoadCardByNumCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            ((CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME)).LoadCardByNum((ModelLockIdWithPage)notification.Body);
        }
    }
}
