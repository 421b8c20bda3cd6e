/*
 * Mediator for the home banner carousel. On LOAD_HOME_BANNER_DATA it fetches banner items through
 * CgiManager and pushes them to the panel, and it shows or hides the panel on the matching
 * notifications, such as the SHOW_HOME_BANNER sent by PageTabMine.Active. A clicked item is routed
 * by its type flags to video playback, an album card list, the live-house waiting room or a
 * locker. Every click is reported by item name.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

using WelriRex;

namespace WelriRex
{
    public class BannerMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator, PureMVC.Interfaces.INotifier
    {

        new public const string NAME = "BannerMediator";

        /// <summary>
        /// Holds the last successful fetch. LoadData refills it in place and passes it to the
        /// panel.
        /// </summary>
        private IList<ContentItemVO> Items = new List<ContentItemVO>();

        public BannerMediator(BannerPanel view)
            : base(NAME, view)
        {
            view.OnItemClick += OnItemClick;
        }

        private BannerPanel PanelView
        {
            get
            {
                return (BannerPanel)ViewComponent;
            }
        }

        // Called when the Mediator is registered
        public override void OnRegister()
        {
            base.OnRegister();
        }

        private void OnItemClick(ContentItemVO data)
        {
            // Flags are tested in this order and only the first match runs, so an item marked as
            // both video and album opens playback. An item that matches none of the flags is still
            // reported below.
            if (data.isVideo || data.isMovie || data.isLive)
            {
                WelriRexIntent intent = new WelriRexIntent();
                intent.PutData("data", data);
                intent.PutData("playFrom", "Banner");

                GalnetixScreenFadeOut.FadeBlack2Black(() => {
                    WelriRexPage.ShowPage<PagePlayVideo>(intent);
                    PagePlayVideo.entryVideoId = data.videoID;
                });
            }
            else if (data.isAlbum)
            {
                WelriRexIntent intent = new WelriRexIntent();
                intent.PutData("data", data);
                intent.PutData("playFrom", "Banner");
                // The clicked item becomes the current album and the album category is selected
                // before the page opens. This branch has no fade, unlike the playback and
                // live-house branches.
                GalnetixDataManager.currentAlbum = new CurrentCategoryInfo(data);
                GalnetixDataManager.SetUseAlbumCategory();

                WelriRexPage.ShowPage<PageSubCardList>(intent);
            }
            else if (data.isLiveHouse)
            {
                // The live-house entry is hidden before the waiting room opens. The item is sent
                // as the body of START_PLAY_LIVEHOUSE rather than in an intent.
                GalnetixScreenFadeOut.FadeBlack2Black(() => {
                    SendNotification("HIDE_LIVE_HOUSE_ENTRY");
                    WelriRexPage.ShowPage<PageWaitingRoom>();
                    SendNotification("START_PLAY_LIVEHOUSE", data);
                    GalnetixPlayer.GalneTixPlayerManager.LIVE_HOUSE_SCENE = true;
                });
            }
            else if (data.isChannel)
            {
                // A channel changes no page here; only its lockerId is sent as the notification
                // body.
                SendNotification("OPEN_HOME_LOCKER", data.lockerId);
            }

            // The report reads data.data.name for every click, whichever branch ran.
            GalnetixReportManager.ReportBillboardClick(data.data.name);
        }

        private void LoadData()
        {
            // A successful result replaces the existing Items. A null result clears Items and
            // returns before UpdateDatas, so the panel keeps showing its previous data.
            SingletonMono<CgiManager>.Instance.GetBullets((List<ContentItemVO> bullets) => {
                if (bullets == null)
                {
                    Items.Clear();
                    return;
                }

                Items.Clear();
                foreach (var one in bullets)
                {
                    Items.Add(one);
                }

                PanelView.UpdateDatas(Items);
            });
        }

        //Mediator通知关心的通知消息 用户得到响应
        override public IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> list = new List<string>();

                list.Add("LOAD_HOME_BANNER_DATA");//加载主界面轮播图数据
                list.Add("HIDE_HOME_BANNER");
                list.Add("SHOW_HOME_BANNER");
                
                return list;
            }
        }

        // Handle all notifications this Mediator is interested in.
        override public void HandleNotification(PureMVC.Interfaces.INotification note)
        {
            switch (note.Name)
            {
                // Names not listed here are ignored silently, unlike the other mediators, which
                // log an error.
                case "LOAD_HOME_BANNER_DATA":
                    LoadData();
                    break;
                case "SHOW_HOME_BANNER":
                    PanelView.ShowView();
                    break;
                case "HIDE_HOME_BANNER":
                    PanelView.HideView();
                    break;
                default:
                    break;
            }
        }

    }
}
