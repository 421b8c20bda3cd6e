/*
 * Runs the live-house waiting room: it opens a live stream, shows the countdown, reacts to status
 * changes and tears playback down on exit. START_PLAY_LIVEHOUSE stores the content and starts
 * loading. UPDATE_LIVE_HOUSE_INFO replaces that content, and updateLiveHouseInfo picks a branch by
 * status: countdown, start the stream, or stop. Playback state is shared through static flags on
 * GalneTixPlayerManager and its movieCtrl. reportPlaytimeStart and NeedReportVodvv make sure the
 * view time and the play count are each reported once per session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using GalnetixPlayer;


namespace WelriRex
{
    public class WaitingRoomPanelMediator : Mediator, IMediator
    {
        public const string NAME = "WaitingRoomPanelMediator";
        /// <summary>
        /// Reset to true on each START_PLAY_LIVEHOUSE and cleared after the first play-count
        /// report, so one visit counts once even if the stream restarts.
        /// </summary>
        private bool NeedReportVodvv = true;
        public System.Action OnPageBack;
        private ContentItemVO liveHouseContent;

        /// <summary>
        /// Value of currentUnixTimeNumber when the stream last started; 0 means no start is pending
        /// report.
        /// </summary>
        private int reportPlaytimeStart;

        /// <summary>
        /// The view's back event is forwarded to OnPageBack only if someone has set it. The panel's
        /// play and pause buttons go to PlayVideo and PauseVideo, which report the click before
        /// driving movieCtrl.
        /// </summary>
        public WaitingRoomPanelMediator(WaitingRoomPanel view) : base(NAME, view)
        {
            View.OnBack += () =>
            {
                if (OnPageBack != null)
                    OnPageBack();
            };
            View.OnPlayVideo += PlayVideo;
            View.OnPauseVideo += PauseVideo;
        }

        WaitingRoomPanel View
        {
            get { return ViewComponent as WaitingRoomPanel; }
        }

        /// <summary>
        /// Builds a new list of nine names on each read; any other note reaching HandleNotification
        /// falls into the default branch and is logged as an error.
        /// </summary>
        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> notificationInterests = new List<string>();
                notificationInterests.Add(GalnetixNote.START_PLAY_LIVEHOUSE);
                notificationInterests.Add(GalnetixNote.SHOW_WAITING_ROOM);
                notificationInterests.Add(GalnetixNote.LIVE_COUNT_DOWN);
                notificationInterests.Add(GalnetixNote.LIVE_HOUSE_STATUS_OBSERVE);
                notificationInterests.Add(GalnetixNote.UPDATE_LIVE_HOUSE_INFO);
                notificationInterests.Add(GalnetixNote.PAUSE_VIDEO);
                notificationInterests.Add(GalnetixNote.RESUME_VIDEO);
                notificationInterests.Add(GalnetixNote.STOP_VIDEO_AND_GOHOME);
                notificationInterests.Add(GalnetixNote.HIDE_WAITING_ROOM);
                return notificationInterests;
            }
        }

        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                // Pause and resume act only while LIVE_HOUSE_SCENE is set; at other times these
                // notes are ignored here.
                case GalnetixNote.PAUSE_VIDEO:
                    if (GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                    {
                        View.PauseOutside();
                    }
                    break;
                case GalnetixNote.RESUME_VIDEO:
                    if (GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                    {
                        View.ResumeOutside();
                    }
                    break;
                case GalnetixNote.START_PLAY_LIVEHOUSE:
                    NeedReportVodvv = true;
                    liveHouseContent = note.Body as ContentItemVO;
                    StartPlayVideo(liveHouseContent);
                    break;
                case GalnetixNote.SHOW_WAITING_ROOM:
                    View.ShowPanel();
                    break;
                case GalnetixNote.LIVE_COUNT_DOWN:
                    // The body must contain at least one '|'. The text between the first and
                    // second '|' is the countdown shown, so "a|05:00" displays "05:00".
                    string bodyText = note.Body.ToString();
                    if (bodyText == null)
                        return;
                    string[] bodyStr = bodyText.Split('|');
                    View.SetCountDownTime(bodyStr[1]);
                    break;
                case GalnetixNote.LIVE_HOUSE_STATUS_OBSERVE:
                    // A status request is made only when content is known and the status differs.
                    // Storing the new value right away means a repeat of the same status does not
                    // request again.
                    int newLiveHouseStatus = int.Parse(note.Body.ToString());
                    if (liveHouseContent != null && liveHouseContent.liveHouseStatus != newLiveHouseStatus)
                    {
                        SingletonMono<GalneTixPlayerManager>.Instance.GetLiveHouseNewestDetail();
                        liveHouseContent.liveHouseStatus = newLiveHouseStatus;
                    }
                    break;
                case GalnetixNote.UPDATE_LIVE_HOUSE_INFO:
                    liveHouseContent = note.Body as ContentItemVO;

                    //直播开始 黑屏重来
                    if (liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_PLAYING)
                    {
                        GalnetixScreenFadeOut.FadeOutToBlack(1, null);
                        GalnetixScreenFadeOut.FadeInFromBlack(1, null);
                    }

                    View.ShowPanel();
                    updateLiveHouseInfo();
                    break;
                case GalnetixNote.STOP_VIDEO_AND_GOHOME:
                    // Only in the live-house scene does this deactivate the network manager and
                    // call OnPageBack.
                    if (GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                    {
                        SingletonMono<GalnetixPlayerNetworkManager>.Instance.Deactivate();
                        OnPageBack();
                    }
                    break;
                case GalnetixNote.HIDE_WAITING_ROOM:
                    View.HidePanel();
                    break;
                default:
                    Debug.LogError("LiveHousePanelMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        public void ShowWaitingRoomPanel()
        {
            View.ShowView();
        }

        public void HideWaitingRoomPanel()
        {
            View.HideView();
        }

        /// <summary>
        /// When the Mediator registers itself with the View, hide view
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            View.HideView();
        }

        /// <summary>
        /// When the Mediator is removed, set LIVE_HOUSE_SCENE false
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            GalneTixPlayerManager.LIVE_HOUSE_SCENE = false;
        }

        public void OnBack()
        {
            ApplicationFacade.Instance.SendNotification(GalnetixNote.STOP_BGM_DIRECT);
            GalneTixPlayerManager.LIVE_HOUSE_SCENE = false;
            GalneTixPlayerManager.PLAY_SCENE = false;
            GalneTixPlayerManager.PLAY_LIVE_HOUSE_COUNT_DOWN_SCENE = false;
            GalneTixPlayerManager.PLAYING = false;

            GalneTixPlayerManager.movieCtrl.Stop();
            GalneTixPlayerManager.movieCtrl.UnLoad();
            GalneTixPlayerManager.ChangeScreenToBlack();
            GalneTixPlayerManager.HideScreen();
            SingletonMono<GalneTixPlayerManager>.Instance.stopCountDown();
            HideWaitingRoomPanel();
            SingletonMono<GalneTixPlayerManager>.Instance.stopLoopLiveHouseStatus();

            ApplicationFacade.Instance.SendNotification(GalnetixNote.LOAD_LIVE_HOUSE_DATA);
            LoadingView.Hidden();

            // GetPlayTimeMillisecondsForReport resets the start mark, so the view time of a
            // session is reported once; if the stream never started it reports 0.
            GalnetixReportManager.ReportLiveHouseViewTime(liveHouseContent.videoID, this.GetPlayTimeMillisecondsForReport());
        }

        public void PlayVideo()
        {
            GalnetixReportManager.ReportLiveHouseCickstarButten();
            GalneTixPlayerManager.movieCtrl.Play();
        }

        public void PauseVideo()
        {
            GalnetixReportManager.ReportLiveHouseCickStopButten();
            GalneTixPlayerManager.movieCtrl.Pause();
        }

        /// <summary>
        /// A stream already playing is stopped, unloaded and blacked out first, so the new load
        /// starts from an empty player.
        /// </summary>
        public void StartPlayVideo(ContentItemVO liveHouseContent)
        {
            //如果正在播放视频
            if (GalneTixPlayerManager.PLAYING)
            {
                GalneTixPlayerManager.movieCtrl.Stop();
                GalneTixPlayerManager.movieCtrl.UnLoad();
                GalneTixPlayerManager.ChangeScreenToBlack();
            }

            //视频播放前流程
            SingletonMono<GalneTixPlayerManager>.Instance.startLoopLiveHouseStatus();
            SingletonMono<GalneTixPlayerManager>.Instance.PlayVideo(liveHouseContent, false);
            SingletonMono<GalnetixSceneManager>.Instance.ShowLiveNoVideoScene();
            SingletonMono<GalnetixSceneManager>.Instance.HideVideoMask();

            ShowWaitingRoomPanel();
            // The entry's content is from start-up; the reply brings the status and countdown of now.
            SingletonMono<GalneTixPlayerManager>.Instance.GetLiveHouseNewestDetail();
        }

        /// <summary>
        /// Returns the difference of two currentUnixTimeNumber readings times 1000 and clears the
        /// start mark. For example, start 100 and end 165 give 65, returned as 65000; a second call
        /// then returns 0.
        /// </summary>
        public int GetPlayTimeMillisecondsForReport()
        {
            if (reportPlaytimeStart == 0)
                return 0;
            int end = CommonUtils.currentUnixTimeNumber();
            int timeSpan = end - reportPlaytimeStart;
            reportPlaytimeStart = 0;
            return timeSpan * 1000;
        }

        /// <summary>
        /// Redraws the panel info, then acts on status. Not ready starts the countdown timer,
        /// playing starts the first stream only if nothing is playing yet, and closed captioning or
        /// ending stops the live show. Any other status changes nothing beyond the info.
        /// </summary>
        public void updateLiveHouseInfo()
        {
            View.ChangeLiveHouseInfo(liveHouseContent);
            if (liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_NOT_READY)
            {
                View.ShowPanel();
                GalneTixPlayerManager.PLAYING = false;
                SingletonMono<GalneTixPlayerManager>.Instance.startLiveCountDownTimer(liveHouseContent.countDown);
            }
            else if (liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_PLAYING)
            {
                if (!GalneTixPlayerManager.PLAYING)
                {
                    LoadingView.Hidden();
                    // Marks the start used by the view-time report before the stream is told to
                    // play.
                    reportPlaytimeStart = CommonUtils.currentUnixTimeNumber();
                    SingletonMono<GalneTixPlayerManager>.Instance.GoPlay(liveHouseContent.streams[0].address);
                    if (NeedReportVodvv)
                    {
                        GalnetixReportManager.ReportVodVV("LiveHouse");
                        NeedReportVodvv = false;
                    }
                }
            }
            else if (liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_CLOSED_CAPTIONING || liveHouseContent.liveHouseStatus == ContentItemVO.LIVE_HOUSE_ENDING)
            {
                GalneTixPlayerManager.PLAYING = false;
                SingletonMono<GalneTixPlayerManager>.Instance.stopLive();
                View.ShowPanel();//这两句为stopLive()的逻辑
            }
        }
    }
}
