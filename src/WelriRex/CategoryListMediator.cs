/*
 * Mediator for the category strip and the all-categories ball panel. When the category list
 * arrives, it selects a default category, requests that category's first card page and fills both
 * views. Clicking a category makes it the current global category and requests its cards. Up and
 * down input and long slides move the strip's slider. Other notifications report playback by
 * category, save a card page number, or unwind pages back to home before opening a locker.
 */
using PureMVC.Interfaces;
using UnityEngine;
using WelriRex;
using System.Collections.Generic;
using static VRStandardAssets.Utils.VRInput;

namespace WelriRex
{
    public class CategoryListMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator, PureMVC.Interfaces.INotifier
    {
        new public const string NAME = "CategoryListMediator";

        SLIDESTATE LastSlidState;
        CategoryListProxy cateProxy;

        private AllCategoriesPanel AllPanel;

        public CategoryListMediator(CategoryListPanel ViewComponent, AllCategoriesPanel panel)
            : base(NAME, ViewComponent)
        {
            // The ball panel's item click closes its page and jumps the strip straight to that
            // item.
            View.OnCategoryClick += this.CategoryItem_LoadList;
            View.OnPrevious += CategoryPanel_OnPrevious;
            View.OnNext += CategoryPanel_OnNext;
            View.OnAllCategories += ShowAllCategoriesPanel;
            AllPanel = panel;
            AllPanel.OnItemClick += ShowAllPanelItemClick;
        }

        //获取当前面板对应的View
        private CategoryListPanel View
        {
            get
            {
                return (CategoryListPanel)ViewComponent;
            }
        }

        //加载当前Category下的可切换卡片
        private void CategoryItem_LoadList(ContentItemVO contentData, int pageNumber)
        {
            // 设置当前栏目
            GalnetixDataManager.currentGlobalCategory = new CurrentCategoryInfo(contentData);
            // The global category and locker mode are both set before sending. PureMVC delivers
            // notifications synchronously, so anything handling LOAD_CARD_LIST sees the clicked
            // category. pageNumber comes from the view's click event.
            GalnetixDataManager.SetUseLockerCategory();
            // 发送消息加载数据
            SendNotification(ApplicationFacade.LOAD_CARD_LIST, new CategoryListProxy.CategoryInfo(contentData.CategoryId, pageNumber, LockManager.Instance.GenNextLoadCardListLockId()));
        }


        // Called when the Mediator is registered
        public override void OnRegister()
        {
            base.OnRegister();
            cateProxy = Facade.RetrieveProxy(CategoryListProxy.NAME) as CategoryListProxy;
        }

        private void CategoryPanel_OnPrevious()
        {
            if (View.gameObject.activeInHierarchy)
            {
                // The buttons move the slider four steps per click, against one step per up/down
                // slide; both use the same 0.25 duration argument.
                View.MoveSlider(-4, 0.25f);
            }
        }

        private void CategoryPanel_OnNext()
        {
            if (View.gameObject.activeInHierarchy)
            {
                View.MoveSlider(4, 0.25f);
            }
        }

        /// <summary>
        /// true opens PageBallArea as a page; false closes whatever page is on top.
        /// </summary>
        private void ShowAllCategoriesPanel(bool show)
        {
            if (show)
            {
                WelriRexPage.ShowPage<PageBallArea>();
            }
            else
            {
                WelriRexPage.ClosePage();
            }
        }

        private void ShowAllPanelItemClick(int itemId)
        {
            ShowAllCategoriesPanel(false);
            // The jump uses a duration of 0, unlike the 0.25 used for stepping.
            View.MoveToPosition(itemId, 0f);
        }

        public void ShowCategoryPanel()
        {
            View.ShowView();
        }

        public void HideCategoryPanel()
        {
            View.HideView();
        }

        public void ShowBallView()
        {
            AllPanel.FadeIn();
        }

        public void HideBallView()
        {
           AllPanel.FadeOut();
        }

        //Mediator通知关心的通知消息 用户得到响应
        override public IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> list = new List<string>();

                list.Add(ApplicationFacade.UPDATE_CATEGORY_LIST);
                list.Add(ApplicationFacade.INPUT_SLIDE_UP);
                list.Add(ApplicationFacade.INPUT_SLIDE_DOWN);
                list.Add(ApplicationFacade.REPORT_VODVV);
                list.Add(ApplicationFacade.REPORT_PLAYTIME);
                list.Add(ApplicationFacade.INPUT_LONG_SLIDE_DOWN);
                list.Add(ApplicationFacade.INPUT_LONG_SLIDE_UP);
                list.Add(ApplicationFacade.INPUT_LONG_UD_CANCEL);
                list.Add(ApplicationFacade.SAVE_CARD_LIST_PN);
                list.Add(ApplicationFacade.OPEN_HOME_LOCKER);

