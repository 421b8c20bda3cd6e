/*
 * On LOAD_CARD_NEXT_PAGE, unboxes the int lock id and asks CardListProxy for the following page,
 * if any.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    // LOAD_CARD_NEXT_PAGE (int lock id)
    public class LoadCardNextPageCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            ((CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME)).LoadNextPage((int)notification.Body);
        }
    }
}
