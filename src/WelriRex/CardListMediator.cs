/*
 * Mediator for a paged card list panel, registered as separate instances under the home, sublist
 * and history names. Page requests from buttons and left/right gestures go out as load
 * notifications, each carrying a new lock id from LockManager. When REFRESH_CARD_LIST comes back,
 * the cards are redrawn from CardListProxy only if its lock id still passes LockManager's check.
 * Long slides move a selected page in the view and load it either during a slow slide or on
 * release. Clicking a card opens an album's sub list or starts playback.
 */
using WelriRex;
using System.Collections.Generic;
using UnityEngine;
using static VRStandardAssets.Utils.VRInput;

namespace WelriRex
{
    public class CardListMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator, PureMVC.Interfaces.INotifier
    {
        /// <summary>
        /// One class serves several panels. Each instance is registered under one of these names
        /// and looked up by it, as PageTabMine does with NAME_HISTORY.
        /// </summary>
        public const string NAME_HOME = "CardListMediator_HOME";
        public const string NAME_SUBLIST = "CardListMediator_SUBLIST";
        public const string NAME_HISTORY = "CardListMediator_HISTORY";

        /// <summary>
        /// Passed as playFrom in the intent of every card click; it stays null until a caller
        /// assigns it.
        /// </summary>
        public string playFrom;         // 从哪个面板进入播放页面

        /// <summary>
        /// The last long-slide state seen. It is kept across notifications so a gesture is reported
        /// once at its start and the release knows whether the page was already loaded. Cancel
        /// resets it to NO_SLID.
        /// </summary>
        SLIDESTATE LastSlidState;

        private CardListProxy menuProxy;

        /// <summary>
        /// Set by CardListRefresh after the first redraw; nothing in this class clears it.
        /// </summary>
        public bool FirstUpdateComplete = false;

        public CardListMediator(CardListPanel ViewComponent, string name)
            : base(name, ViewComponent)
        {
            View.OnCardClick += CardItem_OnClick;
            View.OnPrevious += CardPanel_OnPrevious;
            View.OnNext += CardPanel_OnNext;
        }

        private CardListPanel View
        {
            get
            {
                return (CardListPanel)ViewComponent;
            }
        }

        /// <summary>
        /// The previous and next buttons each send a new lock id with their request. The matching
        /// refresh is checked against LockManager before any redraw.
        /// </summary>
        private void CardPanel_OnPrevious()
        {
            SendNotification(ApplicationFacade.LOAD_CARD_PREVIOUS_PAGE, LockManager.Instance.GenNextLoadCardListLockId());
        }

        private void CardPanel_OnNext()
        {
            SendNotification(ApplicationFacade.LOAD_CARD_NEXT_PAGE, LockManager.Instance.GenNextLoadCardListLockId());
        }

        private void CardItem_OnClick(ContentItemVO cardItem)
        {
            WelriRexIntent intent = new WelriRexIntent();
            intent.PutData("data", cardItem);
            intent.PutData("playFrom", playFrom);
            // An album is made current and the album category selected before PageSubCardList
            // opens, with no fade. Any other card fades to black and opens playback.
            if (cardItem.isAlbum)
            {
                GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(cardItem);
                GalnetixDataManager.SetUseAlbumCategory();

                // 专辑点击 统计
                GalnetixReportManager.ReportkoovrAlbumClick(GalnetixDataManager.currentGlobalCategory.data.name);
                WelriRex.WelriRexPage.ShowPage<PageSubCardList>(intent);
            }
            else
            {
                GalnetixScreenFadeOut.FadeBlack2Black(() => {
                    WelriRex.WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    PagePlayVideo.entryVideoId = cardItem.videoID;
                });
            }
        }

        public void ShowCardListPanel(bool firstUpdateComplete = true)
        {
            // With the default true, this only shows the view. Passing false first redraws from
            // the proxy's current items. That redraw is skipped when the items are null or empty,
            // leaving whatever the panel last drew.
            if (!firstUpdateComplete)
            {
                //切换界面后 重新刷新一遍
                var proxy = (CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME);
                if (proxy.Items != null && proxy.Items.Count > 0)
                    CardListRefresh(proxy.Items);
            }

            View.ShowView();
        }

        //刷新一页卡片
        public void CardListRefresh(IList<ContentItemVO> items)
        {
            // The long-press selection starts from the current page, so a long slide moves
            // relative to the page on screen. Page numbers come from currentActiveCategory, not
            // from the items passed in.
            View.LongPressSelectPage = GalnetixDataManager.currentActiveCategory.CurrentPageNum;
            View.SetTotalPage(GalnetixDataManager.currentActiveCategory.TotalPageCount);
            View.LoadCardList(items);

            View.ShowPageCount(GalnetixDataManager.currentActiveCategory.CurrentPageNum, GalnetixDataManager.currentActiveCategory.TotalPageCount);

            FirstUpdateComplete = true;
        }


        public void HideCardListPanel()
        {
            View.HideView();
        }

        public void ClearItems()
        {
            View.ClearItems();
        }

        // Called when the Mediator is registered
        public override void OnRegister()
        {
            base.OnRegister();
            // Hidden on registration, so the panel stays off screen until ShowCardListPanel is
            // called.
            View.HideView();
            menuProxy = Facade.RetrieveProxy(CardListProxy.NAME) as CardListProxy;
        }