                return list;
            }
        }

        // Handle all notifications this Mediator is interested in.
        override public void HandleNotification(PureMVC.Interfaces.INotification note)
        {
            switch (note.Name)
            {
                case ApplicationFacade.UPDATE_CATEGORY_LIST:
                    var proxy = (CategoryListProxy)Facade.RetrieveProxy(CategoryListProxy.NAME);

                    // The second entry, Items[1], is the default category, so the list must hold
                    // at least two items. Its page 1 is requested before the views are filled.
                    // This case runs whether or not the strip is active.
                    var categoryInfo = new CategoryListProxy.CategoryInfo(proxy.Items[1].CategoryId, 1, LockManager.Instance.GenNextLoadCardListLockId());
                    GalnetixDataManager.currentGlobalCategory = new CurrentCategoryInfo(proxy.Items[1]);
                    GalnetixDataManager.SetUseLockerCategory();
                    SendNotification(ApplicationFacade.LOAD_CARD_LIST, categoryInfo);

                    View.LoadCategoryList(proxy.Items);

                    AllPanel.RefreshUI(proxy.Items);
                    break;
                case ApplicationFacade.INPUT_SLIDE_UP:
                    // Up moves the slider by +1 and down by -1. Both act and report only while the
                    // strip is active.
                    if (View.gameObject.activeInHierarchy)
                    {
                        View.MoveSlider(1, 0.25f);

                        GalnetixReportManager.ReportKoovrGazeHome("slideup");
                    }
                    break;
                case ApplicationFacade.INPUT_SLIDE_DOWN:
                    if (View.gameObject.activeInHierarchy)
                    {
                        View.MoveSlider(-1, 0.25f);

                        GalnetixReportManager.ReportKoovrGazeHome("slidedown");
                    }
                    break;
                case ApplicationFacade.REPORT_VODVV:
                    // The body must be a string or null. A non-empty name is reported as given.
                    // Otherwise local mode wins over history mode, and with neither mode the
                    // selected category's name is used. Example: an empty body with both flags set
                    // reports the local label; with no flag and no selected item, nothing is
                    // reported.
                    var reportName = (string)note.Body;
                    if (!string.IsNullOrEmpty(reportName))
                    {
                        GalnetixReportManager.ReportVodVV(reportName);
                    }
                    else if (GalnetixDataManager.useLocalCategory)
                        GalnetixReportManager.ReportVodVV("本地视频");
                    else if (GalnetixDataManager.useHistoryCategory)
                        GalnetixReportManager.ReportVodVV("历史记录");
                    else
                    {
                        if (View.CurrentSelectItem != null)
                            GalnetixReportManager.ReportVodVV(View.CurrentSelectItem.categoryData.name);
                    }
                    break;
                case ApplicationFacade.REPORT_PLAYTIME:
                    // Reported only when an item is selected. Neither report case checks whether
                    // the strip is active.
                    if (View.CurrentSelectItem != null)
                        GalnetixReportManager.ReportKoovrPlaytime(View.CurrentSelectItem.categoryData.name);
                    break;
                case ApplicationFacade.INPUT_LONG_SLIDE_DOWN:
                    if (View.gameObject.activeInHierarchy)
                    {
                        // As in CardListMediator, only the first notification of a gesture is
                        // reported, while LastSlidState is still NO_SLID.
                        if (LastSlidState == SLIDESTATE.NO_SLID)
                        {
                            GalnetixReportManager.ReportKoovrGazeHome("slowslidedown");
                        }

                        var state = (SLIDESTATE)(int)note.Body;

                        // LOW_SLID adds true as the second argument. Down passes false as the
                        // first argument and up passes true.
                        if (state == SLIDESTATE.LOW_SLID)
                        {
                            View.LongSlideUpOrDown(false, true);
                        }
                        else
                        {
                            View.LongSlideUpOrDown(false);
                        }

                        LastSlidState = state;
                    }
                    break;
                case ApplicationFacade.INPUT_LONG_SLIDE_UP:
                    if (View.gameObject.activeInHierarchy)
                    {
                        if (LastSlidState == SLIDESTATE.NO_SLID)
                        {
                            GalnetixReportManager.ReportKoovrGazeHome("slowslideup");
                        }

                        var state = (SLIDESTATE)(int)note.Body;

                        if (state == SLIDESTATE.LOW_SLID)
                        {
                            View.LongSlideUpOrDown(true, true);
                        }
                        else
                        {
                            View.LongSlideUpOrDown(true);
                        }

                        LastSlidState = state;
                    }
                    break;
                case ApplicationFacade.INPUT_LONG_UD_CANCEL:
                    if (View.gameObject.activeInHierarchy)
                    {
                        // The view is told true unless the gesture's last state was LOW_SLID. The
                        // state is then reset for the next gesture.
                        View.LongSlideCancel(LastSlidState != SLIDESTATE.LOW_SLID ? true : false);
                        LastSlidState = SLIDESTATE.NO_SLID;
                    }
                    break;
                case ApplicationFacade.SAVE_CARD_LIST_PN:
                    // The body must be a CategoryListProxy.CategoryInfo. It is handed to the view
                    // whether or not the strip is active.
                    View.SaveCategoryPn((CategoryListProxy.CategoryInfo)note.Body);
                    break;
                case ApplicationFacade.OPEN_HOME_LOCKER:
                    // Sends back input and triggers the page back handler repeatedly until
                    // PageHomeDiscovery reports that it is showing, unwinding whatever pages are
                    // open. The loop ends only when that flag turns true.
                    while (!PageHomeDiscovery.isShowing)
                    {
                        ApplicationFacade.Instance.SendNotification(ApplicationFacade.INPUT_BACK);
                        WelriRexPage.TriggerOnInputBack();
                    }

                    // The body must be an int locker id; the view receives it as a string.
                    var lockerId = (int)note.Body;
                    View.OpenLockerById(lockerId.ToString());
                    break;
                default:
                    Debug.LogError("CategoryListMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        //获取CategoryListProxy实例
        public CategoryListProxy GetCategoryListProxy()
        {
            // Returns the proxy cached in OnRegister, or null if called before registration.
            return cateProxy;
        }

    }
}
