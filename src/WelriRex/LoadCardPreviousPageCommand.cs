/*
 * On LOAD_CARD_PREVIOUS_PAGE, unboxes the int lock id and asks CardListProxy for the page before,
 * unless on page one.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    // LOAD_CARD_PREVIOUS_PAGE (int lock id)
    public class LoadCardPreviousPageCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            ((CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME)).LoadPreviousPage((int)notification.Body);
        }
    }
}
