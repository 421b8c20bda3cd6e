/*
 * Mediates between three playback control panels (360, movie and local) and the shared player,
 * turning panel button events and PureMVC notifications into playback calls on
 * GalneTixPlayerManager.movieCtrl and scene switches. One panel reference is held in currentPanel,
 * and StartPlayVideo picks it from the item's flags, so most handlers act only on that panel.
 * Three item fields track playback: next_cardItemVO holds an item announced by START_PLAY_VIDEO,
 * current_cardItemVO holds the one chosen to play, and currentCardItem holds the one
 * StartPlayVideo last started, which drives live status, reporting and stop logic. Much of the
 * behaviour is gated by static GalneTixPlayerManager flags such as PLAY_SCENE, PLAYING and
 * LIVE_HOUSE_SCENE.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GalnetixPlayer;

namespace WelriRex
{
    /// <summary>
    /// 控制面板中介
    /// </summary>
    public class VideoControlPanelMediator : Mediator
    {
        /// <summary>
        /// Registration key passed to the base Mediator, under which the facade stores this
        /// mediator.
        /// </summary>
        public const string NAME = "VideoControlPanelMediator";
        /// <summary>
        /// Sent as the body of REPORT_VODVV after each previous or next step; it is never assigned
        /// in this class, so the owner sets it.
        /// </summary>
        public string playFrom;

        /// <summary>
        /// Raised when a panel's stop button fires, or when STOP_VIDEO_AND_GOHOME arrives outside
        /// the next-video state; if it is null, nothing happens.
        /// </summary>
        public Action OnBtnBack;

        /// <summary>
        /// The 360 panel is also the view component given to the base Mediator, so ViewComponent
        /// refers to it even while another panel is current.
        /// </summary>
        VideoControlPlayPanel m_view360;
        private VideoControlPlayPanel View360
        {
            get { return m_view360; }
        }
        VideoControlPlayPanel m_viewMovie;
        private VideoControlPlayPanel ViewMovie
        {
            get { return m_viewMovie; }
        }

        VideoControlPlayPanel m_viewLocal;
        private VideoControlPlayPanel ViewLocal
        {
            get { return m_viewLocal; }
        }

        /// <summary>
        /// All three panels share the same handlers, so the mediator reacts the same way whichever
        /// panel raises an event.
        /// </summary>
        public VideoControlPanelMediator(VideoControlPlayPanel view360, VideoControlPlayPanel viewMovie, VideoControlPlayPanel viewLocal) 
            : base(NAME, view360)
        {
            m_view360 = view360;
            m_viewMovie = viewMovie;
            m_viewLocal = viewLocal;

            // Assigns currentPanel before HandleNotification can use it.
            Set360Panel();

            // The 360 panel gets the eight common handlers, but no lock-screen or rotate/dimension
            // handler.
            m_view360.OnPlayVideo += PlayVideo;
            m_view360.OnPauseVideo += PauseVideo;
            m_view360.OnStopVideo += OnStopVideo;
            m_view360.OnNextVideo += NextVideo;
            m_view360.OnLastVideo += LastVideo;
            m_view360.OnHideVideoMask += HideVideoMask;
            m_view360.OnShowVideoMask += ShowVideoMask;
            m_view360.OnSeek += Seek;

            viewMovie.OnPlayVideo += PlayVideo;
            viewMovie.OnPauseVideo += PauseVideo;
            viewMovie.OnStopVideo += OnStopVideo;
            viewMovie.OnNextVideo += NextVideo;
            viewMovie.OnLastVideo += LastVideo;
            viewMovie.OnHideVideoMask += HideVideoMask;
            viewMovie.OnShowVideoMask += ShowVideoMask;
            viewMovie.OnSeek += Seek;
            // The lock view is wired for the movie and local panels only.
            ViewMovie.OnLockView += LockScreenView;

            m_viewLocal.OnPlayVideo += PlayVideo;
            m_viewLocal.OnPauseVideo += PauseVideo;
            m_viewLocal.OnStopVideo += OnStopVideo;
            m_viewLocal.OnNextVideo += NextVideo;
            m_viewLocal.OnLastVideo += LastVideo;
            m_viewLocal.OnHideVideoMask += HideVideoMask;
            m_viewLocal.OnShowVideoMask += ShowVideoMask;
            m_viewLocal.OnSeek += Seek;
            m_viewLocal.OnLockView += LockScreenView;
            // Only the local panel reports rotate, dimension and transcoding changes.
            m_viewLocal.OnRotateDimensionChange += RotateDimensionChange;
        }

        /// <summary>
        /// Opens the lock-screen page and hides the active panel; START_PLAY_VIDEO closes that page
        /// again when it is on top.
        /// </summary>
        private void LockScreenView()
        {
            WelriRexPage.ShowPage<PageLockScreen>();
            currentPanel.HideView();
        }

        /// <summary>
        /// Writes the chosen rotate, dimension and transcoding values into the current item's data,
        /// then restarts that item with reload set, so the local branch of StartPlayVideo passes
        /// the new values to ShowLocalView. current_cardItemVO must already be set, because its
        /// data is dereferenced.
        /// </summary>
        private void RotateDimensionChange
            (int rotate, int dimension, int transcoding)
        {
            current_cardItemVO.data.rotateType = rotate;
            current_cardItemVO.data.dimensionType = dimension;
            current_cardItemVO.data.transcodingType = transcoding;

            currentPanel.hideNextVideoPanel();

            StartPlayVideo(current_cardItemVO, true);
        }

        /// <summary>
        /// Stop-button handler for all panels; it does not stop playback here and only passes the
        /// request to the owner through OnBtnBack.
        /// </summary>
        private void OnStopVideo()
        {
            if (OnBtnBack != null)
            {
                OnBtnBack();
            }
        }
        /// <summary>
        /// 是否重新播放下一个视频
        /// </summary>
        private static bool LAST_NEXT = false;

        public void ShowVideoPlay()
        {
        }

        /// <summary>
        /// Full stop, including reporting and page cleanup, through StopVideo.
        /// </summary>
        public void HideVideoPlay()
        {
            StopVideo();
        }

        /// <summary>
        /// These setters only swap the reference and neither show nor hide a panel, so
        /// StartPlayVideo hides the old panel first when the video type changes.
        /// </summary>
        private void SetMoviePanel()
        {
            currentPanel = m_viewMovie;
        }

        private void Set360Panel()
        {
            currentPanel = m_view360;
        }

        private void SetLocalPanel()
        {
            currentPanel = m_viewLocal;
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Receives every notification-driven UI call; StartPlayVideo swaps it according to the
        /// item type.
        /// </summary>
        private VideoControlPlayPanel currentPanel;

        /// <summary>
        /// Item chosen to play: set by START_PLAY_VIDEO outside auto-next mode, by NEXT_VIDEO and
        /// by RELOAD_VIDEO; replayed by CURRENT_VIDEO and changed in place by
        /// RotateDimensionChange.
        /// </summary>
        private ContentItemVO current_cardItemVO = null;
        /// <summary>
        /// Item announced by START_PLAY_VIDEO or RELOAD_VIDEO; CURRENT_VIDEO clears it, so a
        /// NEXT_VIDEO that follows does nothing.
        /// </summary>
        private ContentItemVO next_cardItemVO = null;
        /// <summary>
        /// Item last passed to StartPlayVideo; live-status, duration and reporting checks read this
        /// field, not current_cardItemVO.
        /// </summary>
        private ContentItemVO currentCardItem = null;
        /// <summary>
        /// Each name listed here needs a case in HandleNotification, or the default branch logs an
        /// error; a new list is built on every read.
        /// </summary>
        public override IEnumerable<string> ListNotificationInterests
        {
            get
            {
                IList<string> result = new List<string>();
                result.Add(ProtocolString.SHOW_CONTROL_PLAY);
                result.Add(ProtocolString.HIDE_CONTROL_PLAY);
                result.Add(ProtocolString.INPUT_BACK);
                result.Add(ProtocolString.START_PLAY_VIDEO);
                result.Add(ProtocolString.END_PLAY_VIDEO);
                result.Add(ProtocolString.SHOW_CONTROL_PLAY_FOR_GAZE);//凝视模式
                result.Add(ProtocolString.STOP_VIDEO_IMMEDIATELY_AND_GOHOME);
                result.Add(ProtocolString.STOP_VIDEO_AND_GOHOME); 
                result.Add(ProtocolString.PAUSE_VIDEO);
                result.Add(ProtocolString.RESUME_VIDEO);
                result.Add(ProtocolString.LIVE_STATUS_OBSERVE);
                result.Add(ProtocolString.LIVE_COUNT_DOWN);
                result.Add(ProtocolString.LIVE_DURATION);
                result.Add(ProtocolString.LOCAL_VIDEO_DURATION);
                result.Add(ProtocolString.SHOW_VIDEO_MASK);
                result.Add(ProtocolString.HIDE_VIDEO_MASK);
                result.Add(ProtocolString.NEXT_VIDEO);
                result.Add(ProtocolString.CURRENT_VIDEO);
                result.Add(ProtocolString.INPUT_LONG_SLIDE_RIGHT);
                result.Add(ProtocolString.INPUT_LONG_SLIDE_LEFT);
                result.Add(ProtocolString.INPUT_LONG_LR_CANCEL);
                result.Add(ProtocolString.INPUT_SLIDE_RIGHT);
                result.Add(ProtocolString.INPUT_SLIDE_LEFT);
                result.Add(ProtocolString.APPLICATION_PAUSE);
                result.Add(ProtocolString.RELOAD_VIDEO);

                return result;
            }
        }

        /// <summary>
        /// Most cases call currentPanel directly, so they act on whichever panel the last
        /// StartPlayVideo selected.
        /// </summary>
        public override void HandleNotification(INotification note)
        {
            switch (note.Name)
            {
                case ProtocolString.PAUSE_VIDEO:
                    {
                        currentPanel.PauseOutside();
                    }
                    break;
                case ProtocolString.RESUME_VIDEO:
                    {
                        currentPanel.ResumeOutside();
                    }
                    break;
                // In the play scene with auto-next enabled, the new item is only staged: a
                // countdown starts and the next-video prompt shows its title, and a later
                // NEXT_VIDEO or CURRENT_VIDEO decides. Otherwise the item becomes current and
                // plays at once.
                case ProtocolString.START_PLAY_VIDEO:
                    {
                        next_cardItemVO = note.Body as ContentItemVO;
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.AUTO_PLAY_NEXT_VIDEO)
                        {
                            //如果是在播放场景
                            GalneTixPlayerManager.Instance.countDownNextVideo();
                            // The lock screen is closed only when it is the top page, before the
                            // prompt is shown.
                            if (WelriRexPage.IsTopPage<PageLockScreen>())
                            {
                                WelriRexPage.ClosePage<PageLockScreen>();
                            }
                            currentPanel.showNextVideoPanel(next_cardItemVO.videoTitle);
                        }
                        else
                        {
                            current_cardItemVO = next_cardItemVO;
                            currentPanel.hideNextVideoPanel();
                            playVideo(current_cardItemVO);
                        }
                    }
                    break;
                // Accepts the staged item; without a staged item nothing happens.
                case ProtocolString.NEXT_VIDEO:
                    {
                        if (next_cardItemVO != null)
                        {
                            current_cardItemVO = next_cardItemVO;

                            currentPanel.hideNextVideoPanel();

                            playVideo(next_cardItemVO);
                        }
                        
                    }
                    break;
                // Rejects the staged item and replays the current one.
                case ProtocolString.CURRENT_VIDEO:
                    {
                        if (current_cardItemVO != null)
                        {
                            next_cardItemVO = null;

                            currentPanel.hideNextVideoPanel();

                            playVideo(current_cardItemVO);
                        }
                    }
                    break;
                // Ignored unless the play-video page is on top.
                case ProtocolString.SHOW_CONTROL_PLAY:
                    {
                        if(WelriRexPage.IsTopPage<PagePlayVideo>())
                        {
                            showPanel();
                        }
                    }
                    break;
                case ProtocolString.HIDE_CONTROL_PLAY:
                    {
                        HideAllControlPanel();
                    }
                    break;
                // Back input only acts while both PLAY_SCENE and PLAY_NEXT_SECENE are set, and
                // then goes to the panel's back handler; in every other state it has no effect.
                case ProtocolString.INPUT_BACK:
                    {
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.PLAY_NEXT_SECENE)
                        {
                            //播放下一个视频
                            currentPanel.OnBackClick();
                            break;
                        }
                        
                    }
                    break;
                // Uses the same next-video test as INPUT_BACK. Otherwise, in the play scene, the
                // network monitor is deactivated and the owner is called through OnBtnBack;
                // outside the play scene nothing happens.
                case ProtocolString.STOP_VIDEO_AND_GOHOME:
                    {
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.PLAY_NEXT_SECENE)
                        {
                            //播放下一个视频
                            currentPanel.OnBackClick();
                            break;
                        }
                        else if(GalneTixPlayerManager.PLAY_SCENE)
                        {
                            GalnetixPlayerNetworkManager.Instance.Deactivate();
                            if (OnBtnBack != null)
                            {
                                OnBtnBack();
                            }
                        }
                    }
                    break;
                // Unlike the OnBtnBack path, this case stops playback itself through
                // StopVideoImmediately and then fades back to the main scene.
                case ProtocolString.STOP_VIDEO_IMMEDIATELY_AND_GOHOME:
                    {
                        if(GalneTixPlayerManager.PLAY_SCENE)
                        {  
                            GalnetixPlayerNetworkManager.Instance.Deactivate();

                            StopVideoImmediately();

                            GalnetixScreenFadeOut.ShowMainScene();
                        }
                    }
                    break;
                // When a video ends in the play scene, the player is stopped, unloaded and blacked
                // out. In the live-house scene the handler returns there; otherwise NextVideo asks
                // the card list for the following card.
                case ProtocolString.END_PLAY_VIDEO:
                    {
                        if (GalneTixPlayerManager.PLAY_SCENE)
                        {
                            GalneTixPlayerManager.movieCtrl.Stop();
                            GalneTixPlayerManager.movieCtrl.UnLoad();
                            GalneTixPlayerManager.ChangeScreenToBlack();

                            if (GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                            {
                                return;
                            }
                            //如果是在播放场景
                            NextVideo();
                        }
                    }
                    break;
                // The body must be an integer string, because int.Parse throws on anything else.
                // The detail request receives data.liveStatus before that field is overwritten
                // with the observed value, and changeLiveStatus then redraws the panel.
                case ProtocolString.LIVE_STATUS_OBSERVE:
                    {
                        int liveStatus = int.Parse(note.Body.ToString());

                        if (currentCardItem != null
                            && currentCardItem.isLive
                            && currentCardItem.liveStatus != liveStatus)
                        {
                            //如果显示的 直播状态 和 监控到的 直播状态  不相等的话
                            //刷新视频直播状态
                            GalneTixPlayerManager.Instance.GetLiveVideoDetail(currentCardItem.data.liveStatus, currentCardItem.videoID);
                            currentCardItem.data.liveStatus = liveStatus;

                            changeLiveStatus();
                        }
                    }
                    break;
                // The body must contain at least one '|': for 'x|y' the subtitle becomes x and the
                // countdown becomes y.
                case ProtocolString.LIVE_COUNT_DOWN:
                    {
                        string str = note.Body.ToString();
                        if(str == null)
                        {
                            return;
                        }
                        string[] strs = str.Split('|');
                        currentPanel.SetSubTitle(strs[0]);
                        currentPanel.SetCountDownTime(strs[1]);
                    }
                    break;
                // Applied only to live items; the body is parsed as an integer duration.
                case ProtocolString.LIVE_DURATION:
                    {
                        if(currentCardItem != null && currentCardItem.isLive)
                        {
                            currentPanel.SetDuration(int.Parse(note.Body.ToString()));
                        }
                    }
                    break;
                // Ignores the body and uses currentCardItem's own duration, so currentCardItem
                // must already be set.
                case ProtocolString.LOCAL_VIDEO_DURATION:
                    {
                        currentPanel.SetDuration((int)currentCardItem.duration);
                        currentPanel.SetSubTitle(CommonUtils.getVideoDuration(currentCardItem.duration));
                    }
                    break;
                // Top-view toggles are suppressed in the live-house scene.
                case ProtocolString.SHOW_VIDEO_MASK:
                    {
                        if (!GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                        {
                            currentPanel.showTopView();
                        }
                    }
                    break;
                case ProtocolString.HIDE_VIDEO_MASK:
                    {
                        if (!GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                        {
                            currentPanel.hideTopView();
                        }
                    }
                    break;
                // Short slides require the play scene, active playback and no live-house scene.
                // Left calls addSeek and right calls minusSeek, then each stops the seek update,
                // applies seekTo and restarts the update, in that order.
                case ProtocolString.INPUT_SLIDE_LEFT:
                    {
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.PLAYING && !GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                        {
                            //如果是播放场景
                            currentPanel.addSeek();

                            currentPanel.StopSeekUpdate();
                            currentPanel.seekTo();
                            currentPanel.StartSeekUpdate();
                        }
                    }
                    break;
                case ProtocolString.INPUT_SLIDE_RIGHT:
                    {
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.PLAYING && !GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                        {
                            //如果是播放场景
                            currentPanel.minusSeek();

                            currentPanel.StopSeekUpdate();
                            currentPanel.seekTo();
                            currentPanel.StartSeekUpdate();
                        }
                    }
                    break;
				// A long slide only moves the seek target and stops the seek update; no seek
				// happens until INPUT_LONG_LR_CANCEL, so repeated long-slide notifications adjust
				// the target without moving playback.
				case ProtocolString.INPUT_LONG_SLIDE_LEFT:
					{
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.PLAYING && !GalneTixPlayerManager.LIVE_HOUSE_SCENE)
						{
							//如果是播放场景
							currentPanel.addSeek();

							currentPanel.StopSeekUpdate();
						}
					}
					break;
				case ProtocolString.INPUT_LONG_SLIDE_RIGHT:
					{
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.PLAYING && !GalneTixPlayerManager.LIVE_HOUSE_SCENE)
						{
							//如果是播放场景
							currentPanel.minusSeek();

							currentPanel.StopSeekUpdate();
						}
					}
					break;
				// Ends a long slide by seeking to the adjusted target and restarting the seek
				// update that the long-slide cases stopped.
				case ProtocolString.INPUT_LONG_LR_CANCEL:
					{
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.PLAYING && !GalneTixPlayerManager.LIVE_HOUSE_SCENE)
						{
							//如果是播放场景
							currentPanel.seekTo();
							currentPanel.StartSeekUpdate();
						}
					}
					break;
                // Pauses through the panel, and only while playing outside the live-house scene.
                case ProtocolString.APPLICATION_PAUSE:
                    {
                        if (GalneTixPlayerManager.PLAY_SCENE && GalneTixPlayerManager.PLAYING && !GalneTixPlayerManager.LIVE_HOUSE_SCENE)
                        {
                            currentPanel.PauseOutside();
                        }
                    }
                    break;
                // Sets both staged and current items to the body and restarts with reload set.
                // Unlike playVideo, this path neither resets the panel state nor starts the
                // live-detail timer.
                case ProtocolString.RELOAD_VIDEO:
                    {
                        next_cardItemVO = note.Body as ContentItemVO;
                        current_cardItemVO = next_cardItemVO;
                        StartPlayVideo(current_cardItemVO, true);
                    }
                    break;
                default:
                    Debug.LogError("GazeControlPlayPanelMediator.HandleNotification no case " + note.Name);
                    break;
            }
        }

        /// <summary>
        /// Wraps StartPlayVideo with a panel state reset. Live items whose status is not
        /// LIVE_PLAYBACK also start the live-detail timer, which StopVideo and StopVideoImmediately
        /// stop.
        /// </summary>
        private void playVideo(ContentItemVO cardItemVO)
        {
            StartPlayVideo(cardItemVO);
            currentPanel.ResetPanelState();
            
            if(cardItemVO.isLive
                && cardItemVO.liveStatus != ContentItemVO.LIVE_PLAYBACK)
            {
                GalneTixPlayerManager.Instance.startLiveDetailTime();
            }
        }

        /// <summary>
        /// For live items the next button is hidden, and the seek bar is hidden too unless
        /// liveStatus is LIVE_PLAYBACK; other items keep the full panel.
        /// </summary>
        private void showPanel()
        {
            currentPanel.ShowView();
            if (currentCardItem != null && currentCardItem.isLive)
            {
                if (currentCardItem.liveStatus != ContentItemVO.LIVE_PLAYBACK)
                {
                    currentPanel.hideSeekBar();
                }
                currentPanel.hideNextBtn();
            }
        }

        //隐藏所有控制面板
        private void HideAllControlPanel()
        {
            View360.HideView();
            ViewMovie.HideView();
            ViewLocal.HideView();
        }

        /// <summary>
        /// Stops any playing video, hands the item to the player, then picks panel and scene. Local
        /// items are judged by rotateType and isParanoma; other items are judged by isMovie unless
        /// reloading, in which case the current panel and scene stay. It then decides whether to
        /// show the panel, stores the item in currentCardItem and fills the title and subtitle by
        /// item kind. reload is forwarded to PlayVideo and also suppresses the panel switch for
        /// non-local items.
        /// </summary>
        public void StartPlayVideo(ContentItemVO cardItem , bool reload = false)
        {
            if(GalneTixPlayerManager.PLAYING)
            {
                GalneTixPlayerManager.movieCtrl.Stop();
                GalneTixPlayerManager.movieCtrl.UnLoad();
                GalneTixPlayerManager.ChangeScreenToBlack();
            }
            GalneTixPlayerManager.Instance.PlayVideo(cardItem, reload);

            if (cardItem.isLocalVideo)
            {
                SetLocalPanel();
                // A local item counts as flat only when rotateType is 0 and isParanoma is 3; every
                // other combination uses the 360 scene.
                if (cardItem.rotateType == 0 && cardItem.isParanoma == 3 )
                {
                    //平面视频
                    GalnetixSceneManager.Instance.ShowMovieScene();
                    currentPanel.setIsMovie(true, true);
                    // Whether to recenter is decided by the local video manager from the
                    // transcoding type.
                    if(GalnetixLocalVideosManager.Instance.NeedRecenter(cardItem.data.transcodingType))
                    {
                        currentPanel.LocalVideoRecenter();
                    }
                }
                else
                {
                    //360视频
                    GalnetixSceneManager.Instance.ShowVideo360Scene();
                    currentPanel.setIsMovie(false, true);
                }
                currentPanel.ShowLocalView(cardItem.data.rotateType, cardItem.data.dimensionType, cardItem.data.transcodingType);
                // Stores the applied transcoding type on the local video manager.
                GalnetixLocalVideosManager.Instance.LastTranscoding = cardItem.data.transcodingType;
            }
            else if(!reload)
            {
                // currentCardItem still holds the previous item here, so this compares the old
                // type with the new one.
                if(currentCardItem != null && cardItem.isMovie != currentCardItem.isMovie)
                {
                    //如果不同类型的话 ，需要把上个控制面板隐藏
                    currentPanel.HideView();
                }
                
                if (cardItem.isMovie)
                {
                    SetMoviePanel();
                    GalnetixSceneManager.Instance.ShowMovieScene();
                }
                else
                {
                    Set360Panel();
                    GalnetixSceneManager.Instance.ShowVideo360Scene();
                }
                currentPanel.setIsMovie(cardItem.isMovie, false);
            }
           
            // && binds tighter than ||. The panel is shown when the video type changed, or when
            // this start came neither from the next button nor from a reload. currentCardItem
            // still holds the previous item in this test; ShowView picks the scene from it, so it
            // gets the new item first.
            if(currentCardItem != null && cardItem.isMovie != currentCardItem.isMovie
                || !GalneTixPlayerManager.CLICK_NEXT_BTN && !reload)
            {
                //显示控制面板
                currentCardItem = cardItem;
                currentPanel.ShowView();
            }
            
            // Set again because the show branch above is not always taken.
            currentCardItem = cardItem;

            if(cardItem.isLive)
            {
                //直播操作 
                currentPanel.SetTitleAndDuration(cardItem.videoTitle, (int)cardItem.duration);
                changeLiveStatus();
                
                // Of the live items, only those with LIVE_PLAYBACK status run the seek update.
                if(cardItem.liveStatus == ContentItemVO.LIVE_PLAYBACK)
                {
                    currentPanel.StartSeekUpdate();
                }
            }
            else if(cardItem.isLocalVideo)
            {
                currentPanel.SetTitleAndDuration(cardItem.videoTitle, (int)cardItem.duration);
                currentPanel.SetSubTitle(CommonUtils.getVideoDuration(cardItem.duration));
                currentPanel.StartSeekUpdate();
            }
            else
            {
                currentPanel.SetTitleAndDuration(cardItem.videoTitle, (int)cardItem.duration);
                // Joins the play count, the publish age and the duration with ' | ' after the '播放'
                // prefix.
                currentPanel.SetSubTitle("播放" + CommonUtils.getCountFormat(cardItem.playCount)
                    + " | " + CommonUtils.transformTimeAgo(cardItem.data.published)
                    + " | " + CommonUtils.getVideoDuration(cardItem.duration));
                currentPanel.StartSeekUpdate();
            }
        }

        /// <summary>
        /// Maps currentCardItem.liveStatus onto panel state and the PLAY_LIVE_READY_SCENE flag.
        /// LIVE_NOT_READY starts the countdown timer from data.countDown. LIVE_PLAYING hides the
        /// center view and shows the viewer count and begin time. LIVE_FORMATING shows the center
        /// view with the ended subtitle. Any other value is treated as on-demand. currentCardItem
        /// must be non-null.
        /// </summary>
        private void changeLiveStatus()
        {
            currentPanel.showLiveIcon(currentCardItem.liveStatus);
            currentPanel.hideLivePlaying();

            if (currentCardItem.liveStatus == ContentItemVO.LIVE_NOT_READY)
            {
                GalneTixPlayerManager.PLAY_LIVE_READY_SCENE = true;
                //直播等待开始状态
                GalneTixPlayerManager.Instance.startLiveCountDownTimer(currentCardItem.data.countDown);
                currentPanel.showCenterView(currentCardItem.isLive, currentCardItem.liveStatus);
            }
            else if (currentCardItem.liveStatus == ContentItemVO.LIVE_PLAYING)
            {
                GalneTixPlayerManager.PLAY_LIVE_READY_SCENE = false;
                //直播 直播中 状态
                currentPanel.hideCenterView(currentCardItem.isLive, currentCardItem.liveStatus);
                currentPanel.SetSubTitle(currentCardItem.data.playCount + "人在看");
                currentPanel.showLivePlaying(currentCardItem.data.beginTime);
            }
            else if (currentCardItem.liveStatus == ContentItemVO.LIVE_FORMATING)
            {
                GalneTixPlayerManager.PLAY_LIVE_READY_SCENE = true;
                currentPanel.showCenterView(currentCardItem.isLive, currentCardItem.liveStatus);
                currentPanel.SetSubTitle("直播已结束");
            }
            else
            {
                GalneTixPlayerManager.PLAY_LIVE_READY_SCENE = false;
                //点播
                currentPanel.hideCenterView(currentCardItem.isLive, currentCardItem.liveStatus);
				// A negative replayCount shows the ended, can-replay text; otherwise the count is
				// followed by '次', so 5 gives '5次'.
				currentPanel.SetSubTitle(currentCardItem.data.replayCount < 0 ? "已结束，可回看":currentCardItem.data.replayCount +"次");
            }
        }

        /// <summary>
        /// Re-shows the scene that matches the current item's type; before the first StartPlayVideo
        /// it does nothing.
        /// </summary>
        public void ShowVideoMask()
        {
            if (currentCardItem != null)
            {
                if (currentCardItem.isMovie)
                {
                    GalnetixSceneManager.Instance.ShowMovieScene();
                }
                else
                {
                    GalnetixSceneManager.Instance.ShowVideo360Scene();
                }
            }
        }

        public void HideVideoMask()
        {
            GalnetixSceneManager.Instance.HideVideoMask();
        }

        /// <summary>
        /// Starts the current video first if the player is stopped, then converts the fraction to
        /// milliseconds: 0.25 of a 120-second video seeks to (int)(0.25 * 120 * 1000) = 30000.
        /// </summary>
        public void Seek(float seekPercent , int duration)
        {
            if(!GalneTixPlayerManager.PLAYING)
            {
                GalneTixPlayerManager.Instance.playCurrentVideo();
            }
            
            GalneTixPlayerManager.movieCtrl.SeekTo((int)(seekPercent * duration * 1000));

            GalnetixReportManager.ReportkoovrGazeMovie("seek");
        }

        /// <summary>
        /// When nothing is playing, the manager restarts the current video; otherwise movieCtrl
        /// resumes.
        /// </summary>
        public void PlayVideo()
        {
            if (!GalneTixPlayerManager.PLAYING)
            {
                GalneTixPlayerManager.Instance.playCurrentVideo();
            }
            else
            {
                GalneTixPlayerManager.movieCtrl.Play();
            }
        }

        public void PauseVideo()
        {
            
            GalneTixPlayerManager.movieCtrl.Pause();
        }

        /// <summary>
        /// Full teardown: reports history for non-local items, stops and unloads the player, and
        /// drops the network panel and monitor. For third-party-only launches it hands control back
        /// and returns before the screen is hidden and before the live timers, panels, PLAY_SCENE
        /// and loading view are reset.
        /// </summary>
        public void StopVideo()
        {
            // EnterFromPlay is cleared right after the report, so the back-to-home report is sent
            // only once per entry.
            if(NativeBridge.EnterFromPlay)
            {
                NativeBridge.EnterFromPlay = false;

                GalnetixReportManager.ReportBackToHome();
            }
            if (currentCardItem != null && !currentCardItem.isLocalVideo)
            {
                GalnetixReportManager.ReportPlayHistory();
                SendNotification(ProtocolString.Report_PLAYTIME);
            }
            
            GalneTixPlayerManager.movieCtrl.Stop();
			GalneTixPlayerManager.movieCtrl.UnLoad();
            GalneTixPlayerManager.ChangeScreenToBlack();

            GalnetixPlayerNetworkManager.Instance.HideNetworkPanel();
            GalnetixPlayerNetworkManager.Instance.Deactivate();

            if(GalnetixApp.fromThirdPartVideoOnly)
            {
                GalnetixPlugin.Instance.GoBack(string.Empty);

                return;
            }

			GalneTixPlayerManager.HideScreen();

            if(currentCardItem != null && currentCardItem.isLive)
            {
                GalneTixPlayerManager.Instance.stopLiveDetailTime();
                GalneTixPlayerManager.Instance.GetLiveStatus();
            }

            // Sent through the facade, so this mediator's own HIDE_CONTROL_PLAY case hides all
            // three panels.
            ApplicationFacade.Instance.SendNotification(ProtocolString.HIDE_CONTROL_PLAY);

            GalneTixPlayerManager.PLAY_SCENE = false;

            currentPanel.StopSeekUpdate();

            currentPanel.hideLivePlaying();

            currentPanel.hideNextVideoPanel();

            currentPanel.hideLiveIcon();

            LoadingView.Hidden();
        }

        /// <summary>
        /// Same teardown as StopVideo, except that it skips the EnterFromPlay report, the network
        /// panel calls and the third-party return, and it ends by showing the home discovery page.
        /// </summary>
        public void StopVideoImmediately()
        {
            if (currentCardItem != null && !currentCardItem.isLocalVideo)
            {
                GalnetixReportManager.ReportPlayHistory();
                SendNotification(ProtocolString.Report_PLAYTIME);
            }

            GalneTixPlayerManager.movieCtrl.Stop();
            GalneTixPlayerManager.movieCtrl.UnLoad();
            GalneTixPlayerManager.ChangeScreenToBlack();

            GalneTixPlayerManager.HideScreen();

            if (currentCardItem != null && currentCardItem.isLive)
            {
                GalneTixPlayerManager.Instance.stopLiveDetailTime();
                GalneTixPlayerManager.Instance.GetLiveStatus();
            }

            ApplicationFacade.Instance.SendNotification(ProtocolString.HIDE_CONTROL_PLAY);

            GalneTixPlayerManager.PLAY_SCENE = false;

            currentPanel.StopSeekUpdate();

            currentPanel.hideLivePlaying();

            currentPanel.hideNextVideoPanel();

            currentPanel.hideLiveIcon();

            LoadingView.Hidden();

            WelriRexPage.ShowPage<PageHomeDiscovery>();
        }

        /// <summary>
        /// Reports non-local items, stops and blacks out the player, then asks CardListProxy for
        /// the card before GalneTixPlayerManager.m_video and reports REPORT_VODVV with playFrom.
        /// currentCardItem must be set, because it is read without a null check.
        /// </summary>
        public void LastVideo()
        {
            if (!currentCardItem.isLocalVideo)
            {
                GalnetixReportManager.ReportPlayHistory();
                SendNotification(ProtocolString.Report_PLAYTIME);
            }

            GalneTixPlayerManager.movieCtrl.Stop();
            GalneTixPlayerManager.movieCtrl.UnLoad();
            GalneTixPlayerManager.ChangeScreenToBlack();

            CardListProxy cardListProxy = (CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME);
            cardListProxy.PlayPreviousCard(GalneTixPlayerManager.m_video);

            SendNotification(ProtocolString.REPORT_VODVV, playFrom);
        }

        /// <summary>
        /// Mirror of LastVideo that moves forward; END_PLAY_VIDEO also calls it when a video
        /// finishes.
        /// </summary>
        public void NextVideo()
        {
            if (!currentCardItem.isLocalVideo)
            {
                GalnetixReportManager.ReportPlayHistory();
                SendNotification(ProtocolString.Report_PLAYTIME);
            }
            
            GalneTixPlayerManager.movieCtrl.Stop();
            GalneTixPlayerManager.movieCtrl.UnLoad();
            GalneTixPlayerManager.ChangeScreenToBlack();

            CardListProxy cardListProxy = (CardListProxy)Facade.RetrieveProxy(CardListProxy.NAME);
            cardListProxy.PlayNextCard(GalneTixPlayerManager.m_video);

            SendNotification(ProtocolString.REPORT_VODVV, playFrom);
        }

        /// <summary>
        /// Forwarded only to currentPanel; the other panels are unaffected.
        /// </summary>
        public void LockUIWithCamera()
        {
            currentPanel.LockUIWithCamera();
        }

        public void UnlockUIWithCamera()
        {
            currentPanel.UnlockUIWithCamera();
        }
    }
}
