/*
 * On LOAD_CARD_LIST, hands the CategoryInfo body to CardListProxy.LoadCardList, which stores it as
 * the active category and loads its page.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    // LOAD_CARD_LIST (CategoryListProxy.CategoryInfo): load a category's page
    public class LoadCardListCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            ((CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME)).LoadCardList((CategoryListProxy.CategoryInfo)notification.Body);
        }
    }
}
