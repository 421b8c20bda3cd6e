/*
 * Drives playback of the one current item in m_video. PlayVideo resets per-item state, picks a
 * screen, and then plays a local path, starts a live stream or fetches a URL from the server.
 * StartMovie hands the URL to the Screens view's controller once the network manager allows it.
 * Controller callbacks and Update feed back position and watched time, and an error is retried
 * once. Lives and the live house are polled through Invoke timers, and results go out as
 * notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using WelriRex;

namespace GalnetixPlayer
{
    /// <summary>
    /// The player: fetches the play URL, picks the screen, plays through the network guard and records the
    /// play position; polls the status of lives and the live house and counts down to their start.
    /// The scene flags are shared with the panels and mediators, which set most of them.
    /// </summary>
    public class GalneTixPlayerManager : SingletonMono<GalneTixPlayerManager>
    {
        public static bool PLAY_SCENE = false;
        public static bool PLAYING = false;                     // a video is loaded (playing or paused)
        public static bool LIVE_HOUSE_SCENE = false;
        public static bool PLAY_LIVE_READY_SCENE = false;
        public static bool PLAY_LIVE_HOUSE_COUNT_DOWN_SCENE = false;
        public static bool PLAY_NEXT_SECENE = false;
        public static bool CLICK_NEXT_BTN = false;
        public static bool AUTO_PLAY_NEXT_VIDEO = true;

        /// <summary>
        /// The current item. Callbacks compare it by reference with the item they started for and
        /// drop answers for an item already replaced.
        /// </summary>
        public static ContentItemVO m_video;

        private const float POLL_SECONDS = 5f;
        private const float NEXT_VIDEO_SECONDS = 8f;            // the next-video panel counts 8..1

        private string playUrl;          // url of m_video once known; null while fetching or stopped
        /// <summary>
        /// ended is set by OnMovieEnd and read by playCurrentVideo to choose replay over resume;
        /// PlayVideo clears it.
        /// </summary>
        private bool ended;
        /// <summary>
        /// errors counts back-to-back failures. OnMovieReady and a fresh PlayVideo reset it; a
        /// reload of the same item keeps it.
        /// </summary>
        private int errors;
        private int lastPositionMs;
        /// <summary>
        /// watchedMs gathers time spent in the PLAYING state until GetPlayTimeMillisecondsForReport
        /// reads and zeroes it.
        /// </summary>
        private float watchedMs;
        private int countDownSeconds;
        private bool detailPolling;
        private bool houseLoop;
        private GalnetixMovieCtrl hooked;

        // the player of the Screens view, whose m_TargetMaterial the screen manager points at the screens
        public static GalnetixMovieCtrl movieCtrl
        {
            get { return GalnetixScreenManager.Instance.movieCtrl; }
        }

        public static void ChangeScreenToBlack()
        {
            GalnetixScreenManager.Instance.ChangeCurrentScreenToBlack();
        }

        public static void HideScreen()
        {
            GalnetixScreenManager.Instance.HideScreen();
        }

        static void Send(string name, object body = null)
        {
            ApplicationFacade.Instance.SendNotification(name, body);
        }

        /// <summary>
        /// Starts an item: a video, movie, local file or live; for a live house only the state, its
        /// stream comes with GoPlay. reload restarts the same item where it was.
        /// </summary>
        public void PlayVideo(ContentItemVO vo, bool reload)
        {
            // Resume needs reload and the very same object. Such a restart keeps errors, position
            // and watched time, so a failed retry still counts as a second error.
            bool resume = reload && vo == m_video;
            m_video = vo;
            PLAY_SCENE = true;
            PLAYING = false;
            ended = false;
            playUrl = null;
            // A pending next-video countdown and the previous item's live polling are stopped
            // before the new item starts.
            cancelCountDownNextVideo();
            stopLiveDetailTime();
            if (!resume)
            {
                errors = 0;
                lastPositionMs = 0;
                watchedMs = 0;
                GalnetixPlayerNetworkManager.Instance.Activate();
            }
            // A live house returns before any screen is chosen or stream started; GoPlay later
            // does both.
            if (vo.isLiveHouse)
            {
                return;
            }
            SelectScreen(vo);
            ChangeScreenToBlack();
            if (vo.isLocalVideo)
            {
                // The file path serves as the play URL. lastPositionMs is 0 on a fresh start and
                // the kept position on a reload.
                playUrl = vo.data.localVideoInfo.videoPath;
                StartMovie(lastPositionMs);
            }
            else if (vo.isLive)
            {
                // A live that has not started loads nothing here; GetLiveVideoDetail starts its
                // stream once its status changes.
                if (vo.liveStatus == ContentItemVO.LIVE_PLAYING || vo.liveStatus == ContentItemVO.LIVE_PLAYBACK)
                {
                    PlayLiveStream();
                }
            }
            else
            {
                GalnetixPreviewsManager.Instance.InitWithVideoID(vo.videoID);
                FetchUrl(vo, resume);
            }
        }

        // 站外(storeType 1, 阿里云)走 /video/getPlayUrl, 站内走播放接口 + GetVideoPath
        void FetchUrl(ContentItemVO vo, bool resume)
        {
            // Every failure path goes through here and only reaches OnMovieError if vo is still
            // current.
            OnRequestError fail = (string err) => { if (vo == m_video) OnMovieError(err); };
            if (vo.storeType == 1)
            {
                HttpAPIManager.GetAliPlayInfo(vo, (string msg) => {
                    HttpResponseWithResult<Address> r = JsonMapper.ToObject<HttpResponseWithResult<Address>>(HttpAPIManager.DesDecryptFromServer(msg));
                    if (r.code == 1 && r.result != null)
                    {
                        UrlReady(vo, r.result.url, resume);
                    }
                    else
                    {
                        fail(r.msg);
                    }
                }, fail);
            }
            else
            {
                HttpAPIManager.GetPlayInfo(vo.videoID, (string msg) => {
                    // Trailing NUL characters are trimmed before parsing, and only the first mp4
                    // URL is used.
                    List<string> urls = GetVideoPath.getUrl(JsonMapper.ToObject<PlayInfo>(msg.TrimEnd('\0')), "mp4");
                    if (urls.Count > 0)
                    {
                        UrlReady(vo, urls[0], resume);
                    }
                    else
                    {
                        fail("no play url for " + vo.videoID);
                    }
                }, fail);
            }
        }

        // a fresh start continues from where the user last quit (the server's play log)
        void UrlReady(ContentItemVO vo, string url, bool resume)
        {
            if (vo != m_video)
            {
                return;
            }
            playUrl = url;
            // A reload reuses the position it kept and skips the server's play log.
            if (resume)
            {
                StartMovie(lastPositionMs);
                return;
            }
            HttpAPIManager.GetLastPlayTime(vo.videoID, (string msg) => {
                if (vo != m_video)
                {
                    return;
                }
                HttpResponseWithResult<ResultsLastQuit> r = JsonMapper.ToObject<HttpResponseWithResult<ResultsLastQuit>>(HttpAPIManager.DesDecryptFromServer(msg));
                int seconds = r.code == 1 && r.result != null ? r.result.quitPoint : 0;
                // Example: quitPoint 120 with duration 600 starts at 120000 ms. quitPoint 599
                // fails 599 < 599 and starts at 0, as does a failed log request.
                StartMovie(seconds > 0 && seconds < vo.duration - 1 ? seconds * 1000 : 0);
            }, (string err) => {
                if (vo == m_video)
                {
                    StartMovie(0);
                }
            });
        }

        void SelectScreen(ContentItemVO vo)
        {
            // 21:9 screens for wide flat videos, measured per eye
            int w = vo.data.width / (vo.threeD == Constants.THREE_D_LEFT_RIGHT ? 2 : 1);
            int h = vo.data.height / (vo.threeD == Constants.THREE_D_UP_DOWN ? 2 : 1);
            GalnetixScreenManager.Instance.SelectScreen(vo.isParanoma, vo.threeD, vo.rotateType, vo.isLive || vo.isLiveHouse, h > 0 && w > 2 * h);
        }

        // the network guard may hold the start back; Continue or Wi-Fi then comes back through playCurrentVideo
        void StartMovie(int startMs)
        {
            // The position is stored before the guard, so a held-back start later resumes from it
            // through playCurrentVideo.
            lastPositionMs = startMs;
            if (!GalnetixPlayerNetworkManager.Instance.shouldPlay())
            {
                return;
            }
            GalnetixMovieCtrl ctrl = movieCtrl;
            if (hooked != ctrl)
            {
                ctrl.OnReady += OnMovieReady;
                ctrl.OnEnd += OnMovieEnd;
                ctrl.OnVideoError += OnMovieError;
                hooked = ctrl;
            }
            // PLAYING goes true before the load so Update starts sampling; the loading view stays
            // until OnMovieReady hides it.
            PLAYING = true;
            LoadingView.ShowLoadingView(null, Vector3.zero, Vector3.one);
            ctrl.Load(playUrl, startMs);
        }

        void OnMovieReady()
        {
            // A successful load clears the retry count, so only back-to-back failures send the
            // user home.
            errors = 0;
            LoadingView.Hidden();
            GalnetixScreenManager.Instance.OnVideoStart();
            // a local file's length is known once the player has it
            if (m_video != null && m_video.isLocalVideo)
            {
                m_video.data.duration = movieCtrl.GetDuration() / 1000.0;
                Send(GalnetixNote.LOCAL_VIDEO_DURATION);
            }
            // While the network manager's NETWORK_SCENE flag is set, the video is loaded but left
            // unplayed.
            if (!GalnetixPlayerNetworkManager.NETWORK_SCENE)
            {
                movieCtrl.Play();
            }
            if (m_video != null && m_video.isLiveHouse)
            {
                Send(GalnetixNote.HIDE_WAITING_ROOM);
            }
        }

        void OnMovieEnd()
        {
            // The position is set to the full length so GetPlaySeconds reports the end.
            lastPositionMs = movieCtrl.GetDuration();
            PLAYING = false;
            ended = true;
            Send(GalnetixNote.END_PLAY_VIDEO);
        }

        // first failure: retry where it was; second: give up and go home
        void OnMovieError(string msg)
        {
            Debug.LogError("GalneTixPlayerManager play error: " + msg);
            PLAYING = false;
            if (m_video == null || !PLAY_SCENE)
            {
                return;
            }
            // Trace: a first error sets errors to 1 and retries. If the retry fails before any
            // ready, errors becomes 2, and any item but a live house gives up with a toast and a
            // go-home notification. A live house restarts its stream from 0 only on the first
            // error; after that it only shows the error view.
            if (++errors == 1)
            {
                LoadingView.ShowNetError();
                if (m_video.isLiveHouse)
                {
                    StartMovie(0);
                }
                else
                {
                    Send(GalnetixNote.RELOAD_VIDEO, m_video);
                }
            }
            else
            {
                LoadingView.ShowNetErrorSecond();
                if (!m_video.isLiveHouse)
                {
                    GalnetixToast.Show("视频播放失败", 2f);
                    Send(GalnetixNote.STOP_VIDEO_IMMEDIATELY_AND_GOHOME);
                }
            }
        }

        /// <summary>
        /// Play pressed while nothing is loaded: start the held-back video, or after its end replay it.
        /// </summary>
        public void playCurrentVideo()
        {
            if (m_video == null)
            {
                return;
            }
            // After an end, the current-video notification is sent, except for a live house.
            // Before any end, a known URL restarts from the kept position; without a URL nothing
            // happens.
            if (ended)
            {
                if (!m_video.isLiveHouse)
                {
                    Send(GalnetixNote.CURRENT_VIDEO);
                }
            }
            else if (playUrl != null)
            {
                StartMovie(lastPositionMs);
            }
        }

        void Update()
        {
            if (!PLAYING)
            {
                return;
            }
            GalnetixMovieCtrl ctrl = movieCtrl;
            MEDIAPLAYER_STATE state = ctrl.GetCurrentState();
            // At about 30 frames per second each playing frame adds some 33 ms. Paused frames add
            // nothing but still update the position.
            if (state == MEDIAPLAYER_STATE.PLAYING)
            {
                watchedMs += Time.deltaTime * 1000;
            }
            if (state == MEDIAPLAYER_STATE.PLAYING || state == MEDIAPLAYER_STATE.PAUSED)
            {
                lastPositionMs = ctrl.GetSeekPosition();
            }
        }

        // milliseconds watched since the last read
        public int GetPlayTimeMillisecondsForReport()
        {
            // The fraction is truncated and then lost with the reset: 1234.7 ms reports 1234.
            int ms = (int)watchedMs;
            watchedMs = 0;
            return ms;
        }

        // the position reached, in seconds
        public int GetPlaySeconds()
        {
            return lastPositionMs / 1000;
        }

        #region next video
        public void countDownNextVideo()
        {
            // Cancelling first makes a repeated call restart the 8 s wait instead of queueing a
            // second call.
            CancelInvoke("playNextVideo");
            Invoke("playNextVideo", NEXT_VIDEO_SECONDS);
        }

        public void cancelCountDownNextVideo()
        {
            CancelInvoke("playNextVideo");
        }

        public void playNextVideo()
        {
            // If PLAY_SCENE was cleared during the wait, the timer still fires but sends nothing.
            if (PLAY_SCENE)
            {
                Send(GalnetixNote.NEXT_VIDEO);
            }
        }

        // the exit button: leave the player as back does, even from the next-video prompt
        public void goBackHome()
        {
            cancelCountDownNextVideo();
            PLAY_NEXT_SECENE = false;
            Send(GalnetixNote.STOP_VIDEO_AND_GOHOME);
        }
        #endregion

        #region live
        static ContentItemVO ParseItem(string msg)
        {
            HttpResponseWithResult<ContentItemVO> r = JsonMapper.ToObject<HttpResponseWithResult<ContentItemVO>>(HttpAPIManager.DesDecryptFromServer(msg));
            // The result is null unless code is 1 and both result and its data are present, so
            // callers check one value.
            return r.code == 1 && r.result != null && r.result.data != null ? r.result : null;
        }

        void PlayLiveStream()
        {
            // Only the first stream's address is played; an item with no streams plays nothing.
            if (m_video.streams != null && m_video.streams.Count > 0)
            {
                GoPlay(m_video.streams[0].address);
            }
        }

        /// <summary>
        /// The live's status moved from liveStatus: take the new detail, start or stop its stream.
        /// </summary>
        public void GetLiveVideoDetail(int liveStatus, string zid)
        {
            HttpAPIManager.GetLiveVideoDetail(zid, (string msg) => {
                ContentItemVO detail = ParseItem(msg);
                // The answer is dropped if it cannot be parsed, if the current item now has
                // another id, or if PLAY_SCENE is false.
                if (detail == null || m_video == null || m_video.videoID != zid || !PLAY_SCENE)
                {
                    return;
                }
                m_video.data = detail.data;
                int now = detail.liveStatus;
                if (now != ContentItemVO.LIVE_NOT_READY)
                {
                    stopCountDown();
                }
                if (now == ContentItemVO.LIVE_PLAYING || now == ContentItemVO.LIVE_PLAYBACK)
                {
                    // Example: a live that was playing, is still playing and has a video loaded
                    // does nothing. A change to playback, or nothing loaded, starts the first
                    // stream again.
                    if (now != liveStatus || !PLAYING)
                    {
                        PlayLiveStream();
                    }
                }
                else if (PLAYING)
                {
                    stopLive();
                }
            }, null);
        }

        public void startLiveDetailTime()
        {
            detailPolling = true;
            CancelInvoke("PollLiveDetail");
            // The first poll runs 5 s after the call and then every 5 s; cancelling first keeps a
            // single schedule.
            InvokeRepeating("PollLiveDetail", POLL_SECONDS, POLL_SECONDS);
        }

        public void stopLiveDetailTime()
        {
            detailPolling = false;
            CancelInvoke("PollLiveDetail");
            stopCountDown();
        }

        void PollLiveDetail()
        {
            // The id is captured when the request is sent and compared when the answer arrives;
            // m_video must be set when this runs.
            string zid = m_video.videoID;
            HttpAPIManager.GetLiveVideoDetail(zid, (string msg) => {
                ContentItemVO detail = ParseItem(msg);
                if (detail == null || !detailPolling || m_video.videoID != zid)
                {
                    return;
                }
                Send(GalnetixNote.LIVE_STATUS_OBSERVE, detail.liveStatus.ToString());
                if (detail.liveStatus == ContentItemVO.LIVE_PLAYING)
                {
                    Send(GalnetixNote.LIVE_DURATION, detail.pastTime.ToString());
                }
            }, null);
        }

        // 直播观看上报
        public void GetLiveStatus()
        {
            HttpAPIManager.GetLiveStatus(m_video.videoID, m_video.liveStatus.ToString(), GetPlaySeconds().ToString(), null, null);
        }

        public void startLiveCountDownTimer(int countDown)
        {
            countDownSeconds = countDown;
            CancelInvoke("CountDownTick");
            InvokeRepeating("CountDownTick", 0f, 1f);
        }

        public void stopCountDown()
        {
            CancelInvoke("CountDownTick");
        }

        // body "subtitle|countdown"; at zero the status is asked at once
        void CountDownTick()
        {
            int s = Math.Max(countDownSeconds, 0);
            Send(GalnetixNote.LIVE_COUNT_DOWN, CommonUtils.formatToSpritTime(s) + "后开始|" + CommonUtils.formatTime(s));
            // Trace with 3: the ticks show 3, 2, 1, 0. On the tick showing 0 the test 0 > 0 fails,
            // so the timer stops and the status is asked. A negative start shows 0 and asks at
            // once.
            if (countDownSeconds-- > 0)
            {
                return;
            }
            stopCountDown();
            if (m_video.isLiveHouse)
            {
                // A live house asks through its own poll; a live only asks while detail polling is
                // on.
                PollLiveHouseStatus();
            }
            else if (detailPolling)
            {
                PollLiveDetail();
            }
        }
        #endregion

        #region live house
        /// <summary>
        /// In the live house the newest detail updates the waiting room; elsewhere it fills the home entry.
        /// </summary>
        public void GetLiveHouseNewestDetail()
        {
            HttpAPIManager.GetLiveHouseNewestDetail((string msg) => {
                ContentItemVO liveHouse = ParseItem(msg);
                if (liveHouse == null)
                {
                    return;
                }
                // In the live house the newest detail replaces m_video. Outside the player it
                // feeds the home entry; while the player is open for another item it is dropped.
                if (LIVE_HOUSE_SCENE)
                {
                    m_video = liveHouse;
                    Send(GalnetixNote.UPDATE_LIVE_HOUSE_INFO, liveHouse);
                }
                else if (!PLAY_SCENE)
                {
                    Send(GalnetixNote.SHOW_LIVE_HOUSE_ENTRY, liveHouse);
                }
            }, null);
        }

        public void startLoopLiveHouseStatus()
        {
            houseLoop = true;
            CancelInvoke("PollLiveHouseStatus");
            InvokeRepeating("PollLiveHouseStatus", POLL_SECONDS, POLL_SECONDS);
        }

        // leaving the room: report it
        public void stopLoopLiveHouseStatus()
        {
            houseLoop = false;
            CancelInvoke("PollLiveHouseStatus");
            // The leave report reads m_video, so m_video must be set when this runs.
            HttpAPIManager.GetLiveHouseStatus(m_video.videoID, m_video.liveHouseStatus.ToString(), null, null);
        }

        void PollLiveHouseStatus()
        {
            HttpAPIManager.GetLiveHouseNewestDetail((string msg) => {
                ContentItemVO liveHouse = ParseItem(msg);
                // This poll is also called directly from CountDownTick; while the loop is off, the
                // answer is dropped.
                if (liveHouse != null && houseLoop)
                {
                    Send(GalnetixNote.LIVE_HOUSE_STATUS_OBSERVE, liveHouse.liveHouseStatus.ToString());
                }
            }, null);
        }

        // plays a live stream on the live screen
        public void GoPlay(string url)
        {
            playUrl = url;
            // The screen is chosen here because PlayVideo returns before choosing one for a live
            // house. The start still passes the network guard.
            SelectScreen(m_video);
            StartMovie(0);
        }

        public void stopLive()
        {
            // PLAYING and playUrl are cleared first, so Update stops sampling and playCurrentVideo
            // cannot restart the stopped stream.
            PLAYING = false;
            playUrl = null;
            LoadingView.Hidden();
            movieCtrl.Stop();
            movieCtrl.UnLoad();
            ChangeScreenToBlack();
            HideScreen();
        }
        #endregion
    }
}
