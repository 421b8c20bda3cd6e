/*
 * On LOAD_CATEGORY_LIST, has CategoryListProxy fetch the category list; the notification body is
 * ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    // LOAD_CATEGORY_LIST: load the lockers
    public class LoadCategoryListCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            ((CategoryListProxy)Facade.RetrieveProxy(CategoryListProxy.NAME)).LoadCategoryData();
        }
    }
}