        //Mediator通知关心的通知消息 用户得到响应
        override public IEnumerable<string> ListNotificationInterests
        {
            get
            {
                return new List<string>
                {
                    ApplicationFacade.REFRESH_CARD_LIST,
                    ApplicationFacade.INPUT_SLIDE_LEFT,
                    ApplicationFacade.INPUT_SLIDE_RIGHT,
                    ApplicationFacade.INPUT_LONG_SLIDE_LEFT,
                    ApplicationFacade.INPUT_LONG_SLIDE_RIGHT,
                    ApplicationFacade.INPUT_LONG_LR_CANCEL
                };
            }
        }

        // Handle all notifications this Mediator is interested in.
        override public void HandleNotification(PureMVC.Interfaces.INotification note)
        {
            switch (note.Name)
            {
                case ApplicationFacade.REFRESH_CARD_LIST:
                    // Every registered instance receives these notifications. Each case therefore
                    // acts only when this instance's panel is active in the hierarchy, and hidden
                    // lists ignore both input and refreshes.
                    if (View.gameObject.activeInHierarchy)
                    {
                        // The body must be the int lock id sent with the load request. A lock id
                        // that LockManager rejects is dropped without a redraw.
                        int LockId = (int)note.Body;

                        //检验锁ID可用性
                        if (!LockManager.Instance.CheckNextLoadCardListValid(LockId))
                        {
                            Debug.Log("=====LockManager.Instance.CheckNextLoadCardListValid not valid");
                            return;
                        }

                        var proxy = (CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME);

                        CardListRefresh(proxy.Items);
                    }
                    break;
                case ApplicationFacade.INPUT_SLIDE_LEFT:
                    if (View.gameObject.activeInHierarchy)
                    {
                        // A left slide loads the next page and a right slide loads the previous
                        // one, each with a new lock id.
                        SendNotification(ApplicationFacade.LOAD_CARD_NEXT_PAGE, LockManager.Instance.GenNextLoadCardListLockId());

                        GalnetixReportManager.ReportKoovrGazeHome("slideleft");
                    }
                    break;
                case ApplicationFacade.INPUT_SLIDE_RIGHT:
                    if (View.gameObject.activeInHierarchy)
                    {
                        SendNotification(ApplicationFacade.LOAD_CARD_PREVIOUS_PAGE, LockManager.Instance.GenNextLoadCardListLockId());

                        GalnetixReportManager.ReportKoovrGazeHome("slideright");
                    }
                    break;
                case ApplicationFacade.INPUT_LONG_SLIDE_LEFT:
                    if (View.gameObject.activeInHierarchy)
                    {
                        // Reported only for the first notification of a gesture, while the
                        // previous state is still NO_SLID. Later notifications of the same slide
                        // are not reported again.
                        if (LastSlidState == SLIDESTATE.NO_SLID)
                        {
                            GalnetixReportManager.ReportKoovrGazeHome("slowslideleft");
                        }

                        View.LongPress_SlideLeft();

                        View.UpdateFloatingPanelPageCount();


                        var state = (SLIDESTATE)(int)note.Body;

                        // While the slide is in LOW_SLID, the selected page is loaded at once. In
                        // any other state the page only moves in the view, and loading waits for
                        // the cancel notification.
                        if (state == SLIDESTATE.LOW_SLID)
                        {
                            SendNotification(
                                ApplicationFacade.LOAD_CARD_BY_NUM,
                                new ModelLockIdWithPage(LockManager.Instance.GenNextLoadCardListLockId(), View.LongPressSelectPage));
                        }

                        LastSlidState = state;
                    }
                    break;
                case ApplicationFacade.INPUT_LONG_SLIDE_RIGHT:
                    if (View.gameObject.activeInHierarchy)
                    {
                        if (LastSlidState == SLIDESTATE.NO_SLID)
                        {
                            GalnetixReportManager.ReportKoovrGazeHome("slowslideright");
                        }

                        View.LongPress_SlideRight();

                        View.UpdateFloatingPanelPageCount();

                        var state = (SLIDESTATE)(int)note.Body;

                        if (state == SLIDESTATE.LOW_SLID)
                        {
                            SendNotification(
                                ApplicationFacade.LOAD_CARD_BY_NUM,
                                new ModelLockIdWithPage(LockManager.Instance.GenNextLoadCardListLockId(), View.LongPressSelectPage));
                        }

                        LastSlidState = state;
                    }
                    break;
                case ApplicationFacade.INPUT_LONG_LR_CANCEL:
                    if (View.gameObject.activeInHierarchy)
                    {
                        View.LongPress_Cancel();
                        Debug.Log("LCardListMediator Jump to Page : " + View.LongPressSelectPage);
                        // On release, the selected page is loaded unless the last state was
                        // LOW_SLID, because that page was already requested during the slide.
                        // Example: a slide whose last state is not LOW_SLID sends one
                        // LOAD_CARD_BY_NUM here; a slide that ended in LOW_SLID sends none.
                        if (LastSlidState != SLIDESTATE.LOW_SLID)
                        {
                            SendNotification(
                                ApplicationFacade.LOAD_CARD_BY_NUM,
                                new ModelLockIdWithPage(LockManager.Instance.GenNextLoadCardListLockId(), View.LongPressSelectPage));
                        }
                        LastSlidState = SLIDESTATE.NO_SLID;
                    }
                    break;
                default:
                    Debug.LogError("CardListMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

    }
}
